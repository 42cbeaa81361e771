/*
 * Builds and runs modal dialog boxes from one prefab layout: a box sprite, two buttons plus a
 * close button, title and body text, a loading spinner, masks and an optional scroll background.
 * Awake caches those children and adds the dialog to a static registry, and Start pauses or
 * resumes play and turns on the screen skrim. Callers then run one setup_as_* method to configure
 * sprites, texts, positions and button handlers, and sometimes to add a helper component that
 * drives the content. shutdown undoes the fade, pause and map-state changes the setup asked for
 * and destroys the object. Static helpers shift or toggle every registered dialog at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ArabicSupport;

/// <summary>
/// Setup methods are meant to be called right after the dialog is instantiated, in the same frame.
/// That way the pause flags they set are already in place when Start runs base_start.
/// </summary>
public class common_script_dialog_box_base : MonoBehaviour
{
    protected const string BOX_LARGE = "dialog_large";
    protected const string BOX_MEDIUM = "dialog_medium";
    protected const string BOX_SMALL = "dialog_small";
    protected const string BUTTON_SMALL_BLUE = "button_small_blue";
    protected const string BUTTON_MEDIUM_BLUE = "button_medium_blue";
    protected const string BUTTON_MEDIUM_PINK = "button_medium_pink";
    protected const string BUTTON_ICON_HOME = "icon_home";
    protected const string BUTTON_ICON_PLAY = "icon_play";
    public const float Z_ORDER_WHEN_CREATE = -120f;
    /// <summary>
    /// Logged when a hide or show call's flag does not match the flag that put the registry into
    /// the hidden state. The call is then refused.
    /// </summary>
    private const string FLAG_NOT_SAME = "FLAG not same, there is a other caller called hide/show_all_dialog already,if you show/hide them at this time, a bug may occur." +
                                "The purpose of using show/hide is to show up only one(or Zero) dialog at a time.";

    // ============
    // static
    // ============
    protected static worlds_common_script_audio_manager.channel_properties ms_channel_properties = new worlds_common_script_audio_manager.channel_properties();
    /// <summary>
    /// Registry of every dialog transform added in Awake. Entries are removed only in OnDestroy,
    /// and only when game_manager is initialized, so loops over it skip null (destroyed) entries.
    /// </summary>
    protected static List<Transform> ms_existing_simple_dialog_boxes = new List<Transform>();
    /// <summary>
    /// Together with showhide_flag, this forms a simple owner lock for hide_all_dialog(string) and
    /// show_all_dialog(string). PROCESSING means some caller's flag has hidden the dialogs, and
    /// only that same flag may show them again.
    /// </summary>
    private static constants.STATE showhide_all_state = constants.STATE.SUCCESS;
    private static string showhide_flag = "none";

    // ============
    // types
    // ============
    public enum DIALOG_SIZE
    {
        SMALL,
        MEDIUM,
        LARGE
    }
    public enum DIALOG_TYPE
    {
        LEVEL_RESULT,
        BUY_LIVES,
        OTHER
    }
    public delegate void delegate_called_on_destroy();

    // ================
    // getters/setters
    // ================
    public DIALOG_TYPE type { get { return m_dialog_type; } }
    /// <summary>
    /// The setter combines delegates with += instead of replacing them. Assigning twice therefore
    /// makes shutdown invoke both handlers, in assignment order.
    /// </summary>
    public delegate_called_on_destroy on_destroy_delegate { get { return m_on_destroy_delegate; } set { m_on_destroy_delegate += value; } }
    private delegate_called_on_destroy m_on_destroy_delegate = null;
    public tk2dButton button_1_button_script { get { return m_button_1_button_script; } }
    public tk2dButton button_2_button_script { get { return m_button_2_button_script; } }
    public tk2dButton button_x_button_script { get { return m_button_x_button_script; } }
    public bool dont_pause_in_start { set { m_dont_pause_in_start = value; } }
    public bool resume_pause_in_start { set { m_resume_pause_in_start = value; } }
    /// <summary>
    /// When true, shutdown calls game_manager.resume_game_play. Some setups assign the backing
    /// field directly, and that skips this setter's log line.
    /// </summary>
    public bool on_destroy_remove_pause
    {
        get
        {
            return m_on_destroy_remove_pause;
        }
        set
        {
            m_on_destroy_remove_pause = value;
            debug_velvevio.log("change on_destroy_remove_pause to : " + value, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
    }

    // ================
    // static methods
    // ================
    public static void set_all(bool is_active_dialogs, bool to_active)
    {
        List<GameObject> dialogs;
        exist_dialogs(out dialogs, is_active_dialogs);
        if (dialogs.Count > 1)
        {
            debug_velvevio.log("Warning : there are more than 1 dialogs exist!", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }

        for (int i = 0; i != dialogs.Count; ++i)
        {
            dialogs[i].SetActive(to_active);
        }
    }
    /// <summary>
    /// Collects non-null registry entries whose own activeSelf equals that_is_active. It returns
    /// true only when at least one entry matched. If the loop throws, the message is logged and
    /// false is returned, even if some dialogs were already added to the list.
    /// </summary>
    public static bool exist_dialogs(out List<GameObject> exist_dialogs, bool that_is_active)
    {
        exist_dialogs = new List<GameObject>();
        try
        {
            foreach (Transform dialog_box in ms_existing_simple_dialog_boxes)
            {
                if (dialog_box != null)
                {
                    if (that_is_active)
                    {
                        if (dialog_box.gameObject.activeSelf)
                        {
                            exist_dialogs.Add(dialog_box.gameObject);
                        }
                    }
                    else
                    {
                        if (!dialog_box.gameObject.activeSelf)
                        {
                            exist_dialogs.Add(dialog_box.gameObject);
                        }
                    }
                }
            }
            if (exist_dialogs.Count == 0)
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            debug_velvevio.log(ex.Message, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            return false;
        }

        return true;
    }
    /// <summary>
    /// Same as the filtered overload, but every non-null registry entry counts, whether active or
    /// not.
    /// </summary>
    public static bool exist_dialogs(out List<GameObject> exist_dialogs)
    {
        exist_dialogs = new List<GameObject>();
        try
        {
            foreach (Transform dialog_box in ms_existing_simple_dialog_boxes)
            {
                if (dialog_box != null)
                {
                    exist_dialogs.Add(dialog_box.gameObject);
                }
            }
            if (exist_dialogs.Count == 0)
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            debug_velvevio.log(ex.Message, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            return false;
        }

        return true;
    }
    /// <summary>
    /// The first call with any flag claims the lock (state PROCESSING) and shifts every dialog back
    /// by 900 in local z. While the lock is held, the same flag may hide again, which shifts a
    /// further 900 each time, and any other flag is logged and gets false. Example: hide("a") gives
    /// z -900, hide("b") returns false, show("a") restores z.
    /// </summary>
    public static bool hide_all_dialog(string flag)
    {
        if (showhide_all_state == constants.STATE.PROCESSING)
        {
            if (flag != showhide_flag)
            {
                debug_velvevio.log(FLAG_NOT_SAME, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                return false;
            }
            hide_all_dialog();
            return true;
        }

        showhide_flag = flag;
        showhide_all_state = constants.STATE.PROCESSING;
        hide_all_dialog();
        return true;
    }
    /// <summary>
    /// With the lock held, only the owning flag releases it (state SUCCESS) and shifts every dialog
    /// forward by 900. Without the lock, any flag is accepted and the +900 shift is applied anyway,
    /// so the shifts balance only when hide and show calls are paired.
    /// </summary>
    public static bool show_all_dialog(string flag)
    {
        if (showhide_all_state == constants.STATE.PROCESSING)
        {
            if (flag != showhide_flag)
            {
                debug_velvevio.log(FLAG_NOT_SAME, false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
                return false;
            }
            showhide_all_state = constants.STATE.SUCCESS;
            show_all_dialog();
            return true;
        }

        showhide_flag = flag;
        showhide_all_state = constants.STATE.SUCCESS;
        show_all_dialog();
        return true;
    }
    /// <summary>
    /// Subtracts 900 from the local z of each live registered dialog. No state is checked here, so
    /// callers go through the flag-checked public overloads.
    /// </summary>
    private static void hide_all_dialog()
    {
        debug_velvevio.log("hide all dialog", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        foreach (Transform dialog_box in ms_existing_simple_dialog_boxes)
        {
            if (dialog_box != null)
            {
                dialog_box.localPosition -= new Vector3(0f, 0f, 900f);
            }
        }
    }
    /// <summary>
    /// The exact inverse of the private hide_all_dialog: adds 900 to each live dialog's local z.
    /// </summary>
    private static void show_all_dialog()
    {
        debug_velvevio.log("show all dialog", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        foreach (Transform dialog_box in ms_existing_simple_dialog_boxes)
        {
            if (dialog_box != null)
            {
                dialog_box.localPosition += new Vector3(0f, 0f, 900f);
            }
        }
    }

    // ======
    // args
    // ======
    public AudioClip m_buttton_press_audio = null;
    /// <summary>
    /// Checked by shutdown. on_destory_remove_fade deactivates the skrim.
    /// on_destroy_set_map_state_done sets the map state to DONE, and it does so only when a "map"
    /// object was found in Awake.
    /// </summary>
    public bool on_destory_remove_fade = false;
    public bool on_destroy_set_map_state_done = true;

    // ==========
    // variables
    // ==========
    protected DIALOG_TYPE m_dialog_type = DIALOG_TYPE.OTHER;
    private bool m_on_destroy_remove_pause = false;
    /// <summary>
    /// The readonly vectors below are local positions, scales and collider sizes for the child
    /// parts, keyed by box size or widget kind. The layout and text methods choose among them using
    /// m_using_large_box, m_using_medium_box and the widget flags.
    /// </summary>
    protected readonly Vector3 TEXT_TITLE_SCALE = new Vector3(190f, 190f, 1f);
    protected const int TEXT_BODY_MAX_CHAR = 512;
    protected const int TEXT_TITLE_MAX_CHAR = 512;
    protected GameObject m_map = null;
    protected readonly Vector3 TEXT_BODY_POSITION = new Vector3(0f, 0f, -2.2f);
    protected readonly Vector3 SMALL_DIALOG_BUTTON_1_POSITION = new Vector3(-150f, -106f, -1f);
    protected readonly Vector3 SMALL_DIALOG_BUTTON_2_POSITION = new Vector3(150f, -106f, -1f);
    protected readonly Vector3 SMALL_DIALOG_BUTTON_X_POSITION = new Vector3(209f, 152f, -1f);
    protected readonly Vector3 SMALL_DIALOG_BUTTON_1_CENTER = new Vector3(0f, -106f, -1f);
    protected readonly Vector3 SMALL_DIALOG_BUTTON_2_CENTER = new Vector3(0f, -94f, -1f);
    protected readonly Vector3 SMALL_DIALOG_TITLE_TEXT_POSITION = new Vector3(0f, 140f, -2.2f);
    protected readonly Vector3 MEDIUM_DIALOG_BUTTON_1_POSITION = new Vector3(-150f, -196f, -1f);
    protected readonly Vector3 MEDIUM_DIALOG_BUTTON_2_POSITION = new Vector3(150f, -196f, -1f);
    protected readonly Vector3 MEDIUM_DIALOG_BUTTON_X_POSITION = new Vector3(209f, 238f, -1f);
    protected readonly Vector3 MEDIUM_DIALOG_BUTTON_1_CENTER = new Vector3(0f, -196f, -1f);
    protected readonly Vector3 MEDIUM_DIALOG_BUTTON_2_CENTER = new Vector3(0f, -58f, -1f);
    protected readonly Vector3 MEDIUM_DIALOG_TITLE_TEXT_POSITION = new Vector3(0f, 223f, -2.2f);
    protected readonly Vector3 LARGE_DIALOG_BUTTON_1_POSITION = new Vector3(-150f, -280f, -1f);
    protected readonly Vector3 LARGE_DIALOG_BUTTON_2_POSITION = new Vector3(150f, -280f, -1f);
    protected readonly Vector3 LARGE_DIALOG_BUTTON_X_POSITION = new Vector3(209f, 327f, -1f);
    protected readonly Vector3 LARGE_DIALOG_BUTTON_1_CENTER = new Vector3(0f, -280f, -1f);
    protected readonly Vector3 LARGE_DIALOG_BUTTON_2_CENTER = new Vector3(0f, -150f, -1f);
    protected readonly Vector3 LARGE_DIALOG_TITLE_TEXT_POSITION = new Vector3(0f, 306f, -2.2f);
    protected readonly Vector3 SETTINGS_DIALOG_SCROLL_BG_SCALE = new Vector3(466f, 550f, 1f);
    protected readonly Vector3 SETTINGS_DIALOG_SCROLL_BG_POSITION = new Vector3(-4f, -10f, -0.1f);
    protected readonly Vector3 SETTINGS_DIALOG_MASK_BOTTOM_POSITION = new Vector3(0f, -1305f, -14f);
    protected readonly Vector3 LARGE_WIDGET_DIALOG_MASK_BOTTOM_POSITION = new Vector3(0f, -1238f, -14f);
    protected readonly Vector3 LARGE_WIDGET_DIALOG_SCROLL_BG_SCALE = new Vector3(466f, 486f, 1f);
    protected readonly Vector3 LARGE_WIDGET_DIALOG_SCROLL_BG_POSITION = new Vector3(-4f, 24f, -0.1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_MASK_BOTTOM_POSITION = new Vector3(0f, -1170f, -14f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_SCROLL_BG_SCALE = new Vector3(466f, 408f, 1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_SCROLL_BG_POSITION = new Vector3(-4f, 60f, -0.1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_BUTTON_1_POSITION = new Vector3(-150f, -246f, -1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_BUTTON_2_POSITION = new Vector3(150f, -246f, -1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_BUTTON_1_CENTER = new Vector3(0f, -280f, -1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_BUTTON_2_CENTER = new Vector3(0f, -150f, -1f);
    protected readonly Vector3 SMALL_WIDGET_DIALOG_BUTTON_CENTER = new Vector3(0f, -246f, -1f);
    protected readonly Vector3 PURCHASE_DIALOG_BODY_TEXT_POSITION = new Vector3(0f, -100f, -2.2f);
    protected readonly Vector3 LOADING_ANIMATION_OFFSET = new Vector3(0f, 36f, 0f);
    protected readonly Color DISABLED_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);
    protected const float LOADING_ANIMATION_DURATION = 0.85f;
    protected readonly Vector3 SMALL_DIALOG_BUTTON_COLLIDER_SIZE = new Vector3(132f, 135f, 50f);
    protected readonly Vector3 MEDIUM_DIALOG_BUTTON_COLLIDER_SIZE = new Vector3(300f, 135f, 50f);
    protected readonly Vector3 LIVES_BUTTON_POSITION = new Vector3(-3f, 0f, -14f);
    protected readonly Vector3 INVITE_BUTTON_POSITION = new Vector3(-3f, -150f, -14f);
    // references
    protected Transform m_button_1 = null;
    protected Transform m_button_2 = null;
    protected Transform m_button_x = null;
    protected Transform m_mask_top = null;
    protected Transform m_mask_bottom = null;
    protected Transform m_scroll_bg = null;
    // flags
    protected bool m_using_large_box = false;
    protected bool m_using_medium_box = false;
    protected bool m_widget_is_attached = false;
    protected bool m_widget_is_large = false;
    protected tk2dButton m_button_1_button_script = null;
    protected tk2dButton m_button_2_button_script = null;
    protected tk2dButton m_button_x_button_script = null;
    protected tk2dSprite m_button_1_sprite_component = null;
    protected tk2dSprite m_button_2_sprite_component = null;
    protected tk2dSprite m_loading_sprite = null;
    protected tk2dSprite m_dialog_box_sprite_component = null;
    protected tk2dSprite m_button_1_sprite = null;
    protected tk2dSprite m_button_2_sprite = null;
    protected tk2dTextMesh m_text_body = null;
    protected tk2dTextMesh m_text_title = null;
    protected tk2dTextMesh m_button_1_text = null;
    protected tk2dTextMesh m_button_2_text = null;
    protected bool m_resume_pause_in_start = false;
    protected bool m_dont_pause_in_start = false;
    protected bool m_animation_loading_higher_position = false;
    protected GoTween m_loading_animation_tween = null;
    /// <summary>
    /// Set at the end of the first shutdown, so later calls, including the one from OnDestroy,
    /// return at once.
    /// </summary>
    protected bool m_shutdown_complete = false;

    // ==========================
    // core unity implementation
    // ==========================
    protected virtual void Awake()
    {
        // Looked up by name in the scene. It may be null, which shutdown checks, but
        // setup_as_map_store uses it without a check.
        m_map = GameObject.Find("map");
        m_dialog_box_sprite_component = transform.GetComponent<tk2dSprite>();
        // FindChild returns null for a missing child, and the GetComponent calls that follow would
        // then throw. The prefab therefore needs button_1, button_2, button_x (each with
        // tk2dButton and tk2dSprite), their sprite and text children, text_body, text_title and
        // loading.
        m_button_1 = transform.FindChild("button_1");
        m_button_2 = transform.FindChild("button_2");
        m_button_x = transform.FindChild("button_x");
        m_button_1_sprite_component = m_button_1.GetComponent<tk2dSprite>();
        m_button_2_sprite_component = m_button_2.GetComponent<tk2dSprite>();
        m_button_1_button_script = m_button_1.GetComponent<tk2dButton>();
        m_button_2_button_script = m_button_2.GetComponent<tk2dButton>();
        m_button_x_button_script = m_button_x.GetComponent<tk2dButton>();

        // Each button plays the shared press sound through world_audio_script for every press.
        // These handlers are attached before any setup adds its own, so the sound comes first.
        m_button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
            {
                game_manager.world_audio_script.play_button_press_audio();
            };
        m_button_2_button_script.ButtonPressedEvent += (tk2dButton source) =>
            {
                game_manager.world_audio_script.play_button_press_audio();
            };
        m_button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
            {
                game_manager.world_audio_script.play_button_press_audio();
            };
        m_button_1_sprite = m_button_1.FindChild("sprite").GetComponent<tk2dSprite>();
        m_button_2_sprite = m_button_2.FindChild("sprite").GetComponent<tk2dSprite>();
        m_button_1_text = m_button_1.FindChild("text").GetComponent<tk2dTextMesh>();
        m_button_2_text = m_button_2.FindChild("text").GetComponent<tk2dTextMesh>();
        m_text_body = transform.FindChild("text_body").GetComponent<tk2dTextMesh>();
        m_text_title = transform.FindChild("text_title").GetComponent<tk2dTextMesh>();
        // Both meshes get a fixed character capacity and a single-space text committed. The title
        // gets its fixed scale, and the body starts at the common body position until a setup
        // moves it.
        m_text_body.maxChars = TEXT_BODY_MAX_CHAR;
        m_text_title.maxChars = TEXT_TITLE_MAX_CHAR;
        m_text_title.transform.localScale = TEXT_TITLE_SCALE;
        m_text_body.text = " ";
        m_text_body.Commit();
        m_text_body.transform.localPosition = TEXT_BODY_POSITION;
        m_text_title.text = " ";
        m_text_title.Commit();
        m_mask_top = transform.FindChild("mask_top");
        m_mask_bottom = transform.FindChild("mask_bottom");
        m_loading_sprite = transform.FindChild("loading").GetComponent<tk2dSprite>();
        // scroll_bg is optional here and hidden when present. The widget setups later turn it on
        // without a null check, so they need it in the prefab.
        m_scroll_bg = transform.FindChild("scroll_bg");
        if (m_scroll_bg != null)
        {
            m_scroll_bg.gameObject.SetActive(false);
        }
        m_loading_sprite.gameObject.SetActive(false);

        // Registration happens in Awake, so a dialog is counted by the static helpers even before
        // any setup runs.
        ms_existing_simple_dialog_boxes.Add(transform);
    }
    private void Start()
    {
        base_start();
    }

    // =======================
    // custom implementations
    // =======================
    protected void base_start()
    {
        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            ms_channel_properties.audio_clip = m_buttton_press_audio;
        }
        ms_channel_properties.single_channel = true;
        ms_channel_properties.is_sound_effect = true;

        common_script_skrim.instance.activate();

        if (m_resume_pause_in_start == true)
        {
            game_manager.resume_game_play();
        }
        else if (m_dont_pause_in_start == false)
        {
            game_manager.pause_game_play();
        }

    }
    /// <summary>
    /// Callback from sound_player.load. It overwrites the shared clip for all dialogs with this
    /// dialog's loaded clip.
    /// </summary>
    public virtual void load_complete()
    {
        ms_channel_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
    }
    /// <summary>
    /// Changes only the box sprite and the two size flags. Positions are not touched, so call this
    /// before the layout and text methods that read the flags.
    /// </summary>
    public void set_dialog_size(DIALOG_SIZE new_size)
    {
        switch (new_size)
        {
            case DIALOG_SIZE.SMALL:
                m_dialog_box_sprite_component.SetSprite(BOX_SMALL);
                m_using_medium_box = false;
                m_using_large_box = false;
                break;
            case DIALOG_SIZE.MEDIUM:
                m_dialog_box_sprite_component.SetSprite(BOX_MEDIUM);
                m_using_medium_box = true;
                m_using_large_box = false;
                break;
            case DIALOG_SIZE.LARGE:
                m_dialog_box_sprite_component.SetSprite(BOX_LARGE);
                m_using_medium_box = false;
                m_using_large_box = true;
                break;
        }
    }
    /// <summary>
    /// Branch order is small attached widget, then large, then medium, then small. Only button 1
    /// moves. The close button is repositioned in every branch except the widget one. Example: with
    /// the large flag set, button 1 goes to (0,-280,-1) and X to (209,327,-1).
    /// </summary>
    public void button_layout_single_center()
    {
        if (!m_widget_is_large && m_widget_is_attached)
        {
            m_button_1.localPosition = SMALL_WIDGET_DIALOG_BUTTON_CENTER;
        }
        else if (m_using_large_box)
        {
            m_button_1.localPosition = LARGE_DIALOG_BUTTON_1_CENTER;
            m_button_x.localPosition = LARGE_DIALOG_BUTTON_X_POSITION;
        }
        else if (m_using_medium_box)
        {
            m_button_1.localPosition = MEDIUM_DIALOG_BUTTON_1_CENTER;
            m_button_x.localPosition = MEDIUM_DIALOG_BUTTON_X_POSITION;
        }
        else
        {
            m_button_1.localPosition = SMALL_DIALOG_BUTTON_1_CENTER;
            m_button_x.localPosition = SMALL_DIALOG_BUTTON_X_POSITION;
        }
    }
    /// <summary>
    /// Places both buttons in the centre column for the large or small box. For example, the small
    /// box puts button 1 at y -106 and button 2 at y -94.
    /// </summary>
    public void button_layout_double_center()
    {
        if (!m_widget_is_large && m_widget_is_attached)
        {
            m_button_1.localPosition = SMALL_WIDGET_DIALOG_BUTTON_1_CENTER;
            m_button_2.localPosition = SMALL_WIDGET_DIALOG_BUTTON_2_CENTER;
        }
        if (m_using_large_box)
        {
            m_button_1.localPosition = LARGE_DIALOG_BUTTON_1_CENTER;
            m_button_2.localPosition = LARGE_DIALOG_BUTTON_2_CENTER;
            m_button_x.localPosition = LARGE_DIALOG_BUTTON_X_POSITION;

        }
        else if (!m_using_medium_box)
        {
            m_button_1.localPosition = SMALL_DIALOG_BUTTON_1_CENTER;
            m_button_2.localPosition = SMALL_DIALOG_BUTTON_2_CENTER;
            m_button_x.localPosition = SMALL_DIALOG_BUTTON_X_POSITION;
        }
    }
    /// <summary>
    /// Reads activeSelf at call time. If either button is inactive, it falls back to
    /// button_layout_single_center, so call show_buttons first when a side-by-side layout is
    /// wanted. Example: in the small box the buttons go to x -150 and x 150 at y -106.
    /// </summary>
    public void button_layout_sides()
    {
        if (!m_button_1.gameObject.activeSelf || !m_button_2.gameObject.activeSelf)
        {
            button_layout_single_center();
            return;
        }
        if (!m_widget_is_large && m_widget_is_attached)
        {
            m_button_1.localPosition = SMALL_WIDGET_DIALOG_BUTTON_1_POSITION;
            m_button_2.localPosition = SMALL_WIDGET_DIALOG_BUTTON_2_POSITION;
        }
        else if (m_using_large_box)
        {
            m_button_1.localPosition = LARGE_DIALOG_BUTTON_1_POSITION;
            m_button_2.localPosition = LARGE_DIALOG_BUTTON_2_POSITION;
            m_button_x.localPosition = LARGE_DIALOG_BUTTON_X_POSITION;
        }
        else if (!m_using_medium_box)
        {
            m_button_1.localPosition = SMALL_DIALOG_BUTTON_1_POSITION;
            m_button_2.localPosition = SMALL_DIALOG_BUTTON_2_POSITION;
            m_button_x.localPosition = SMALL_DIALOG_BUTTON_X_POSITION;
        }
    }
    /// <summary>
    /// Changes both button sprites and also resizes their BoxColliders to the matching hit area,
    /// medium 300x135 or small 132x135. Each button therefore needs a BoxCollider.
    /// </summary>
    public void button_sprites_set_blue(bool use_medium = false)
    {
        m_button_1_sprite_component.SetSprite((use_medium) ? BUTTON_MEDIUM_BLUE : BUTTON_SMALL_BLUE);
        m_button_2_sprite_component.SetSprite((use_medium) ? BUTTON_MEDIUM_BLUE : BUTTON_SMALL_BLUE);
        if (use_medium)
        {
            m_button_1.GetComponent<BoxCollider>().size = MEDIUM_DIALOG_BUTTON_COLLIDER_SIZE;
            m_button_2.GetComponent<BoxCollider>().size = MEDIUM_DIALOG_BUTTON_COLLIDER_SIZE;
        }
        else
        {
            m_button_1.GetComponent<BoxCollider>().size = SMALL_DIALOG_BUTTON_COLLIDER_SIZE;
            m_button_2.GetComponent<BoxCollider>().size = SMALL_DIALOG_BUTTON_COLLIDER_SIZE;
        }
    }
    /// <summary>
    /// Same as the blue variant, but with pink medium sprites. Passing false leaves the colliders
    /// at their current size.
    /// </summary>
    public void button_sprites_set_medium_pink(bool change_collider = true)
    {
        m_button_1_sprite_component.SetSprite(BUTTON_MEDIUM_PINK);
        m_button_2_sprite_component.SetSprite(BUTTON_MEDIUM_PINK);
        if (change_collider)
        {
            m_button_1.GetComponent<BoxCollider>().size = MEDIUM_DIALOG_BUTTON_COLLIDER_SIZE;
            m_button_2.GetComponent<BoxCollider>().size = MEDIUM_DIALOG_BUTTON_COLLIDER_SIZE;
        }
    }
    /// <summary>
    /// Setting text needs Commit before the mesh shows the change. The same holds for every
    /// tk2dTextMesh edit in this class.
    /// </summary>
    public void text_set_button_1(string text)
    {
        m_button_1_text.text = text;
        m_button_1_text.Commit();
    }
    public void text_set_button_2(string text)
    {
        m_button_2_text.text = text;
        m_button_2_text.Commit();
    }
    /// <summary>
    /// Places the title by the size flags, medium checked first. Call it after the size is chosen.
    /// Example: a large box puts the title at (0,306,-2.2).
    /// </summary>
    public void text_set_title(string text)
    {
        m_text_title.text = text;
        m_text_title.Commit();
        if (m_using_medium_box)
        {
            m_text_title.transform.localPosition = MEDIUM_DIALOG_TITLE_TEXT_POSITION;
        }
        else if (m_using_large_box)
        {
            m_text_title.transform.localPosition = LARGE_DIALOG_TITLE_TEXT_POSITION;
        }
        else
        {
            m_text_title.transform.localPosition = SMALL_DIALOG_TITLE_TEXT_POSITION;
        }
    }
    /// <summary>
    /// Commits the body, then moves it to one of the per-size position constants picked by the
    /// flags, checking large first. Setups that want a different spot realign it afterwards.
    /// </summary>
    public void text_set_body(string text)
    {
        m_text_body.text = text;
        m_text_body.Commit();
        if (m_using_large_box)
        {
            m_text_body.transform.localPosition = LARGE_DIALOG_TITLE_TEXT_POSITION;
        }
        else if (m_using_medium_box)
        {
            m_text_body.transform.localPosition = MEDIUM_DIALOG_TITLE_TEXT_POSITION;
        }
        else
        {
            m_text_body.transform.localPosition = SMALL_DIALOG_TITLE_TEXT_POSITION;
        }
    }
    /// <summary>
    /// Toggles the whole button objects, including their colliders, so hidden buttons cannot be
    /// pressed.
    /// </summary>
    public void show_buttons(bool button_1 = true, bool button_2 = true, bool button_x = true)
    {
        m_button_1.gameObject.SetActive(button_1);
        m_button_2.gameObject.SetActive(button_2);
        m_button_x.gameObject.SetActive(button_x);
    }
    /// <summary>
    /// Hides only the icon child sprites. The button background, text and collider stay as they
    /// are.
    /// </summary>
    public void show_button_sprites(bool button_1 = true, bool button_2 = true)
    {
        m_button_1_sprite.gameObject.SetActive(button_1);
        m_button_2_sprite.gameObject.SetActive(button_2);
    }
    /// <summary>
    /// The higher variant lifts the spinner by 36 units, and stop undoes that only when this flag
    /// is set. Each tween turns the spinner -180 degrees around z relative to its current angle
    /// over 0.85 s. It ignores gameplay pause, so it keeps turning while the game is paused. On
    /// completion it chains into the restart loop.
    /// </summary>
    public void animation_loading_start(bool higher_position = false)
    {
        m_animation_loading_higher_position = higher_position;
        if (m_animation_loading_higher_position)
        {
            m_loading_sprite.transform.localPosition += LOADING_ANIMATION_OFFSET;
        }
        m_loading_sprite.gameObject.SetActive(true);
        Go.to(m_loading_sprite.transform,
                        LOADING_ANIMATION_DURATION,
                        new GoTweenConfig()
                        .eulerAngles(new Vector3(0f, 0f, -180f), true)
                        .onComplete((AbstractGoTween c) =>
                        {
                            animation_loading_restart();
                        })).m_ignore_gameplay_pause = true;
    }
    /// <summary>
    /// Repeats the half turn after a 0.45 s delay and schedules itself again on completion. The
    /// loop ends only when animation_loading_stop kills tweens on this transform.
    /// </summary>
    private void animation_loading_restart()
    {
        Go.to(m_loading_sprite.transform,
                        LOADING_ANIMATION_DURATION,
                        new GoTweenConfig()
                        .eulerAngles(new Vector3(0f, 0f, -180f), true)
                        .setDelay(0.45f)
                        .onComplete((AbstractGoTween c) =>
                        {
                            animation_loading_restart();
                        })).m_ignore_gameplay_pause = true;
    }
    /// <summary>
    /// Kills every tween targeting the spinner, which also cuts off the pending restart, then hides
    /// it. The 36-unit offset is removed only if start had applied it.
    /// </summary>
    public void animation_loading_stop()
    {
        Go.killAllTweensWithTarget(m_loading_sprite.transform);
        m_loading_sprite.gameObject.SetActive(false);
        if (m_animation_loading_higher_position)
        {
            m_animation_loading_higher_position = false;
            m_loading_sprite.transform.localPosition -= LOADING_ANIMATION_OFFSET;
        }
    }
    /// <summary>
    /// Shows one message in the title, chosen by use_to_log_out from the locale array, and leaves
    /// the body empty. The title moves 50 world units down. Only the button 1 frame (with no icon)
    /// and X are visible. Closing later removes both the skrim and the pause.
    /// </summary>
    public void setup_as_facebook(bool use_to_log_out = false)
    {
        m_text_body.text = string.Empty;
        m_text_body.Commit();
        m_text_title.text = (use_to_log_out) ? locale.FACEBOOK_MESSAGE[6] : locale.FACEBOOK_MESSAGE[7];
        m_text_title.Commit();
        m_text_title.transform.position += new Vector3(0f, -50f, 0f);
        text_align_body_between_top_and_button();

        button_sprites_set_blue();
        text_set_button_1(locale.BUTTON_TEXT_OK);
        button_layout_single_center();
        show_buttons(button_1: true, button_2: false, button_x: true);
        show_button_sprites(button_1: false, button_2: false);
        on_destory_remove_fade = true;
        on_destroy_remove_pause = true;
    }
    /// <summary>
    /// Layout for a waiting state. The title and spinner are shown, and only the close button is
    /// visible. Button 1 is hidden, but its position and collider are still used to align the empty
    /// body.
    /// </summary>
    public void setup_as_connecting()
    {
        debug_velvevio.log("show connecting in dialog box base", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        text_set_title(locale.FACEBOOK_MESSAGE[0]);
        m_text_title.transform.position += new Vector3(0f, -50f, 0f);
        m_text_body.text = string.Empty;
        m_text_body.Commit();

        button_sprites_set_blue();
        animation_loading_start();
        button_layout_single_center();
        show_buttons(button_1: false, button_2: false, button_x: true);
        show_button_sprites(button_1: false, button_2: false);
        text_set_button_1(locale.BUTTON_TEXT_OK);
        text_align_body_between_top_and_button();
    }
    /// <summary>
    /// Adds a cancel of the pending login to the close button, on top of the connecting layout. The
    /// close button still has no shutdown handler from this method.
    /// </summary>
    public void setup_as_facebook_connecting(bool use_to_log_out = false)
    {
        setup_as_connecting();

        button_x_button_script.ButtonPressedEvent += (tk2dButton source) => {
            game_db.instance.facebook_login_cancel();
        };
    }
    /// <summary>
    /// The displayed level number is level + (world - 1) * 6. For example, world 2 level 3 shows
    /// "9". The added widget component handles play and cancel, and button 1 also stops the raised
    /// spinner before play. shutdown will not set the map state to DONE. Start resumes play instead
    /// of pausing.
    /// </summary>
    public void setup_as_profile_widget(string world_selected, GameObject map_store = null)
    {
        string level_name_to_display = ((int)game_manager.get_current_level() + (((int)game_manager.get_current_world() - 1) * 6)).ToString();
        menu_world_select_map_script_scrolling_profile_widget widget_script = gameObject.AddComponent<menu_world_select_map_script_scrolling_profile_widget>();
        m_scroll_bg.gameObject.SetActive(false);

        m_text_title.text = locale.DIALOGUE_TITLE_LEVEL + " " + level_name_to_display;
        m_text_title.Commit();
        text_set_button_1(locale.BUTTON_TEXT_NEXT);

        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            widget_script.cancel_button();
        };

        button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            animation_loading_stop();
            widget_script.play_button();
        };
        show_button_sprites(button_1: false, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: true);
        animation_loading_start(higher_position: true);
        on_destroy_set_map_state_done = false;

        m_resume_pause_in_start = true; // resume to make sure clicking before will not freeze game.

        widget_script.initialize(level_name_to_display,
                                 world_selected,
                                 map_store);
    }
    /// <summary>
    /// Sets the large flag and sprite directly instead of calling set_dialog_size. Both the home
    /// button and X call the widget's cancel, and this method attaches no shutdown handler itself.
    /// </summary>
    public void setup_as_settings_widget()
    {
        m_using_large_box = true;
        m_dialog_box_sprite_component.SetSprite(BOX_LARGE);
        menus_common_script_settings_widget widget_script = gameObject.AddComponent<menus_common_script_settings_widget>();

        button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            widget_script.cancel_button();
        };
        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            widget_script.cancel_button();
        };

        m_scroll_bg.gameObject.SetActive(true);
        text_set_title(locale.DIALOGUE_TITLE_SETTINGS);
        text_set_button_1(string.Empty);
        m_button_1_sprite.SetSprite(BUTTON_ICON_HOME);
        show_button_sprites(button_1: true, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: true);
        button_sprites_set_blue();
        button_layout_single_center();

        m_resume_pause_in_start = true; // resume to make sure clicking before will not freeze game.
    }
    /// <summary>
    /// An empty method body. Calling it has no effect.
    /// </summary>
    public void scrolling_widget_auto_layout(bool has_over_three_panles, bool force_size_larg = false)
    {
    }
    /// <summary>
    /// Used over gameplay. Start will not pause, and shutdown neither removes the skrim nor resumes
    /// play. X runs two handlers in order: widget cancel, then the pause menu's resume. Button 2
    /// resumes. Button 1 saves power-up changes, clears the saved level, resumes play and loads the
    /// world select screen. The title shows the level number computed as in the profile widget.
    /// </summary>
    public void setup_as_settings_widget_in_game(bool scrolling_widgets = true)
    {
        m_using_large_box = true;
        m_dont_pause_in_start = true;
        m_dialog_box_sprite_component.SetSprite(BOX_LARGE);
        menus_common_script_settings_widget widget_script = gameObject.AddComponent<menus_common_script_settings_widget>();
        widget_script.scroll_from_top = scrolling_widgets;

        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
            {
                widget_script.cancel_button();
            };

        m_scroll_bg.gameObject.SetActive(true);


        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            game_manager.current_level_manager.pause_menu_script.resume();
        };
        button_2_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            game_manager.current_level_manager.pause_menu_script.resume();
        };
        button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            game_db.instance.store_powerup_changes_to_server();
            game_manager.instance.clear_saved_level();
            game_manager.resume_game_play();
            game_manager.instance.load_screen("world_select_map");
        };

        string level_name_to_display = ((int)game_manager.get_current_level() + (((int)game_manager.get_current_world() - 1) * 6)).ToString();
        text_set_title(locale.DIALOGUE_TITLE_LEVEL + " " + level_name_to_display);
        text_set_button_1(string.Empty);
        text_set_button_2(string.Empty);
        button_sprites_set_blue();
        m_button_1_sprite.SetSprite(BUTTON_ICON_HOME);
        m_button_2_sprite.SetSprite(BUTTON_ICON_PLAY);
        button_layout_sides();
        show_button_sprites(button_1: true, button_2: true);
        show_buttons(button_1: true, button_2: true, button_x: true);
        on_destory_remove_fade = false;
        on_destroy_remove_pause = false;
    }
    /// <summary>
    /// The widget's own methods are attached directly as button handlers. Play is on button 1 and
    /// cancel on X. The widget is initialized with the selected world-level string.
    /// </summary>
    public void setup_as_map_shop_scrolling_widget(string m_selected_world_level)
    {
        m_using_large_box = true;
        m_dialog_box_sprite_component.SetSprite(BOX_LARGE);
        menus_map_store_scripts_widget widget_script = gameObject.AddComponent<menus_map_store_scripts_widget>();

        button_1_button_script.ButtonPressedEvent += widget_script.play_button;
        button_x_button_script.ButtonPressedEvent += widget_script.cancel_button;

        m_scroll_bg.gameObject.SetActive(true);
        text_set_title(locale.DIALOGUE_TITLE_PURCHASE);
        text_set_button_1(string.Empty);
        m_button_1_sprite.SetSprite(BUTTON_ICON_PLAY);
        button_sprites_set_blue();
        show_button_sprites(button_1: true, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: true);

        widget_script.initialize(m_selected_world_level);

        m_resume_pause_in_start = true; // resume to make sure clicking before will not freeze game.
    }
    /// <summary>
    /// A large layout built from prefabs. An exit button is shifted 60 left and 50 down in world
    /// space. A lives purchase button is parented at LIVES_BUTTON_POSITION. An invite button is
    /// added only when game_db reports a login. The added lives component receives both actions.
    /// Exit calls its cancel, and the purchase prefab calls its purchase. The loading sprite is
    /// shown without starting its animation.
    /// </summary>
    public void setup_as_buy_lives(Action cancel_action, Action<int> purchase_action)
    {
        m_dialog_type = DIALOG_TYPE.BUY_LIVES;

        m_using_large_box = true;
        m_text_title.text = locale.DIALOGUE_TITLE_REFILL_LIVES;
        m_text_title.Commit();
        m_text_title.transform.localPosition = new Vector3(0f, 100f, -1f);

        m_loading_sprite.gameObject.SetActive(true);

        button_layout_single_center();
        show_button_sprites(button_1: false, button_2: false);
        text_set_button_1(locale.EXIT);
        show_buttons(button_1: true, button_2: false, button_x: false);
        m_button_1.position -= new Vector3(60f, 50f, 0f);

        // Removes the button 1 background sprite component from this dialog. Later calls that set
        // that sprite would act on a destroyed component.
        Destroy(m_button_1_sprite_component);

        GameObject purchase_lives = Instantiate(Resources.Load("menus_common_prefab_purchase_lives_simple"), transform.position, Quaternion.identity) as GameObject;
        purchase_lives.transform.parent = transform;
        purchase_lives.transform.localPosition = LIVES_BUTTON_POSITION;

        GameObject invite_friends = null;
        menus_common_script_facebook_invite_button invite_script = null;
        if (game_db.instance.is_login())
        {
            invite_friends = Instantiate(Resources.Load("menus_common_prefab_facebook_invite"), transform.position, Quaternion.identity) as GameObject;
            invite_friends.transform.parent = transform;
            invite_friends.transform.localPosition = INVITE_BUTTON_POSITION;
        }

        menus_common_lives_dialogue lives_script = gameObject.AddComponent<menus_common_lives_dialogue>();
        lives_script.m_cancel_action = cancel_action;
        lives_script.m_purchase_action = purchase_action;
        lives_script.initialize();
        button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            lives_script.cancel_button();
        };
        purchase_lives.GetComponent<tk2dButton>().ButtonPressedEvent += (tk2dButton source) =>
        {
            lives_script.purchase();
        };

        // With the invite button present, the body shows the "or" text between the two options.
        // The invite script can show or hide this whole dialog through on_set_active. After a
        // reward it closes the dialog, and it receives the same reward and cancel actions.
        if (invite_friends != null)
        {
            m_text_body.text = locale.OR;
            m_text_body.Commit();
            m_text_body.transform.localPosition = new Vector3(0f, -70f, -1f);
            invite_script = invite_friends.GetComponent<menus_common_script_facebook_invite_button>();
            invite_script.m_active_parent_delegate = on_set_active;
        }

        if (invite_friends != null)
        {
            invite_script.m_after_reward_delegate += () =>
                {
                    invited_shutdown_close_dialog();
                };
        }

        // Only the skrim is set to be removed on close. The pause flag keeps its value, which is
        // false unless something set it earlier.
        on_destory_remove_fade = true;
        if (invite_friends != null)
        {
            invite_script.reward_action = purchase_action;
            invite_script.cancel_action = cancel_action;
        }
    }

    /// <summary>
    /// The Unity null check becomes false once this component is destroyed. A late call from the
    /// invite button then changes nothing.
    /// </summary>
    private void on_set_active(bool to_active)
    {
        if (this != null)
        {
            if (to_active)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resumes play and, when a level manager exists, unpauses it too, before the normal shutdown.
    /// </summary>
    private void invited_shutdown_close_dialog()
    {
        debug_velvevio.log("shutting down the purchase lives dialog.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        game_manager.resume_game_play();
        if (game_manager.current_level_manager != null)
        {
            game_manager.current_level_manager.unpause();
        }
        shutdown();
    }
    /// <summary>
    /// Uses the large flag with a different box sprite. The OK button starts disabled, and the
    /// added daily-gift component receives button 1's sprite, text, background and button script
    /// along with the multiplier range. The spikes prefab sits at the dialog's local origin. Start
    /// will pause, and shutdown removes both the skrim and the pause.
    /// </summary>
    public void setup_as_daily_gift(int min_multiplier = 1, int max_multiplier = 3, bool free_spin = false)
    {
        m_using_large_box = true;
        m_dialog_box_sprite_component.SetSprite("dialogue_box");

        m_button_1_sprite_component.SetSprite("title_play_button_blue");
        if (!free_spin)
        {
            text_set_title(locale.DIALOGUE_TITLE_DAILY_GIFT);
        }
        else
        {
            text_set_title(locale.DIALOGUE_TITLE_FREE_GIFT);
        }
        button_layout_single_center();
        show_button_sprites(button_1: false, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: false);
        text_set_button_1(locale.BUTTON_TEXT_OK);

        GameObject gift_spikes = Instantiate(Resources.Load("menus_common_prefab_daily_gift_spikes")) as GameObject;
        gift_spikes.transform.parent = transform;
        gift_spikes.transform.localPosition = Vector3.zero;

        menus_world_select_map_daily_gift_dialogue daily_script = gameObject.AddComponent<menus_world_select_map_daily_gift_dialogue>();
        daily_script.initialize(m_button_1_sprite,
                                m_button_1_text,
                                m_button_1_sprite_component,
                                m_button_1_button_script,
                                min_multiplier,
                                max_multiplier);

        button_1_button_script.disable();
        m_resume_pause_in_start = false;
        on_destory_remove_fade = true;
        m_on_destroy_remove_pause = true;
    }
    /// <summary>
    /// Puts the map into its STORE state and sets shutdown to restore DONE, drop the skrim and
    /// resume. The object is renamed, its render queue becomes 2800, and the box moves 66 units
    /// down. The buttons, masks and title are moved by fixed offsets, and button 1's sprite
    /// component is removed.
    /// </summary>
    public void setup_as_map_store(bool go_to_game, string selected_world_level = "")
    {
        m_using_large_box = true;
        m_dialog_box_sprite_component.SetSprite(BOX_LARGE);
        on_destory_remove_fade = true;
        m_on_destroy_remove_pause = true;
        on_destroy_set_map_state_done = true;
        m_map.GetComponent<menus_world_select_map_script>().current_state = menus_world_select_map_script.MAP_STATE.STORE;

        show_button_sprites(button_1: false, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: true);
        button_layout_single_center();
        if (go_to_game)
        {
            text_set_button_1(locale.BUTTON_TEXT_PLAY);
        }
        else
        {
            text_set_button_1(locale.BUTTON_TEXT_BACK);
        }
        text_set_button_2(string.Empty);

        name = "map_store_dialogue";
        gameObject.renderer.material.renderQueue = 2800;
        transform.position -= new Vector3(0f, 66f, 0f);
        m_button_1.position -= new Vector3(60f, 50f, 0f);
        m_button_1.GetComponent<BoxCollider>().size = new Vector3(444f, 106f, 50f);
        m_button_x.position += new Vector3(79f, 202f, 0f);
        m_mask_top.localPosition = new Vector3(-551f, 0f, -14f);
        m_mask_bottom.localPosition = new Vector3(558f, 0f, -14f);
        m_text_title.transform.localPosition = new Vector3(-218f, 529f, -1f);

        Destroy(m_button_1_sprite_component);

        // The store component is created before the tabs prefab so the tab buttons can be wired to
        // its methods. The arrows react on ButtonDownEvent, on press down, and the four tabs on
        // ButtonPressedEvent.
        menus_map_store_scripts_store store_script = gameObject.AddComponent<menus_map_store_scripts_store>();
        store_script.initialize(selected_world_level);

        GameObject map_store_tabs = Instantiate(Resources.Load("menus_common_prefabs_store_tabs"), transform.position, Quaternion.identity) as GameObject;
        map_store_tabs.transform.parent = transform;

        map_store_tabs.transform.Find("left_arrow").GetComponent<tk2dButton>().ButtonDownEvent += store_script.left_arrow_press;
        map_store_tabs.transform.Find("right_arrow").GetComponent<tk2dButton>().ButtonDownEvent += store_script.right_arrow_press;
        map_store_tabs.transform.Find("powerup_tab").GetComponent<tk2dButton>().ButtonPressedEvent += store_script.powerup_press;
        map_store_tabs.transform.Find("skin_tab").GetComponent<tk2dButton>().ButtonPressedEvent += store_script.skin_press;
        map_store_tabs.transform.Find("pack_tab").GetComponent<tk2dButton>().ButtonPressedEvent += store_script.pack_press;
        map_store_tabs.transform.Find("deal_tab").GetComponent<tk2dButton>().ButtonPressedEvent += store_script.deal_press;


        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            play_button_press_audio();
            shutdown();
        };
        // Either way the press sound plays first. In shop-only mode button 1 closes the dialog,
        // and in play mode it goes through the store's play handling.
        if (!go_to_game) // just shop
        {
            button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
            {
                play_button_press_audio();
                shutdown();
            };
        }
        else // go to game from store
        {
			button_1_button_script.ButtonPressedEvent += (tk2dButton source) => {
                play_button_press_audio();
                store_script.play_button_press(source);
            };
        }

        // The title is left-anchored with its own scale and wrap width. formatting is turned on,
        // and the final Commit applies all of these.
        m_text_title.anchor = TextAnchor.MiddleLeft;
        m_text_title.transform.localScale = new Vector3(120f, 120f, 120f);
        m_text_title.wordWrapWidth = 1192;
        m_text_title.formatting = true;
        m_text_title.Commit();
    }
    /// <summary>
    /// world is 1-based and indexes STAR_GATE_COST at world - 1. Button 1 pays with stars and
    /// button 2 with a fixed price. The scene object "gate_or_text" must exist, because
    /// GameObject.Find returning null would make the next call throw.
    /// </summary>
    public void setup_as_gate(int world, menus_level_select_script_level touched_map_level)
    {
        on_destory_remove_fade = true;
        m_on_destroy_remove_pause = true;
        on_destroy_set_map_state_done = true;
        m_using_large_box = true;

        show_button_sprites(button_1: true, button_2: false);
        show_buttons(button_1: true, button_2: true, button_x: true);
        m_button_1_sprite.SetSprite("hud_star");
        // offset star to be in the center
        m_button_1_sprite.transform.localPosition -= new Vector3(35f, 0f, 2f);

        GameObject lock_sprite = Instantiate(Resources.Load("menus_common_prefab_gate_lock"), transform.position + new Vector3(0f, 60f, -1f), Quaternion.identity) as GameObject;
        lock_sprite.transform.parent = transform;
        lock_sprite.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        tk2dTextMesh or = GameObject.Find("gate_or_text").GetComponent<tk2dTextMesh>();
        or.text = locale.OR;
        m_text_title.text = locale.GATE_TITLE;
        m_text_body.text = locale.GATE_CHOICE;
        m_text_body.wordWrapWidth = 1300;
        m_button_1_text.text = "x" + constants.STAR_GATE_COST[world - 1];
        m_button_2_text.text = "$0.99";
        or.Commit();
        m_text_title.Commit();
        m_text_body.Commit();
        m_button_1_text.Commit();
        m_button_2_text.Commit();

        // visualize cost
        int game_stars = game_manager.calculate_total_stars();
        if (game_stars < constants.STAR_GATE_COST[world - 1])
        {
            m_button_1_sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            m_button_1_text.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            m_button_1_text.Commit();
            m_button_1_sprite_component.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }

        m_text_title.transform.position += new Vector3(0f, 105f, 0f);
        m_text_body.transform.position -= new Vector3(0f, 123f, 0f);
        m_button_x.position += new Vector3(49f, 152f, 0f);
        m_button_1_text.transform.localPosition += new Vector3(38f, -3f, 0f);
        m_button_2_sprite_component.SetSprite("purchase_button");
        m_button_2_text.transform.localPosition = new Vector3(0f, 0f, m_button_2_text.transform.localPosition.z);
        m_button_2_text.transform.localPosition = new Vector3(0f, -3f, m_button_2_text.transform.localPosition.z);
        m_button_1.position -= new Vector3(-15f, 108f, 0f);
        m_button_2.position -= new Vector3(15f, 108f, 0f);
        // The map's star bar is pushed 20 units back in z while the gate is open. Only the X
        // handler below moves it forward again.
        Transform star_bar = GameObject.Find("map_stars").transform;
        star_bar.position -= new Vector3(0f, 0f, 20f);

        // The gate component gets this dialog, the 0-based world index and the touched level, and
        // it handles both payment buttons.
        menus_common_script_gate gate_script = gameObject.AddComponent<menus_common_script_gate>();
        gate_script.initialize(this, world - 1, touched_map_level);

        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            star_bar.position += new Vector3(0f, 0f, 20f);
            shutdown();
        };
        button_1_button_script.ButtonPressedEvent += gate_script.star_button;
        button_2_button_script.ButtonPressedEvent += gate_script.purchase_button;
    }
    /// <summary>
    /// Same pattern as the gate, with a single purchase button. The map's energy bar is pushed back
    /// 20 in z, and X restores it and closes. world is again 1-based and passed on as world - 1.
    /// </summary>
    public void setup_as_need_energy(int world, menus_level_select_script_level touched_map_level)
    {
        on_destory_remove_fade = true;
        m_on_destroy_remove_pause = true;
        on_destroy_set_map_state_done = true;
        m_using_large_box = true;

        button_layout_single_center();
        show_button_sprites(button_1: false, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: true);

        GameObject empty_energy = Instantiate(Resources.Load("menus_common_prefab_energy_empty"), transform.position + new Vector3(0f, 80f, -1f), Quaternion.identity) as GameObject;
        empty_energy.transform.parent = transform;
        empty_energy.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        m_text_title.text = locale.ENERGY_TITLE;
        m_text_body.text = locale.ENERGY_BODY;
        m_button_1_text.text = "$0.99";
        m_text_title.Commit();
        m_text_body.Commit();
        m_button_1_text.Commit();

        m_text_title.transform.position += new Vector3(0f, 105f, 0f);
        m_text_body.transform.position -= new Vector3(0f, 74f, 0f);
        m_button_x.position += new Vector3(49f, -22f, 0f);
        m_button_1.position += new Vector3(0f, 93f, 0f);
        m_button_1_sprite_component.SetSprite("purchase_button");
        m_button_1_text.transform.localPosition = new Vector3(0f, -3f, m_button_1_text.transform.localPosition.z);
        Transform energy_bar = GameObject.Find("map_energy").transform;
        energy_bar.position -= new Vector3(0f, 0f, 20f);

        menus_common_script_energy_dialog energy_script = gameObject.AddComponent<menus_common_script_energy_dialog>();
        energy_script.initialize(this, world - 1, touched_map_level);

        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            energy_bar.position += new Vector3(0f, 0f, 20f);
            shutdown();
        };
        button_1_button_script.ButtonPressedEvent += energy_script.purchase_button;
    }
    /// <summary>
    /// Both buttons restore the energy bar depth and close the dialog. A second text mesh prefab is
    /// added 112 units below the centre for the extra tutorial line.
    /// </summary>
    public void setup_as_energy_tutorial()
    {
        // set map
        on_destory_remove_fade = true;
        m_on_destroy_remove_pause = true;
        on_destroy_set_map_state_done = true;

        // set this
        m_using_large_box = true;

        button_layout_single_center();
        show_button_sprites(button_1: false, button_2: false);
        show_buttons(button_1: true, button_2: false, button_x: true);

        GameObject cross = Instantiate(Resources.Load("menus_common_prefab_energy_onegone"), transform.position + new Vector3(0f, 173f, -1f), Quaternion.identity) as GameObject;
        cross.transform.parent = transform;
        cross.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        m_text_title.text = locale.ENERGY_TUTORIAL_TITLE;
        m_text_body.text = locale.ENERGY_TUTORIAL_BODY;
        m_text_body.wordWrapWidth = 1200;
        m_button_1_text.text = locale.BUTTON_TEXT_NEXT;
        m_text_title.Commit();
        m_text_body.Commit();
        m_button_1_text.Commit();

        m_text_title.transform.position += new Vector3(0f, 137f, 0f);
        m_text_body.transform.position += new Vector3(0f, 21f, 0f);
        m_button_x.position += new Vector3(49f, -22f, 0f);
        m_button_1.position += new Vector3(0f, 69f, 0f);

        GameObject cancel_text = Instantiate(Resources.Load("menus_common_prefabs_text_mesh"), transform.position - new Vector3(0f, 112f, 1f), Quaternion.identity) as GameObject;
        cancel_text.transform.parent = transform;

        tk2dTextMesh cancel_text_component = cancel_text.GetComponent<tk2dTextMesh>();
        cancel_text_component.anchor = TextAnchor.MiddleCenter;
        cancel_text_component.maxChars = 100;
        cancel_text_component.text = locale.ENERGY_TUTORIAL_BODY_2;
        cancel_text_component.maxChars = 100;
        cancel_text_component.transform.localScale = new Vector3(125f, 125f, 1f);
        cancel_text_component.formatting = true;
        cancel_text_component.wordWrapWidth = 1200;
        cancel_text_component.Commit();

        Transform energy_bar = GameObject.Find("map_energy").transform;
        energy_bar.position -= new Vector3(0f, 0f, 20f);

        // set action
        button_x_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            energy_bar.position += new Vector3(0f, 0f, 20f);
            shutdown();
        };
        button_1_button_script.ButtonPressedEvent += (tk2dButton source) =>
        {
            energy_bar.position += new Vector3(0f, 0f, 20f);
            shutdown();
        };
    }
    /// <summary>
    /// A missing button_text defaults to the OK text. With a null or empty body, the title drops
    /// 100 units. shutdown then leaves the skrim, the pause and the map state alone. Both buttons
    /// close the dialog unless auto_destroy_on_press is false. shutdown matches the button event
    /// because its only parameter is a tk2dButton.
    /// </summary>
    public virtual void set_up_as_genaric_error(string title, string body, string button_text = null, bool auto_destroy_on_press = true)
    {
        button_layout_single_center();
        if (button_text == null)
        {
            button_text = locale.BUTTON_TEXT_OK;
        }
        m_text_body.text = body;
        m_text_body.Commit();
        text_set_title(title);
        m_button_1_text.text = button_text;
        m_button_1_text.Commit();
        if (string.IsNullOrEmpty(body))
        {
            m_text_title.transform.position += new Vector3(0f, -100f, 0f);
        }
        show_buttons(button_1: true, button_2: false, button_x: true);
        show_button_sprites(button_1: false, button_2: false);
        on_destory_remove_fade = false;
        on_destroy_remove_pause = false;
        on_destroy_set_map_state_done = false;
        if (auto_destroy_on_press)
        {
            button_1_button_script.ButtonPressedEvent += shutdown;
            button_x_button_script.ButtonPressedEvent += shutdown;
        }
        text_align_body_between_top_and_button();
    }
    /// <summary>
    /// The count includes destroyed null entries still in the registry. With one entry it only logs
    /// whether that entry is this dialog. With two or more it hides all the others.
    /// </summary>
    public void hide_other_dialog()
    {
        debug_velvevio.log("hide other dialog", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        int dialog_num = ms_existing_simple_dialog_boxes.Count;
        if (dialog_num == 0)
        {
            debug_velvevio.log("Error : exist dialog box is NULL.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
        else if (dialog_num == 1)
        {
            if (ms_existing_simple_dialog_boxes[0] == transform)
            {
                debug_velvevio.log("current dialog is the only one exist.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
            else
            {
                debug_velvevio.log("Error : the only one exist dialog transform not equal to current one's.", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            }
        }
        else
        {
            hide_all_dialog_except(transform);
        }
    }
    /// <summary>
    /// Applies the same 900 z shift as the private hide_all_dialog, but without touching the flag
    /// state. A later show_all_dialog(string) then shifts every registered dialog forward,
    /// including this_one.
    /// </summary>
    public void hide_all_dialog_except(Transform this_one)
    {
        foreach (Transform dialog_box in ms_existing_simple_dialog_boxes)
        {
            if (dialog_box != null)
            {
                if (dialog_box != this_one)
                {
                    dialog_box.localPosition -= new Vector3(0f, 0f, 900f);
                }
            }
        }
    }
    /// <summary>
    /// All buttons are hidden, so the dialog has no built-in way to close. The resource name is
    /// loaded at run time. When found, its prefab world position becomes its local position under
    /// the dialog, it drops 50 world units, and the body centres between it and button 1. If it is
    /// not found, the body centres between the close button and button 1.
    /// </summary>
    public void setup_as_large_buttonless(string title, string body, string sprite)
    {
        set_dialog_size(DIALOG_SIZE.LARGE);
        m_dialog_box_sprite_component.SetSprite("dialogue_box");
        text_set_body(body);
        text_set_title(title);
        button_layout_single_center();
        show_buttons(false, false, false);
        show_button_sprites(false, false);
        on_destory_remove_fade = true;
        on_destroy_remove_pause = true;

        UnityEngine.Object loaded_sprite = Resources.Load(sprite);
        if (loaded_sprite != null)
        {
            GameObject spawned = Instantiate(loaded_sprite) as GameObject;
            Transform new_transform = spawned.transform;
            Vector3 new_position = new_transform.position;
            new_transform.parent = transform;
            new_transform.localPosition = new_position;
            new_transform.transform.position = (new_transform.transform.position - new Vector3(0f, 50f, 0f));
            text_align_body_between_object_and_button(spawned);
        }
        else
        {
            text_align_body_between_top_and_button();
        }
    }
    /// <summary>
    /// Plays through the shared channel properties, so the clip is whichever one was set most
    /// recently by any dialog.
    /// </summary>
    public void play_button_press_audio()
    {
        game_manager.world_audio_script.play(ms_channel_properties);
    }

    /// <summary>
    /// A temporary BoxCollider added to a mesh object takes that mesh's bounds, which gives the
    /// text height. Half the scaled height is added above the button. Example: large box, button 1
    /// at y -280, half height 40 gives gap 342 - 280 = 62 and body y = -280 + 62 + 40 = -178.
    /// </summary>
    public void text_align_body_to_button_spacing()
    {
        // ---- maths for body text ----
        BoxCollider temp_collider = m_text_body.gameObject.AddComponent<BoxCollider>();
        float body_size = temp_collider.size.y * m_text_body.transform.localScale.y / 2;
        float child_history_bucket;
        if (m_using_large_box)
        {
            child_history_bucket = 342 - Mathf.Abs(m_button_1.transform.localPosition.y);
        }
        else if (m_using_medium_box)
        {
            child_history_bucket = 260 - Mathf.Abs(m_button_1.transform.localPosition.y);
        }
        else
        {
            child_history_bucket = 160 - Mathf.Abs(m_button_1.transform.localPosition.y);
        }
        float text_body_new_y = m_button_1.transform.localPosition.y + child_history_bucket + body_size;
        m_text_body.transform.localPosition = new Vector3(m_text_body.transform.localPosition.x,
                                                          text_body_new_y,
                                                          m_text_body.transform.localPosition.z);
        //^ ---- ^ maths for body text ^ ---- ^
        Destroy(temp_collider);
    }
    /// <summary>
    /// Takes the object's bottom edge and button 1's top edge in world y and puts the body at their
    /// midpoint. Example: object bottom 100 and button top -100 puts the body at y 0.
    /// </summary>
    public void text_align_body_between_object_and_button(GameObject game_object)
    {
        BoxCollider temp_collider = game_object.AddComponent<BoxCollider>();

        float object_low_y = game_object.transform.position.y - temp_collider.size.y * temp_collider.transform.localScale.y / 2;
        float button_high_y = m_button_1.transform.position.y + m_button_1.GetComponent<BoxCollider>().size.y * m_button_1.localScale.y / 2;
        float body_new_y = button_high_y + (object_low_y - button_high_y) / 2;

        Destroy(temp_collider);

        m_text_body.transform.position = new Vector3(m_text_body.transform.position.x, body_new_y, m_text_body.transform.position.z);
    }
    /// <summary>
    /// Puts the body halfway between button 1's top edge, using the unscaled collider height, and
    /// the close button's y minus a 20-unit margin. Example: button top -200 and X at 300 gives
    /// -200 + (300 + 200 - 20) / 2 = 40.
    /// </summary>
    public void text_align_body_between_top_and_button()
    {
        float button_high_y = m_button_1.transform.position.y + m_button_1.GetComponent<BoxCollider>().size.y / 2;
        float x_button_low_y = m_button_x.position.y;

        m_text_body.transform.position = new Vector3(m_text_body.transform.position.x,
                                                     button_high_y + ((x_button_low_y - button_high_y - 20) / 2),
                                                     m_text_body.transform.position.z);
    }

    /// <summary>
    /// Runs its effects once. A second call returns at once, so OnDestroy can call it safely after
    /// an explicit close. The order is map state, skrim, pause, on-destroy delegates, then marking
    /// complete and destroying the object. The Unity null check skips Destroy when the object is
    /// already gone.
    /// </summary>
    public virtual void shutdown(tk2dButton source = null)
    {
        if (m_shutdown_complete)
        {
            return;
        }
        if (m_map != null && on_destroy_set_map_state_done)
        {
            m_map.GetComponent<menus_world_select_map_script>().current_state = menus_world_select_map_script.MAP_STATE.DONE;
        }
        if (on_destory_remove_fade)
        {
            common_script_skrim.instance.deactivate();
        }
        if (on_destroy_remove_pause)
        {
            debug_velvevio.log("resume", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
            game_manager.resume_game_play();
        }
        else
        {
            debug_velvevio.log("not resume", false, false, debug_velvevio.VELVEVIO_ERROR_TYPE.E_UNDEFINED);
        }
        if (m_on_destroy_delegate != null)
        {
            m_on_destroy_delegate();
        }
        m_shutdown_complete = true;
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// All cleanup here is skipped when game_manager is not initialized, and the registry entry
    /// then stays behind as a null transform. Otherwise the dialog closes if it had not already,
    /// leaves the registry, stops the spinner, drops its delegates and asks Unity to unload unused
    /// assets.
    /// </summary>
    void OnDestroy()
    {
        // can't use = instance, because awake might not been called.
        if (game_manager.is_initialized)
        {
            shutdown();
            ms_existing_simple_dialog_boxes.Remove(transform);
            animation_loading_stop();
            m_on_destroy_delegate = null;
            Resources.UnloadUnusedAssets();
        }
    }
}
