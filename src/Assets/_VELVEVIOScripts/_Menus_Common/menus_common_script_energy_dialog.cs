/*
 * Runs the dialog that sells energy from the level map through the in-app purchase manager.
 * initialize must supply the dialog box and touched map level before anything else.
 * purchase_button subscribes the three result handlers, hides this dialog and starts the purchase.
 * Success resets energy and closes everything, cancel shows the dialog again, and failure opens an
 * error box. Each result path clears the manager's purchase actions, and cancel and failure rerun
 * close if it was requested.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class menus_common_script_energy_dialog : MonoBehaviour 
{
	private common_script_dialog_box_base m_dialog_script;
	
	//keep track of this stuff to destory it for shutting done, or free energy spin
	private int m_world;
	private menus_level_select_script_level m_touched_map_level;
	/// <summary>
	/// Set when a purchase starts and never cleared here, so any later close skips the cancel
	/// teardown.
	/// </summary>
	private bool m_purchase_made = false;
	/// <summary>
	/// Lets the cancel and failure results call close again after the purchase returns.
	/// </summary>
	private bool m_close_attempted = false;
	
	/// <summary>
	/// close and the result handlers dereference these fields, so this must run first.
	/// </summary>
	public void initialize(common_script_dialog_box_base dialog_script, int world, menus_level_select_script_level touched_map_level)
	{
		m_dialog_script = dialog_script;
		m_world = world;
		m_touched_map_level = touched_map_level;
	}
	
	public void close()
	{
		m_close_attempted = true;
		
		// With no purchase started, closing tears down the dialogs, the touched level's UI and the
		// purchase actions.
		if(!m_purchase_made)
		{
			#region CANCELLED
			
			//cancel all dialog boxes
			m_dialog_script.shutdown(null);
			
			//close all other level stuffs
			m_touched_map_level.handle_pressed_event(null);
			
			//remove the storage and restore callback actions
			common_script_iap_manager iap_man = game_manager.iap_manager_script;
			iap_man.reset_purchase_actions();
			
			#endregion
		}
		
		// Pushes the energy display 20 units back in z; purchase_button applies the same shift.
		Transform energy_transform = GameObject.Find("map_energy").transform;
		energy_transform.position = energy_transform.position + new Vector3(0.0f, 0.0f, 20.0f);		
	}
	
	public void purchase_button(tk2dButton source = null)
	{		
		//means cancelled purchase does not close the map
		m_purchase_made = true;
		
		//purchase an iap
		debug_velvevio.log("PRESSED THE PURCHASE BUTTON!");
		common_script_iap_manager iap_man = game_manager.iap_manager_script;
		// These stay subscribed until a result path calls reset_purchase_actions; subscribing
		// again before that would add duplicate handlers.
		iap_man.m_purchase_cancel += cancel_purchase;	
		iap_man.m_purchase_success += successful_purchase;	
		iap_man.m_purchase_fail += fail_purchase;
		
		//turn off the whole dialog while the iap loads
		gameObject.SetActive(false);
		
		Transform energy_transform = GameObject.Find("map_energy").transform;
		energy_transform.position = energy_transform.position + new Vector3(0.0f, 0.0f, 20.0f);
		
		iap_man.initiate_purchase("com.melnetro.superkidcannon.revive_energy");
	}
	
	/// <summary>
	/// Called by the manager on success, and also from fail_purchase when the store says the item
	/// is already owned.
	/// </summary>
	public void successful_purchase(PurchasableItem item_purchased)
	{		
		gameObject.SetActive(true);
		
		/////////////////////////////////////////////
		//FLURRY & APSLAR
		Dictionary<string, object> 	apsalar_details = new Dictionary<string, object>();
		apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.PURCHASE_COMPLETED] , constants.FLURRY_PURCHASE_COMPLETION_STATE.COMPLETED.ToString());
		apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.ITEM],                "energy");
		Apsalar.SendEvent(apsalar_details, constants.FLURRY_EVENT_VALUES[(int)constants.FLURRY_EVENT.ECONOMY]);
		/////////////////////////////////////////////
		
		//reset the energy
		menus_world_select_map_script_energy energy_script = FindObjectOfType(typeof(menus_world_select_map_script_energy)) as menus_world_select_map_script_energy;
		// Needs an energy script in the scene, because FindObjectOfType gives null without one.
		energy_script.reset_energy();
		
		//cancel all dialog boxes
		m_dialog_script.shutdown(null);
		
		//close all other level stuffs
		m_touched_map_level.handle_pressed_event(null);
		
		//remove the storage and restore callback actions
		common_script_iap_manager iap_man = game_manager.iap_manager_script;
		iap_man.reset_purchase_actions();
	}
	
	public void cancel_purchase(PurchasableItem item_purchased)
	{
		// Undoes the SetActive(false) from purchase_button.
		gameObject.SetActive(true);
			
		common_script_iap_manager iap_man = game_manager.iap_manager_script;
		iap_man.reset_purchase_actions();
		
		if(m_close_attempted)
		{
			close();	
		}
	}
	
	/// <summary>
	/// On devices whose model starts with the checked prefix, an already-owned error counts as a
	/// success so the item gets consumed. Any other failure there is handled as a cancel.
	/// </summary>
	public void fail_purchase(PurchasableItem item_purchased)
	{		
		if(SystemInfo.deviceModel.StartsWith("Amazon"))
		{
			debug_velvevio.log("IAP: PURCHASE FAILED CALLBACK");
			if((Unibiller.Errors != null) && (Unibiller.Errors.Length > 0))
			{
				debug_velvevio.log("...WITH UNIBILL ERROR " + Unibiller.Errors[0].ToString());
				
				//will only service the ITEM_ALREADY_OWNED_ERROR - so we can consume the purchase
				if(Unibiller.Errors[0] == UnibillError.ITEM_ALREADY_OWNED_ERROR)
				{
					successful_purchase(item_purchased);
					return;
				}
			}
			else
			{
				debug_velvevio.log("...BUT WITH NO UNIBILL ERROR");
			}
			
			//amazon dont have failure for purchase, only cancel
			cancel_purchase(item_purchased);
			return;
		}
		//END AMAZON
		
		
        common_script_iap_manager iap_man = game_manager.iap_manager_script;
        iap_man.reset_purchase_actions();
        
        GameObject cancelled_dialog = game_db.instance.create_dialog_with_message(true);
        cancelled_dialog.transform.position -= new Vector3(0.0f,0.0f,20.0f);
        
        common_script_dialog_box_base box_base_script = cancelled_dialog.GetComponent<common_script_dialog_box_base>();
        // Both buttons close the error box and reactivate this dialog, which purchase_button left
        // inactive.
        box_base_script.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
                                                                    {
                                                                        box_base_script.shutdown(null);
                                                                        gameObject.SetActive(true);
                                                                    };
        
        box_base_script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source)
                                                                    {                                                                            
                                                                        box_base_script.shutdown(null);
                                                                        gameObject.SetActive(true);
                                                                    };
        //USE ERROR CODES
        if((Unibiller.Errors != null) && (Unibiller.Errors.Length > 0))
        {
            // The first store error's numeric value indexes the message table, so the table needs
            // an entry for each error value.
            box_base_script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[(int)Unibiller.Errors[0]], null);
        }
        else
        {
            // When no error is reported, entry 0 is shown.
            box_base_script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[0], null);
        }
		
		// Unlike cancel, this path leaves the dialog inactive until a button on the error box is
		// pressed.
		if(m_close_attempted)
		{
			close();	
		}
	}
}
