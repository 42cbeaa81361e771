/*
 * Runs the buy-lives dialogue during a level. It pauses play, shows the price of the first powerup
 * product, and on purchase hands the store request to the IAP manager, then waits for one of three
 * callbacks. purchase() subscribes successful_purchase, cancel_purchase and fail_purchase to the
 * manager's events and hides the dialogue. Each callback shows the dialogue again, and
 * clean_up_iap_actions removes the subscriptions, either directly or through OnDestroy when
 * close_menu destroys the object. Each outcome (cancel button, purchase started, store cancel,
 * store failure) sends an analytics event under the same event name, each with its own
 * completion-state value. m_menu_closing stops further button handling once closing has begun.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class menus_common_lives_dialogue : MonoBehaviour 
{
	/// <summary>
	/// Always the first entry of a freshly built purchasable-data table; its powerup and id1 drive
	/// the price lookup, the purchase request and every metrics event.
	/// </summary>
	private menus_iap_script_purchasable_data.powerup_product m_product_data;
	/// <summary>
	/// Taken from the level's unlocked heart count in initialize and passed unchanged to
	/// m_purchase_action when the purchase succeeds.
	/// </summary>
	private int m_amount_to_purchase;
    public System.Action<int> m_purchase_action { get; set; }
    public System.Action m_cancel_action { get; set; }

	public GameObject m_error_prefab;
	
	/// <summary>
	/// Set only by close_menu; once true, cancel_button and purchase do nothing, so a second press
	/// during teardown cannot start another purchase or report another cancel.
	/// </summary>
	private bool m_menu_closing;

	/// <summary>
	/// Must run while a level is loaded, because the level manager is used here without a null
	/// check; the pause it applies is undone by return_to_game.
	/// </summary>
	public void initialize()
	{
		game_manager.current_level_manager.pause();

		menus_iap_script_purchasable_data buy_menu_data = new menus_iap_script_purchasable_data();
		m_product_data = buy_menu_data.product_data[0];
		m_amount_to_purchase = game_manager.current_level_manager.hud_hearts_script.hearts_unlocked;

		tk2dTextMesh cost_script = GameObject.Find("lives_price_text").GetComponent<tk2dTextMesh>();
		cost_script.text = game_manager.iap_manager_script.get_price(m_product_data.id1);
		// A missing or zero price from the store falls back to a fixed display price, so the label
		// never shows blank or free.
		if (cost_script.text == null || 
			cost_script.text == "$0" ||
			cost_script.text == "0") {
		    cost_script.text = "$0.99";
		}
		// Commit rebuilds the text mesh with the new string; the position reset below puts the
		// label back at its parent's origin on x and y while keeping its depth.
		cost_script.Commit();

        // adjust the string to center
        cost_script.transform.localPosition = new Vector3(0.0f, 0.0f, cost_script.transform.localPosition.z);
	}

	// for metrics tracking.
	public void metrics_cancel_button_report(bool player_invited_firends = false)
	{
		Dictionary<string, object> metrics = new Dictionary<string, object>();

		// LEVEL STUFF
		if(game_manager.current_level_manager != null)
		{
			// World, level and cannon position are added only when a level is running; the cannon
			// value is the index of the player's last attached cannon in the level's cannon list,
			// and the completion-state and powerup entries below are always sent.
			metrics.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
			metrics.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
			metrics.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
		}

		// PURCHASE STUFF
		metrics.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATEVALUES[2]);

		// When the cancel comes from a friend invite, the powerup value gets a suffix so the two
		// cancel paths can be told apart within the same event.
		if(!player_invited_firends)
		{
			metrics.Add(constants.FLURRY_PARAM_VALUES[7], ((int)m_product_data.powerup).ToString());
		}
		else
		{
			metrics.Add(constants.FLURRY_PARAM_VALUES[7], ((int)m_product_data.powerup).ToString() + "_fb_inv");
		}
		
		Apsalar.SendEvent(metrics, constants.FLURRY_EVENT_VALUES[2]);
	}

	/// <summary>
	/// Reports the cancel, lets the owner react through m_cancel_action, then unpauses the level
	/// and destroys the dialogue.
	/// </summary>
	public void cancel_button()
	{
		if (m_menu_closing == false)
		{
			metrics_cancel_button_report ();

            if ( m_cancel_action != null )
            {
                m_cancel_action();
            }

			close_menu();
		}
	}

	/// <summary>
	/// An INVALID powerup or a store in CRITICAL_ERROR goes straight to fail_purchase without
	/// contacting the store.
	/// </summary>
	public void purchase()
	{
        common_script_iap_manager iap_manager_script = game_manager.iap_manager_script;

		if (m_menu_closing == false)
		{
			if (m_product_data.powerup == game_data_manager.power_ups.INVALID)
			{
				fail_purchase(null);
			}
			else
			{
				if (iap_manager_script.m_iap_system_state == UnibillState.CRITICAL_ERROR)
				{
					fail_purchase(null);
				}
				else
				{
					// Subscribed before initiate_purchase, so even a callback raised during that
					// call reaches this dialogue.
					iap_manager_script.m_purchase_cancel += cancel_purchase;
					iap_manager_script.m_purchase_success += successful_purchase;
					iap_manager_script.m_purchase_fail += fail_purchase;
					
					iap_manager_script.initiate_purchase(m_product_data.id1);
					
					Dictionary<string, object> metrics = new Dictionary<string, object>();
					
					// LEVEL STUFF
					if(game_manager.current_level_manager != null)
					{
						metrics.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
						metrics.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
						metrics.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
					}

					// PURCHASE STUFF
					metrics.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATEVALUES[3]);			
					metrics.Add(constants.FLURRY_PARAM_VALUES[7], ((int)m_product_data.powerup).ToString());

				
					if(UnityEngine.Debug.isDebugBuild && game_manager.current_level_manager != null)
					{
						debug_velvevio.log ("----------------FLURRY LOGGING: IN APP COMPLETED IN APP PURCHASE----------------");
						debug_velvevio.log ("complettion state:  " + metrics[constants.FLURRY_PARAM_VALUES[10]]);
						debug_velvevio.log ("item that got purchased:  " + metrics[constants.FLURRY_PARAM_VALUES[7]]);
						debug_velvevio.log ("-----------------------------------------------------------------------------");
					}
				
					Apsalar.SendEvent(metrics, constants.FLURRY_EVENT_VALUES[2]);


					// Hidden rather than destroyed while the store works, so the callbacks still
					// have a live object to show again or close.
					gameObject.SetActive(false);
				}
			}
		}
	}

	//this is the iap success delegate,
	//called when the callback from the ystore is received.
	public void successful_purchase(PurchasableItem item_purchased)
	{
        // Grants m_amount_to_purchase lives through the owner's action and deactivates the
        // common_script_skrim instance. The object is reactivated because purchase() left it
        // inactive, then closed; its OnDestroy drops the IAP subscriptions.
        if ( m_purchase_action != null )
        {
            m_purchase_action( m_amount_to_purchase );
        }
		common_script_skrim.instance.deactivate ();
		gameObject.SetActive (true);
		close_menu ();
	}

	public void cancel_purchase(PurchasableItem item_purchased)
	{
		// Unity's overloaded equality reports a destroyed component as null, so a callback
		// arriving after the dialogue was destroyed stops here.
		if( this == null )
		{
			debug_velvevio.log( "this is null inside cancel_purchase function of purchase dialogue" );
			return;
		}

		Dictionary<string, object> metrics = new Dictionary<string, object>();
		
		// LEVEL STUFF
		if(game_manager.current_level_manager != null)
		{
			metrics.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
			metrics.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
			metrics.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
		}
		
		// PURCHASE STUFF
		metrics.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATEVALUES[1]);			
		metrics.Add(constants.FLURRY_PARAM_VALUES[7], ((int)m_product_data.powerup).ToString());
		
		Apsalar.SendEvent(metrics, constants.FLURRY_EVENT_VALUES[2]);
		
		
		// Unsubscribes before showing the dialogue again, so the next purchase() adds exactly one
		// fresh set of handlers.
		this.clean_up_iap_actions ();
		if (gameObject != null) {
			gameObject.SetActive (true);
		} else {
			debug_velvevio.log ("gameObject is null inside cancel_purchase function of purchase dialogue");
		}
	}

	public void fail_purchase(PurchasableItem item_purchased)
	{
		debug_velvevio.log ("IAP: PURCHASE FAILED CALLBACK");

		// On devices whose model name starts with Amazon, a failure is handled exactly like a
		// store cancel: no error box, only the cancel metrics, and the dialogue is shown again.
		if (SystemInfo.deviceModel.StartsWith ("Amazon")) 
		{
			cancel_purchase (item_purchased);
			return;
		}

		if (Unibiller.Errors != null && Unibiller.Errors.Length > 0) {
			debug_velvevio.log ("...WITH UNIBILL ERROR " + Unibiller.Errors[0].ToString ());
	
			// An ALREADY_OWNED error is treated as a success, so the player still receives the
			// lives.
			if (Unibiller.Errors [0] == UnibillError.ALREADY_OWNED) {
				successful_purchase (item_purchased);
				return;
			}
		} else {
			debug_velvevio.log ("...BUT WITH NO UNIBILL ERROR");
		}

		Dictionary<string, object> metrics = new Dictionary<string, object>();
		
		// LEVEL STUFF
		if(game_manager.current_level_manager != null)
		{
			metrics.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
			metrics.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
			metrics.Add(constants.FLURRY_PARAM_VALUES[2], game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
		}
		
		// PURCHASE STUFF
		metrics.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATEVALUES[0]);			
		metrics.Add(constants.FLURRY_PARAM_VALUES[7], ((int)m_product_data.powerup).ToString());
		
		Apsalar.SendEvent(metrics, constants.FLURRY_EVENT_VALUES[2]);


		// Other dialogues are hidden under this label, and either button of the error box shows
		// them again. The three on_destroy flags are cleared so that closing the error box leaves
		// pause, fade and map state alone.
		common_script_dialog_box_base.hide_all_dialog( "lives_dialg fail purchase" );

		GameObject error_dialogue = game_db.instance.create_dialog_with_message(true, string.Empty);
		common_script_dialog_box_base box_base_script = error_dialogue.GetComponent<common_script_dialog_box_base>();
		
		box_base_script.on_destroy_set_map_state_done = false;
		box_base_script.on_destroy_remove_pause = false;
		box_base_script.on_destory_remove_fade = false;
		
		box_base_script.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source) 
		{
            box_base_script.shutdown(null);
			common_script_dialog_box_base.show_all_dialog( "lives_dialg fail purchase" );
		};
		
		box_base_script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source) 
		{
            box_base_script.shutdown(null);
			common_script_dialog_box_base.show_all_dialog("lives_dialg fail purchase");
		};

		if (Unibiller.Errors != null && Unibiller.Errors.Length > 0) {
			// The message is chosen by using the first Unibill error's enum value as an index into
			// the English error table; with no error, entry 0 is used.
			box_base_script.set_up_as_genaric_error( string.Empty, locale.IAP_ERRORS_ENGLISH[(int)Unibiller.Errors[0]]);
		} else {
			box_base_script.set_up_as_genaric_error( string.Empty, locale.IAP_ERRORS_ENGLISH[0]);
		}

		clean_up_iap_actions ();
		// Shown again behind the error box, so after dismissing it the player can retry or cancel.
		gameObject.SetActive (true);
	}



	/// <summary>
	/// Closes the menu.
	/// </summary>
	private void close_menu(bool error_state = false)
	{
		// Set before destruction is requested, so any further press before the object is gone is
		// ignored.
		m_menu_closing = true;
		return_to_game(error_state);
	}

	private void return_to_game(bool error_state = false)
	{
		// When error_state is true the level stays paused and only the destroy and unload steps
		// run.
		if (game_manager.current_level_manager != null 
		    && error_state == false)
		{
			game_manager.current_level_manager.unpause ();
		}

		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}

	private void OnDestroy()
	{
		// Removes the IAP subscriptions whichever path destroyed the dialogue, so the manager does
		// not call back into a destroyed object.
		this.clean_up_iap_actions ();
	}

	private void clean_up_iap_actions()
	{
		// Removing a handler that was never added has no effect on a C# event, so repeated calls
		// from cancel, fail and OnDestroy do no harm.
		game_manager.iap_manager_script.m_purchase_cancel -= cancel_purchase;
		game_manager.iap_manager_script.m_purchase_success -= successful_purchase;
		game_manager.iap_manager_script.m_purchase_fail -= fail_purchase;
	}
}
