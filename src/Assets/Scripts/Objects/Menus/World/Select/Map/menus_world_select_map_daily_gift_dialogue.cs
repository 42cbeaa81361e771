/*
 * Runs a slot wheel of six power-up icons that cycle through fixed slot positions and slow down
 * until one stops in the centre slot and is awarded. initialize dims and disables the dialog's OK
 * button. Start builds and shuffles the icons and starts spin_wheel, which re-arms itself from one
 * item's tween until the step time reaches SPIN_TIME_END. award_prize then runs and starts
 * on_spin_music_done, which waits out the fanfare and re-enables OK. Pressing OK destroys the
 * icons and the dialog and sets the map state to DONE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class menus_world_select_map_daily_gift_dialogue : MonoBehaviour
{
	public AudioClip m_fanfare;
	public AudioClip m_spin;	
	game_data_manager.power_ups type;

	private Transform m_transform;
	private float m_spin_time;
	/// <summary>
	/// Float between 5 and 30 set in Start; while it is above zero, spin_wheel keeps the step time
	/// at SPIN_TIME_START and counts it down once per step.
	/// </summary>
	private float m_spins_to_hold;
	/// <summary>
	/// The centre slot, with the largest scale (256) and the front-most z; the item resting here
	/// when the wheel stops wins.
	/// </summary>
	private const int WINNING_SLOT = 2;
	/// <summary>
	/// An index into slot_items, not a slot number; it is updated whenever an item moves into
	/// WINNING_SLOT.
	/// </summary>
	private int m_winning_item;	    
	private int m_min_multiplier;
	private int m_max_multiplier;
	private tk2dTextMesh m_prize_text;
	private tk2dSprite m_ok_sprite;
	private tk2dButton m_button;
	private tk2dSprite m_button_sprite;
	private tk2dTextMesh m_ok_text;
	private common_script_dialog_box_base m_box_base_script;

	private sound_player m_sound_script;
		
	private static readonly float SPIN_TIME_START			= 0.05f;
	private static readonly float SPIN_TIME_CHANGE		= 0.09f;
	private static readonly float SPIN_TIME_CLICK_BARRIER	= 0.35f;
	private static readonly float SPIN_TIME_END			= 0.5f;
	private static readonly float FADE_EXTENDER			= 2.0f;
	
	private static readonly Vector3 PRIZE_TEXT_POS	= new Vector3(-4, -125, -1);
	private static readonly Vector3 TEXT_SCALE		= new Vector3(168, 188, 1);
	
	/// <summary>
	/// Indexed by slot number. Slot 5 shares slot 2's x and y but sits behind it in z; items fade
	/// out on entering slot 4 and fade back in on entering slot 1, so once the wheel has turned,
	/// slot 5 only holds a faded item.
	/// </summary>
	private static readonly Vector3[] slot_positions = { 
															new Vector3( -8,	360,	-1),
															new Vector3( -8,	212,	-5),
															new Vector3( -8,	64,		-10),
															new Vector3( -8,	-84,	-5),
															new Vector3( -8,	-232,	-1),
															new Vector3( -8,	64,		10)
													   };
	/// <summary>
	/// Six, matching the six items Start creates; spin_wheel and the destroy loops index slot_items
	/// up to this count.
	/// </summary>
	private static int TOTAL_SLOTS	= slot_positions.Length;

	private static readonly float[] slot_scales =	{
														96,
														192,
														256,
														192,
														96,
														96
													};

	/// <summary>
	/// Parallel to powerup_type: entry n's sprite is loaded for entry n's power-up.
	/// </summary>
	private static readonly string[] POWERUP_LARGE_SPRITES = {
																constants.POWERUP_LARGE_SPRITES[0],
																constants.POWERUP_LARGE_SPRITES[2],
																constants.POWERUP_LARGE_SPRITES[3],
															 };
	
	private static readonly game_data_manager.power_ups[] powerup_type =	{
																				game_data_manager.power_ups.AUTO_PILOT,
																				game_data_manager.power_ups.MAGNET,
																				game_data_manager.power_ups.BOMB
																			};
    
    private worlds_common_script_audio_manager.channel_properties channle_fanfare = new worlds_common_script_audio_manager.channel_properties();
    private worlds_common_script_audio_manager.channel_properties channle_spin = new worlds_common_script_audio_manager.channel_properties();
    
	private class daily_gift_item
	{
		public Transform		icon;
		public int				multiplier_value;
		public tk2dTextMesh	    multiplier_text;
		public int				slot;
		public Vector3			position;
		public game_data_manager.power_ups	type;
	}
		
	/// <summary>
	/// Each item's slot field is the slot it occupies or is tweening toward, which differs from its
	/// list index once spinning starts.
	/// </summary>
	private List<daily_gift_item> slot_items = new List<daily_gift_item>();

  	/// <summary>
  	/// Keeps OK disabled, its sprite hidden and its colours at half alpha until on_spin_music_done
  	/// restores them; Start gives the minimum to one copy of each power-up and the maximum to the
  	/// other.
  	/// </summary>
  	public void initialize(tk2dSprite ok_sprite, tk2dTextMesh ok_text, tk2dSprite button_sprite, tk2dButton button,
	int min_multiplier = 1, int max_multiplier = 3)
	{
		m_ok_sprite = ok_sprite;
		m_ok_text = ok_text;
		m_button_sprite = button_sprite;
		m_button = button;
		m_min_multiplier = min_multiplier;
		m_max_multiplier = max_multiplier;
		
		//disable default button functionality
		m_button.disable();
		
		m_ok_sprite.enabled = false;
		m_button_sprite.color = new Color (m_button_sprite.color.r, m_button_sprite.color.g, m_button_sprite.color.b, 0.5f);
		m_ok_text.color = new Color (m_ok_text.color.r, m_ok_text.color.g, m_ok_text.color.b, 0.5f);
		m_ok_text.Commit();
	}
	
	void Awake()
	{
		m_box_base_script = this.GetComponent<common_script_dialog_box_base>();
	}
	
	// Use this for initialization
	void Start ()
	{
        // Clips loaded by name here are replaced by load_complete when the sound_player reports
        // using_sound and its load finishes.
        channle_fanfare.audio_clip = Resources.Load("daily_gift_fanfare") as AudioClip;
        channle_fanfare.single_channel = true;
        channle_fanfare.is_sound_effect = true;
        channle_fanfare.is_loop = false;
     
		channle_spin.audio_clip = Resources.Load("daily_gift_spin") as AudioClip;
        channle_spin.single_channel = false;
        
		m_sound_script = this.gameObject.AddComponent<sound_player>();
		m_sound_script.m_clip_name = sound_player.sound_clip.daily_gift_fanfare;
		m_sound_script.m_secondary_clip_name = sound_player.sound_clip.daily_gift_spin;
		
		if(m_sound_script.using_sound)
		{
			m_sound_script.load( load_complete );
		}
		
		m_transform = this.transform;
		
		// Load the text mesh resource
		Object flower_resource = Resources.Load( "menus_common_prefabs_text_mesh" );
	
		m_prize_text = (Instantiate( flower_resource, this.transform.position, Quaternion.identity ) as
					 GameObject).GetComponent<tk2dTextMesh>();
		m_prize_text.anchor = TextAnchor.MiddleCenter;
		m_prize_text.transform.parent = this.transform;
		m_prize_text.transform.localPosition = PRIZE_TEXT_POS;
		m_prize_text.transform.localScale = TEXT_SCALE;
		m_prize_text.gameObject.SetActive( false );
		
		int index = 0;
		
		// Runs three times with i = 0, 2, 4: the first pass bumps i to 1 so doubling gives 2, then
		// 4, then 8 ends it. Each pass fills slots i and i+1 with one power-up, e.g. min 1 and max
		// 3 give x1 and x3 copies.
		for( int i = 0; i <= 4; i *= 2 )
		{
			Object icon_resource = Resources.Load( POWERUP_LARGE_SPRITES[ index ] );
			
			GameObject temp_i1 = Instantiate( icon_resource ) as GameObject;
			GameObject temp_i2 = Instantiate( icon_resource ) as GameObject; 
				
			daily_gift_item i1 = new daily_gift_item();
			i1.icon = temp_i1.transform;
			i1.icon.position = m_transform.position + slot_positions[ i ];
			i1.icon.localScale = new Vector3( slot_scales[ i ], slot_scales[ i ], 1 );
			i1.slot = i;
			i1.type = powerup_type[index];
			i1.multiplier_value = m_min_multiplier;
			i1.multiplier_text = create_multiplier_text( i1.multiplier_value.ToString( ), flower_resource, i1.icon.transform );
				
			daily_gift_item i2 = new daily_gift_item();
			i2.icon = temp_i2.transform;
			i2.icon.position = m_transform.position + slot_positions[ i + 1 ];
			i2.icon.localScale = new Vector3( slot_scales[ i + 1 ], slot_scales[ i + 1 ], 1 );
			i2.slot = i + 1;
			i2.type = powerup_type[index];
			i2.multiplier_value = m_max_multiplier;
			i2.multiplier_text = create_multiplier_text( i2.multiplier_value.ToString( ), flower_resource, i2.icon.transform );
			
			if( i == 0 )
				i = 1;

			slot_items.Add( i1 );
			slot_items.Add( i2 );
			
			index++;
		}
		
		// Icons stay where they were placed; the first spin_wheel tween carries each to the
		// position after its new slot number.
		shuffle_slots();
		
		m_spin_time = SPIN_TIME_START;
		// e.g. 7.3 gives nine steps at 0.05 s: the hold counts 7.3 down to -0.7, and only the step
		// after it has dropped to zero or below starts adding SPIN_TIME_CHANGE.
		m_spins_to_hold = (Random.value * 25.0f ) + 5.0f;
        spin_wheel();
	}
	
	public void shuffle_slots()
	{
	    // Fisher-Yates shuffle: the int overload of Random.Range excludes its upper bound, so k
	    // covers 0..n, and each swap rewrites both items' slot fields to their new indices.
	    int n = slot_items.Count;

	    while(n > 1) 
	    {
	        n--;
	        int k = UnityEngine.Random.Range(0,n+1);
	        daily_gift_item temp = slot_items[k];
	        
	        slot_items[k] = slot_items[n];
	        slot_items[k].slot = k;
	        
	        slot_items[n] = temp;
	        slot_items[n].slot =  n;
	    }
	}
	
	private tk2dTextMesh create_multiplier_text( string value, Object mesh_resource, Transform parent )
	{
		// Parented to the icon, so the text moves and scales with it; the local offset (0.6, -0.3)
		// is in the icon's scaled units, placing it toward the icon's lower right.
		tk2dTextMesh text =  (Instantiate(mesh_resource, parent.position, Quaternion.identity) as GameObject).GetComponent<tk2dTextMesh>();
		
		text.anchor = TextAnchor.LowerRight;
		text.transform.parent = parent;
		text.transform.localPosition = new Vector3( 0.6f, -0.3f, 0 );
		
		text.transform.localScale = new Vector3( 1, 1, 1 );
		text.gameObject.SetActive( true );
		
		text.text = "x" + value;
		text.Commit( );
		
		text.gameObject.AddComponent<menus_common_script_maskable>();
		
		return text;
	}
	
	public void load_complete()
	{
		// The fanfare clip set here also decides how long on_spin_music_done waits.
		m_fanfare = m_sound_script.get_audio_clip();
		m_spin = m_sound_script.get_second_audio_clip();
		
        channle_fanfare.audio_clip = m_fanfare;
        channle_spin.audio_clip = m_spin;
	}
	
	void spin_wheel()
	{
		// The check comes before any tween is started, so the call that finds the duration at or
		// past 0.5 only awards and moves nothing.
		if( m_spin_time >= SPIN_TIME_END )
		{
			// We are done
			award_prize( );
			
			return;
		}
		
		game_manager.world_audio_script.play( channle_spin );
		
		for( int i = 0; i < TOTAL_SLOTS; i++ )
		{
			// Every item moves one slot forward each step, wrapping slot 5 back to 0.
			int target_slot = slot_items[ i ].slot + 1;
			if( target_slot > TOTAL_SLOTS - 1 )
			{
				target_slot = 0;
			}
			
			// Start the tween of the item
			GoTweenConfig spin_config = new GoTweenConfig( ).setEaseType( GoEaseType.Linear ).position( m_transform.position + slot_positions[ target_slot ], false ).scale( slot_scales[ target_slot ], false );
		
			// If we are past the barrier, ease into the stop
			if( m_spin_time >= SPIN_TIME_CLICK_BARRIER )
			{
				spin_config.setEaseType( GoEaseType.SineIn );
			}
			
			// If it is the first position then call spin_wheel
			if( i == 0 )
			{
				// Every item's tween has the same duration, so item 0's completion marks the end
				// of the whole step.
				spin_config.onComplete( c => spin_wheel( ) );
			}
			
			Go.to( slot_items[ i ].icon, m_spin_time, spin_config ).m_ignore_gameplay_pause = true;
			
			// Fading out takes half a step and fading in takes two, so an icon is gone halfway
			// into slot 4 and reappears gradually after entering slot 1.
			if( target_slot == 4 )
			{
				GoTweenConfig fade_config = new GoTweenConfig( ).materialColor( new Color( 1, 1, 1, 0 ), GoMaterialColorType.Color, false );
				Go.to( slot_items[ i ].icon.renderer.material, m_spin_time / FADE_EXTENDER, fade_config ).m_ignore_gameplay_pause = true;
				
				slot_items[ i ].multiplier_text.gameObject.SetActive( false );
			} else if( target_slot == 1 )
			{
				GoTweenConfig fade_config = new GoTweenConfig( ).materialColor( new Color( 1, 1, 1, 1 ), GoMaterialColorType.Color, false );
				Go.to( slot_items[ i ].icon.renderer.material, m_spin_time * FADE_EXTENDER, fade_config ).m_ignore_gameplay_pause = true;
				
				slot_items[ i ].multiplier_text.gameObject.SetActive( true );
			}
			
			// Set the new slot
			slot_items[ i ].slot = target_slot;
			
			if( target_slot == WINNING_SLOT )
			{
				m_winning_item = i;
			}
		}
		
		// Once the hold is used up, each step adds 0.09 s until SPIN_TIME_END is reached.
		if( m_spins_to_hold > 0 )
		{
			m_spins_to_hold--;
		} else {
			m_spin_time += SPIN_TIME_CHANGE;
		}
	}
	
	void award_prize()
	{
	    game_manager.world_audio_script.play( channle_fanfare );

		// Waits for the fanfare started just above before OK and the map music come back.
		StartCoroutine( "on_spin_music_done" );
		
		game_data_manager.power_ups powerup = slot_items[ m_winning_item ].type;
		// The prize is the winning item's power-up at that item's multiplier, either the min or
		// the max given to initialize.
		game_manager.add_power_ups( powerup, slot_items[ m_winning_item ].multiplier_value );
		
		m_prize_text.text = locale.POWERUP_NAMES[(int)powerup];
		m_prize_text.Commit();
		m_prize_text.gameObject.SetActive(true);
		
		GoTweenConfig text_config	= new GoTweenConfig().setEaseType(GoEaseType.Punch).scale( 1.75f, false).setIterations(1, GoLoopType.PingPong);

		Go.to(m_prize_text.transform, 0.75f, text_config).m_ignore_gameplay_pause = true;
		
		// Only the winner's icon and text stay on screen next to the prize name.
		for( int i = 0; i < TOTAL_SLOTS; i++ )
		{
			if( i != m_winning_item )
			{
				DestroyObject(slot_items[i].icon.gameObject);
				DestroyObject(slot_items[i].multiplier_text.gameObject);
			}
		}
		
		// The prize is granted and saved here, so it does not depend on the player pressing OK.
		game_manager.save_user_data();
		
		// destroy the gift button
		DestroyObject( GameObject.Find("daily_gift") );
	}
		
	public void ok_button()
	{
		close_dialogue();
	}
	
    IEnumerator on_spin_music_done()
    {
		// Time.realtimeSinceStartup ignores Time.timeScale, so the wait runs its full length even
		// if gameplay time is scaled or stopped.
		float end_time = Time.realtimeSinceStartup + channle_fanfare.audio_clip.length;

        while( Time.realtimeSinceStartup < end_time )
        {
            yield return null;
        }
		
		game_manager.world_audio_script.resume_stream_channel();
		
		m_ok_sprite.enabled = true;
		
		m_button.enable();
		m_ok_text.color = new Color (m_ok_text.color.r, m_ok_text.color.g, m_ok_text.color.b, 1.0f);
		m_ok_text.Commit();
		m_button_sprite.color = new Color (m_button_sprite.color.r, m_button_sprite.color.g, m_button_sprite.color.b, 1.0f);
		
		// Subscribed only after the wait, so this handler is not attached to the button until the
		// fanfare has finished.
		m_box_base_script.button_1_button_script.ButtonPressedEvent += (source) => ok_button();
    }
  
	void close_dialogue()
	{
		// Destroy Icons
		for( int i = 0; i < TOTAL_SLOTS; i++ )
		{
			// Losing icons were destroyed in award_prize; Unity's overloaded null comparison
			// treats destroyed objects as null, so this only removes the winner.
			if( slot_items[ i ].icon != null )
			{
				DestroyObject( slot_items[ i ].icon.gameObject );
				DestroyObject( slot_items[ i ].multiplier_text.gameObject  );
			}
		}
		
		// Destroy ourselves
		final_destroy();
	}
	
	void final_destroy()
	{
		menus_world_select_map_script map_script = FindObjectOfType(typeof(menus_world_select_map_script)) as menus_world_select_map_script;
		// DONE is the state the map's Facebook button checks every frame before enabling itself.
		map_script.current_state = menus_world_select_map_script.MAP_STATE.DONE;

		DestroyObject( this.gameObject );
	}
}
