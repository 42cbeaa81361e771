/*
 * Drives the level HUD's star progress meter and the optional beat-me challenger panel. Start
 * clones the mask, reads the level's maximum score, and shows any recent score on the meter. When
 * the Facebook database reports success, it asks game_db for a player to beat. The callback either
 * builds the beat-me panel or clears has_fb_challenger, and with a valid server session it also
 * shows an error dialog that blocks input until error_ok runs. update_star_meter tweens the mask
 * along the bar, and check_for_full_star fires each star when its threshold is crossed.
 */
using UnityEngine;
using System.Collections.Generic;

public class worlds_common_script_hud : MonoBehaviour
{
	/// <summary>
	/// The mask's x runs from MASK_START_POS through the STAR1, STAR2 and STAR3 positions as the
	/// score ratio rises.
	/// </summary>
	private static readonly Vector3 MASK_POS 		= new Vector3(-278, 61, -2);
	private const float HUD_OFFSET 					= 120.0f;
	private const float MASK_START_POS 				= -264.0f;
	private const float STAR1_POS 					= -244.0f;
	private const float STAR2_POS 					= -202.0f;
	private const float STAR3_POS 					= -164.0f;
	private const float STAR_FILL_TIME 				= 0.2f;
	
	public 	GameObject 								m_mask_object;
	public 	GameObject 								m_star1;
	public 	GameObject 								m_star2;
	public 	GameObject 								m_star3;
	public	GameObject								m_beatme_panel_prefab;
	private static readonly Vector3 BEAT_ME_PANEL_STARTPOS = new Vector3(-150, -400, 100);
	public  worlds_common_hud_star 					m_star_1_script;
			worlds_common_hud_star 					m_star_2_script;
			worlds_common_hud_star 					m_star_3_script;
			Transform 								m_progress_mask;
			float 									m_original_progress_mask_z;
			float									m_highest_score_possible;
			/// <summary>
			/// -1 means the meter was never updated; update_star_meter treats it as 0.
			/// </summary>
			float 									m_last_ratio 					= -1;
	public 	player_info 							beat_me_player_db_info 			= new player_info();
			GameObject 								beatme_panel;
			GameObject 								m_network_error_box = null;
	
	void Awake()
	{
		m_star_1_script = m_star1.GetComponent<worlds_common_hud_star>();
		m_star_2_script = m_star2.GetComponent<worlds_common_hud_star>();
		m_star_3_script = m_star3.GetComponent<worlds_common_hud_star>();
	}
	
	void Start()
    {
		GameObject progress_mask = GameObject.Instantiate(m_mask_object) as GameObject;
		m_progress_mask = progress_mask.transform;
		m_progress_mask.parent = this.transform;
		m_progress_mask.localPosition = MASK_POS;
		m_progress_mask.localScale = new Vector3(192, 64, 1);	
		// Meter ratios are the recent score divided by this level maximum.
		m_highest_score_possible = constants.SCORE_LEVEL_MAX[game_manager.get_level_index(game_manager.get_current_world(), game_manager.get_current_level())];
		
		if (game_manager.get_recent_score() > 0)						// NOTE: HIT the star meter when starting with a 'previous score' for this level
		{
			update_star_meter();
		}
		
		if (game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS				&& 
			game_db.instance.m_facebook_db.graphical_api_called										&&
			game_db.instance.m_facebook_db.initialization_state == constants.STATE.SUCCESS 			&&
			m_beatme_panel_prefab != null															)
		{
			// The beat me panel should always be displayed even if it is viewing the previous high score
			string level = (game_manager.get_level_index(game_manager.get_current_world(), game_manager.get_current_level()) + 1).ToString();
			// The level key sent is the one-based level index.
			game_db.instance.get_player_to_beat(level, beat_me_player_db_info_callback);
		}
	}

	/// <summary>
	/// Only the first list entry is used, and a "-" user id counts as no player.
	/// </summary>
	public void beat_me_player_db_info_callback(List<player_info> db_info_multi)
	{
		debug_velvevio.log(" beat_me_player_db_info_callback recieved");
		player_info beat_me = null;
		
		if (db_info_multi != null)
		{
			beat_me = db_info_multi[0];
		}
		
		if(beat_me == null || beat_me.user_id == "-") // NOTE: returned a null user
		{
			// The error dialog appears only when the session flag equals 1. Both buttons send
			// error_ok to this object and also shut the box down.
			if (game_db.instance.m_server_db.is_session_valid == 1)
			{
				m_network_error_box = game_db.instance.create_dialog_with_message(true);
				common_script_dialog_box_base box_base_script = m_network_error_box.GetComponent<common_script_dialog_box_base>();
				box_base_script.set_up_as_genaric_error(string.Empty, locale.DOUBLE_ACCOUNT_LOGIN, null, true);
				
				box_base_script.button_1_button_script.targetObject = gameObject;
				box_base_script.button_1_button_script.messageName = "error_ok";
				box_base_script.button_x_button_script.targetObject = gameObject;
				box_base_script.button_x_button_script.messageName = "error_ok";
				
				box_base_script.button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
				{
					box_base_script.shutdown();
				};
				box_base_script.button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
				{
					box_base_script.shutdown();
				};
				
				box_base_script.on_destroy_remove_pause = true;
				box_base_script.on_destory_remove_fade = true;
				
				// Player input stays off until error_ok turns it back on.
				game_manager.current_level_manager.player_script.m_is_listening_for_input = false;
			}
			
			game_manager.has_fb_challenger = false;
			debug_velvevio.log(" beat_me_player_db_info_callback failed");
			return;
		}
		
		// NOTE: there is someone to beat.
		game_manager.beat_me_player_db_info = beat_me;
		beatme_panel = GameObject.Instantiate(m_beatme_panel_prefab) as GameObject;
		beatme_panel.transform.parent = transform;
		beatme_panel.transform.localPosition = BEAT_ME_PANEL_STARTPOS;
		worlds_common_hud_beatme_panel panel_script = beatme_panel.GetComponent<worlds_common_hud_beatme_panel>();
			
		// The flag is set even if the panel has no panel script to initialize.
		game_manager.has_fb_challenger = true;
		if(panel_script != null)
			panel_script.initialize(game_manager.beat_me_player_db_info);
	}
	
	/// <summary>
	/// Receives the "error_ok" message set on the dialog buttons.
	/// </summary>
	void error_ok()
	{
		game_db.instance.facebook_disconnect();
		if (m_network_error_box != null)
		{
			DestroyImmediate(m_network_error_box);
			debug_velvevio.log("network_error_box destroyed.");
		}
		else
		{
			debug_velvevio.log("network_error_box is null. this is bad.");
		}
		game_manager.current_level_manager.player_script.m_is_listening_for_input = true;
	}
	
	/// <summary>
	/// Maps the score ratio to mask x in three bands: from MASK_START_POS over 20 units below
	/// MINIMUM_STAR_STEP, then from STAR1_POS over 42 units, then from STAR2_POS over 38 units
	/// between STAR_2_THRESH and STAR_3_THRESH. For example, half of MINIMUM_STAR_STEP gives -264 +
	/// 10 = -254.
	/// </summary>
	public void update_star_meter()
	{
		float ratio = game_manager.get_recent_score() / m_highest_score_possible;
		float mask_target_x = 0.0f;
		if(m_last_ratio == -1)	m_last_ratio = 0.0f;
		
		if (ratio < constants.MINIMUM_STAR_STEP)		mask_target_x = MASK_START_POS + 20.0f * (ratio/constants.MINIMUM_STAR_STEP);
		else if (ratio < constants.STAR_2_THRESH)		mask_target_x = STAR1_POS + 42.0f * ((ratio-constants.MINIMUM_STAR_STEP)/constants.STAR_2_THRESH);
		else											mask_target_x = STAR2_POS + 38.0f * ((ratio-constants.STAR_2_THRESH)/(constants.STAR_3_THRESH-constants.STAR_2_THRESH));
		
		Vector3 mask_target_position = new Vector3(mask_target_x, m_progress_mask.localPosition.y, m_progress_mask.localPosition.z);
		// Stops the previous mask tween, so the new 0.2 s linear move starts from where the mask
		// is now.
		Go.killAllTweensWithTarget(m_progress_mask);

		Go.to(m_progress_mask, STAR_FILL_TIME,
			 (new GoTweenConfig()
			 .setEaseType(GoEaseType.Linear)
			 .localPosition(mask_target_position, false)));
	
		if (ratio >= constants.MINIMUM_STAR_STEP)
			check_for_full_star(ratio);
		m_last_ratio = ratio;
	}
	
	/// <summary>
	/// Compares the last ratio with the new one, so each star fires only on the update that crosses
	/// its threshold. A jump over several thresholds fires each of them.
	/// </summary>
	private void check_for_full_star(float ratio)
	{
		if (m_last_ratio < constants.MINIMUM_STAR_STEP	&& ratio >= constants.MINIMUM_STAR_STEP)
		{
			debug_velvevio.log("Star 1 complete! Ratio = " + ratio);
			m_star_1_script.complete_full_star();
		}
		if (m_last_ratio < constants.STAR_2_THRESH	&& ratio >= constants.STAR_2_THRESH)
		{
			debug_velvevio.log("Star 2 complete! Ratio = " + ratio);
			m_star_2_script.complete_full_star();
		}
		if (m_last_ratio < constants.STAR_3_THRESH	&& ratio >= constants.STAR_3_THRESH)
		{
			debug_velvevio.log("Star 3 complete! Ratio = " + ratio);
			m_star_3_script.complete_full_star();
		}
	}
	
	public void move_progress_mask_forward_renderer(float z_position)
	{
		// Saves the current z for move_progress_mask_behind_renderer to restore, so the two calls
		// are meant to be used in pairs.
		m_original_progress_mask_z = m_progress_mask.transform.localPosition.z;
		m_progress_mask.transform.localPosition = new Vector3(m_progress_mask.transform.localPosition.x, m_progress_mask.transform.localPosition.y, z_position);
	}
	
	public void move_progress_mask_behind_renderer()
	{
		if (m_progress_mask != null)
		{
			m_progress_mask.transform.localPosition = new Vector3(m_progress_mask.transform.localPosition.x, m_progress_mask.transform.localPosition.y, m_original_progress_mask_z);
		}
	}
}
