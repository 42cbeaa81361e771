/*
 * Turns a cannon into an ice block that the player must tap free before a countdown kills them.
 * init parents the block to a cannon, freezes it and starts two timers. Each process_tap advances
 * a crack frame, and the fifth tap calls break_ice, which starts the break animation. Each frame,
 * Update lowers a thermometer column and tints the player blue; it resets the cracks after one
 * second without taps, or breaks the block when the three-second timer runs out. Once the
 * animation stops, finish_breaking_ice scatters five fading shards, unfreezes the cannon and, on a
 * timeout that isn't a bomb break, kills the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class world_3_common_script_ice_block : MonoBehaviour
{
	private const int NUM_UNFREEZE_TOUCHES = 5;
	private const float REFREEZE_TIMER = 1f;
	private const float FREEZE_TO_DEATH_TIMER = 3f;
	private const int INIT_STATE = 0;
	private const int MAX_STATES = 5;
	private const string ICE_BLOCK_COLLECTION_NAME = "world_3_common_collection_ice_block_";
	private const float SCREEN_MIDPOINT = 384f;
	public AudioClip m_hit;
	public AudioClip m_crack;
	public AudioClip m_shatter;
	public Transform m_prefab_broken_ice;
	private GameObject m_ice_block_prefab;
	private Transform m_thermometer_tube_transform;
	private Transform m_thermometer_mercury_transform;
	private Color m_block_color;
	private int m_sprite_state;
	private int m_tap_count;
	private bool m_bomb_break;
	private bool m_already_destroyed;
	private bool m_tutorial;
	private float m_refreeze_timer;
	private float m_freeze_death_timer;
	private tk2dSprite m_player_sprite;
	private tk2dAnimatedSprite m_block_sprite;
	private world_3_common_script_ai_yeti_enemy m_yeti;
	private worlds_common_cannon m_attached_cannon;
	private float m_thermometer_scaling_factor = 200f;
	private float m_thermometer_bottom_pos = -94f;
	private Vector3 m_cannon_attach_offset = new Vector3(0f, 61f, -5f);
	/// <summary>
	/// Holds the shards of one break; each slot is overwritten at the next break, and
	/// reset_broken_pieces destroys the objects they point to.
	/// </summary>
	private Transform[] m_broken_pieces = new Transform[5];
	private tk2dSprite[] m_pieces_sprites = new tk2dSprite[5];
	/// <summary>
	/// Spawn offsets from the block centre, one per shard; index i gets sprite "piece_" + (i + 1).
	/// </summary>
	private readonly Vector3[] m_broken_pieces_start_positions = new Vector3[]
	{
		new Vector3(-10.82f, 78.95f, -20f),
		new Vector3(-84.72f, -2.19f, -20f),
		new Vector3(86.79f, 21.39f, -20f),
		new Vector3(61.25f, -82.49f, -20f),
		new Vector3(-59.76f, -85.86f, -20f)
	};
	private worlds_common_script_audio_manager.channel_properties channel_properties_crack = new worlds_common_script_audio_manager.channel_properties();
	private worlds_common_script_audio_manager.channel_properties channel_properties_shatter = new worlds_common_script_audio_manager.channel_properties();
	private worlds_common_script_audio_manager.channel_properties channel_properties_hit = new worlds_common_script_audio_manager.channel_properties();
	
	public world_3_common_script_ice_block()
	{
	}
	
	public worlds_common_cannon attached_cannon
	{
		get
		{
			return this.m_attached_cannon;
		}
	}
	
	public world_3_common_script_ai_yeti_enemy yeti
	{
		get
		{
			return this.m_yeti;
		}
		set
		{
			this.m_yeti = value;
		}
	}
	
	public GameObject ice_block_prefab
	{
		get
		{
			return this.m_ice_block_prefab;
		}
		set
		{
			this.m_ice_block_prefab = value;
		}
	}
	
	/// <summary>
	/// Driven by the Go tween in finish_breaking_ice through its name string, so renaming it breaks
	/// the fade. Reading uses only the first shard, while writing sets the alpha of all five.
	/// </summary>
	public float broken_piece_alpha
	{
		get
		{
			return this.m_pieces_sprites[0].color.a;
		}
		set
		{
			tk2dSprite[] pieces_sprites = this.m_pieces_sprites;
			foreach (tk2dSprite tk2dSprite in pieces_sprites)
			{
				tk2dSprite.color = new Color(tk2dSprite.color.r, tk2dSprite.color.g, tk2dSprite.color.b, value);
			}
		}
	}
	
	private void Awake()
	{
		// With sound_player in use, the clips arrive later through load_complete; until then the
		// channels carry no clip.
		if (base.GetComponent<sound_player>().using_sound)
		{
			base.GetComponent<sound_player>().load(new sound_player.call_back_delegate(this.load_complete));
		}
		else
		{
			this.channel_properties_crack.audio_clip = this.m_crack;
			this.channel_properties_shatter.audio_clip = this.m_shatter;
			this.channel_properties_hit.audio_clip = this.m_hit;
		}
		this.channel_properties_hit.is_sound_effect = true;
		this.channel_properties_hit.single_channel = true;
		this.channel_properties_crack.single_channel = false;
		this.channel_properties_shatter.single_channel = true;
		this.m_thermometer_tube_transform = base.transform.Find("thermometer_tube");
		this.m_thermometer_mercury_transform = this.m_thermometer_tube_transform.Find("mercury");
		this.m_block_sprite = base.GetComponent<tk2dAnimatedSprite>();
		this.m_player_sprite = game_manager.current_level_manager.player_object.transform.GetComponent<tk2dSprite>();
		this.m_block_color = this.m_block_sprite.color;
		this.m_freeze_death_timer = 3f;
		// The tube is placed 170 units toward the screen centre so it stays on screen. A block
		// exactly at x = 384 leaves the tube where the prefab put it.
		if (this.m_block_sprite.transform.position.x > 384f)
		{
			this.m_thermometer_tube_transform.position = new Vector3(base.transform.position.x - 170f, base.transform.position.y + 32f, base.transform.position.z);
		}
		else if (this.m_block_sprite.transform.position.x < 384f)
		{
			this.m_thermometer_tube_transform.position = new Vector3(base.transform.position.x + 170f, base.transform.position.y + 32f, base.transform.position.z);
		}
		// Starts the mercury full: a height of 200 whose centre sits at -94 + 100 = 6, so its
		// bottom edge rests at -94.
		this.m_thermometer_mercury_transform.localScale = new Vector3(this.m_thermometer_mercury_transform.localScale.x, this.m_thermometer_scaling_factor, this.m_thermometer_mercury_transform.localScale.z);
		this.m_thermometer_mercury_transform.localPosition = new Vector3(this.m_thermometer_mercury_transform.localPosition.x, this.m_thermometer_bottom_pos + this.m_thermometer_scaling_factor * 0.5f, this.m_thermometer_mercury_transform.localPosition.z);
		this.m_thermometer_tube_transform.localScale = new Vector3(1f, 1f, 1f);
		// The flag is true when the tutorial was already done, so init shows the tap hint only
		// while it is false.
		this.m_tutorial = game_manager.instance.has_completed_tutorial(game_data_manager.tutorial_types.ICE_BLOCK);
	}
	
	public void load_complete()
	{
		// Order matters: the first clip is crack, the second is shatter and the third is hit.
		this.channel_properties_crack.audio_clip = base.GetComponent<sound_player>().get_audio_clip();
		this.channel_properties_shatter.audio_clip = base.GetComponent<sound_player>().get_second_audio_clip();
		this.channel_properties_hit.audio_clip = base.GetComponent<sound_player>().get_third_audio_clip();
	}
	
	private void Update()
	{
		// Runs down all the time but is only read once at least one tap has been made; each tap
		// sets it back to 1.
		this.m_refreeze_timer -= Time.deltaTime;
		if (!this.m_already_destroyed)
		{
			// Stops once the block breaks, so finish_breaking_ice can tell whether the break came
			// from the countdown running out (below 0) or from taps.
			this.m_freeze_death_timer -= Time.deltaTime;
		}
		if (this.m_attached_cannon != null)
		{
			// break_ice only starts the animation; the rest of the break waits here until Playing
			// turns false.
			if (this.m_already_destroyed && !this.m_block_sprite.Playing)
			{
				this.finish_breaking_ice();
			}
			else if (!this.m_already_destroyed)
			{
				// With auto-pilot active the block breaks at once and the player's tint is
				// cleared, skipping the countdown.
				if (worlds_common_auto_pilot.sm_active)
				{
					this.break_ice(false);
					this.m_player_sprite.color = new Color(1f, 1f, 1f, 1f);
					return;
				}
				this.lower_mercury();
				this.turn_blue();
				if (this.m_freeze_death_timer < 0f && !this.m_already_destroyed)
				{
					this.break_ice(false);
				}
				else if (this.m_tap_count > 0 && this.m_refreeze_timer < 0f && !this.m_already_destroyed)
				{
					this.refreeze();
				}
			}
		}
		// If the tube is pushed past x = 32 or 740 in world space, its local x is mirrored to the
		// other side of the block. This runs every frame, even without a cannon.
		if (this.m_thermometer_tube_transform.position.x < 32f || this.m_thermometer_tube_transform.position.x > 740f)
		{
			Vector3 localPosition = this.m_thermometer_tube_transform.localPosition;
			localPosition.x *= -1f;
			this.m_thermometer_tube_transform.localPosition = localPosition;
		}
	}
	
	/// <summary>
	/// A null cannon only resets the frame and tap count; the block stays detached and hidden.
	/// </summary>
	public void init(worlds_common_cannon cannon)
	{
		this.m_sprite_state = 0;
		if (this.m_block_sprite)
		{
			this.m_block_sprite.SetFrame(0);
		}
		this.m_tap_count = 0;
		this.m_attached_cannon = cannon;
		if (this.m_attached_cannon != null)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
			dictionary.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
			dictionary.Add(constants.FLURRY_PARAM_VALUES[9], constants.FLURRY_EFFECT_FROM_GAMEPLAY_VALUES[2]);
			dictionary.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
			Apsalar.SendEvent(dictionary, constants.FLURRY_EVENT_VALUES[4]);
			// The local position is zeroed before reparenting and then set to the attach offset,
			// so the block lands 61 units above the cannon's origin.
			base.transform.localPosition = Vector3.zero;
			base.transform.parent = this.m_attached_cannon.transform;
			base.transform.localPosition = this.m_cannon_attach_offset;
			// The cannon gets a back-reference to this block before freeze_cannon is called.
			this.m_attached_cannon.ice_block = this;
			this.m_attached_cannon.freeze_cannon();
			this.unhide_ice_block();
			this.m_refreeze_timer = 1f;
			this.m_freeze_death_timer = 3f;
			game_manager.world_audio_script.play(this.channel_properties_hit);
			// The hint is shown once. Its completion is saved and the local flag is set, so later
			// freezes skip it.
			if (!this.m_tutorial)
			{
				GameObject original = Resources.Load("menus_common_prefab_tutorial_tap") as GameObject;
				GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
				if (gameObject != null)
				{
					worlds_common_script_tutorial_tap component = gameObject.GetComponent<worlds_common_script_tutorial_tap>();
					Vector3 position = base.gameObject.transform.position;
					component.align_to_object_center(new Vector3(position.x, position.y, position.z - 2f));
					component.destroy_after_touch = true;
					component.destroy_timer = 3f;
					component.start_tutorial();
					game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.ICE_BLOCK);
					this.m_tutorial = true;
				}
				else
				{
					debug_velvevio.log("Faild to load the tutorial tap prefab", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
				}
			}
		}
	}
	
	/// <summary>
	/// Taps 1 to 4 show crack frames 1 to 4, and the fifth tap breaks the block. Every tap restarts
	/// the one-second refreeze window.
	/// </summary>
	public void process_tap()
	{
		if (this.m_attached_cannon != null)
		{
			this.m_tap_count++;
			this.m_refreeze_timer = 1f;
			game_manager.world_audio_script.play(this.channel_properties_crack);
			if (this.m_tap_count >= 5)
			{
				this.break_ice(false);
				this.m_player_sprite.color = new Color(1f, 1f, 1f, 1f);
			}
			else if (this.m_sprite_state < 5)
			{
				this.m_sprite_state++;
				if (this.m_block_sprite != null)
				{
					this.m_block_sprite.SetFrame(this.m_sprite_state);
				}
			}
		}
	}
	
	/// <summary>
	/// Subtracts a share of fixed amounts from the block's colour, based on time used, and puts the
	/// result on the player sprite. With a white block, timer 3 gives (1,1,1), timer 1.5 gives
	/// about (0.554, 0.848, 0.989) and timer 0 gives about (0.108, 0.696, 0.978).
	/// </summary>
	private void turn_blue()
	{
		float r = this.m_block_color.r - (3f - this.m_freeze_death_timer) * 0.8918f / 3f;
		float g = this.m_block_color.g - (3f - this.m_freeze_death_timer) * 0.30390003f / 3f;
		float b = this.m_block_color.b - (3f - this.m_freeze_death_timer) * 0.021599982f / 3f;
		float a = 1f;
		this.m_player_sprite.color = new Color(r, g, b, a);
	}
	
	/// <summary>
	/// The mercury height follows the remaining time. At timer 1.5 the height is 100 and the centre
	/// is at -94 + 50 = -44, so the bottom stays fixed at -94.
	/// </summary>
	private void lower_mercury()
	{
		float num = this.m_freeze_death_timer / 3f;
		float num2 = this.m_thermometer_scaling_factor * num;
		this.m_thermometer_mercury_transform.localScale = new Vector3(this.m_thermometer_mercury_transform.localScale.x, num2, this.m_thermometer_mercury_transform.localScale.z);
		this.m_thermometer_mercury_transform.localPosition = new Vector3(this.m_thermometer_mercury_transform.localPosition.x, this.m_thermometer_bottom_pos + num2 * 0.5f, this.m_thermometer_mercury_transform.localPosition.z);
	}
	
	/// <summary>
	/// Clears all progress when the player pauses: the frame and tap count both go back to 0.
	/// </summary>
	private void refreeze()
	{
		if (this.m_sprite_state <= 5)
		{
			this.m_sprite_state = 0;
			this.m_block_sprite.SetFrame(this.m_sprite_state);
			this.m_tap_count = 0;
		}
	}
	
	/// <summary>
	/// Later calls do nothing, so a bomb, a tap and the timeout can't start the break twice. The
	/// animation plays on from the current crack frame.
	/// </summary>
	public void break_ice(bool bomb_break = false)
	{
		if (this.m_already_destroyed)
		{
			return;
		}
		this.m_already_destroyed = true;
		this.m_bomb_break = bomb_break;
		this.m_block_sprite.PlayFromFrame(this.m_sprite_state);
	}
	
	private void finish_breaking_ice()
	{
		game_manager.world_audio_script.play(this.channel_properties_shatter);
		game_manager.world_audio_script.stop(this.channel_properties_hit);
		this.m_attached_cannon.unfreeze_cannon();
		// Each shard gets a random sign, even odds, that sets both its sideways direction and its
		// spin. Its sideways and upward impulses are each drawn from 150000 to 220000.
		for (int i = 0; i < this.m_broken_pieces.Length; i++)
		{
			int num = (UnityEngine.Random.Range(0, 1000) < 500) ? 1 : -1;
			this.m_broken_pieces[i] = (UnityEngine.Object.Instantiate(this.m_prefab_broken_ice, base.transform.position + this.m_broken_pieces_start_positions[i], Quaternion.identity) as Transform);
			this.m_broken_pieces[i].rigidbody.AddForce(new Vector3((float)num * UnityEngine.Random.Range(150000f, 220000f), UnityEngine.Random.Range(150000f, 220000f), 0f), ForceMode.Impulse);
			this.m_broken_pieces[i].rigidbody.AddTorque(0f, 0f, (float)num * 500f);
			this.m_pieces_sprites[i] = this.m_broken_pieces[i].GetComponent<tk2dSprite>();
			this.m_pieces_sprites[i].SetSprite("world_3_common_collection_ice_block_piece_" + (i + 1));
		}
		// After 0.5 s, the shard alpha goes to 0 over 1 s, and then the shards are destroyed.
		Go.to(this, 1f, new GoTweenConfig().floatProp("broken_piece_alpha", 0f, false).setDelay(0.5f).onComplete(delegate(AbstractGoTween c)
		{
			this.reset_broken_pieces();
		}));
		// Must run before m_attached_cannon is cleared, because player_freeze_to_death detaches
		// the player from that cannon.
		if (this.m_freeze_death_timer < 0f && !this.m_bomb_break)
		{
			this.player_freeze_to_death();
		}
		// Clearing the cannon stops Update's logic for this block. m_already_destroyed stays true
		// until unhide_ice_block clears it on the next init.
		this.m_attached_cannon = null;
		this.m_already_destroyed = true;
		this.m_block_sprite.color = this.m_block_color;
		this.hide_ice_block();
		// Only a bomb break clears the blue tint here. The tap and auto-pilot paths clear it when
		// they call break_ice, and a freeze death leaves it.
		if (this.m_bomb_break)
		{
			this.m_player_sprite.color = new Color(1f, 1f, 1f, 1f);
		}
	}
	
	private void hide_ice_block()
	{
		base.transform.renderer.enabled = false;
		base.transform.collider.enabled = false;
		this.m_thermometer_tube_transform.renderer.enabled = false;
		this.m_thermometer_mercury_transform.renderer.enabled = false;
	}
	
	private void unhide_ice_block()
	{
		base.transform.renderer.enabled = true;
		base.transform.collider.enabled = true;
		// The tube and the destroyed flag are reset only when the block sprite exists. The mercury
		// scale itself is rescaled by lower_mercury on the next Update.
		if (this.m_block_sprite != null)
		{
			if (this.m_block_sprite.transform.position.x > 384f)
			{
				this.m_thermometer_tube_transform.position = new Vector3(base.transform.position.x - 170f, base.transform.position.y + 32f, base.transform.position.z);
			}
			else if (this.m_block_sprite.transform.position.x < 384f)
			{
				this.m_thermometer_tube_transform.position = new Vector3(base.transform.position.x + 170f, base.transform.position.y + 32f, base.transform.position.z);
			}
			this.m_thermometer_tube_transform.localScale = new Vector3(1f, 1f, 1f);
			this.m_thermometer_tube_transform.renderer.enabled = true;
			this.m_thermometer_mercury_transform.renderer.enabled = true;
			this.m_thermometer_scaling_factor = 200f;
			this.m_already_destroyed = false;
		}
	}
	
	private void player_freeze_to_death()
	{
		game_manager.current_level_manager.player_script.detach_from_object(this.m_attached_cannon.gameObject);
		debug_velvevio.log("killed by freezing to death in ice.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
		worlds_common_player.flurry_death_params flurry_death_params;
		flurry_death_params.world_number = ((int)game_manager.get_current_world()).ToString();
		flurry_death_params.level_number = ((int)game_manager.get_current_level()).ToString();
		// This death is logged under cause entry 21, with the index of the player's last cannon as
		// the cannon number.
		flurry_death_params.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[21];
		flurry_death_params.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();
		game_manager.current_level_manager.player_script.kill_player(flurry_death_params, false);
	}
	
	private void reset_broken_pieces()
	{
		// Assumes all five slots were filled by finish_breaking_ice, which always runs before this
		// callback.
		for (int i = 0; i < this.m_broken_pieces.Length; i++)
		{
			UnityEngine.Object.Destroy(this.m_broken_pieces[i].transform.gameObject);
		}
	}
}
