/*
 * Shows a modal dialog offering one purchasable item (a skin, a powerup bundle or a pack), built
 * on common_script_dialog_box_base. Start builds the extra widgets, and each initialize overload
 * calls Start if it has not yet run, then fills title, body, price and artwork and centres the
 * dialog on the camera. purchase either toggles an owned skin's equip state or subscribes
 * successful_purchase, cancel_purchase and fail_purchase to the IAP manager's events, hides the
 * dialog and starts the store transaction; those callbacks reactivate the dialog, grant content,
 * send analytics events and reset the manager's purchase actions. Behaviour splits throughout on
 * whether game_manager.current_level_manager is null (map store) or set (in a level), which
 * decides unpausing, closing after success and the owned-count animation. close_menu runs at most
 * once and destroys the object, and OnDestroy then resets the IAP actions and shuts down the base
 * dialog.
 */
using ArabicSupport;
using System;
using System.Collections.Generic;
using UnityEngine;

public class menus_common_script_purchase_dialogue : common_script_dialog_box_base
{

    /// <summary>
    /// Set from resume_on_error in the powerup initialize; when true, fail_purchase hands removal
    /// of the pause and the fade over to the error dialog it creates.
    /// </summary>
    bool on_error_unpause = false;

    /// <summary>
    /// Invoked from successful_purchase with a count: 1 for skins and packs, m_amount_to_purchase
    /// for powerups.
    /// </summary>
    public System.Action<int> m_purchase_action { set; get; }
    /// <summary>
    /// Called by cancel_button and, in a level, by either button of the failure dialog built in
    /// fail_purchase.
    /// </summary>
    public System.Action m_cancel_action { set; get; }

    /// <summary>
    /// Selects which of m_skin, m_product_data or m_pack is meaningful, which product id purchase
    /// sends and which label the analytics events carry.
    /// </summary>
    enum purchase_mode
    {
        SKIN,
        POWERUP,
        PACK,
    }

    /// <summary>
    /// Local positions relative to the dialog transform, applied when the matching child objects
    /// are created.
    /// </summary>
    private readonly UnityEngine.Vector3 AMOUNT_POSITION = new Vector3(90.0f, 25.0f, -2.1f);
    private readonly UnityEngine.Vector3 OWNED_POSITION = new Vector3(0.0f, 265.0f, -2.1f);
    private readonly UnityEngine.Vector3 SPRITE_POSITION = new Vector3(-4.0f, 88.0f, -0.1f);
    private readonly UnityEngine.Vector3 PACK_POWERUP_TEXT_OFFSET = new Vector3(20.0f, -35.0f, -2.0f);
    /// <summary>
    /// Used as the uniform x and y scale of the count labels made by create_pack_powerup.
    /// </summary>
    private readonly float PACK_POWERUP_TEXT_SCALE = 124.0f;
    public tk2dTextMesh m_amount_text;
    public tk2dTextMesh m_owned_text;
    public tk2dSprite m_sprite;
    private readonly Vector3 AMOUNT_SCALE = new Vector3(250, 250, 1);
    private readonly Vector3 OWNED_SCALE = new Vector3(150, 150, 1);
    private static readonly Vector3 SCALE_FULL_SIZE = new Vector3(1.0f, 1.0f, 1.0f);
    public AudioClip m_button_press_audio = null;

    purchase_mode m_purchase_mode = purchase_mode.SKIN;

    /// <summary>
    /// NUM means no skin has been chosen; purchase rejects both NUM and NORMAL through
    /// fail_purchase.
    /// </summary>
    constants.skins m_skin = constants.skins.NUM;
    constants.PACKS m_pack = constants.PACKS.NUM;
    menus_iap_script_purchasable_data.powerup_product m_product_data = null;
    /// <summary>
    /// The default of 5 is replaced in the powerup initialize by one of three constants.
    /// </summary>
    int m_amount_to_purchase = 5;

    private Vector3 start_position;

    private bool m_menu_closing = false;
    /// <summary>
    /// Indexed by (int)pack in the pack initialize, so its order must follow constants.PACKS.
    /// </summary>
    private static readonly string[] PACK_SPRITES = { "menus_iap_prefab_icon_starter", "menus_iap_prefab_icon_novice", "menus_iap_prefab_icon_advance", "menus_iap_prefab_icon_extreme", "menus_iap_prefab_icon_power" };

    /// <summary>
    /// Static, so every instance shares one channel; its clip is set in Start or load_complete and
    /// it is played by cancel_button and purchase.
    /// </summary>
    private static worlds_common_script_audio_manager.channel_properties ms_channle_properties = new worlds_common_script_audio_manager.channel_properties();

    // internal variables
    private bool m_start_was_called = false;
    /// <summary>
    /// When true, return_to_game deactivates the common_script_skrim instance before destroying the
    /// dialog.
    /// </summary>
    private bool m_on_close_disable_fade_cover = false;
    /// <summary>
    /// Loaded in Start and reused in the powerup initialize for the owned-count text, so that text
    /// can only be made after Start has run.
    /// </summary>
    private UnityEngine.Object m_text_mesh_resource = null;
    /// <summary>
    /// The owned-count animation state: the number shown, the increments still to show, and the
    /// time of the last increment.
    /// </summary>
    private int m_owned_display = 0;
    private int m_owned_to_add = 0;
    /// <summary>
    /// Compared against Time.realtimeSinceStartup, which keeps advancing when timeScale is zero.
    /// </summary>
    private float m_owned_start_time = 0.0f;
    public UnityEngine.Vector3 m_title_position;
    public UnityEngine.Vector3 m_button_position;
    /// <summary>
    /// Caches whether the button currently shows the unequip state, so Update rewrites the text
    /// only when that state changes.
    /// </summary>
    private bool m_currently_equipped = false;
    /// <summary>
    /// Seconds between increments of the owned count; buying 5 on the map counts up over roughly
    /// 0.75 s.
    /// </summary>
    private float TIME_BETWEEN_OWNED_AMOUNT_UPDATES = 0.15f;

    public bool on_close_disable_fade_cover
    {
        get { return m_on_close_disable_fade_cover; }
        set { m_on_close_disable_fade_cover = value; }
    }

    /// <summary>
    /// Runs once; the initialize overloads call it directly, so the guard keeps Unity's own later
    /// call from building the widgets a second time.
    /// </summary>
    void Start()
    {
        // ignore multiple calls to start called by initialize
        if (m_start_was_called)
        {
            return;
        }

        // Both flags are base-class fields and are set before base_start is called.
        if (game_manager.current_level_manager == null)
        {
            m_dont_pause_in_start = true;
        }

        m_using_large_box = true;

        base_start();

        // Marked done only after base_start, so an exception inside base_start leaves the next
        // initialize free to retry Start.
        m_start_was_called = true;

        // The amount text is cloned from the text-mesh prefab and parented to the dialog at
        // AMOUNT_POSITION and AMOUNT_SCALE.
        m_text_mesh_resource = Resources.Load("menus_common_prefabs_text_mesh");
        GameObject new_object = (GameObject)GameObject.Instantiate(m_text_mesh_resource, transform.position, Quaternion.identity);
        m_amount_text = new_object.GetComponent<tk2dTextMesh>();
        m_amount_text.transform.parent = transform;
        m_amount_text.transform.localPosition = AMOUNT_POSITION;
        m_amount_text.transform.localScale = AMOUNT_SCALE;

        // With sound enabled the click clip arrives later through load_complete; until then the
        // shared channel keeps whatever clip it already held.
        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            ms_channle_properties.audio_clip = m_button_press_audio;
        }
        ms_channle_properties.single_channel = false;
        button_layout_single_center();
        button_sprites_set_medium_pink(false);
        show_button_sprites(false, false);
        // In a level the X button is shown, shifted by (40, -27, 0) and wired to cancel_button; on
        // the map only the last show_buttons argument differs and no X handler is attached.
        if (game_manager.current_level_manager != null)
        {
            show_buttons(true, false, true);
            m_button_x.position += new Vector3(40, -27, 0);
            button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                cancel_button();
            };
            animation_loading_stop();
        }
        else
        {
            show_buttons(true, false, false);
        }

        // Button 1 is the purchase or equip button; its text is centred and every press goes
        // through purchase.
        m_button_1_sprite_component.SetSprite("purchase_button");
        m_button_1_text.transform.localPosition = new Vector3(0.0f, 0.0f, m_button_1_text.transform.localPosition.z);
        button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
        {
            purchase();
        };

        m_text_title.transform.localPosition = LARGE_DIALOG_TITLE_TEXT_POSITION;
        // The button sits 77 units above the base layout's centred button slot; both positions are
        // recorded after this layout.
        m_button_1.transform.localPosition = LARGE_DIALOG_BUTTON_1_CENTER + new Vector3(0, 77, 0);

        m_title_position = m_text_title.transform.localPosition;
        m_button_position = m_button_1.transform.localPosition;

        // An empty sprite object; the skin initialize gives it an image, the powerup initialize
        // deactivates it, and the pack initialize leaves it as created.
        GameObject skin_sprite = new GameObject();
        m_sprite = skin_sprite.AddComponent<tk2dSprite>();
        m_sprite.transform.parent = transform;
        m_sprite.transform.localPosition = SPRITE_POSITION;
    }

    void Update()
    {
        // count up the owned amount after a purchase in the store
        if (game_manager.current_level_manager == null && m_owned_to_add > 0 && Time.realtimeSinceStartup - m_owned_start_time > TIME_BETWEEN_OWNED_AMOUNT_UPDATES)
        {
            // At most one increment per frame and only after 0.15 s have passed, e.g. 3 owned plus
            // 5 bought shows 4, 5, 6, 7, 8; the stored count was already raised in
            // successful_purchase.
            m_owned_display++;
            m_owned_text.text = m_owned_display + locale.POWERUPS_OWNED;
            // Commit rebuilds the mesh so the new text shows this frame.
            m_owned_text.Commit();// needed to refresh graphic immediately
            m_owned_to_add--;
            m_owned_start_time = Time.realtimeSinceStartup;
        }

        // update the equip button if the player owns the skin
        if (m_purchase_mode == purchase_mode.SKIN && game_manager.current_level_manager == null && game_manager.skin_owned(m_skin))
        {
            // Polls the equipped skin every frame, so a change made through purchase is mirrored
            // here: losing it shows EQUIP again, gaining it shows UNEQUIP.
            if (m_currently_equipped && game_manager.skin_equipped != m_skin)
            {
                m_button_1.renderer.enabled = true;// if equipping the skin is allowed
                m_button_1_text.renderer.enabled = true;
                m_button_1_text.text = locale.SKIN_EQUIP;
                m_button_1_text.Commit();
                m_currently_equipped = false;
            }
            else if (!m_currently_equipped && game_manager.skin_equipped == m_skin)
            {
                m_button_1_text.text = locale.SKIN_UNEQUIP;
                m_button_1_text.Commit();

                // Unequipping always falls back to NORMAL, so for NORMAL itself the button is
                // hidden rather than offering a toggle with no effect.
                if (m_skin == constants.skins.NORMAL)
                {
                    m_button_1.renderer.enabled = false;// if equipping the skin is NOT allowed
                    m_button_1_text.renderer.enabled = false;
                }

                m_currently_equipped = true;
            }
        }
    }

    public override void load_complete()
    {
        // Callback passed to sound_player.load in Start; it stores the loaded clip on the shared
        // channel.
        ms_channle_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
    }

    /// <summary>
    /// Calls Start if needed because the fields written here (text meshes, m_sprite, buttons) are
    /// created there.
    /// </summary>
    public void initialize(constants.skins skin)
    {
        // ensure Start was called
        if (!m_start_was_called)
        {
            Start();
        }

        m_purchase_mode = purchase_mode.SKIN;

        m_skin = skin;
        // Title and body come from locale arrays indexed by the skin's enum value.
        m_text_title.text = locale.SKIN_NAMES[(int)m_skin];
        m_text_body.text = locale.SKIN_DESCRIPTIONS[(int)m_skin];

        m_currently_equipped = false;

        // dont allow the user to equip a skin that they don't own
        if (game_manager.skin_owned(m_skin))
        {
            if (game_manager.skin_equipped == m_skin)
            {
                m_currently_equipped = true;

                if (m_skin == constants.skins.NORMAL)
                {
                    m_button_1.renderer.enabled = false;// if equipping the skin is NOT allowed
                    m_button_1_text.renderer.enabled = false;
                }

                m_button_1_text.text = locale.SKIN_UNEQUIP;
            }
            else
            {
                m_button_1_text.text = locale.SKIN_EQUIP;
                m_button_1.gameObject.SetActive(true);
            }
        }
        else
        {
            m_button_1_text.text = game_manager.iap_manager_script.get_price(constants.IAP_SKINS[(int)m_skin]);
            // When the store returns null, "$0" or "0", fixed text is shown instead: "$2.99" for
            // ARABIC and "$0.99" for every other skin.
            if (m_button_1_text.text == null || m_button_1_text.text == "$0" || m_button_1_text.text == "0")
            {
                if (m_skin == constants.skins.ARABIC)
                {
                    m_button_1_text.text = "$2.99";
                }
                else
                {
                    m_button_1_text.text = "$0.99";
                }
            }
        }

        m_text_title.Commit();
        m_button_1_text.Commit();
        m_text_body.Commit();

        // Skins are sold singly, so the quantity label is hidden.
        m_amount_text.gameObject.SetActive(false);

        tk2dSpriteCollectionData data = Resources.Load("menus_map_store_sprite_collection", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
        // The large preview comes from the store sprite collection, picked by SKIN_LARGE_SPRITES
        // at the skin's index.
        m_sprite.SetSprite(data, constants.SKIN_LARGE_SPRITES[(int)m_skin]);

        transform.localScale = SCALE_FULL_SIZE;
        // The dialog is set to unit scale and moved to the world point at the centre (0.5, 0.5) of
        // the camera viewport, offset 80 units along z.
        transform.localPosition = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f)) + new Vector3(0.0f, 0.0f, 80.0f);

        // The body text is laid out in the space between the preview sprite and the button.
        text_align_body_between_object_and_button(m_sprite.gameObject);
    }

    /// <summary>
    /// Scans a freshly built product list for the first entry with this powerup and delegates to
    /// the product overload; with no match only m_purchase_mode changes and the dialog content
    /// stays unset.
    /// </summary>
    public void initialize(game_data_manager.power_ups powerup)
    {
        m_purchase_mode = purchase_mode.POWERUP;

        menus_iap_script_purchasable_data purchasable_data = new menus_iap_script_purchasable_data();

        foreach (menus_iap_script_purchasable_data.powerup_product value in purchasable_data.product_data)
        {
            if (value.powerup == powerup)
            {
                initialize(value);
                break;
            }

        }
    }

    /// <summary>
    /// The overload below does the Start check itself, so calls routed from the powerup overload
    /// are covered too.
    /// </summary>
    public void initialize(menus_iap_script_purchasable_data.powerup_product product_data, bool resume_on_error = false)
    {
        // ensure Start was called
        if (!m_start_was_called)
        {
            Start();
        }

        on_error_unpause = resume_on_error;

        m_purchase_mode = purchase_mode.POWERUP;
        m_product_data = product_data;

        // LIFE always uses LIFE_PURCHASE_AMOUNT; other powerups use the in-level amount when a
        // level manager exists and the map amount otherwise.
        if (m_product_data.powerup == game_data_manager.power_ups.LIFE)
        {
            m_amount_to_purchase = constants.LIFE_PURCHASE_AMOUNT;
        }
        else if (game_manager.current_level_manager != null)
        {
            m_amount_to_purchase = constants.INGAME_PURCHASE_AMOUNT;
        }
        else
        {
            m_amount_to_purchase = constants.MAP_PURCHASE_AMOUNT;
        }

        m_text_title.text = locale.POWERUP_NAMES[(int)product_data.powerup];
        m_text_body.text = locale.POWERUP_SHORT_DESCRIPTIONS[(int)product_data.powerup];
        // On the map the button reads BUY and is recentred; in a level it shows the store price of
        // id1.
        if (game_manager.current_level_manager == null)
        {
            m_button_1_text.text = locale.BUY;
            m_button_1_text.transform.localPosition = new Vector3(0.0f, 0.0f, m_button_1_text.transform.localPosition.z);
        }
        else
        {
            m_button_1_text.text = game_manager.iap_manager_script.get_price(m_product_data.id1);
        }

        // A null, "$0" or "0" text is replaced with "$0.99" in either case.
        if (m_button_1_text.text == null || m_button_1_text.text == "$0" || m_button_1_text.text == "0")
        {
            m_button_1_text.text = "$0.99";
        }

        // For example an amount of 5 gives "x5".
        m_amount_text.text = "x" + m_amount_to_purchase.ToString();

        m_text_title.Commit();
        m_button_1_text.Commit();
        m_text_body.Commit();
        m_amount_text.Commit();

        // The prefab's world position is read before parenting and then assigned as the local
        // position, so its authored position becomes an offset from the dialog; it replaces
        // m_sprite, which is hidden.
        GameObject powerup_sprite = (GameObject)GameObject.Instantiate(Resources.Load(constants.POWERUP_LARGE_SPRITES[(int)product_data.powerup]));
        Transform powerup_transform = powerup_sprite.transform;
        Vector3 current_position = powerup_transform.position;
        powerup_transform.parent = this.transform;
        powerup_transform.localPosition = current_position;

        m_sprite.gameObject.SetActive(false);

        transform.localScale = SCALE_FULL_SIZE;
        transform.localPosition = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f)) + new Vector3(0.0f, 0.0f, 80.0f);

        text_align_body_between_object_and_button(powerup_sprite);
        // After alignment the body moves down 8 units for MAGNET and 12 for every other powerup.
        m_text_body.transform.position -= m_product_data.powerup == game_data_manager.power_ups.MAGNET ? new Vector3(0, 8, 0) : new Vector3(0, 12, 0);

        // Only on the map is an owned-count label created; in a level m_owned_text stays unset,
        // which Update respects because its counting branch also requires no level manager.
        if (game_manager.current_level_manager == null)
        {
            // show number of powerups currently owned
            GameObject new_object = (GameObject)GameObject.Instantiate(m_text_mesh_resource, transform.position, Quaternion.identity);
            m_owned_text = new_object.GetComponent<tk2dTextMesh>();
            m_owned_text.transform.parent = transform;
            m_owned_text.transform.localPosition = OWNED_POSITION;
            m_owned_text.transform.localScale = OWNED_SCALE;
            m_owned_text.anchor = TextAnchor.MiddleCenter;
            m_owned_display = game_manager.get_num_power_ups_remaining(product_data.powerup);
            m_owned_text.text = m_owned_display + locale.POWERUPS_OWNED;
            m_owned_text.Commit();
        }
        else
        {
            // In a level the dialog is raised 50 units instead.
            transform.position += new Vector3(0, 50, 0);
        }
    }

    /// <summary>
    /// Packs get a title and a price but no body text; the price falls back to PACK_OFFLINE_PRICES
    /// for the same pack when the store gives null, "$0" or "0".
    /// </summary>
    public void initialize(constants.PACKS pack)
    {
        // ensure Start was called
        if (!m_start_was_called)
        {
            Start();
        }

        m_purchase_mode = purchase_mode.PACK;
        m_pack = pack;

        m_text_title.text = locale.PACK_NAMES[(int)m_pack];
        m_button_1_text.text = game_manager.iap_manager_script.get_price(constants.IAP_PACKS[(int)m_pack]);

        if (m_button_1_text.text == null || m_button_1_text.text == "$0" || m_button_1_text.text == "0")
        {
            m_button_1_text.text = constants.PACK_OFFLINE_PRICES[(int)m_pack];
        }

        m_text_title.Commit();
        m_button_1_text.Commit();

        m_amount_text.gameObject.SetActive(false);

        // The icon is placed 32 units above the dialog's current world position before the dialog
        // is recentred; assigning transform.parent keeps that world pose, so the icon then moves
        // with the dialog.
        Vector3 pack_icon_location = transform.position + new Vector3(0.0f, 32.0f, -0.1f);
        GameObject skin_sprite = (GameObject)GameObject.Instantiate(Resources.Load(PACK_SPRITES[(int)pack]), pack_icon_location, Quaternion.identity);
        skin_sprite.transform.parent = this.transform;

        transform.localScale = SCALE_FULL_SIZE;
        transform.localPosition = common_script_camera.instance.camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f)) + new Vector3(0.0f, 0.0f, 80.0f);
    }

    /// <summary>
    /// Builds a child preview of a skin: loads the collection and animation named at the skin's
    /// index, plays "fly", forces a mesh build and pauses, which leaves the sprite still on that
    /// clip's starting frame; rot is a z rotation in degrees.
    /// </summary>
    private void create_pack_skin(constants.skins skin_to_create, Vector3 position, float rot = 0)
    {
        GameObject new_object = new GameObject();
        new_object.name = "skin";
        tk2dAnimatedSprite pack_preview_skin = new_object.AddComponent<tk2dAnimatedSprite>();
        pack_preview_skin.transform.parent = transform;
        pack_preview_skin.transform.localPosition = position;
        pack_preview_skin.transform.eulerAngles = new Vector3(0.0f, 0.0f, rot);
        tk2dAnimatedSprite temp_animated_sprite = pack_preview_skin.gameObject.GetComponent<tk2dAnimatedSprite>();
        temp_animated_sprite.StopAndResetFrame();
        tk2dSpriteCollectionData temp_skin_collection = Resources.Load(constants.SKIN_COLLECTIONS[(int)skin_to_create], typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
        tk2dSpriteAnimation temp_skin_animation = Resources.Load(constants.SKIN_ANIMATIONS[(int)skin_to_create], typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
        temp_animated_sprite.Collection = temp_skin_collection;
        temp_animated_sprite.anim = temp_skin_animation;
        temp_animated_sprite.Play("fly");
        temp_animated_sprite.ForceBuild();
        temp_animated_sprite.Pause();
    }


    /// <summary>
    /// Adds a powerup icon at row_position and an "x" count label offset by
    /// PACK_POWERUP_TEXT_OFFSET; amount 3 at (0, 100, 0) puts "x3" at (20, 65, -2), left-anchored
    /// at scale 124.
    /// </summary>
    private void create_pack_powerup(int powerup, int amount, Vector3 row_position, tk2dSpriteCollectionData sprite_data) 
    {
        GameObject new_object = new GameObject();
        new_object.name = "powerup";
        tk2dSprite pack_preview_powerup = new_object.AddComponent<tk2dSprite>();
        pack_preview_powerup.transform.parent = transform;
        pack_preview_powerup.transform.localPosition = row_position;
        pack_preview_powerup.SetSprite(sprite_data, constants.POWERUP_MAP_PURCHASABLE_SPRITES[powerup]);
        pack_preview_powerup.transform.localPosition = row_position;
        create_pack_text("x" + amount, row_position + PACK_POWERUP_TEXT_OFFSET, PACK_POWERUP_TEXT_SCALE, TextAnchor.MiddleLeft, 768);
    }

    /// <summary>
    /// Loads the text-mesh prefab on each call and creates a child label with formatting enabled,
    /// wrapping at wrap_width (768 by default).
    /// </summary>
    private void create_pack_text(string text_string, Vector3 position, float textscale = 150, TextAnchor anchor = TextAnchor.MiddleLeft, int wrap_width = 768)
    { 
        UnityEngine.Object text_mesh_resource = Resources.Load("menus_common_prefabs_text_mesh");
        GameObject new_object = (GameObject)GameObject.Instantiate(text_mesh_resource);
        tk2dTextMesh text_mesh = new_object.GetComponent<tk2dTextMesh>();
        text_mesh.transform.parent = transform;
        text_mesh.transform.localPosition = position;
        text_mesh.transform.localScale = new Vector3(textscale, textscale, 1.0f);
        text_mesh.anchor = anchor;
        text_mesh.formatting = true;
        text_mesh.wordWrapWidth = wrap_width;
        text_mesh.text = text_string;
        text_mesh.Commit();
    }

    /// <summary>
    /// Ignored once closing has begun; otherwise plays the click, sends an in-app-cancel analytics
    /// event, runs m_cancel_action and closes the dialog.
    /// </summary>
    public void cancel_button()
    {
        if (m_menu_closing == true)
        {
            return;
        }

        game_manager.world_audio_script.play(ms_channle_properties);

        debug_velvevio.log("----------------FLURRY LOGGING: IN APP CANCLED IN APP PURCHASE----------------", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        Dictionary<string, object> flurry_purchase_event = new Dictionary<string, object>();
        // World, level and cannon index are added only when a level manager exists.
        if (game_manager.current_level_manager != null) // only should be logged on the in game store
        {
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[2], (game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon)).ToString());
            debug_velvevio.log("world:  " + ((int)game_manager.get_current_world()).ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            debug_velvevio.log("level:  " + ((int)game_manager.get_current_level()).ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            debug_velvevio.log("cannon index" + (game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon)).ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
        flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATE.CANCLED_IN_APP);

        // The item label under key 7 follows the mode: powerup name, skin name or pack name.
        switch (m_purchase_mode)
        {
            case purchase_mode.POWERUP:
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_product_data.powerup.ToString());
                break;
            case purchase_mode.SKIN:
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_skin.ToString());
                break;
            case purchase_mode.PACK:
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_pack.ToString());
                break;
            default:
                break;
        }
        debug_velvevio.log("was was NOT purchased: " + m_skin.ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        debug_velvevio.log("------------------------------------------------------------------------", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        // Every analytics event in this class is sent under the same event name,
        // FLURRY_EVENT_VALUES[2], and differs only in its completion-state value.
        Apsalar.SendEvent(flurry_purchase_event, constants.FLURRY_EVENT_VALUES[2]);

        debug_velvevio.log("PURCHASE CANCELED!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        // Runs before close_menu, while this object still exists.
        if (m_cancel_action != null)
        {
            m_cancel_action();
        }
        close_menu();    
    }

    public void purchase()
    {
        // Presses are ignored while the owned count is still animating, before the click sound
        // plays; a closing dialog is rejected after the sound.
        if (m_owned_to_add > 0)
        {
            return;
        }

        game_manager.world_audio_script.play(ms_channle_properties);

        common_script_iap_manager iap_manager = game_manager.iap_manager_script;

        if (m_menu_closing == true)
        {
            return;
        }

        // if the skin is owned, then toggle if it equipped or not
        if (m_purchase_mode == purchase_mode.SKIN && game_manager.skin_owned(m_skin))
        {
            // if the skin is owned, then use to equip/unequip it
            if (game_manager.skin_equipped == m_skin)
            {
                // reset the skin to its defaults
                game_manager.skin_equipped = constants.skins.NORMAL;
                worlds_common_level_manager.sm_skin = constants.skins.NORMAL;
                m_button_1_text.text = locale.SKIN_EQUIP;
                m_button_1_text.Commit();
            }
            else
            {
                game_manager.skin_equipped = m_skin;
                worlds_common_level_manager.sm_skin = m_skin;
                game_db.instance.update_player_info_on_server((int)game_db_server.scoping.PLAYER_INFO_TYPE.SKIN, null);
                if (m_skin != constants.skins.NORMAL)
                {
                    game_db.instance.store_skin_on_server(m_skin, null);

                }
                m_button_1_text.text = locale.SKIN_UNEQUIP;

                if (m_skin == constants.skins.NORMAL)
                {
                    m_button_1.renderer.enabled = false;// if equipping the skin is NOT allowed
                    m_button_1_text.renderer.enabled = false;
                }
                
                m_button_1_text.Commit();
            }
            return;// force an early exit
        }

        // With the IAP subsystem disabled the failure path runs at once with no item, which shows
        // the generic error dialog.
        if (iap_manager.m_iap_system_state == UnibillState.SUBSYSTEM_DISABLED)
        {
            fail_purchase(null);
            return;
        }

        // don't allow purchase of the normal skin or an invalid skin
        if (m_purchase_mode == purchase_mode.SKIN)
        {
            if (m_skin == constants.skins.NORMAL || m_skin == constants.skins.NUM)
            {
                fail_purchase(null);
                return;
            }
        }
        
        // These handlers stay subscribed until reset_purchase_actions runs, which each outcome
        // path reaches and OnDestroy also calls.
        iap_manager.m_purchase_cancel += cancel_purchase;
        iap_manager.m_purchase_success += successful_purchase;
        iap_manager.m_purchase_fail += fail_purchase;

        // The dialog is hidden and, on the map, store scrolling is locked for the length of the
        // transaction; each callback reverses both.
        gameObject.SetActive(false);
        if (game_manager.current_level_manager == null)
        {
            menus_map_store_scripts_store store = FindObjectOfType<menus_map_store_scripts_store>();
            store.scrolling_enabled = false;
        }
        
        // The product id is taken per mode: IAP_SKINS by skin index, the product's id1, or
        // IAP_PACKS by pack index.
        if (m_purchase_mode == purchase_mode.SKIN)
        {
            iap_manager.initiate_purchase(constants.IAP_SKINS[(int)m_skin]);
        }
        else if (m_purchase_mode == purchase_mode.POWERUP)
        {
            iap_manager.initiate_purchase(m_product_data.id1);
        }
        else
        {
            iap_manager.initiate_purchase(constants.IAP_PACKS[(int)m_pack]);
        }
    }

    /// <summary>
    /// Reactivates the dialog, grants the purchase for its mode, reports it, calls
    /// m_purchase_action, closes only in a level and finally resets the IAP manager's actions.
    /// </summary>
    public void successful_purchase(PurchasableItem item_purchased)
    {
        gameObject.SetActive(true);
        if (game_manager.current_level_manager == null)
        {
            menus_map_store_scripts_store store = FindObjectOfType<menus_map_store_scripts_store>();
            store.scrolling_enabled = true;
        }

        string purchase_string_identifier = "N/A";

        switch (m_purchase_mode)
        {
            case purchase_mode.POWERUP:
                purchase_string_identifier = m_product_data.powerup.ToString();

                // Powerups are added and saved to the server here only on the map, where the
                // owned-count animation then starts; in a level the amount reaches the game only
                // through m_purchase_action.
                if (game_manager.current_level_manager == null)
                {
                    m_owned_to_add = m_amount_to_purchase;
                    m_owned_start_time = Time.realtimeSinceStartup;

                    if (game_manager.current_level_manager == null)
                    {
                        // this happens before the dialogue shows, and before the animation
                        game_manager.add_power_ups(m_product_data.powerup, m_amount_to_purchase);
                        game_db.instance.store_powerup_on_server(m_product_data.powerup, game_manager.get_num_power_ups_remaining(m_product_data.powerup));
                    }
                }
                break;

            // A bought skin is added, saved, equipped at once and synced to the server, and the
            // button switches to UNEQUIP.
            case purchase_mode.SKIN:
                purchase_string_identifier = m_skin.ToString();
                
                game_manager.add_skin(m_skin);
                game_db.instance.store_skin_on_server(m_skin);
                game_manager.skin_equipped = m_skin;
                worlds_common_level_manager.sm_skin = m_skin;
                game_db.instance.update_player_info_on_server((int)game_db_server.scoping.PLAYER_INFO_TYPE.SKIN);

                m_button_1_text.text = locale.SKIN_UNEQUIP;
                m_button_1_text.Commit();

                break;

            case purchase_mode.PACK:
                // m_bullseyes is credited as AUTO_PILOT. A pack skin of NUM grants all four full
                // skins, NORMAL grants none, and any other value grants that skin; progress is
                // then stored in one call.
                constants.PACK_CONTENT_CLASS pack = constants.PACK_CONTENTS[(int)m_pack];
                game_manager.add_power_ups(game_data_manager.power_ups.AUTO_PILOT, pack.m_bullseyes);
                game_manager.add_power_ups(game_data_manager.power_ups.MAGNET, pack.m_magnets);
                game_manager.add_power_ups(game_data_manager.power_ups.BOMB, pack.m_bombs);
                if (pack.m_skin != constants.skins.NUM && pack.m_skin != constants.skins.NORMAL)
                {
                    game_manager.add_skin(pack.m_skin);
                }
                else if (pack.m_skin == constants.skins.NUM)
                {
                    game_manager.add_skin(constants.skins.BUNNYFULL);
                    game_manager.add_skin(constants.skins.ZOMBIEFULL);
                    game_manager.add_skin(constants.skins.GOLDFULL);
                    game_manager.add_skin(constants.skins.ST_PATTYFULL);
                }

                purchase_string_identifier = m_pack.ToString();
                game_db.instance.store_all_progress();
                break;

            default:
                debug_velvevio.assert(false, "successful_purchase switch case is not handled yet");
                break;
        }

        // The completion event is sent only when no level manager exists.
        if (game_manager.current_level_manager == null)
        {
            Dictionary<string, object> flurry_purchase_event = new Dictionary<string, object>();
            if (game_manager.current_level_manager != null) // only should be logged on the in game store
            {
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[2], (game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon)).ToString());
            }
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATE.COMPLETED.ToString());
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], purchase_string_identifier);
            Apsalar.SendEvent(flurry_purchase_event, constants.FLURRY_EVENT_VALUES[2]);
        }

        // Skins and packs report 1; powerups report the quantity, e.g. 5.
        if (m_purchase_action != null)
        {
            if (m_purchase_mode != purchase_mode.POWERUP)
            {
                m_purchase_action(1);
            }
            else
            {
                m_purchase_action(m_amount_to_purchase);
            }
        }
        
        // On the map the dialog stays open so the count can animate and the button can show
        // UNEQUIP.
        if (game_manager.current_level_manager != null)
        {
            close_menu();
        }

        common_script_iap_manager iap_manager = game_manager.iap_manager_script;
        iap_manager.reset_purchase_actions();
    }

    /// <summary>
    /// Called when the store reports a cancel: resets the IAP actions, reactivates the dialog and
    /// unlocks scrolling, then sends an in-store-cancel event. It neither closes the dialog nor
    /// calls m_cancel_action, so the player is returned to the offer.
    /// </summary>
    public void cancel_purchase(PurchasableItem item_purchased)
    {
        game_manager.iap_manager_script.reset_purchase_actions();
        gameObject.SetActive(true);
        if (game_manager.current_level_manager == null)
        {
            menus_map_store_scripts_store store = FindObjectOfType<menus_map_store_scripts_store>();
            store.scrolling_enabled = true;
        }

        debug_velvevio.log("----------------FLURRY LOGGING: IN APP CANCLED IN STORE PURCHASE----------------", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        Dictionary<string, object> flurry_purchase_event = new Dictionary<string, object>();
        // Unlike cancel_button, only world and level are added here, with no cannon index.
        if (game_manager.current_level_manager != null) // only should be logged on the in game store
        {
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
            debug_velvevio.log("world:  " + ((int)game_manager.get_current_world()).ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            debug_velvevio.log("level:  " + ((int)game_manager.get_current_level()).ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
        flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATE.CANCLED_IN_STORE.ToString());

        switch(m_purchase_mode)
        {
            case purchase_mode.POWERUP: flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_product_data.powerup.ToString()); break;
            case purchase_mode.SKIN: flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_skin.ToString()); break;
            case purchase_mode.PACK: flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_pack.ToString()); break;
            default: break;
        }
        Apsalar.SendEvent(flurry_purchase_event, constants.FLURRY_EVENT_VALUES[2]);

        debug_velvevio.log("was was NOT purchased: " + m_skin.ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        debug_velvevio.log("------------------------------------------------------------------------", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
    }

    /// <summary>
    /// On devices whose model string has the prefix checked here, a first error of
    /// AMAZON_NOT_YET_FULFILLED counts as success and any other failure is handled as a store
    /// cancel, so no error dialog appears.
    /// </summary>
    public void fail_purchase(PurchasableItem item_purchased)
    {
        // amazon devices are still doing this wrong
        if (SystemInfo.deviceModel.StartsWith("Amazon"))
        {
            debug_velvevio.log("IAP: PURCHASE FAILED CALLBACK", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

            if (Unibiller.Errors != null && Unibiller.Errors.Length > 0)
            {
                debug_velvevio.log("...WITH UNIBILL ERROR " + Unibiller.Errors[0].ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

                // so frustrating: the complete purchase call is giving a failed to purchase error message, adding this to work around
                if (Unibiller.Errors[0] == UnibillError.AMAZON_NOT_YET_FULFILLED)
                {
                    successful_purchase(item_purchased);
                    return;
                }
            }
            else
            {
                debug_velvevio.log("...BUT WITH NO UNIBILL ERROR", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }

            cancel_purchase(item_purchased);
            return;
        }

        // On other devices the actions are reset and the dialog is reactivated before the same
        // not-yet-fulfilled check, which also hands off to successful_purchase.
        game_manager.iap_manager_script.reset_purchase_actions();
        gameObject.SetActive(true);
        if (game_manager.current_level_manager == null)
        {
            menus_map_store_scripts_store store = FindObjectOfType<menus_map_store_scripts_store>();
            store.scrolling_enabled = true;
        }

        debug_velvevio.log("IAP: PURCHASE FAILED CALLBACK", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

        if (Unibiller.Errors != null && Unibiller.Errors.Length > 0)
        {
            debug_velvevio.log("...WITH UNIBILL ERROR " + Unibiller.Errors[0].ToString(), false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

            // so frustrating: the complete purchase call is giving a failed to purchase error message, adding this to work around
            if (Unibiller.Errors[0] == UnibillError.AMAZON_NOT_YET_FULFILLED)
            {
                successful_purchase(item_purchased);
                return;
            }
        }
        else
        {
            debug_velvevio.log("...BUT WITH NO UNIBILL ERROR", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }

        // flurry error log

        Dictionary<string, object> flurry_purchase_event = new Dictionary<string, object>();
        if (game_manager.current_level_manager != null) // only should be logged on the in game store
        {
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[0], ((int)game_manager.get_current_world()).ToString());
            flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[1], ((int)game_manager.get_current_level()).ToString());
        }
        // The failure event carries the FAILED state, the item label and, in a level, world and
        // level.
        flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[10], constants.FLURRY_PURCHASE_COMPLETION_STATE.FAILED.ToString());

        switch (m_purchase_mode)
        {
            case purchase_mode.POWERUP:
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_product_data.powerup.ToString());
                break;
            case purchase_mode.SKIN:
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_skin.ToString());
                break;
            case purchase_mode.PACK:
                flurry_purchase_event.Add(constants.FLURRY_PARAM_VALUES[7], m_pack.ToString());
                break;
            default:
                break;
        }
        Apsalar.SendEvent(flurry_purchase_event, constants.FLURRY_EVENT_VALUES[2]);

        debug_velvevio.log("PURCHASE FAILED!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);

        // display failure dialogue
        GameObject dialog = game_db.instance.create_dialog_with_message(true, string.Empty);
        dialog.transform.position -= new Vector3(0, 0, 20);
        common_script_dialog_box_base dialog_base = dialog.GetComponent<common_script_dialog_box_base>();
        // In a level either button closes the error dialog and runs m_cancel_action; on the map
        // either button closes it and shows this dialog again.
        if (game_manager.current_level_manager != null)
        {
            // if in game, then run the cancel action
            dialog_base.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                dialog_base.shutdown();
                if (m_cancel_action != null)
                {
                    m_cancel_action();
                }
            };
            dialog_base.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                dialog_base.shutdown();
                if (m_cancel_action != null)
                {
                    m_cancel_action();
                }
            };
        }
        else
        {
            // else if not in game, then go back to this dialogue
            dialog_base.button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                dialog_base.shutdown();
                this.gameObject.SetActive(true);
            };
            dialog_base.button_x_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                dialog_base.shutdown();
                this.gameObject.SetActive(true);
            };
        }

        // The message is indexed by the first Unibill error's enum value, or index 0 when there is
        // none, as with the null call from purchase.
        if (Unibiller.Errors != null && Unibiller.Errors.Length > 0)
        {
            dialog_base.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[(int)Unibiller.Errors[0]]);
        }
        else
        {
            dialog_base.set_up_as_genaric_error(string.Empty, locale.IAP_ERRORS_ENGLISH[0]);
        }

        // The error dialog takes over removing the pause and fade when it is destroyed, and this
        // one stops doing so; since close_menu(true) also skips unpause, the game stays paused
        // until the error dialog closes.
        if (on_error_unpause)
        {
            dialog_base.on_destroy_remove_pause = true;
            dialog_base.on_destory_remove_fade = true;
            this.on_destroy_remove_pause = false;
            this.on_destory_remove_fade = false;
        }

        // On the map this dialog is hidden until a button on the error dialog reactivates it; in a
        // level it is closed with error_state true.
        if (game_manager.current_level_manager == null)
        {
            // in-store
            gameObject.SetActive(false);
        }
        else
        {
            // in in-game closed menu on error
            close_menu(true);
        }
    }

    /// <summary>
    /// m_menu_closing makes this run once, however many of cancel_button, successful_purchase and
    /// fail_purchase reach it.
    /// </summary>
    private void close_menu(bool error_state = false)
    {
        if (!m_menu_closing)
        {
            m_menu_closing = true;
            return_to_game(error_state);
        }
    }

    /// <summary>
    /// Unpauses only in a level and not after an error, deactivates the skrim when requested,
    /// destroys the dialog and unloads assets that are no longer referenced, such as the loaded
    /// sprites and prefabs.
    /// </summary>
    private void return_to_game(bool error_state)
    {
        if (game_manager.current_level_manager != null && !error_state)
        {
            game_manager.current_level_manager.unpause();
        }
        if (on_close_disable_fade_cover)
        {
            common_script_skrim.instance.deactivate();
        }
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Runs only while game_manager is initialized; it resets the IAP manager's purchase actions
    /// that purchase subscribed and shuts down the base dialog, clearing
    /// on_destroy_set_map_state_done first.
    /// </summary>
    private void OnDestroy()
    {
        if (game_manager.is_initialized)
        {
            on_destroy_set_map_state_done = false;

            common_script_iap_manager iap_manager = game_manager.iap_manager_script;
            iap_manager.reset_purchase_actions();

            shutdown();
        }
    }
}
