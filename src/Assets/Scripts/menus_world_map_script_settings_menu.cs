/*
 * Runs the settings popup on the world map. Start hooks each button's press event to a handler and
 * fills the title and button labels from locale, committing each text mesh so the new text is
 * drawn. Three buttons open web pages, one loads the credits scene, and the close button marks the
 * map state done, hides the skrim and destroys the popup. Restore hides the popup while in-app
 * purchases are restored and shows a result dialog, and closing that dialog shows the popup again.
 */
using UnityEngine;

public class menus_world_map_script_settings_menu : MonoBehaviour {

	
	//button points
	public tk2dButton button_bug;
	public tk2dButton button_blog;
	public tk2dButton button_priv_settings;
	public tk2dButton button_credits;
	public tk2dButton button_restore;
	public tk2dButton button_x;
	
	public tk2dTextMesh textmesh_title_script;
	//strings
	private tk2dTextMesh button_bug_text;
	private tk2dTextMesh button_blog_text;
	private tk2dTextMesh button_priv_settings_text;
	private tk2dTextMesh button_credits_text;
	private tk2dTextMesh button_restore_text;
	
	
	// Use this for initialization
	void Start () 
	{
		// Handlers take an optional button, so they match the press event and can also be called
		// directly.
		button_bug.ButtonPressedEvent += handle_press_bug;
		button_blog.ButtonPressedEvent += handle_press_blog;
		button_priv_settings.ButtonPressedEvent += handle_press_privacy;
		button_credits.ButtonPressedEvent += handle_press_credits;
		button_restore.ButtonPressedEvent += handle_press_restore;
		button_x.ButtonPressedEvent += close_menu;
		
		//text stuff
		button_bug_text = button_bug.transform.Find("text").GetComponent<tk2dTextMesh>();
		// Each button needs a child named text carrying a tk2dTextMesh, or Find returns null and
		// these lines throw.
		button_blog_text = button_blog.transform.Find("text").GetComponent<tk2dTextMesh>();
		button_priv_settings_text = button_priv_settings.transform.Find("text").GetComponent<tk2dTextMesh>();
		button_credits_text = button_credits.transform.Find("text").GetComponent<tk2dTextMesh>();
		button_restore_text = button_restore.transform.Find("text").GetComponent<tk2dTextMesh>();
		
		
		textmesh_title_script.text = locale.DIALOGUE_TITLE_SETTINGS;
		
		// Indices 0 to 3 of SETTINGS_TITLES must line up with the bug, blog, privacy and credits
		// buttons in that order.
		button_bug_text.text = locale.SETTINGS_TITLES[0];
		button_blog_text.text = locale.SETTINGS_TITLES[1];
		button_priv_settings_text.text = locale.SETTINGS_TITLES[2];
		button_credits_text.text = locale.SETTINGS_TITLES[3];
		button_restore_text.text = locale.RESTORE_TRANSACTIONS;
		
		
		textmesh_title_script.Commit();
		
		button_bug_text.Commit();
		button_blog_text.Commit();
		button_priv_settings_text.Commit();
		button_credits_text.Commit();
		button_restore_text.Commit();
	}
	
	public void handle_press_bug(tk2dButton source = null)
	{
		// Opens the linked page outside the game.
		Application.OpenURL("http://www.game-site.example/?page_id=548");
	}
	
	public void handle_press_blog(tk2dButton source = null)
	{
		Application.OpenURL("http://www.game-site.example/?page_id=19");
	}
	
	public void handle_press_privacy(tk2dButton source = null)
	{
		Application.OpenURL("http://www.game-site.example/?page_id=69");
	}
	
	public void handle_press_credits(tk2dButton source = null)
	{
		game_manager.instance.load_screen("credit_scene");
	}

	public void handle_press_restore(tk2dButton source = null)
	{
		// Hidden rather than destroyed, so restore_message_done can show it again once the user
		// dismisses the result.
		gameObject.SetActive(false);
		// All three result events are subscribed before the request starts, so a result raised at
		// once is still caught.
		game_manager.iap_manager_script.m_restore_transactions_success += restore_success;
		game_manager.iap_manager_script.m_restore_transactions_fail += restore_fail;
		game_manager.iap_manager_script.m_restore_transactions_none += restore_none;
		game_manager.iap_manager_script.restore_transactions();
	}


	void restore_success()
	{
		// Each result handler builds the same small dialog with its own message and unsubscribes
		// all three handlers, so another restore press adds them once again rather than twice.
		GameObject restore_dialog = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");
		restore_dialog.name = "restore_dialog";
		common_script_dialog_box_base dialog_script = restore_dialog.GetComponent<common_script_dialog_box_base>();
		dialog_script.set_up_as_genaric_error(locale.RESTORE_TRANSACTIONS, locale.RESTORE_TRANSACTIONS_SUCCESSFUL);
		// Both the confirm and close buttons lead back to this menu.
		dialog_script.button_1_button_script.ButtonPressedEvent += restore_message_done;
		dialog_script.button_x_button_script.ButtonPressedEvent += restore_message_done;
		game_manager.iap_manager_script.m_restore_transactions_success -= restore_success;
		game_manager.iap_manager_script.m_restore_transactions_fail -= restore_fail;
		game_manager.iap_manager_script.m_restore_transactions_none -= restore_none;
	}

	void restore_fail()
	{
		GameObject restore_dialog = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");
		restore_dialog.name = "restore_dialog";
		common_script_dialog_box_base dialog_script = restore_dialog.GetComponent<common_script_dialog_box_base>();
		dialog_script.set_up_as_genaric_error(locale.RESTORE_TRANSACTIONS, locale.RESTORE_TRANSACTIONS_FAILED);
		dialog_script.button_1_button_script.ButtonPressedEvent += restore_message_done;
		dialog_script.button_x_button_script.ButtonPressedEvent += restore_message_done;
		game_manager.iap_manager_script.m_restore_transactions_success -= restore_success;
		game_manager.iap_manager_script.m_restore_transactions_fail -= restore_fail;
		game_manager.iap_manager_script.m_restore_transactions_none -= restore_none;
	}

	void restore_none()
	{
		GameObject restore_dialog = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");
		restore_dialog.name = "restore_dialog";
		common_script_dialog_box_base dialog_script = restore_dialog.GetComponent<common_script_dialog_box_base>();
		dialog_script.set_up_as_genaric_error(locale.RESTORE_TRANSACTIONS, locale.RESTORE_TRANSACTIONS_NONE);
		dialog_script.button_1_button_script.ButtonPressedEvent += restore_message_done;
		dialog_script.button_x_button_script.ButtonPressedEvent += restore_message_done;
		game_manager.iap_manager_script.m_restore_transactions_success -= restore_success;
		game_manager.iap_manager_script.m_restore_transactions_fail -= restore_fail;
		game_manager.iap_manager_script.m_restore_transactions_none -= restore_none;
	}

	void restore_message_done(tk2dButton source = null)
	{
		// Reactivates the popup hidden by handle_press_restore.
		gameObject.SetActive(true);
	}

	public void close_menu(tk2dButton source = null)
	{
		// Needs an object named map carrying the map script in the scene.
		menus_world_select_map_script map_script = GameObject.Find("map").GetComponent<menus_world_select_map_script>();
		map_script.current_state = menus_world_select_map_script.MAP_STATE.DONE;
		
		//turn off skrim
		common_script_skrim.instance.deactivate();
		
		// Destroys the whole popup object, not just this script.
		Destroy(gameObject);
	}
}
