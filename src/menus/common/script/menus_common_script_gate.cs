/*
 * Opens a locked world from the gate dialog, either with enough total stars or by buying an item.
 * Both paths unlock the world, push the "map_stars" object 20 units along +z, shut the dialog and
 * replay the press on the touched map level. initialize must run first, because the buttons and
 * purchase callbacks read the stored dialog, world index and level. A purchase hides this object
 * and subscribes three callbacks on the shared IAP manager. Each outcome shows it again and calls
 * reset_purchase_actions, directly or by routing to the success or cancel handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class menus_common_script_gate : MonoBehaviour
{
	//private
	private common_script_dialog_box_base m_dialog_script;
	/// <summary>
	/// Index into constants.STAR_GATE_COST and the world passed to game_manager.unlock_world.
	/// </summary>
	private int m_world;
	private menus_level_select_script_level m_touched_map_level;

	public menus_common_script_gate()
	{}

	//
	//	initialize
	//

	public void initialize(common_script_dialog_box_base dialog_script,
		int world, menus_level_select_script_level touched_map_level)
	{
		m_dialog_script = dialog_script;
		m_world = world;
		m_touched_map_level = touched_map_level;
	}

	//
	//	star_button
	//

	public void star_button(tk2dButton source = null)
	{
		// Unlocks only when the star total reaches this world's cost: with a cost of 30 and 29
		// stars nothing happens and the dialog stays open.
		if (game_manager.calculate_total_stars() >= constants.STAR_GATE_COST[m_world])
		{
			game_manager.unlock_world(m_world);
			Transform root_transform = GameObject.Find("map_stars").transform;
			// Same +20 z shift as in successful_purchase, so both unlock paths leave the map in
			// the same state.
			root_transform.position += new Vector3(0.0f, 0.0f, 20.0f);
			m_dialog_script.shutdown();
			m_touched_map_level.do_level_press();
		}
	}

	//
	//	purchase_button
	//

	public void purchase_button(tk2dButton source = null)
	{
        debug_velvevio.log("PRESSED THE PURCHASE BUTTON!");
        common_script_iap_manager iap_manager_script = game_manager.iap_manager_script;
        // Handlers are added on every press, so each outcome path must end in
        // reset_purchase_actions or they would accumulate across presses.
        iap_manager_script.m_purchase_cancel += cancel_purchase;
        iap_manager_script.m_purchase_success += successful_purchase;
        iap_manager_script.m_purchase_fail += fail_purchase;

        // Hidden while the store flow runs; every outcome callback sets it active again, directly
        // or through the error popup's buttons.
        this.gameObject.SetActive(false);
        iap_manager_script.initiate_purchase("com.melnetro.superkidcannon.star_key");
	}

    //
    //  successful_purchase
    //

    public void successful_purchase(PurchasableItem item_purchased)
    {
        this.gameObject.SetActive(true);

        //unlock the flipping world
        game_manager.unlock_world(m_world);

        Transform root_transform = GameObject.Find("map_stars").transform;
        root_transform.position += new Vector3(0.0f, 0.0f, 20.0f);

        m_dialog_script.shutdown();
        m_touched_map_level.do_level_press();

        // Reports a completed purchase from the "gate" screen through Apsalar.SendEvent under the
        // IAP_GRABBED event name.
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.PURCHASE_COMPLETED],
            constants.FLURRY_PURCHASE_COMPLETION_STATE.COMPLETED.ToString());
        dictionary.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.PURCHASE_SCREEN],
            "gate");
        Apsalar.SendEvent(dictionary, constants.FLURRY_EVENT_VALUES[(int)constants.FLURRY_EVENT.IAP_GRABBED]);

        common_script_iap_manager iap_manager_script = game_manager.iap_manager_script;
        iap_manager_script.reset_purchase_actions();
    }

    //
    //  cancel_purchase
    //

    public void cancel_purchase(PurchasableItem item_purchased)
    {
        this.gameObject.SetActive(true);

        common_script_iap_manager iap_manager_script = game_manager.iap_manager_script;
        iap_manager_script.reset_purchase_actions();
    }

	//
	//	fail_purchase
	//

	public void fail_purchase(PurchasableItem item_purchased)
	{
        // On devices whose model matches this prefix, an ALREADY_OWNED error counts as a success.
        // Any other error, or no error at all, counts as a cancel, and no popup is shown.
        if(SystemInfo.deviceModel.StartsWith("Amazon"))
        {
            debug_velvevio.log("IAP: PURCHASE FAILED CALLBACK");
            if(Unibiller.Errors != null && Unibiller.Errors.Length > 0)
            {
                debug_velvevio.log("...WITH UNIBILL ERROR " + Unibiller.Errors[0].ToString());
                if(Unibiller.Errors[0] == UnibillError.ALREADY_OWNED)
                {
                    this.successful_purchase(item_purchased);
                }
                else
                {
                    this.cancel_purchase(item_purchased);
                }
            }
            else
            {
                debug_velvevio.log("...BUT WITH NO UNIBILL ERROR");
                this.cancel_purchase(item_purchased);
            }
        }
        else
        {
            // This branch does not go through cancel_purchase, so it clears the subscriptions
            // itself.
            common_script_iap_manager iap_manager_script = game_manager.iap_manager_script;
            iap_manager_script.reset_purchase_actions();

            //error
            GameObject popup = game_db.instance.create_dialog_with_message(true);
            // Moves the popup 20 units toward -z, the opposite direction from the map_stars shift.
            popup.transform.position -= new Vector3(0.0f, 0.0f, 20.0f);
            common_script_dialog_box_base dialog_box_script = popup.GetComponent<common_script_dialog_box_base>();
            // Both the main and close buttons shut the popup and show the gate again; on this path
            // that is the only way it becomes active again.
            dialog_box_script.button_1_button_script.ButtonPressedEvent +=
                delegate(tk2dButton source)
                {
                    dialog_box_script.shutdown();
                    gameObject.SetActive(true);
                };
            dialog_box_script.button_x_button_script.ButtonPressedEvent +=
                delegate(tk2dButton source)
                {
                    dialog_box_script.shutdown();
                    gameObject.SetActive(true);
                };
            if(Unibiller.Errors != null && Unibiller.Errors.Length > 0)
            {
                // The first error's enum value indexes the message table; when no error is
                // recorded, entry 0 is shown.
                dialog_box_script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[(int)Unibiller.Errors[0]]);
            }
            else
            {
                dialog_box_script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[0]);
            }
        }
	}
}
