/*
 * Drives one entry of the map store list, which shows a power-up, a skin or a pack depending on
 * which initialize overload was called. initialize fills the sprite, name and counters and hides
 * the parts that type does not use. button_pressed then equips an owned skin, shows an IAP error,
 * or hides the store widget and opens a purchase dialog whose purchase and cancel actions call
 * back into item_purchased and item_canceled. item_purchased grants the item locally, saves,
 * pushes it to the server and sends an analytics event; for power-ups it also starts a count-up
 * that Update animates. server_callback shows a double-login error and hides the store, and
 * error_ok restores it.
 */
using UnityEngine;
using System.Collections.Generic;

public class menus_map_store_scripts_purchasable : MonoBehaviour
{
    #region Enum_Members
    /// <summary>
    /// Set by the initialize overload used; button_pressed, item_purchased and the skin helpers
    /// branch on it.
    /// </summary>
    enum ITEM_TYPE
    {
        POWERUP,
        SKIN,
        PACK
    }
    #endregion

    #region Public_Members
    public tk2dTextMesh m_name;
    public tk2dTextMesh m_percent;
    public tk2dTextMesh m_bonus_description; // only used for packs
    public tk2dSprite m_sprite;
    public tk2dSprite m_checkbox;
    public GameObject m_add;
    public GameObject m_skin_purchase_dialogue_object;
    public GameObject m_powerup_purchase_dialogue_object;
    public GameObject m_multiplier;
    public tk2dTextMesh m_amount;
    public tk2dSprite m_skin_sprite;
    public GameObject m_error_object;
    public AudioClip m_button_press_audio;
    #endregion

    #region Const_Members

    /// <summary>
    /// 0.125 seconds between count-up steps in Update.
    /// </summary>
    private static readonly float TIME_PER_COUNT = (0.250f / 2f);

    #endregion

    #region Static_Members

    /// <summary>
    /// Static, so all entries share it: each Start or load_complete overwrites audio_clip, and
    /// whichever runs last sets the clip every entry plays.
    /// </summary>
    private static worlds_common_script_audio_manager.channel_properties ms_channle_properties =
        new worlds_common_script_audio_manager.channel_properties();

    #endregion

    #region Private_Members

    private constants.skins m_skin;
    private game_data_manager.power_ups m_powerup;
    private constants.PACKS m_pack;
    private ITEM_TYPE m_item_type;
    private bool m_disabled;
    private menus_map_store_scripts_widget m_map_store_script;
    private int m_amount_to_add;
    /// <summary>
    /// Starts at half a step (0.0625 s), so the first count-up step comes sooner. Update resets it
    /// to a full step on every tick, so later purchases on this entry start at 0.125 s.
    /// </summary>
    private float m_countup_timer = TIME_PER_COUNT / 2f;
    #endregion

    #region Start

    private void Start()
    {
        if(this.GetComponent<sound_player>().using_sound == true)
        {
            this.GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            ms_channle_properties.audio_clip = m_button_press_audio;
        }

        ms_channle_properties.single_channel = false;
    }

    public void load_complete()
    {
        ms_channle_properties.audio_clip = this.GetComponent<sound_player>().get_audio_clip();
    }

    #endregion

    #region Initialize

    /// <summary>
    /// The count badge (multiplier and amount) appears only when the player has at least one left:
    /// 0 hides both, 3 shows "3".
    /// </summary>
    public void initialize(game_data_manager.power_ups powerup, menus_map_store_scripts_widget store_script)
    {
        // Set state
        m_item_type = ITEM_TYPE.POWERUP;
        m_powerup = powerup;
        m_map_store_script = store_script;

        // Set sprite and name
        m_sprite.SetSprite(constants.POWERUP_MAP_PURCHASABLE_SPRITES[(int)m_powerup]);
        m_name.text = locale.POWERUP_NAMES[(int)m_powerup];
        m_name.Commit();

        // Enable the add
        m_add.SetActive(true);

        // Set bonus amount
        int amount = game_manager.get_num_power_ups_remaining(powerup);
        if (amount > 0)
        {
            m_multiplier.SetActive(true);
            m_amount.gameObject.SetActive(true);
            m_amount.text = amount.ToString();
            m_amount.Commit();
        }
        else
        {
            m_multiplier.SetActive(false);
            m_amount.gameObject.SetActive(false);
        }

        // Disable unecessary parts
        m_bonus_description.gameObject.SetActive(false);
        m_percent.gameObject.SetActive(false);
        m_checkbox.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets one of three states, the same ones update_skin_enabling recomputes. An equipped skin
    /// shows the checkbox and is disabled, so presses are ignored. An owned skin, or NORMAL, shows
    /// the checkbox and stays pressable for equipping. Any other skin shows the add marker for
    /// buying.
    /// </summary>
    public void initialize(constants.skins skin, menus_map_store_scripts_widget store_script)
    {
        // Set state
        m_item_type = ITEM_TYPE.SKIN;
        m_skin = skin;
        m_map_store_script = store_script;

        // Setup for skin view
        m_sprite.gameObject.SetActive(false);
        m_skin_sprite.gameObject.SetActive(true);

        m_skin_sprite.SetSprite(constants.SKIN_PURCHASABLE_SPRITES[(int)skin]);
        m_name.text = locale.SKIN_NAMES[(int)skin];
        m_name.Commit();
        m_multiplier.SetActive(false);

        // Setup checkbox
        if (game_manager.skin_equipped == m_skin)
        {
            m_checkbox.gameObject.SetActive(true);
            m_add.SetActive(false);
            m_percent.gameObject.SetActive(false);
            disable();
        }
        else if (game_manager.skin_owned(m_skin) || m_skin == constants.skins.NORMAL)
        {
            m_checkbox.gameObject.SetActive(true);
            m_add.SetActive(false);
            enable();
        }
        else
        {
            m_checkbox.gameObject.SetActive(false);
            m_add.SetActive(true);
        }

        // Disable unecessary parts
        m_bonus_description.gameObject.SetActive(false);
        m_percent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Packs show their description text, which the other types hide. Here the hidden parts are
    /// null-checked before use.
    /// </summary>
    public void initialize(constants.PACKS pack, menus_map_store_scripts_widget store_script)
    {
        // Set state
        m_item_type = ITEM_TYPE.PACK;
        m_pack = pack;
        m_map_store_script = store_script;

        // Set sprite and name
        m_sprite.SetSprite(constants.PACKS_SPRITE[(int)pack]);
        m_name.text = locale.PACK_NAMES[(int)pack];
        m_name.Commit();

        // Enable the add
        m_add.SetActive(true);

        // Set packs description
        m_bonus_description.text = locale.PACK_DESCRIPTIONS[(int)pack];
        m_bonus_description.Commit();

        if (m_percent != null)
        {
            m_percent.gameObject.SetActive(false);
        }
        if (m_checkbox != null)
        {
            m_checkbox.gameObject.SetActive(false);
        }
        if (m_multiplier != null)
        {
            m_multiplier.SetActive(false);
        }
    }

    #endregion

    #region Item_Purchasing

    /// <summary>
    /// Returns true only when a purchase dialog was opened. It returns false when the entry is
    /// disabled, when the IAP error dialog is shown, or when an owned skin is equipped directly.
    /// </summary>
    public bool button_pressed()
    {
        if (m_disabled)
        {
            return false;
        }

        game_manager.world_audio_script.play(ms_channle_properties);

        // With the IAP system in CRITICAL_ERROR outside the editor, anything that would need a
        // purchase shows the error dialog. For example, a POWERUP always errors, while an owned
        // skin or NORMAL falls through to be equipped.
        if (game_manager.iap_manager_script.m_iap_system_state == UnibillState.CRITICAL_ERROR
            && Application.isEditor == false)
        {
            if ((m_item_type != ITEM_TYPE.SKIN || (game_manager.skin_owned(m_skin) == false
                && m_skin != constants.skins.NORMAL)))
            {
                error_dialogue();
                return false;
            }
        }

        if (m_item_type == ITEM_TYPE.SKIN)
        {
            if (game_manager.skin_owned(m_skin) || m_skin == constants.skins.NORMAL)
            {
                equip_skin();
                return false;
            }
        }

        // Create purchase menu
        m_map_store_script.gameObject.SetActive(false);
        // The dialog comes from the dialog_box_simple prefab. Its purchase component is added at
        // runtime and set up through the overload matching the item type.
        GameObject dialogue_object = Instantiate(Resources.Load("dialogs/dialog_box_simple")) as GameObject;
        menus_common_script_purchase_dialogue dialogue_object_script =
            dialogue_object.AddComponent<menus_common_script_purchase_dialogue>();
        switch (m_item_type)
        {
            case ITEM_TYPE.SKIN:
                {
                    dialogue_object_script.initialize(m_skin);
                    break;
                }

            case ITEM_TYPE.POWERUP:
                {
                    dialogue_object_script.initialize(m_powerup);
                    break;
                }

            case ITEM_TYPE.PACK:
                {
                    dialogue_object_script.initialize(m_pack);
                    break;
                }
        }
        // The purchase action passes the bought amount to item_purchased.
        dialogue_object_script.m_purchase_action += item_purchased;
        dialogue_object_script.m_cancel_action += item_canceled;
        return true;
    }

    private void error_dialogue()
    {
        m_map_store_script.gameObject.SetActive(false);

        Vector3 dialogPosition = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
        dialogPosition.z = -180.0f;

        GameObject errorDialog = game_db.instance.create_dialog_with_message(true , string.Empty);
        common_script_dialog_box_base script = errorDialog.GetComponent<common_script_dialog_box_base>();

        // Both buttons restore the store through item_canceled.
        script.button_1_button_script.ButtonPressedEvent += (source) =>
        {
            item_canceled();
        };
        script.button_x_button_script.ButtonPressedEvent += (source) =>
        {
            item_canceled();
        };
        
     

        // Every Unibiller error is logged, but the message uses only the first one, cast to an
        // index into IAP_ERRORS_ENGLISH. With no errors, index 0 is shown.
        if (Unibiller.Errors != null && Unibiller.Errors.Length > 0)
        {
            for (int i = 0; i < Unibiller.Errors.Length; ++i)
            {
                debug_velvevio.log("IAP ERROR " + Unibiller.Errors[i] , false , false ,
                                    debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }

            script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[(int)Unibiller.Errors[0]], null , true);
        }
        else
        {
            script.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[0], null, true);
        }
        
    }

    /// <summary>
    /// Each step lowers m_amount_to_add by one and shows the stored total minus what is still
    /// pending, so the label climbs to the new total. Example: with 2 owned and 3 bought, the total
    /// becomes 5, item_purchased shows 2, and the steps show 3, 4, 5.
    /// </summary>
    void Update()
    {
        // Update incoming powerups
        if (m_amount_to_add > 0)
        {
            m_countup_timer -= Time.deltaTime;
            if (m_countup_timer <= 0.0f)
            {
                m_countup_timer = TIME_PER_COUNT;
                m_amount_to_add -= 1;
                int amount_remaining = game_manager.get_num_power_ups_remaining(m_powerup) - m_amount_to_add;
                m_amount.text = amount_remaining.ToString();
                m_amount.Commit();
                if (m_amount_to_add == 0)
                {
                    // After the last step, the label gets one ping-pong punch to scale 1.75 over
                    // 0.5 s (four steps).
                    GoTweenConfig goTween = new GoTweenConfig().setEaseType(GoEaseType.Punch).scale(1.75f , false).setIterations(1 , GoLoopType.PingPong);
                    Go.to(m_amount.transform , TIME_PER_COUNT * 4f , goTween);
                }
            }
        }
    }

    /// <summary>
    /// amount comes from the purchase dialog and is used only for power-ups.
    /// </summary>
    private void item_purchased(int amount)
    {
        string item = "N/A";
        // Add the item
        if (m_item_type == ITEM_TYPE.SKIN)
        {
            item = m_skin.ToString();
            game_manager.add_skin(m_skin);
            game_db.instance.store_skin_on_server(m_skin, server_callback);
            equip_skin();
            m_map_store_script.update_skin_enabling();
        }
        else if (m_item_type == ITEM_TYPE.POWERUP)
        {
            // The stored count is raised first, then the label is set back by amount so Update can
            // count up to it. The server gets the full new total, pupNum + m_amount_to_add.
            game_manager.add_power_ups(m_powerup, amount);
            // Shows the badge if it was hidden because the player had none.
            if (!m_multiplier.activeSelf)
            {
                m_multiplier.SetActive(true);
                m_amount.gameObject.SetActive(true);
            }
            m_amount_to_add = amount;
            item = m_powerup.ToString();
            int pupNum = game_manager.get_num_power_ups_remaining(m_powerup) - m_amount_to_add;
            m_amount.text = pupNum.ToString();
            m_amount.Commit();
            game_db.instance.store_powerup_on_server(m_powerup, pupNum + m_amount_to_add, server_callback);
        }
        else
        {
            // Get the pack information
            constants.PACK_CONTENT_CLASS pack_contents = constants.PACK_CONTENTS[(uint)m_pack];
            // Bullseyes are granted as AUTO_PILOT power-ups.
            game_manager.add_power_ups(game_data_manager.power_ups.AUTO_PILOT, pack_contents.m_bullseyes);
            game_manager.add_power_ups(game_data_manager.power_ups.MAGNET, pack_contents.m_magnets);
            game_manager.add_power_ups(game_data_manager.power_ups.BOMB, pack_contents.m_bombs);

            // Skins will be handled differently 
            // One of two options:
            //  1) single (expected) skin
            //  2) all skins

            // Option 1) Single (expected) skin
            if (pack_contents.m_skin != constants.skins.NUM && pack_contents.m_skin != constants.skins.NORMAL)
            {
                game_manager.add_skin(pack_contents.m_skin);
            }

            // Option 2) All skins (skins.NUM);
            else if (pack_contents.m_skin == constants.skins.NUM)
            {
                game_manager.add_skin(constants.skins.BUNNYFULL);
                game_manager.add_skin(constants.skins.ZOMBIEFULL);
                game_manager.add_skin(constants.skins.GOLDFULL);
                game_manager.add_skin(constants.skins.ST_PATTYFULL);
            }

            item = m_pack.ToString();
            // A pack changes several values, so all progress is stored rather than one item.
            game_db.instance.store_all_progress(server_callback);
        }
        // Saved locally before the store is shown again.
        game_manager.save_user_data();
        m_map_store_script.gameObject.SetActive(true);
        m_map_store_script.close_purchase_menu();

        if (m_item_type == ITEM_TYPE.PACK)
        {
            // A pack can change several entries, such as counts and skins, so every panel is
            // rebuilt.
            m_map_store_script.reinitialize_all_scrolling_panels();
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();

        // Level context is added only inside a level. The third value is the last attached
        // cannon's index in all_cannons, or -1 if it is not in that list.
        if (game_manager.current_level_manager != null)
        {
            parameters.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
            parameters.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
            parameters.Add(constants.FLURRY_PARAM_VALUES[2], 
                game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString());
        }

        // Reports a completed purchase event with the item's enum name, or "N/A" if no branch set
        // it.
        parameters.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATE.COMPLETED.ToString());
        parameters.Add(constants.FLURRY_PARAM_VALUES[7] , item);
        Apsalar.SendEvent(parameters, constants.FLURRY_EVENT_VALUES[2]);      
    }

    /// <summary>
    /// Acts only when is_session_valid equals 1. Then it shows the DOUBLE_ACCOUNT_LOGIN error and
    /// hides the store until error_ok runs.
    /// </summary>
    public void server_callback(string response)
    {
        debug_velvevio.log("Server Callback Received", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

        if (game_db.instance.m_server_db.is_session_valid == 1)
        {
            debug_velvevio.log("displaying error message." , false , false , debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

            GameObject errorDialog = game_db.instance.create_dialog_with_message(true, string.Empty);
            common_script_dialog_box_base box_base_script = errorDialog.GetComponent<common_script_dialog_box_base>();

            box_base_script.set_up_as_genaric_error(string.Empty, locale.DOUBLE_ACCOUNT_LOGIN, null, true);

            // Both buttons send the "error_ok" message to this object, and their press events also
            // shut the dialog.
            box_base_script.button_1_button_script.targetObject = this.gameObject;
            box_base_script.button_1_button_script.messageName = "error_ok";
            box_base_script.button_x_button_script.targetObject = this.gameObject;
            box_base_script.button_x_button_script.messageName = "error_ok";


            box_base_script.button_1_button_script.ButtonPressedEvent += (source) => 
            {
                box_base_script.shutdown(null);
            };

            box_base_script.button_x_button_script.ButtonPressedEvent += (source) =>
            {
                box_base_script.shutdown(null);
            };


            // Hides the store background and every child except button_2 and loading. The child
            // holding this entry is pushed to z 1000 instead of being deactivated, so this object
            // stays active to receive error_ok.
            m_map_store_script.transform.renderer.enabled = false;
            for (int childId = 0; childId < m_map_store_script.transform.childCount; ++childId)
            {
                Transform child = m_map_store_script.transform.GetChild(childId);
                if (child.name != "button_2" && child.name != "loading")
                {
                    if (child == this.transform.parent)
                    {
                        child.localPosition = new Vector3(child.localPosition.x , child.localPosition.y , 1000.0f);
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }               
                }
            }   
        }
    }

    /// <summary>
    /// Reverses server_callback: the renderer and children come back and this entry's parent
    /// returns to z -4. It then disconnects Facebook and clears the intro sequence of the object
    /// named "map".
    /// </summary>
    private void error_ok()
    {
        m_map_store_script.transform.renderer.enabled = true;
        for (int childId = 0; childId < m_map_store_script.transform.childCount; ++childId)
        {
            Transform child = m_map_store_script.transform.GetChild(childId);
            if (child.name != "button_2" && child.name != "loading")
            {
                if (child == this.transform.parent)
                {
                    child.localPosition = new Vector3(child.localPosition.x, child.localPosition.y, -4.0f);
                }
                else
                {
                    child.gameObject.SetActive(true);
                }
            }
        }

        game_db.instance.facebook_disconnect();

        GameObject.Find("map").transform.GetComponent<menus_world_select_map_script>().clear_intro_sequence();       
    }

    private void item_canceled()
    {
        m_map_store_script.gameObject.SetActive(true);
        m_map_store_script.close_purchase_menu();
    }

    /// <summary>
    /// Sets the skin in game_manager and in the level manager's static field, refreshes every entry
    /// through the store widget, and sends a player info update to the server.
    /// </summary>
    private void equip_skin()
    {
        game_manager.skin_equipped = m_skin;
        worlds_common_level_manager.sm_skin = m_skin;
        m_map_store_script.update_skin_enabling();
        game_db.instance.update_player_info_on_server(4, server_callback);
    }

    /// <summary>
    /// Used for the equipped skin: presses are ignored and its checkbox shows "check_box". enable
    /// shows "check_disabled" instead.
    /// </summary>
    private void disable()
    {
        m_disabled = true;
        if (m_item_type == ITEM_TYPE.SKIN)
        {
            m_checkbox.SetSprite("check_box");
            m_checkbox.renderer.material.renderQueue = 3020;
        }
    }

    private void enable()
    {
        m_disabled = false;
        if (m_item_type == ITEM_TYPE.SKIN)
        {
            m_checkbox.SetSprite("check_disabled");
            m_checkbox.renderer.material.renderQueue = 3020;
        }
    }

    /// <summary>
    /// Called through the store widget after an equip or purchase; entries that are not skins
    /// ignore it. Unlike skin initialize, the unowned branch also calls enable.
    /// </summary>
    public void update_skin_enabling()
    {
        if (m_item_type == ITEM_TYPE.SKIN)
        {
            if (game_manager.skin_equipped == m_skin)
            {
                disable();
                m_add.SetActive(false);
                m_checkbox.gameObject.SetActive(true);
            }
            else if (game_manager.skin_owned(m_skin) || m_skin == constants.skins.NORMAL)
            {
                enable();
                m_add.SetActive(false);
                m_checkbox.gameObject.SetActive(true);
            }
            else
            {
                enable();
                m_add.SetActive(true);
                m_checkbox.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
