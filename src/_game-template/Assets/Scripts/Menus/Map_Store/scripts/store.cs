/*
 * Builds a horizontal row of purchase panels for the selected store tab and lets the player move
 * through them with the arrow buttons, by dragging, or by flinging. The powerup, skin and pack
 * handlers clear the old panels through reset_dialogues, create one purchase prefab per entry of
 * the matching order array, spaced 512 units apart, and then run category_intro. The deal tab
 * shows a text message instead of panels. Update calls update_scrolling, which turns mouse input
 * into a per-frame drag delta or a decaying fling velocity; move_scrolling_list, snap_into_place
 * and the arrow tweens then shift all panels together. m_scrolling_enabled blocks input while
 * tweens run and is restored by their completion handlers, and cancel_motion clears touch state
 * and calls enable_scrolling, which hides an arrow when the end panel has reached its limit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

//======================================================================
// store.cs
//======================================================================
// Class for the store, which pops up to allow you to buy powerups,
// skins, packs, and deals
//======================================================================
public class menus_map_store_scripts_store : MonoBehaviour
{
    //=============================
    // Private members
    //=============================
    private float m_distance_moved = 0.0f;
    /// <summary>
    /// Per-frame x offset applied while a fling runs. Non-zero means a fling is in progress, and it
    /// is damped toward zero in update_scrolling.
    /// </summary>
    private float m_scroll_velocity = 0.0f;
    /// <summary>
    /// Value of Time.realtimeSinceStartup when the current fling began, used to end the fling after
    /// FLING_DURATION.
    /// </summary>
    private float m_scroll_start_time = 0.0f;
    private Transform m_transform;
    private tk2dSprite m_powerup_button;
    private tk2dSprite m_skin_button;
    private tk2dSprite m_pack_button;
    private tk2dSprite m_deal_button;
    private GameObject m_left_button;
    private GameObject m_right_button;
    /// <summary>
    /// World-space rectangles around the arrow buttons, built in Start. A tap that starts inside
    /// either one is not treated as the start of a drag.
    /// </summary>
    private Rect m_left_button_box;
    private Rect m_right_button_box;
    private tk2dTextMesh m_message_text;
    /// <summary>
    /// Purchase component of the leftmost panel. Its title and button offsets define the vertical
    /// band in which a drag may begin.
    /// </summary>
    private menus_common_script_purchase_dialogue first_dialogue;
    /// <summary>
    /// Set by initialize and read by play_button_press to choose the scene to load.
    /// </summary>
    private string m_selected_world_level;
    /// <summary>
    /// Left-to-right order of the powerup panels; the array length sets how many panels are
    /// created.
    /// </summary>
    private game_data_manager.power_ups[] POWERUP_ORDER = 
        { 
            game_data_manager.power_ups.AUTO_PILOT, 
            game_data_manager.power_ups.BOMB, 
            game_data_manager.power_ups.MAGNET 
        };
    private constants.skins[] SKIN_ORDER = 
        { 
            constants.skins.BUNNYFULL, 
            constants.skins.JUSTINEFULL, 
            constants.skins.PIRATEFULL, 
            constants.skins.ZOMBIEFULL, 
            constants.skins.GOLDFULL, 
            constants.skins.ASTRONAUTFULL, 
            constants.skins.COWBOYFULL, 
            constants.skins.ST_PATTYFULL, 
            constants.skins.ARABIC,
            constants.skins.NORMAL 
        };
    private constants.PACKS[] PACK_ORDER = 
        { 
            constants.PACKS.POWERUP,
            constants.PACKS.STARTER,
            constants.PACKS.NOVICE,
            constants.PACKS.ADVANCE,
            constants.PACKS.EXTREME
        };
    /// <summary>
    /// Relative tween that moves a panel 512 to the left, bringing the next panel on the right into
    /// view. The static field it uses is set before any instance field initializer runs.
    /// </summary>
    private GoTweenConfig m_scroll_right_config = new GoTweenConfig()
        .position(new Vector3(-DISTANCE_BETWEEN_PANELS, 0, 0), true)
        .setEaseType(GoEaseType.SineInOut); 
    private GoTweenConfig m_scroll_left_config = new GoTweenConfig()
        .position(new Vector3(DISTANCE_BETWEEN_PANELS, 0, 0), true)
        .setEaseType(GoEaseType.SineInOut);
    /// <summary>
    /// Vector3.zero here means no drag is in progress; the drag and release branches of
    /// update_scrolling check for it.
    /// </summary>
    private Vector3 m_touch_start_pos = Vector3.zero;
    private Vector3 m_touch_last_pos = Vector3.zero;
    /// <summary>
    /// Live panels in creation order: index 0 is the leftmost panel and the last entry is the
    /// rightmost.
    /// </summary>
    private List<Transform> m_scrolling_dialogues = new List<Transform>();
    /// <summary>
    /// False while tweens are moving the panels; Update skips all touch handling then.
    /// </summary>
    private bool m_scrolling_enabled = true;

    //=============================
    // Private constants
    //=============================
    private static readonly Color ENABLED_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// The alpha of 0.6 dims the tabs that are not selected.
    /// </summary>
    private static readonly Color DISABLED_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.6f);
    private static readonly float AUTO_SCROLL_SPEED = 0.25f;
    /// <summary>
    /// Spacing between adjacent panels in world units, and the step used by the arrows, the intro
    /// and snapping.
    /// </summary>
    private static readonly float DISTANCE_BETWEEN_PANELS = 512.0f;
    /// <summary>
    /// Dragging left stops once the last panel's x is at or below 284, and dragging right stops
    /// once the first panel's x is at or above 484. The panels are then tweened so that panel rests
    /// at 384, 100 units inside either limit.
    /// </summary>
    private static readonly float SCROLL_LIMIT_LEFT = 284.0f;
    private static readonly float FIRST_PANEL_POSITION = 384.0f;
    private static readonly float SCROLL_LIMIT_RIGHT = 484.0f;
    /// <summary>
    /// A drag delta of at least 8 pixels in the final frame before release counts as a fling.
    /// </summary>
    private static readonly float MINIMUM_FLING_VELOCITY = 8.0f;
    /// <summary>
    /// Seconds before a fling is ended by snapping.
    /// </summary>
    private static readonly float FLING_DURATION = 0.65f;

    //============================
    // Properties 
    //============================
    public bool scrolling_enabled
    {
        get { return m_scrolling_enabled; }
        set { m_scrolling_enabled = value; }
    }
    
    //=============================
    // Methods
    //=============================
    //------------------------------
    // Start
    //------------------------------
    private void Start()
    {
        // Cached transform; deal_press parents the message text to it.
        m_transform = transform;
        // Looks up the tab sprites by scene object name, so objects with these names must exist in
        // the scene.
        m_powerup_button = GameObject.Find("powerup_tab").GetComponent<tk2dSprite>();
        m_skin_button = GameObject.Find("skin_tab").GetComponent<tk2dSprite>();
        m_pack_button = GameObject.Find("pack_tab").GetComponent<tk2dSprite>();
        m_deal_button = GameObject.Find("deal_tab").GetComponent<tk2dSprite>();
        m_left_button = GameObject.Find("left_arrow");
        m_right_button = GameObject.Find("right_arrow");
        // Both hit rectangles use the left arrow's collider size. Subtracting half the size from
        // the centre gives the bottom-left corner that Rect expects.
        Vector3 size = m_left_button.GetComponent<BoxCollider>().size;
        Vector3 position = m_left_button.transform.position;
        m_left_button_box = new Rect(position.x - size.x / 2.0f, position.y - size.y / 2.0f, 
                                     size.x, size.y);
        position = m_right_button.transform.position;
        m_right_button_box = new Rect(position.x - size.x / 2.0f, position.y - size.y / 2.0f, 
                                      size.x, size.y);
        // The store opens on the powerup tab. powerup_press does not use the button argument, so
        // null is passed.
        powerup_press(null);
    }
 
    //------------------------------
    // Update
    //------------------------------
    protected void Update()
    {
        // UPDATE THE SCROLLING OF THE DIALOGUE PANELS
        if (m_scrolling_enabled && m_scrolling_dialogues.Count > 0)
        {
            // Runs only when panels exist, so update_scrolling can index the first and last panels
            // without checks.
            update_scrolling();
        }
    }

    //------------------------------
    // OnDestroy
    //------------------------------
    private void OnDestroy()
    {
        // The panels are instantiated without a parent, so they are destroyed here explicitly
        // rather than along with this object.
        reset_dialogues();
    }
    
    //------------------------------
    // initialize
    //------------------------------
    public void initialize(string world_selected)
    {
        // Only stores the value; play_button_press uses it later.
        m_selected_world_level = world_selected;
    }

    //------------------------------
    // play_button_press
    //------------------------------
    public void play_button_press(tk2dButton source)
    {
        // The first level goes through the story intro scene first; any other value is passed
        // straight to load_screen as a scene name.
        if (m_selected_world_level == "world_1_level_1")
        {
            game_manager.instance.load_screen("story_begin_scene");
        }
        else
        {
            game_manager.instance.load_screen(m_selected_world_level);
        }
    }

    //------------------------------
    // left_arrow_press
    //------------------------------
    public void left_arrow_press(tk2dButton source)
    {
        // IF SCROLLING IS ENABLED, SCROLL INTO POSITION
        if (m_scrolling_enabled && m_scrolling_dialogues.Count > 0 &&
            m_scroll_velocity == 0.0f && m_distance_moved == 0.0f)
        {
            // CHECK TO SEE IF WE HAVE REACHED THE LIMIT OF THE SCROLLING
            if (m_scrolling_dialogues[0].position.x + DISTANCE_BETWEEN_PANELS >= SCROLL_LIMIT_RIGHT)
            {
                // The left arrow moves every panel 512 to the right. It is refused when the first
                // panel would end at or past 484; for example, a first panel at 384 would reach
                // 896, so nothing happens.
                return;
            }
            // cancel_motion re-enables scrolling through enable_scrolling, so the flag is cleared
            // only afterwards to block input until the tweens end.
            cancel_motion();
            m_scrolling_enabled = false;
            GoTween tween_temp;
            foreach (Transform dialogue_temp in m_scrolling_dialogues)
            {
                // Every panel gets the same relative offset, so the spacing between panels is
                // preserved.
                tween_temp = Go.to(dialogue_temp, AUTO_SCROLL_SPEED, m_scroll_left_config);
                // Each panel's tween calls enable_scrolling when it completes, so arrow visibility
                // is recomputed once per panel, with the last call seeing the final positions.
                tween_temp.setOnCompleteHandler(c =>
                {
                    enable_scrolling();
                });
				// Lets the tween keep running while gameplay is paused.
				tween_temp.m_ignore_gameplay_pause = true;
            }
        }
    }

    //------------------------------
    // right_arrow_press
    //------------------------------
    public void right_arrow_press(tk2dButton source)
    {
        // IF SCROLLING IS ENABLED, SCROLL INTO POSITION
        if (m_scrolling_enabled && m_scrolling_dialogues.Count > 0 &&
            m_scroll_velocity == 0.0f && m_distance_moved == 0.0f)
        {
            // CHECK TO SEE IF WE HAVE REACHED THE LIMIT OF THE SCROLLING
            if (m_scrolling_dialogues[m_scrolling_dialogues.Count - 1].position.x - DISTANCE_BETWEEN_PANELS < SCROLL_LIMIT_LEFT)
            {
                // The right arrow is refused when the last panel would land left of 284. For
                // panels at -128, 384 and 896, the last panel gives 896 - 512 = 384, so the move
                // proceeds; afterwards 384 - 512 is below 284 and the next press is refused.
                return;
            }
            cancel_motion();
            m_scrolling_enabled = false;
            GoTween tween_temp;
            foreach (Transform dialogue_temp in m_scrolling_dialogues)
            {
                tween_temp = Go.to(dialogue_temp, AUTO_SCROLL_SPEED, m_scroll_right_config);
                tween_temp.setOnCompleteHandler(c =>
                {
                    enable_scrolling();
                });
				tween_temp.m_ignore_gameplay_pause = true;
            }
        }
    }

    //------------------------------
    // enable_scrolling
    //------------------------------
    private void enable_scrolling()
    {
        // Input is re-allowed even when the list is empty; Update still skips scrolling in that
        // case because of its count check.
        m_scrolling_enabled = true;
        if (m_scrolling_dialogues.Count == 0)
        {
            // With no panels, the arrows are left exactly as they were.
            return;
        }
        // DETERMINE WHETHER TO SHOW OR HIDE THE LEFT ARROW
        if (m_scrolling_dialogues[0].position.x + DISTANCE_BETWEEN_PANELS >= SCROLL_LIMIT_RIGHT)
        {
            // Uses the same test as left_arrow_press, so the left arrow is hidden exactly when
            // pressing it would do nothing.
            m_left_button.collider.enabled = false;
            m_left_button.renderer.enabled = false;
        }
        else
        {
            m_left_button.collider.enabled = true;
            m_left_button.renderer.enabled = true;
        }
        // DETERMINE WHETHER TO SHOW OR HIDE THE RIGHT ARROW
        if (m_scrolling_dialogues[m_scrolling_dialogues.Count - 1].position.x - DISTANCE_BETWEEN_PANELS < SCROLL_LIMIT_LEFT)
        {
            // Mirrors the check in right_arrow_press for the right arrow.
            m_right_button.collider.enabled = false;
            m_right_button.renderer.enabled = false;
        }
        else
        {
            m_right_button.collider.enabled = true;
            m_right_button.renderer.enabled = true;
        }
    }

    //------------------------------
    // category_intro
    //------------------------------
    // Performs intro animation
    // when a new store category
    // is shown
    //------------------------------
    private void category_intro()
    {
        GoTween tween_temp;
        foreach (Transform dialogue_temp in m_scrolling_dialogues)
        {
            // Each panel is first shifted 512 to the right instantly, then tweened back over 0.75
            // seconds (0.25 × 3) with a Punch ease.
            dialogue_temp.position += new Vector3(DISTANCE_BETWEEN_PANELS, 0, 0);
            // Builds a separate config with identical values for each panel.
            GoTweenConfig scroll_left_config = new GoTweenConfig()
                .position(new Vector3(-DISTANCE_BETWEEN_PANELS, 0, 0), true)
                .setEaseType(GoEaseType.Punch);
            tween_temp = Go.to(dialogue_temp, AUTO_SCROLL_SPEED * 3, scroll_left_config);
            tween_temp.setOnCompleteHandler(c =>
            {
                // Each finishing tween re-enables scrolling and refreshes the arrows.
                enable_scrolling();
            });
			tween_temp.m_ignore_gameplay_pause = true;
        }
        // Sets the arrows from the shifted starting positions; the flag is then cleared so drags
        // are ignored until the intro tweens complete.
        enable_scrolling();
        m_scrolling_enabled = false;
    }

    //------------------------------
    // powerup_press
    //------------------------------
    public void powerup_press(tk2dButton source)
    {
        // The selected tab is drawn at full alpha and the other tabs are dimmed.
        m_powerup_button.color = ENABLED_COLOR;
        m_skin_button.color = DISABLED_COLOR;
        m_pack_button.color = DISABLED_COLOR;
        m_deal_button.color = DISABLED_COLOR;

        // PERFORM DIALOGUE INSTANTIATION
        reset_dialogues();
        // INITIAL POSITIONING FOR WIDGETS
        float step = -1.0f;
        // INSTANTIATE
        for (int i = 0; i < POWERUP_ORDER.Length; ++i)
        {
            // Loads the same purchase prefab and instantiates it once for each entry.
            Transform dialogue_clone = ((GameObject)Instantiate(
                Resources.Load("dialogs/dialog_box_purchase"))).transform;
            // The purchase behaviour is added at runtime and initialized with this entry before
            // the panel is positioned.
            menus_common_script_purchase_dialogue purchase_dialogue = dialogue_clone.gameObject.AddComponent
                <menus_common_script_purchase_dialogue>();
            purchase_dialogue.initialize(POWERUP_ORDER[i]);
            // step starts at -1, so offsets from the prefab's own position are -512, 0, +512 for
            // the three powerups, and every panel is lowered by 64.
            dialogue_clone.position += new Vector3(step * DISTANCE_BETWEEN_PANELS, -64, 0.0f);
            step = step + 1.0f;
            m_scrolling_dialogues.Add(dialogue_clone);
            if (i == 0)
            {
                // Keeps the leftmost panel's component for the drag-band test in update_scrolling.
                first_dialogue = dialogue_clone.GetComponent<menus_common_script_purchase_dialogue>();
            }
        }
        // Starts the slide-in and locks input until it finishes.
        category_intro();
    }
    
    //------------------------------
    // skin_press
    //------------------------------
    public void skin_press(tk2dButton source)
    {
        // Same build as powerup_press, with the skins tab highlighted.
        m_powerup_button.color = DISABLED_COLOR;
        m_skin_button.color = ENABLED_COLOR;
        m_pack_button.color = DISABLED_COLOR;
        m_deal_button.color = DISABLED_COLOR;

        // PERFORM DIALOGUE INSTANTIATION
        reset_dialogues();
        // INITIAL POSITIONING FOR WIDGETS
        float step = -1.0f;
        // INSTANTIATE
        for (int i = 0; i < SKIN_ORDER.Length; ++i)
        {
            Transform dialogue_clone = ((GameObject)Instantiate(
                Resources.Load("dialogs/dialog_box_purchase"))).transform;
            menus_common_script_purchase_dialogue purchase_dialogue = dialogue_clone.gameObject.AddComponent
                <menus_common_script_purchase_dialogue>();
            // Ten skin entries give x offsets from -512 up to +4096.
            purchase_dialogue.initialize(SKIN_ORDER[i]);
            dialogue_clone.position += new Vector3(step * DISTANCE_BETWEEN_PANELS, -64, 0.0f);
            step = step + 1.0f;
            m_scrolling_dialogues.Add(dialogue_clone);
            if (i == 0)
            {
                first_dialogue = dialogue_clone.GetComponent<menus_common_script_purchase_dialogue>();
            }
        }
        category_intro();
    }

    //------------------------------
    // pack_press
    //------------------------------
    public void pack_press(tk2dButton source)
    {
        // Same build as powerup_press, with the packs tab highlighted.
        m_powerup_button.color = DISABLED_COLOR;
        m_skin_button.color = DISABLED_COLOR;
        m_pack_button.color = ENABLED_COLOR;
        m_deal_button.color = DISABLED_COLOR;

        // PERFORM DIALOGUE INSTANTIATION
        reset_dialogues();
        // INITIAL POSITIONING FOR WIDGETS
        float step = -1.0f;
        // INSTANTIATE
        for (int i = 0; i < PACK_ORDER.Length; ++i)
        {
            Transform dialogue_clone = ((GameObject)Instantiate(
                Resources.Load("dialogs/dialog_box_purchase"))).transform;
            menus_common_script_purchase_dialogue purchase_dialogue = dialogue_clone.gameObject.AddComponent
                <menus_common_script_purchase_dialogue>();
            // Five pack entries give x offsets from -512 up to +1536.
            purchase_dialogue.initialize(PACK_ORDER[i]);
            dialogue_clone.position += new Vector3(step * DISTANCE_BETWEEN_PANELS, -64, 0.0f);
            step = step + 1.0f;
            m_scrolling_dialogues.Add(dialogue_clone);
            if (i == 0)
            {
                first_dialogue = dialogue_clone.GetComponent<menus_common_script_purchase_dialogue>();
            }
        }
        category_intro();
    }

    //------------------------------
    // deal_press
    //------------------------------
    public void deal_press(tk2dButton source)
    {
        // The deal tab creates no panels, so the list stays empty and Update skips scrolling.
        // first_dialogue keeps whatever it referred to before.
        m_powerup_button.color = DISABLED_COLOR;
        m_skin_button.color = DISABLED_COLOR;
        m_pack_button.color = DISABLED_COLOR;
        m_deal_button.color = ENABLED_COLOR;

        // PERFORM DIALOGUE INSTANTIATION
        reset_dialogues();
        // INITIAL POSITIONING FOR WIDGETS
        UnityEngine.Object text_mesh_object = Resources.Load("menus_common_prefabs_text_mesh");
        // Parented to the store so it is placed relative to the store.
        m_message_text = ((GameObject)Instantiate(text_mesh_object)).GetComponent<tk2dTextMesh>();
        m_message_text.transform.parent = m_transform;
        m_message_text.transform.localPosition = new Vector3(0.0f, 55.0f, -5.0f);
        m_message_text.maxChars = 512;
        m_message_text.formatting = true;
        m_message_text.wordWrapWidth = 143207;
        // Shows the localized no-deals message centred above the area where panels would be.
        m_message_text.text = locale.NO_DEALS;
        m_message_text.scale = new Vector3(200.0f, 200.0f, 1.0f);
        m_message_text.anchor = TextAnchor.MiddleCenter;
        // Commit applies the text and layout settings above to the mesh.
        m_message_text.Commit();
    }

    //------------------------------
    // reset_dialogues
    //------------------------------
    private void reset_dialogues()
    {
        // DESTROY EXISTING OBJECTS IN THE LIST
        if (this != null && 
            m_scrolling_dialogues != null && m_scrolling_dialogues.Count > 0)
        {
            // Unity's == null is also true for objects that have already been destroyed, so those
            // entries are skipped.
            for (int i = 0; i < m_scrolling_dialogues.Count; ++i)
            {
                if (m_scrolling_dialogues[i] != null)
                {
                    Destroy(m_scrolling_dialogues[i].gameObject);
                }
            }
            // The list is emptied so scrolling and the arrow checks see no panels.
            m_scrolling_dialogues.Clear();
        }
        if (m_message_text != null)
        {
            // Removes the deal message whenever the tab changes.
            Destroy(m_message_text.gameObject);
        }
        // Clears any drag or fling that was in progress; with the list empty, enable_scrolling
        // only sets the flag.
        cancel_motion();
    }

    //------------------------------
    // update_scrolling
    //------------------------------
    private void update_scrolling()
    {
        // TOUCH DETECTION
        if (Input.GetMouseButtonDown(0))
        {
            // ONLY CHECK IF THERE IS A DIALOGUE ON THE SCREEN 
            Vector3 mouse_position_temp = common_script_camera.instance.camera.ScreenToWorldPoint
                (Input.mousePosition);
            // RETURN IF THE TOUCH LOCATION IS RIGHT AT THE LEFT OR RIGHT
            // TAB BUTTONS
            if (m_left_button_box.Contains(mouse_position_temp) || m_right_button_box.Contains(mouse_position_temp))
            {
                // A press on an arrow is left to the arrow button, so it does not also start a
                // drag.
                return;
            }
            // CONVERT MOUSE POSITION TO LOCAL SPACE OF THE DIALOGUE
            Vector3 title_position_temp = first_dialogue.m_title_position + 
                m_scrolling_dialogues[0].position;
            // Panel-local offsets are added to the leftmost panel's position to get world y
            // values. Only y is compared and every panel shares the same y, so the first panel
            // stands in for whichever panel is under the finger.
            Vector3 pack_button_position_temp = first_dialogue.m_button_position + 
                m_scrolling_dialogues[0].position;
            // CHECK TO SEE IF THE LOCATION IS BETWEEN THE 'buy', 'locked', 'preview' buttons
            if (mouse_position_temp.y > pack_button_position_temp.y && mouse_position_temp.y < title_position_temp.y)
            {
                // ANY VELOCITY WILL BE 0, REINITIALIZE THE TOUCH STARTING POINT
                if (m_scroll_velocity == 0.0f)
                {
                    // A fresh drag starts from the current mouse position.
                    m_touch_start_pos = Input.mousePosition;
                    m_touch_last_pos = m_touch_start_pos;
                }
                // IF THERE IS MOTION OCCURING, BECAUSE IT STARTED AT THE BOTTOM LAST TIME,
                // CORRECT IT, BY SLIDING THE TOUCH START POSITION OVER BY VELOCITY AMOUNT
                else
                {
                    // A press during a fling keeps the travel already made, so snap_into_place
                    // measures the total. For example, start 100 and last 400 give an offset of
                    // 300; a new press at 50 sets start to -250 and last to 50.
                    float offset_temp = m_touch_last_pos.x - m_touch_start_pos.x;
                    m_touch_start_pos = Input.mousePosition - new Vector3(offset_temp, 0.0f, 0.0f);
                    m_touch_last_pos = Input.mousePosition;
                }
                // Any fling stops as soon as a new drag begins.
                m_scroll_velocity = 0.0f;
                m_distance_moved = 0.0f;
            }
            else
            {
                // A zero start marks a press outside the band, so the drag and release branches
                // ignore it.
                m_touch_start_pos = Vector3.zero;
            }
        }
        // DRAGGING MOTION
        else if (Input.GetMouseButton(0) && m_touch_start_pos != Vector3.zero)
        {
            // This is the delta for the current frame in screen pixels, not the total drag
            // distance; move_scrolling_list applies it as an x offset in the same frame.
            m_distance_moved = Input.mousePosition.x - m_touch_last_pos.x;
            m_touch_last_pos = Input.mousePosition;
            m_scroll_velocity = 0.0f;
        }
        // RELEASE OF TOUCH TO DETERMINE FLING
        else if (Input.GetMouseButtonUp(0) && m_touch_start_pos != Vector3.zero)
        {
            // Only the final frame's delta decides between a fling and a snap.
            if (Mathf.Abs(m_distance_moved) >= MINIMUM_FLING_VELOCITY)
            {
                fling_scrolling_list(m_distance_moved);
            }
            else
            {
                snap_into_place();
            }
            // Clearing the delta stops the drag branch below from moving the panels again.
            m_distance_moved = 0.0f;
        }
        // IF THE SCROLLER IS BEING FLUNG, FOLLOW THROUGH WITH THE MOTION
        if (m_scroll_velocity != 0.0f)
        {
            // The last position keeps advancing during a fling so snap_into_place sees the full
            // distance travelled.
            m_touch_last_pos += new Vector3(m_scroll_velocity, 0.0f, 0.0f);
            move_scrolling_list(m_scroll_velocity);
            // Real time is used, so the fling length does not depend on Time.timeScale.
            float difference_temp = Time.realtimeSinceStartup - m_scroll_start_time;
            if (difference_temp >= FLING_DURATION || Mathf.Abs(m_scroll_velocity) < 1.0f)
            {
                snap_into_place();
            }
            // DECREASE THE VELOCITY USING LERP
            else
            {
                // The lerp factor is the elapsed time and grows each frame. For example, a
                // velocity of 20 at 0.1 seconds becomes 18; the fling ends once the velocity drops
                // below 1 or 0.65 seconds pass.
                m_scroll_velocity = Mathf.Lerp(m_scroll_velocity, 0.0f, difference_temp);
            }
        }
        // OTHERWISE IF THERE IS ANY MOTION, MOVE THE SCROLLER
        else if (m_distance_moved != 0.0f)
        {
            // During a plain drag, the panels follow the current frame's delta.
            move_scrolling_list(m_distance_moved);
        }
    }

    //------------------------------
    // fling_scrolling_list
    //------------------------------
    private void fling_scrolling_list(float distance_moved)
    {
        // The velocity is measured in pixels per frame, not per second.
        m_scroll_velocity = distance_moved;
        m_scroll_start_time = Time.realtimeSinceStartup;
    }

    //------------------------------
    // move_scrolling_list
    //------------------------------
    private void move_scrolling_list(float distance_moved)
    {
        // MOVE POSITION LEFT
        if (distance_moved < 0.0f)
        {
            // CHECK TO SEE IF THERE IS A DIALOGUE IN IT'S LAST POSITION
            if (m_scrolling_dialogues[m_scrolling_dialogues.Count - 1].position.x <= SCROLL_LIMIT_LEFT)
            {
                // Reached the left limit: motion stops and all panels are tweened so the last one
                // lands at 384. For example, a last panel at 270 gives 114, and every panel moves
                // 114 to the right.
                cancel_motion();
                // cancel_motion re-enables scrolling, so the flag is cleared again until the
                // tweens finish.
                m_scrolling_enabled = false;
                // MAKE THE LAST DIALOGUE SLOW DOWN
                float difference_temp = FIRST_PANEL_POSITION - m_scrolling_dialogues[m_scrolling_dialogues.Count - 1].position.x;
                GoTweenConfig slow_config = new GoTweenConfig()
                   .position(new Vector3(difference_temp, 0.0f,0.0f), true)
                   .setEaseType(GoEaseType.SineInOut);
                foreach (Transform dialogue in m_scrolling_dialogues)
                {
                    GoTween temp_tween = Go.to(dialogue, AUTO_SCROLL_SPEED, slow_config);
                    temp_tween.m_ignore_gameplay_pause = true;
                    temp_tween.setOnCompleteHandler(c =>
                    {
                        // The handler restores only the flag; the arrows are not refreshed here.
                        m_scrolling_enabled = true;
                    });
                }
                return;
            }
        }
        // MOVE POSITION RIGHT
        else if (distance_moved > 0.0f)
        {
            // CHECK TO SEE IF THERE IS A DIALOGUE IN IT'S LAST POSITION
            if (m_scrolling_dialogues[0].position.x >= SCROLL_LIMIT_RIGHT)
            {
                cancel_motion();
                m_scrolling_enabled = false;
                // MAKE THE LAST DIALOGUE SLOW DOWN
                float difference_temp = m_scrolling_dialogues[0].position.x - FIRST_PANEL_POSITION;
                GoTweenConfig slow_config = new GoTweenConfig()
                   .position(new Vector3(-difference_temp, 0.0f,0.0f), true)
                   .setEaseType(GoEaseType.SineInOut);
                foreach (Transform dialogue in m_scrolling_dialogues)
                {
                    GoTween temp_tween = Go.to(dialogue, AUTO_SCROLL_SPEED, slow_config);
                    temp_tween.m_ignore_gameplay_pause = true;
                    temp_tween.setOnCompleteHandler(c =>
                    {
                        m_scrolling_enabled = true;
                    });
                }
                return;
            }
        }
        // OTHERWISE MOVE THEM BY THE SPECIFIED AMOUNT
        foreach (Transform dialogue in m_scrolling_dialogues)
        {
            // Translate works in each panel's own space by default. All panels move by the same
            // amount, so their spacing is kept.
            dialogue.Translate(new Vector3(distance_moved, 0.0f, 0.0f));
        }
    }

    //------------------------------
    // snap_into_place
    //------------------------------
    private void snap_into_place()
    {
        // Input stays blocked until the snap tweens complete.
        m_scrolling_enabled = false;
        // CHECK TO SEE WHICH DIRECTION I.E. NEGATIVE OR POSITIVE MOTION
        float direction_temp = (m_touch_last_pos.x - m_touch_start_pos.x) < 1.0f ? -1 : 1;
        // CHECK TO SEE WHICH IS THE CLOSEST POSITION TO MOVE INTO
        float remainder_temp = Mathf.Abs(m_touch_last_pos.x - m_touch_start_pos.x) % DISTANCE_BETWEEN_PANELS;
        GoTweenConfig snap_config = new GoTweenConfig();
        // MOVE LEFT
        if (remainder_temp < DISTANCE_BETWEEN_PANELS/2.0f)
        {
            // A remainder under half a step undoes it: a travel of +100 gives -100 × 1, so the
            // panels move back 100 to where they started.
            snap_config = snap_config.position(new Vector3(-remainder_temp * direction_temp, 0.0f, 0.0f), true)
                .setEaseType(GoEaseType.SineInOut);
        }
        // MOVE RIGHT
        else if (remainder_temp > DISTANCE_BETWEEN_PANELS/2.0f)
        {
            remainder_temp = remainder_temp - DISTANCE_BETWEEN_PANELS;
            snap_config = snap_config.position(new Vector3(-remainder_temp * direction_temp, 0.0f, 0.0f), true)
                .setEaseType(GoEaseType.SineInOut);
        }
        // MOVE RIGHT BACK TO WHERE IT STARTED
        else
        {
            // At exactly half a step, no tween is made and only the motion state is cleared.
            cancel_motion();
            return;
        }
        foreach (Transform dialogue in m_scrolling_dialogues)
        {
            // Every panel gets the same relative snap, and each completion handler restores the
            // flag.
            GoTween temp_tween = Go.to(dialogue, AUTO_SCROLL_SPEED, snap_config);
            temp_tween.m_ignore_gameplay_pause = true;
            temp_tween.setOnCompleteHandler(c =>
            {
                m_scrolling_enabled = true;
            });
        }
        // cancel_motion refreshes the arrows from the pre-snap positions and re-enables scrolling,
        // so the flag is cleared again while the snap runs.
        cancel_motion();
        m_scrolling_enabled = false;
    }

    //------------------------------
    // cancel_motion
    //------------------------------
    private void cancel_motion()
    {
        // Resets all fling and drag state, including the zero start position that marks no active
        // drag.
        m_scroll_start_time = 0.0f;
        m_scroll_velocity = 0.0f;
        m_distance_moved = 0.0f;
        m_touch_last_pos = m_touch_start_pos = Vector3.zero;
        // This call sets m_scrolling_enabled to true, which is why callers that start tweens clear
        // the flag again after calling cancel_motion.
        enable_scrolling();
    }
}
