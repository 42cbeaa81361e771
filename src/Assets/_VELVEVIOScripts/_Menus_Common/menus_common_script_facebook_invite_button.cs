/*
 * Drives an invite-friends button that pauses play, makes sure the player is logged in to
 * Facebook, fetches the friends who have not installed the game, sends them invites and grants a
 * reward. When already logged in, a press shows a connecting dialog and asks the Facebook db for
 * the uninstalled list. Otherwise it opens the login dialog of the persistent login script and
 * waits for after_fb_login to make the same request. The list goes to invite_friends, whose
 * callback after_invite picks a lives refill inside a level and a free spin elsewhere. The fields
 * loading_box, m_connect_cancelled and m_redraw_lives_menu carry state between these callbacks,
 * and m_active_parent_delegate hides or shows the owning menu around each dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Needs a tk2dButton and a sound_player on the same object and a parent transform, because Awake
/// and several dialog helpers use all three without checking.
/// </summary>
public class menus_common_script_facebook_invite_button : MonoBehaviour
{
    #region delegate
    public delegate void after_reward();
    /// <summary>
    /// Run from the destroy handler of the refill reward dialog, after the lives have been added
    /// and the analytics event sent.
    /// </summary>
    public after_reward m_after_reward_delegate;
    public delegate void on_shutdown();
    /// <summary>
    /// Only called from shutdown, just before this object is destroyed.
    /// </summary>
    public on_shutdown m_on_shutdown_delegate;
    #endregion
    /// <summary>
    /// Write-only. reward_with_refill calls it with the life count it granted, after
    /// m_after_reward_delegate.
    /// </summary>
    public System.Action<int> reward_action
    {
        set
        {
            m_reward_action = value;
        }
    }
    public System.Action cancel_action
    {
        private get
        {
            return m_cancel_action;
        }
        set
        {
            m_cancel_action = value;
        }
    }
    public delegate void set_parent_active(bool to_true);
    /// <summary>
    /// Gets false when the connecting or login dialog takes over the screen, and true when the
    /// connecting dialog is destroyed, after the login step, on cancel inside a level, or from
    /// draw_lives_menu.
    /// </summary>
    public set_parent_active m_active_parent_delegate;

    // facebook data & manager
    private menu_main_script_facebook fb_script;

    // to keep track of the nupmber of users invited.
    private string[] uninstalled_user_list;

    // loading pointer & config
    private GameObject loading_box;

    // sound
    public AudioClip m_audio_clip;
    /// <summary>
    /// Played on every press by the second button handler. The clip is filled either in Awake or
    /// later by load_complete, and single_channel is always set to true.
    /// </summary>
    private worlds_common_script_audio_manager.channel_properties channle_properties = new worlds_common_script_audio_manager.channel_properties();

    // for showing up dialog.
    public bool m_control_of_pause;
    /// <summary>
    /// show_message reads this only when m_redraw_lives_menu is false. It then adds handlers that
    /// show the dialogs hidden under "invite_message" again.
    /// </summary>
    public bool m_push_dialog_forward_when_done;

    // reward max
    private int max_reward;
    /// <summary>
    /// Multiplied by game_db_facebook.MAX_INVITE_LIMIT and truncated to max_reward. For example, a
    /// limit of 12 gives 2.4, so max_reward is 2.
    /// </summary>
    private const float REWARD_LIVES_PER_USER_INVITED = 0.2f;

    // fb confg
    private const string STATE_CHECK_FAILURE = "FAIL to get unstailed friend list from back end.";

    // control flag
    private bool m_connect_cancelled;
    /// <summary>
    /// Stored by the reward_action setter and read only in the refill reward's destroy handler.
    /// </summary>
    private System.Action<int> m_reward_action;
    private System.Action m_cancel_action;

    // refil menu
    private bool m_redraw_lives_menu;


    // Use this for initialization
    void Awake()
    {
        //// setup the whole in the prefab
        
        // message
        if (m_free_lives != null)
        {
            // Commit is needed after changing tk2dTextMesh text so that the mesh is rebuilt with
            // the new string.
            m_free_lives.text = locale.FREE_LIVES;
            m_free_lives.Commit();
        }
        else
        {
            debug_velvevio.log("Error : free lives is NULL");
        }
        // ask
        if (m_ask != null)
        {
            m_ask.text = locale.INVITE_BUTTON_ASK_TEXT;
            m_ask.Commit();
        }
        else
        {
            debug_velvevio.log("Error : ask text is NULL");
        }
        // The cast truncates toward zero, so any fraction of a life is dropped, and
        // add_lives_power_up uses the result as its upper bound.
        float temp = game_db_facebook.MAX_INVITE_LIMIT * REWARD_LIVES_PER_USER_INVITED;
        max_reward = (int)temp;

        // events
        GetComponent<tk2dButton>().ButtonPressedEvent += handle_pressed_event;
		// Multicast handlers run in the order they were added, so handle_pressed_event runs before
		// the click sound plays.
		GetComponent<tk2dButton>().ButtonPressedEvent += delegate {
			game_manager.world_audio_script.play(channle_properties);
		};
        // If no object is tagged MainCamera, FindWithTag returns null and the GetComponent call
        // throws here.
        GetComponent<tk2dButton>().viewCamera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        // sound
        if (GetComponent<sound_player>().using_sound)
        {
            // load is given load_complete as its callback. Until that runs, the channel has no
            // clip on this path.
            GetComponent<sound_player>().load(this.load_complete);
        }
        else
        {
            channle_properties.audio_clip = m_audio_clip;
        }
        channle_properties.single_channel = true;
    }
    public void load_complete()
    {
        // Copies the loaded clip into both the public field and the channel that the press handler
        // plays.
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        channle_properties.audio_clip = m_audio_clip;
    }

    /// <summary>
    /// Copies the ids into an array. It returns null for a null or empty list, so the caller checks
    /// for null as well as length.
    /// </summary>
    private string[] generate_invite_list(List<string> _id_array)
    {
        if (_id_array != null && _id_array.Count > 0)
        {
            string[] result = new string[_id_array.Count];
            for (int i = 0; i != result.Length; ++i)
            {
                result[i] = _id_array[i];
            }
            return result;
        }
        else
        {
            debug_velvevio.log("either no friends or all friends installed VELVEVIO");
        }
        return null;
    }
    // load more menus.
    private void handle_pressed_event(tk2dButton source)
    {
        // The outer catch only logs, so a failure anywhere in the press handler leaves the game in
        // whatever paused or dialog state it had reached.
        try
        {
            // Play is paused before either branch. Whether a later dialog lifts the pause depends
            // on the on_destroy_remove_pause flags set further down.
            game_manager.pause_game_play();
            //check whether login in facebook
            if (game_db.instance.is_login())
            {
                show_connecting();
                // Asynchronous request. The result comes back through
                // update_uninstalled_friends_list, which also handles cancel and error cases.
                game_db.instance.m_facebook_db.get_uinstalled_friends_list
                                                (new game_db_facebook.get_unistalled_friends_callback(this.update_uninstalled_friends_list));
            }
            else
            {
                // do stuffs after login in 
                try
                {
                    // The login script lives on the persistent object named "apsalar_metrics". If
                    // the object or its component is missing, only an error is logged and nothing
                    // is shown.
                    GameObject fb_data = GameObject.Find("apsalar_metrics");
                    if (fb_data == null)
                    {
                        debug_velvevio.log("Error : couldn't find persistent obj(apsalar_metrics).");
                    }
                    else
                    {
                        fb_script = fb_data.GetComponent<menu_main_script_facebook>();
                        if (fb_script == null)
                        {
                            debug_velvevio.log("Error : couldn't find fb_script in apsalar_metrics");
                        }
                        else
                        {
                            if (m_active_parent_delegate != null)
                            {
                                m_active_parent_delegate(false);
                            }
                            common_script_dialog_box_base dialog_script = transform.parent.GetComponent<common_script_dialog_box_base>();

                            // Passes true as the third argument when this button's parent is
                            // itself a dialog box, and false otherwise.
                            if (dialog_script != null)
                            {
                                fb_script.handle_pressed_event(null, null, true);
                            }
                            else
                            {
                                fb_script.handle_pressed_event(null, null, false);
                            }
                            // assign callback. 
                            fb_script.m_on_shutdown_delegate += after_fb_login;
                            if (fb_script.dialog_box == null)
                            {
                                debug_velvevio.log("Error : menu_main_script_facebook dialog box is null, after handle_press_event(null).");
                            }
                            else
                            {
                                // no fancy ugly chain behavior....
                                fb_script.dialog_box.transform.position = new Vector3 (fb_script.dialog_box.transform.position.x,
                                                                                     fb_script.dialog_box.transform.position.y,
                                                                                    gameObject.transform.position.z - 5);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    debug_velvevio.log(e.Message);
                }
            }// end else, not login in.
        }
        catch (Exception e)
        {
            debug_velvevio.log("exception in handle press event.");
            debug_velvevio.log(e.ToString());
        }
    }

    /// <summary>
    /// Hides the parent menu and creates the connecting dialog, keeping it in loading_box so that
    /// hide_connecting can close it later.
    /// </summary>
    private void show_connecting()
    {
        if (m_active_parent_delegate != null)
        {
            m_active_parent_delegate(false);
        }
        // show up connecting box.
        loading_box = game_db.instance.create_dialog_with_message(true, "dialogs/dialog_box_simple_small");
        common_script_dialog_box_base dialog_script = loading_box.GetComponent<common_script_dialog_box_base>();
        dialog_script.setup_as_connecting();
        
        // With m_control_of_pause the dialog pauses on start and lifts the pause and fade when
        // destroyed. Without it the dialog leaves pause and fade alone.
        if (m_control_of_pause)
        {
            dialog_script.dont_pause_in_start = false;
            dialog_script.on_destory_remove_fade = true;
            dialog_script.on_destroy_remove_pause = true;
            dialog_script.on_destroy_set_map_state_done = false;
        }
        else
        {
            dialog_script.dont_pause_in_start = true;
            dialog_script.on_destory_remove_fade = false;
            dialog_script.on_destroy_remove_pause = false;
            dialog_script.on_destroy_set_map_state_done = false;
        }

        // Closing the connecting dialog by any path brings the parent menu back.
        dialog_script.on_destroy_delegate += delegate
                                {
                                    if (m_active_parent_delegate != null)
                                    {
                                        m_active_parent_delegate (true);
                                    }
                                    return;
                                };
        // Cancel through the X button sets m_connect_cancelled, so that the pending friends
        // callback is skipped once. Inside a level it also redraws the lives menu.
        dialog_script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source)
                                                                                 {
                                                                                     m_connect_cancelled = true;
                                                                                     hide_connecting();                                  
                                                                                     if (game_manager.current_level_manager != null)
                                                                                     {
                                                                                         draw_lives_menu();
                                                                                     }
                                                                                     return;
                                                                                 };
    }

    /// <summary>
    /// Shuts the connecting dialog and clears loading_box, so a second call only logs a message.
    /// </summary>
    private void hide_connecting()
    {
        if (loading_box != null)
        {
            common_script_dialog_box_base dialog_script = loading_box.GetComponent<common_script_dialog_box_base>();
            if (dialog_script != null)
            {
                dialog_script.shutdown(null);
            }
            loading_box = null;
        }
        else
        {
            debug_velvevio.log("loading box is null, but there is code try to hide it.");
        }
    }

    /// <summary>
    /// Callback for the uninstalled friends request. A null list is treated as a network failure
    /// and an empty list as having no friends to invite.
    /// </summary>
    private void update_uninstalled_friends_list(List<string> id_array)
    {
        try
        {
            debug_velvevio.log("update_uninstalled_friends");

            // Inside a level, later message dialogs redraw the lives menu when they close. Only
            // reward_with_refill clears this flag again.
            if (game_manager.current_level_manager != null)
            {
                m_redraw_lives_menu = true;
            }

            // A cancelled request is consumed here: the flag is reset and the result dropped, so
            // the next request is handled normally.
            if (!m_connect_cancelled)
            {
                // what is the difference of invited The number of users
                if (id_array != null)
                {
                    uninstalled_user_list = generate_invite_list(id_array);

                    if (uninstalled_user_list != null && uninstalled_user_list.Length > 0)
                    {
                        // Only inside a level is the connecting box closed before the invite
                        // dialog opens. Elsewhere it stays up until after_invite hides it.
                        if (m_redraw_lives_menu)
                        {
                            hide_connecting();
                        }
                        // The invite result comes back through after_invite as the list of ids
                        // that were actually invited.
                        game_db.instance.m_facebook_db.invite_friends
                                                    (new game_db_facebook.invite_friends_callback(after_invite), uninstalled_user_list);
                    }
                    //ok I can not find friends...
                    else
                    {
                        hide_connecting();
                        show_no_friend_message(m_control_of_pause);
                    }
                }
                else
                {
                    hide_connecting();
                    show_network_error_message(m_control_of_pause);
                }
            }
            else
            {
                m_connect_cancelled = false;
            }
        }
        catch (Exception e)
        {
            debug_velvevio.log(e.Message);
        }
    }

    /// <summary>
    /// Subscribed in the login branch of the press handler. It brings the parent menu back first,
    /// then repeats the logged-in path only if the login really succeeded.
    /// </summary>
    private void after_fb_login(bool is_logged_in)
    {
        try
        {
            debug_velvevio.log("after_fb_login reached");
            if (m_active_parent_delegate != null)
            {
                m_active_parent_delegate(true);
            }
            // try to get friend list.
            if (is_logged_in && game_db.instance.is_login())
            {
                debug_velvevio.log("trying to get invite friends list from back end.");
                show_connecting();
                game_db.instance.m_facebook_db.get_uinstalled_friends_list
                                                (new game_db_facebook.get_unistalled_friends_callback(this.update_uninstalled_friends_list));

            }
            else
            {         
                debug_velvevio.log(STATE_CHECK_FAILURE);
            }
        }
        catch (Exception e)
        {
            debug_velvevio.log(e.Message);
        }
    }

    // will trigger counter, disconnect interent, logout event.
    private void add_lives_power_up(int amount)
    {
        // Accepts 0 through max_reward inclusive. With max_reward 2, an amount of 3 is rejected
        // and no lives are added.
        if (amount < 0 || amount > max_reward)
        {
            debug_velvevio.log("incorrect lives power up amount");
            return;
        }

        try
        {
            debug_velvevio.log("adding lives.");

            worlds_common_script_hud_scrollbar scrollbar_script = FindObjectOfType(typeof(worlds_common_script_hud_scrollbar)) as worlds_common_script_hud_scrollbar;

            // in level
            if (game_manager.current_level_manager != null || scrollbar_script != null)
            {
                debug_velvevio.log("current_level_manager or scrollerbar is not null, in level");
            }
            else// from spin, not in level , but syntax is the same as in level.
            {
                debug_velvevio.log("NOT IN LEVEL");
                game_manager.add_power_ups(game_data_manager.power_ups.LIFE, amount);
            }

            // The life count is read back only for the log line.
            int lives = game_manager.get_lives();
            debug_velvevio.log("lives after reward : " + lives.ToString() + 
                      "      get from game manager.getlives.");
        }
        catch (Exception e)
        {
            debug_velvevio.log(e.Message);
        }
    }

    //general function after click invite button.
    private void after_invite(List<string> id_array)
    {
        debug_velvevio.log("after_invite");
        // facebook callback uses for fail to create invite there too, so should hide loadtext here.
        hide_connecting();

        //check the user inverviation number.
        int user_num = id_array.Count;
        debug_velvevio.log("invited " + user_num.ToString() + " users.");

        // reward will not be num * 2 due to back end has limited how many reward to give
        if (user_num > 0)
        {
            // A refill is given inside a level and a free spin elsewhere. The number invited only
            // decides whether any reward is given.
            if (game_manager.current_level_manager != null)
            {
                reward_with_refill(user_num);
            }
            else
            {
                reward_with_spin(user_num);
            }
        }
        else// invite friends failed, either connection failure or success but no friends.
        {
            debug_velvevio.log("did not invite any facebook friend");
            // With zero invites, a no-internet flag from the Facebook db shows the network error.
            // Any other failure or dismissal just shows the parent menu again.
            if (game_db.instance.m_facebook_db.did_invite_fail_cause_of_no_internet)
            {
                show_network_error_message(false);
            }
            else
            {
                draw_lives_menu();
            }

            // and don't do stuffs.
        }
    }

    // reward by spin
    private void reward_with_spin(int num_of_user_invited)
    {
        // invoke free spin
        transform.parent.gameObject.SetActive(false);
        menus_world_select_map_daily_gift_button.free_gift_spin(1, 3);
    }

    // reward by refilling the lives
    private void reward_with_refill(int num_of_user_invited)
    {
        // The refill is the starting life count, whatever the number of friends invited, and
        // add_lives_power_up drops it if it is above max_reward.
        int reward_lives = game_manager.get_initial_lives();

        debug_velvevio.log("reward : " + reward_lives.ToString());

        // stop redrawing after showing up message since lives already max out.
        m_redraw_lives_menu = false;

        common_script_dialog_box_base dialog_script;
        // refil life will show respin automaticaly when pressing ok.
        if (game_manager.current_level_manager != null)
        {
            // show in pause, thus will draw level menu after click ok.
            dialog_script = show_reward_message(num_of_user_invited, reward_lives, true);
        }
        else
        {
            dialog_script = show_reward_message(num_of_user_invited, reward_lives, m_control_of_pause);
        }

        // no lives thing for update and notification.
        if (dialog_script != null)
        {
            // add lives, redraw/refresh, respective notification
            dialog_script.on_destroy_delegate += delegate
                                                {
                                                    add_lives_power_up(reward_lives);

                                                    /////////////////////////////////////////////////////////////////////////////////////
                                                    //FLURRY & APSLAR
                                                    Dictionary<string, object>	apsalar_details = new Dictionary<string, object>();
                                                    apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.WORLD],            ((int)game_manager.get_current_world()).ToString());
                                                    apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.LEVEL],            ((int)game_manager.get_current_level()).ToString());
                                                    // Reads the cannon index from current_level_manager,
                                                    // so this handler expects to run while a level is
                                                    // loaded.
                                                    apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.CANNON],           game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
                                                    apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.PURCHASE_COMPLETED] , constants.FLURRY_PURCHASE_COMPLETION_STATEVALUES[(int)constants.FLURRY_PURCHASE_COMPLETION_STATE.INFLIGHT]);
                                                    // Concatenating 1 with "_fb_inv" gives the item
                                                    // string "1_fb_inv".
                                                    apsalar_details.Add(constants.FLURRY_PARAM_VALUES[(int)constants.FLURRY_PARAM.ITEM],             1 + "_fb_inv");						
                                                    Apsalar.SendEvent(apsalar_details, constants.FLURRY_EVENT_VALUES[(int)constants.FLURRY_EVENT.ECONOMY]);
                                                    /////////////////////////////////////////////////////////////////////////////////

                                                    // give reward to scoped scripts.
                                                    if (m_after_reward_delegate != null)
                                                    {
                                                        m_after_reward_delegate();
                                                    }
                                                    if (m_reward_action != null)
                                                    {
                                                        m_reward_action(reward_lives);
                                                    }
                                                };
        }
        else
        {
            debug_velvevio.log("Error : reward message box script is null.");
        }
    }

    /// <summary>
    /// Hides the parent menu, shows the hearts-replenished message and shows the parent again when
    /// that dialog is destroyed. Only the results scene gets pause and fade removal on close.
    /// </summary>
    private common_script_dialog_box_base show_reward_message(int invited, int reward, bool is_pause_in_start = false)
    {
        debug_velvevio.log("try to show reward message");
        transform.parent.gameObject.SetActive(false);

        //PERSONALISED
        common_script_dialog_box_base result = game_db.instance.create_dialog_with_message(true).GetComponent<common_script_dialog_box_base>();
        result.set_up_as_genaric_error(string.Empty, locale.INVITE_HAS_REPLENISHED_HEARTS, null);
        
        result.on_destroy_delegate += delegate
                                {
                                    transform.parent.gameObject.SetActive(true);
                                };

        if (Application.loadedLevelName.Contains("level_results_scene"))
        {
            result.on_destory_remove_fade = true;
            result.on_destroy_remove_pause = true;
        }

        return result;
    }

    // general function to show up a message.
    private common_script_dialog_box_base show_message(string message,
                                              bool is_pause_in_start = false,
                                              bool reward_message = false)
    {
        try
        {
            common_script_dialog_box_base.hide_all_dialog("invite_message");
            GameObject m_invite_message = game_db.instance.create_dialog_with_message(true, string.Empty);
            if (m_invite_message != null)
            {
                common_script_dialog_box_base dialog_script
                                        = m_invite_message.GetComponent<common_script_dialog_box_base>();
                if (dialog_script != null)
                {
                    debug_velvevio.log("show up message box.");
                    // message
                    dialog_script.set_up_as_genaric_error(string.Empty, message, null);

                    // choose one standard.
                    if (!is_pause_in_start)
                    {
                        dialog_script.dont_pause_in_start = true;
                    }
                    else
                    {
                        dialog_script.on_destroy_remove_pause = true;
                        dialog_script.on_destory_remove_fade = true;
                    }

                    // for setup refil menu.
                    if (m_redraw_lives_menu)
                    {                        
                        dialog_script.on_destory_remove_fade = false;                        // DONT BLACK OUT
                        // Plain assignment replaces any destroy handlers already attached, so on
                        // close only the lives menu redraw runs.
                        dialog_script.on_destroy_delegate = delegate
                                                                {
                                                                    draw_lives_menu();
                                                                };
                    }
                    else if (m_push_dialog_forward_when_done)
                    {
                        // Button 1 and X show the hidden invite dialogs again, unless this is a
                        // reward message in the world_select_map scene.
                        if (!reward_message || Application.loadedLevelName != "world_select_map")
                        {
                            dialog_script.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
                                {
                                    common_script_dialog_box_base.show_all_dialog("invite_message");
                                };

                            dialog_script.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source)
                                {
                                    common_script_dialog_box_base.show_all_dialog("invite_message");
                                };
                        }
                    }

                    return dialog_script;
                }
                else
                {
                    debug_velvevio.log("Error : the box base script is null.");
                }
            }
            else
            {
                debug_velvevio.log("Error : fail to show message, the message box (gameobject) is null");
            }
        }
        catch (Exception e)
        {
            debug_velvevio.log(e.Message);
        }
        return null;
    }

    /// <summary>
    /// Redrawing the lives menu here means only showing the parent again through the delegate.
    /// </summary>
    private void draw_lives_menu()
    {
        if (m_active_parent_delegate != null)
        {
            m_active_parent_delegate(true);
        }
    }

    // show up that there is no installing friend.  [will push the fb menu forward]
    private void show_no_friend_message(bool is_pause_in_start = false)
    {
        // Same pattern as show_reward_message, but with the no-friends text from FACEBOOK_MESSAGE.
        transform.parent.gameObject.SetActive(false);

        common_script_dialog_box_base result = game_db.instance.create_dialog_with_message(true).GetComponent<common_script_dialog_box_base>();
        result.set_up_as_genaric_error(string.Empty, locale.FACEBOOK_MESSAGE[2], null);
        
        result.on_destroy_delegate += delegate
                                 {
                                    transform.parent.gameObject.SetActive(true);
                                 };

        if (Application.loadedLevelName.Contains("level_results_scene"))
        {
            result.on_destory_remove_fade = true;
            result.on_destroy_remove_pause = true;
        }
    }
    // show connection failure message.  [will push the fb menu forward]
    private void show_network_error_message(bool is_pause_in_start = false)
    {
        transform.parent.gameObject.SetActive(false);

        common_script_dialog_box_base result = game_db.instance.create_dialog_with_message(true).GetComponent<common_script_dialog_box_base>();
        result.set_up_as_genaric_error(string.Empty, locale.NETWORK_ERROR_MESSAGE, null);
        
        result.on_destroy_delegate += delegate
                                 {
                                     transform.parent.gameObject.SetActive(true);

                                     // Besides showing the parent again, inside a level this also
                                     // redraws the lives menu while m_redraw_lives_menu is still
                                     // set.
                                     if (m_redraw_lives_menu)
                                     {
                                         draw_lives_menu();
                                     }
                                 };

        if (Application.loadedLevelName.Contains("level_results_scene"))
        {
            result.on_destory_remove_fade = true;
            result.on_destroy_remove_pause = true;
        }
    }

    // show up that facebook is not initialised.
    private void show_not_initial_message(bool is_pause_in_start = false)
    {
        // show_message returns null on any failure, and that case is only logged here.
        if (show_message(locale.FACEBOOK_MESSAGE[3], is_pause_in_start, false) == null)
        {
            debug_velvevio.log("Error : message box is null");
        }

    }

    /// <summary>
    /// Runs the shutdown callback first, then destroys this button's object. Unity's overloaded
    /// null test on gameObject guards the Destroy call.
    /// </summary>
    private void shutdown(bool is_invited = false)
    {
        debug_velvevio.log("shutting down invite button.");

        if (m_on_shutdown_delegate != null)
        {
            debug_velvevio.log("run callback in invite button shutdown script.");
            m_on_shutdown_delegate();
        }
        else
        {
            debug_velvevio.log("m_invited_shutdown_callback is null");
        }

        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Filled with localized text in Awake. If it is left unassigned, Awake only logs an error.
    /// </summary>
    public tk2dTextMesh m_free_lives;
    public tk2dTextMesh m_ask;
}
