/*
 * A pickup that grants a powerup and shows a one-time tutorial the first time a magnet, bomb or
 * auto-pilot is collected. Start removes the pickup when the level already has a best score
 * (unless it is disco) or when its tutorial is already completed; otherwise it prepares the sound
 * and looks up the HUD scrollbar. Trigger callbacks run test_if_should_collect, which starts
 * collect_powerup for the player or for a vehicle carrying the player. Disco immediately spawns
 * the scrollbar's disco powerup, while the other types play a sound and call StartTutorial, which
 * tweens the pickup onto a scrollbar button. When the tween ends, Update calls
 * CreateTutorialDialogAndButton to show a dialog, a button and a tap hint, and pressing that
 * button runs EndTutorial, which spawns the real powerup and removes everything else.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class worlds_common_script_collected_powerup : MonoBehaviour
{
	public  game_data_manager.power_ups m_powerup;
	const float FREEZE_TIME = 0.25f;
	public AudioClip m_audio_clip;
	SphereCollider m_box_collider;
	worlds_common_script_audio_manager.channel_properties m_channel_properties = new worlds_common_script_audio_manager.channel_properties();
	const float BALL_ROTATION_SPEED = 90f;
	Transform m_disco_beams;
	
	private static Transform ms_hud_coin_transform = null;
	
	// Used for the power up tutorial.
	const float TUTORIAL_BUTTON_OFFSET_Z  = 15f;
	/// <summary>
	/// Length in seconds of the arc tween; StartTutorial also uses its value as the starting scale.
	/// </summary>
	const float TUTORIAL_ARC_MOTION_DURATION 	= 1.5f;
	GameObject m_tutorial_button;
	GameObject m_tutorial_button_icon;
	GameObject m_tutorial_tap;
	GameObject m_tutorial_dialog;
	bool m_tutorial_active 				= false;
	int m_tutorial_icon_id 				= -1;
	bool m_tutorial_button_reached 		= false;
	GoTweenConfig m_tutorial_motion_config;
	worlds_common_script_hud_scrollbar m_scrollbar;
	
	void Start() 
	{
		bool tutorial_already_completed = false;
		
		// Destroy takes effect at the end of the frame, so the rest of Start still runs for a
		// pickup removed here.
		if(game_manager.get_best_score_for_level(game_manager.get_current_world(), game_manager.get_current_level()) > 0 &&
		   m_powerup != game_data_manager.power_ups.DISCO)
		{
			// This powerup (except disco) does not work on scored levels, so destroy it now.
			GameObject.Destroy(gameObject);
		}
		
		switch (m_powerup)
		{
		case game_data_manager.power_ups.MAGNET:
			tutorial_already_completed = game_manager.instance.has_completed_tutorial (game_data_manager.tutorial_types.POWERUP_MAGNET);
			break;
		case game_data_manager.power_ups.BOMB:
			tutorial_already_completed = game_manager.instance.has_completed_tutorial (game_data_manager.tutorial_types.POWERUP_BOMB);
			break;
		case game_data_manager.power_ups.AUTO_PILOT:
			tutorial_already_completed = game_manager.instance.has_completed_tutorial (game_data_manager.tutorial_types.POWERUP_AUTO_PILOT);
			break;
		// Disco and any other type leave the flag false, so they are never removed because of a
		// finished tutorial.
		default:
			break;
			
		}
		
		if (tutorial_already_completed)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		
		// Cache this when we start, because we could have destroyed ourselves due to the above conditions, which invalidates Awake().
		if(GetComponent<sound_player>().using_sound)
		{
			// The clip is assigned later, in load_complete, when the sound_player invokes this
			// callback.
			GetComponent<sound_player>().load(new sound_player.call_back_delegate(load_complete));
		}
		else
			m_channel_properties.audio_clip = m_audio_clip;
		
		m_channel_properties.single_channel = true;
		m_channel_properties.m_is_coin 		= true;
		
		m_box_collider = GetComponent<SphereCollider>();
		
		if(ms_hud_coin_transform == null)
			ms_hud_coin_transform = game_manager.current_level_manager.hud_coin.transform;
		
		// If it is disco get the beam and rotate it
		if (m_powerup == game_data_manager.power_ups.DISCO)
			m_disco_beams = transform.FindChild("lightbeams");
			
		m_scrollbar = FindObjectOfType(typeof(worlds_common_script_hud_scrollbar)) as worlds_common_script_hud_scrollbar;
		
		if (m_scrollbar == null)
		{
			debug_velvevio.log("Faild to find the hud scrollbar", false);
		}
	}
	
	
	void Update()
	{
		// rotate powerup beams
		if( m_disco_beams != null )
		{
			m_disco_beams.Rotate(Vector3.forward, Time.deltaTime * -BALL_ROTATION_SPEED);
		}
		
		if (m_tutorial_button_reached)
		{
			// A magnet's dialog waits until the player state is FALLING; the other powerups show
			// it as soon as the tween ends.
			if (m_powerup == game_data_manager.power_ups.MAGNET)
			{
				if (game_manager.current_level_manager.player_script.get_player_state () == worlds_common_player.player_state.FALLING)
				{
					CreateTutorialDialogAndButton();
				}
			}
			else
				CreateTutorialDialogAndButton();
			
		}
	}
	
	public void load_complete()
	{
		m_audio_clip 					= GetComponent<sound_player>().get_audio_clip();
		m_channel_properties.audio_clip = m_audio_clip;
	}
	
	
	// We need to turn off the cointrigger if no one is looking
	void OnTriggerEnter(Collider collider_event)
	{	
		// Triggers are ignored while the pickup's renderer is not visible to any camera.
		if(!gameObject.renderer.isVisible)
			return;
		
		// An "obj_act" trigger re-enables this component so Update runs again; any other collider
		// is checked for collection.
		if(collider_event.CompareTag("obj_act"))
		{
			if(enabled == false)
				enabled = true;
		}
		else
		{
			test_if_should_collect(collider_event);
		}
	}
	
	void OnTriggerExit(Collider collider_event)
	{		
		if(collider_event.CompareTag("obj_act"))
		{
			// Leaving an "obj_act" trigger disables the component only while the pickup is also
			// off screen; any other exiting collider can still collect it.
			if(!gameObject.renderer.isVisible && enabled == true )
				enabled = false;
		}
		else
		{
			test_if_should_collect(collider_event);
		}
	}
		
	/// <summary>
	/// Collection accepts four cases: a player that is not dead, a bubble whose "soapy_reflection"
	/// child has a FixedJoint, a mining cart or ski lift with the player attached, or a lunar
	/// lander part that resolves to a lander with the player attached.
	/// </summary>
	void test_if_should_collect(Collider collider_event)
	{
		// Collect Powerup
		if(collider_event.CompareTag("Player") && collider_event.GetComponent<worlds_common_player>().get_player_state() != worlds_common_player.player_state.DEAD)
		{
			StartCoroutine(collect_powerup());
		}
		else if(collider_event.CompareTag("bubble") && 
			collider_event.gameObject.transform.FindChild("soapy_reflection").GetComponent<FixedJoint>() != null)
		{
			StartCoroutine(collect_powerup());
		}
		else if((collider_event.CompareTag("mining_cart") || collider_event.CompareTag("ski_lift")) && 
			collider_event.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
		{
			StartCoroutine(collect_powerup());
		}
		else if(collider_event.CompareTag("lunar_lander") || collider_event.CompareTag("lunar_lander_foot"))
		{
			Transform ll_trans = collider_event.transform;
			// The helper takes the transform by reference and may replace it, so a hit on a foot
			// is checked against the transform it returns, and collection also needs the helper to
			// return true.
			if(worlds_common_script_vehicle_lunar_lander.lunar_lander_transform(ref ll_trans) &&
			   ll_trans.GetComponent<worlds_common_script_vehicle_base>().m_is_player_attached)
			{
				StartCoroutine(collect_powerup());
			}
		}
	}
	
	public IEnumerator collect_powerup()
	{
		// Forces the component on so Update keeps polling for the tutorial flag even if
		// OnTriggerExit had disabled it.
		enabled = true;
			
		// Disco skips the tutorial: it spawns the scrollbar's disco powerup, looked up here
		// instead of taken from m_scrollbar, and removes the pickup.
		if (m_powerup == game_data_manager.power_ups.DISCO)
		{
			worlds_common_script_hud_scrollbar hud_script = FindObjectOfType<worlds_common_script_hud_scrollbar>();
			Instantiate(hud_script.m_disco_powerup);
			Destroy(gameObject);
			yield break;
		}
		
		
		// Turning off the collider stops further trigger callbacks from starting this coroutine
		// again.
		m_box_collider.enabled = false;
		transform.GetChild(0).gameObject.SetActive(false);
		
		// Existing tweens and the rotate script are removed so nothing else moves the transform
		// while the tutorial tween animates it.
		Go.killAllTweensWithTarget(transform);
		Destroy(gameObject.GetComponent<worlds_common_script_rotate>());
		
		game_manager.world_audio_script.play(m_channel_properties);		
		
		StartTutorial();			
	}
	
	void OnBeforeSkrim()
	{
		
		// Only the button, its icon and the tap are hidden; the dialog is left as it is.
		if (m_tutorial_active)
		{
			m_tutorial_button_icon.SetActive(false);
			m_tutorial_tap.SetActive(false);
			m_tutorial_button.SetActive(false);
		}
		
	}
	
	void OnAfterSkrim()
	{
		if (m_tutorial_active)
		{
			m_tutorial_tap.SetActive(true);
			m_tutorial_button.SetActive(true);
			m_tutorial_button_icon.SetActive(true);
		}
	}

	/// <summary>
	/// Reached by name through the tutorial button's messageName, which
	/// CreateTutorialDialogAndButton sets to "EndTutorial".
	/// </summary>
	private void EndTutorial()
	{
		// Instantiate the corresponding button.
		switch (m_powerup)
		{
		case game_data_manager.power_ups.MAGNET:
			Instantiate(m_scrollbar.m_magnet_powerup, Vector3.zero, Quaternion.identity);
			
			// Destroy the tutorial tap.
			Destroy(m_tutorial_tap);
			break;
		case game_data_manager.power_ups.AUTO_PILOT:
			Instantiate(m_scrollbar.m_autopilot_powerup, Vector3.zero, Quaternion.identity);
			
			Vector3 player_pos = game_manager.current_level_manager.player_object.transform.position;
			worlds_common_script_tutorial_tap this_tap = m_tutorial_tap.GetComponent<worlds_common_script_tutorial_tap>();
			// For auto-pilot the existing tap is kept and re-aimed at the player, 2 units lower on
			// z, no longer ignoring pause, and destroyed after a touch or after the auto-pilot's
			// lifetime.
			this_tap.align_to_object_center(new Vector3(player_pos.x, player_pos.y, player_pos.z - 2f));
			this_tap.ignore_pause = false;
			this_tap.destroy_after_touch = true;
			this_tap.start_tutorial();
			this_tap.destroy_timer = worlds_common_auto_pilot.LIFETIME;
			break;
		case game_data_manager.power_ups.BOMB:
			Instantiate(m_scrollbar.m_bomb_powerup, Vector3.zero, Quaternion.identity);
			
			// Destroy the tutorial tap.
			Destroy(m_tutorial_tap);
			break;
		default:
			debug_velvevio.log ("EndTutorial, invalid powerup type", false);
			return;
		}
		
		worlds_common_script_scrolling_powerup_button script = m_tutorial_button.GetComponent<worlds_common_script_scrolling_powerup_button>();
		// Takes back the single unit the tutorial button was given through set_owned_amount(1).
		script.remove_one_from_owned ();
		
		m_tutorial_active = false;
		m_tutorial_button_reached = false;
		
		// Destroy... I know this seems redundant.
		Destroy (m_tutorial_button_icon);
		Destroy (m_tutorial_button);
		Destroy (m_tutorial_dialog);
		// Destroying this object is also deferred to the end of the frame, so the input and
		// scrollbar restoration below still run.
		Destroy (gameObject);
		
		// Let's unpause the game as part of clean-up.
		game_manager.current_level_manager.player_script.m_is_listening_for_input = true;
		
		// And enable the scrollbar buttons.
		m_scrollbar.enable_all_buttons();
	}
	
	private void StartTutorial()
	{
		if (m_scrollbar == null)
			return;
		
		// Let's do this motion. Set it up.
		m_tutorial_motion_config = new GoTweenConfig();
		m_tutorial_motion_config.setEaseType(GoEaseType.SineInOut);
		// Local position zero is the button's own position, because the pickup is reparented to
		// that button before the tween starts.
		m_tutorial_motion_config.localPosition(Vector3.zero);
		
		// How high is the power up when collected? Arc higher by how much?
		const float TUTORIAL_MIDDLE_SCALE = 3f;
		List<Vector3> scale_list = new List<Vector3>();
		// The scale path goes from 1.5 up to 3 at the top of the arc and down to 0.5 (1.5 divided
		// by 3), along a spline over the 1.5-second tween.
		scale_list.Add(new Vector3(TUTORIAL_ARC_MOTION_DURATION, TUTORIAL_ARC_MOTION_DURATION, TUTORIAL_ARC_MOTION_DURATION));
		scale_list.Add(new Vector3 (TUTORIAL_MIDDLE_SCALE, TUTORIAL_MIDDLE_SCALE, TUTORIAL_MIDDLE_SCALE));
		scale_list.Add(new Vector3(TUTORIAL_ARC_MOTION_DURATION / TUTORIAL_MIDDLE_SCALE, TUTORIAL_ARC_MOTION_DURATION / TUTORIAL_MIDDLE_SCALE, TUTORIAL_ARC_MOTION_DURATION / TUTORIAL_MIDDLE_SCALE));
		
		var spline_path = new GoSpline(scale_list);
		m_tutorial_motion_config.scalePath(spline_path);
		
		// And, finally, we're all set, let's see the cool stuff...
		m_tutorial_active = true;
		
		// And get the corresponding button object to animate towards.
		switch(m_powerup)
		{
		case game_data_manager.power_ups.MAGNET:
			// The ids index list_powerup_button_scripts directly and m_icons with one subtracted,
			// so a magnet uses button 2 and icon 1.
			m_tutorial_icon_id = 2;
			break;
		case game_data_manager.power_ups.AUTO_PILOT:
			m_tutorial_icon_id = 1;
			break;
		case game_data_manager.power_ups.BOMB:
			m_tutorial_icon_id = 3;
			break;
		default:
			debug_velvevio.log ("StartTutorial, invalid powerup type", false);
			return;
		}
		
		// Pause the game and reparent the power up to the animation path.
		game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
		// Input stays off until EndTutorial turns it back on.
		transform.parent = m_scrollbar.list_powerup_button_scripts[m_tutorial_icon_id].transform;
		
		// Once we get to the end, flag it so Update shows the dialog box.
		m_tutorial_motion_config.onComplete(c => {
			m_tutorial_button_reached = true;
		});
		
		// The tween only sets the flag; the dialog is built later from Update so that a magnet can
		// wait for the player to be falling.
		Go.to(transform, TUTORIAL_ARC_MOTION_DURATION, m_tutorial_motion_config);
	}
	
	private void CreateTutorialDialogAndButton()
	{
		// The update method may call this multiple times before it is destroyed. So, unlock, so we don't again.
		m_tutorial_button_reached = false;
		
		// Hides the pickup's mesh while the object stays alive as the target of the tutorial
		// button's message.
		GetComponent<MeshRenderer>().enabled = false;
			
		// Disable the scrollbar buttons - prevent accidents.
		m_scrollbar.disable_all_buttons();
		
		// Create the dialog box.
		m_tutorial_dialog = game_db.instance.create_dialog_with_message(true,"dialogs/dialog_box_simple_burst");
		common_script_dialog_box_base dscript = m_tutorial_dialog.GetComponent<common_script_dialog_box_base>();
		// The powerup's enum value indexes the name, description and large-sprite tables, so those
		// tables must follow the enum order.
		dscript.setup_as_large_buttonless (locale.POWERUP_NAMES[(int)m_powerup], locale.COLLECTIBLE_DESCRIPTIONS[(int)m_powerup], constants.POWERUP_LARGE_SPRITES[(int)m_powerup]);
		
		// Create the button.
		worlds_common_script_scrolling_powerup_button button_script = m_scrollbar.list_powerup_button_scripts[m_tutorial_icon_id];
		// The button copy sits 15 units lower on z than the real scrollbar button, and its icon
		// sits one unit lower still.
		Vector3 tutorial_button_position = new Vector3(button_script.transform.position.x, button_script.transform.position.y, button_script.transform.position.z - TUTORIAL_BUTTON_OFFSET_Z);
		m_tutorial_button = Instantiate(m_scrollbar.m_scrolling_powerup_button_prefab, tutorial_button_position, Quaternion.identity) as GameObject;
		
		m_tutorial_button_icon = Instantiate(m_scrollbar.m_icons[m_tutorial_icon_id - 1], new Vector3(tutorial_button_position.x, tutorial_button_position.y, tutorial_button_position.z - 1f), Quaternion.identity) as GameObject;
		m_tutorial_button_icon.transform.parent = m_tutorial_button.transform;
		
		
		tk2dButton t_script 		 = m_tutorial_button.GetComponent<tk2dButton>();
		// Pressing the copy sends "EndTutorial" to this pickup; the copy is set to this powerup
		// type and given one owned unit.
		t_script.targetObject 		 = gameObject;
		t_script.messageName 		 = "EndTutorial";
		worlds_common_script_scrolling_powerup_button p_script = m_tutorial_button.GetComponent<worlds_common_script_scrolling_powerup_button>();
		p_script.set_powerup_type	 (m_powerup);
		p_script.set_owned_amount	 (1);
		p_script.enable_button		 (false);
		
		// Create the tap.
		m_tutorial_tap = Instantiate (Resources.Load ("menus_common_prefab_tutorial_tap")) as GameObject;
		if (m_tutorial_tap != null)
		{
			worlds_common_script_tutorial_tap tap_script = m_tutorial_tap.GetComponent<worlds_common_script_tutorial_tap>();
			tap_script.align_to_object_center(new Vector3(tutorial_button_position.x, tutorial_button_position.y, tutorial_button_position.z - 2f));
			// This tap is set to ignore pause; EndTutorial clears that setting when it reuses the
			// tap for auto-pilot.
			tap_script.ignore_pause = true;
			tap_script.start_tutorial();			
		}
		else
			debug_velvevio.log("CreateTutorialDialogAndButton, Faild to load a prefab", false);
	
		// And get rid of this pile of script.
		m_tutorial_motion_config = null;
		
		// This tutorial has effectively been shown, so let's track that.
		switch(m_powerup)
		{
		// Recording completion here makes Start destroy later pickups of the same type before
		// their tutorial can run.
		case game_data_manager.power_ups.MAGNET:
			game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.POWERUP_MAGNET);
			break;
		case game_data_manager.power_ups.AUTO_PILOT:
			game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.POWERUP_AUTO_PILOT);
			break;
		case game_data_manager.power_ups.BOMB:
			game_manager.instance.set_tutorial_as_completed(game_data_manager.tutorial_types.POWERUP_BOMB);
			break;
		default:
			break;
		}
	}
}
