/*
 * Runs the end-of-level results screen. First the player sprite flies up; then the dialog appears
 * and tallies coins, enemy kills, collectibles and score one after another, counting up one step
 * per frame. Awake places the player, and Start builds the labels, sound settings and scenery,
 * then hides the dialog and disables Update. The fly-in tween's completion calls setup, which
 * shows the dialog, wires the button, advances saved progress and turns Update back on. When the
 * tally ends, the earned stars drop in, each landing shakes the dialog and plays a sound, and the
 * landing that brings the shake count to the star total shows the challenger outcome and a praise
 * title.
 */
using UnityEngine;

/// <summary>
/// Builds on the shared dialog base, whose Awake must run first and whose title, body, button and
/// mask members are reused here.
/// </summary>
public class worlds_common_script_level_results_dialog : common_script_dialog_box_base
{
    // music fade in
    private const float MUSIC_FADE_IN_DURATION = 0.0f;

    // cross fade
    private const float CROSS_FADE_DURATION = 1.0f;

    // player fly in
    private const float PLAYER_FLY_IN_DURATION = 0.5f;

    // external refernces
    public Transform m_player;
    /// <summary>
    /// Static player sprite, hidden in Start so only the animated flying player is seen during the
    /// fly-in.
    /// </summary>
    public tk2dSprite m_player_sprite;
    public Transform m_star_container;

    /// <summary>
    /// Scenery scripts that Start repositions for the results layout and self_update keeps
    /// scrolling.
    /// </summary>
    public worlds_common_background m_background_script;
    public worlds_common_script_foregrounds m_foregrounds_script;

    // star texts
    public Transform[] m_stars = new Transform[3];

    // star count    
    private int m_stars_earned;

    // coin count
    private int m_coins_collected;

    // enemy kills
    private int m_enemies_killed;

    // collectible collected
    private int m_collectibles_collected;

    // score count
    private int m_score_earned;

    // MAX coins
    private int m_max_coins;

    // MAX enemies
    private int m_max_enemy_kills;

    // MAX collectibles
    private int m_max_collectibles;

    // coins to display
    private int m_coins_increment = 1;

    // enemies to display
    private int m_enemy_kills_increment = 1;

    // collectibles to display
    private int m_collectibles_increment = 1;

    // score display
    private int m_score_display_coins;

    // enemies display
    private int m_score_display_enemies;

    // collectibles display
    private int m_score_display_collectibles;

    // score to display
    private int m_score_increment = 1;

    // score to display
    private int m_score_to_display;

    // should count coins
    private bool m_should_count_coins;

    // should count enemies
    private bool m_should_count_enemies;

    // should count collectibles
    private bool m_should_count_collectibles;

    // should count score
    private bool m_should_count_score;

    // done counting
    private bool m_count_finished;

    // star sockets
    private Transform m_star_sockets;

    // initial upate
    private bool m_initial_update = true;

    // music properties
    private worlds_common_script_audio_manager.channel_properties channle_properties_results_music = new worlds_common_script_audio_manager.channel_properties();

    // starting position
    private readonly Vector3 PLAYER_STARTING_POSITION = new Vector3(384, 450, -20);
    // ending position
    private readonly Vector3 PLAYER_ENDING_POSITION = new Vector3(384, 850, -20);

    // score
    private readonly Vector3 SCORE_SCALE = new Vector3(200, 200, 1);
    /// <summary>
    /// These offsets are local to the dialog, because Start parents each text mesh to it before
    /// applying them.
    /// </summary>
    private readonly Vector3 SCORE_TEXT_POSITION = new Vector3(-4, -60, -0.1f);

    // coins
    private readonly Vector3 COIN_TEXT_POSITION = new Vector3(144, 240, -0.1f);

    // collectibles
    private readonly Vector3 COLLECTIBLES_TEXT_POSITION = new Vector3(144, 140, -0.1f);

    // enemies killed
    private readonly Vector3 ENEMIES_KILLED_TEXT_POSITION = new Vector3(144, 40, -0.1f);

    // title
    private readonly Vector3 TITLE_SCALE = new Vector3(300, 300, 1);
    /// <summary>
    /// A Z turn of 1440 degrees, applied relatively as the title shrinks away in set_title, spins
    /// it four full turns.
    /// </summary>
    private readonly Vector3 TITLE_ROTATION = new Vector3(0, 0, 1440);

    // button
    private readonly Vector3 BUTTON_POSITION_1 = new Vector3(-3, -200, -5);

    // star container
    private readonly Vector3 STAR_CONTAINTER_POSITION_LARGE = new Vector3(-4, 390, -0.2f);

    // results sound
    public AudioClip m_sound_music;

    // coin ticks
    public AudioClip m_sound_coin_tick;

    // coin tick properties
    private worlds_common_script_audio_manager.channel_properties channle_properties_coin_tick = new worlds_common_script_audio_manager.channel_properties();

    // star reward
    public AudioClip m_sound_star_reword_1;
    /// <summary>
    /// Each star tween's completion sets one of these clips on the shared star sound properties,
    /// which shake_screen then plays.
    /// </summary>
    public AudioClip m_sound_star_reword_2;
    public AudioClip m_sound_star_reword_3;

    // star reward properties
    private worlds_common_script_audio_manager.channel_properties channle_properties_star_smash = new worlds_common_script_audio_manager.channel_properties();

    // labels
    private tk2dTextMesh m_score_text;
    /// <summary>
    /// Created in Start from the same prefab and rewritten by Update as each tally counts up.
    /// </summary>
    private tk2dTextMesh m_coins_amount_text;
    private tk2dTextMesh m_collectible_amount_text;
    private tk2dTextMesh m_enemies_killed_amount_text;

    // screen shake count
    private int m_screen_shake_counter;

    // dialog position
    private Vector3 m_original_dialog_position;

    // camera position
    private Vector3 m_original_camera_position;

    // challenge sound properties
    private worlds_common_script_audio_manager.channel_properties channle_properties_results_challenge = new worlds_common_script_audio_manager.channel_properties();


    /////////// challenge related
    // stamps
    public AudioClip m_sound_challenge_stamp_win;
    /// <summary>
    /// display_challenger_outcome picks one of these depending on whether the player's score
    /// reached the challenger's score.
    /// </summary>
    public AudioClip m_sound_challenge_stamp_lose;
    // outcome text
    private tk2dTextMesh m_challenger_outcome_text;
    // position
    private readonly Vector3 OUTCOME_TEXT_POSITION = new Vector3(-70, 15, -20);
    /// <summary>
    /// Rest position of the outcome text; display_challenger_outcome shifts the text away from here
    /// and tweens it back.
    /// </summary>
    private readonly Vector3 OUTCOME_TEXT_SCALE = new Vector3(128, 128, 1);
    // challenger panel
    public GameObject m_fb_challenger_profile_panel;
    /// <summary>
    /// Shown only when setup_facebook finds a challenger and a successful connection; the outcome
    /// text is parented to this panel in Start.
    /// </summary>
    public menu_world_select_map_script_profile_list_panel m_profile_script;
    private menu_main_script_facebook m_facebook_script;

    /// <summary>
    /// The base Awake runs first, then camera setup. The player is placed at the fly-in start, so
    /// the tween in Start moves it from Y 450 up to Y 850.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // initialize camera 
        common_script_camera.instance.initialize();

        m_player.transform.position = PLAYER_STARTING_POSITION;

        m_using_large_box = true;
    }

    /// <summary>
    /// Does all one-time setup, then hides the dialog and disables Update until the fly-in finishes
    /// and setup takes over.
    /// </summary>
    private void Start()
    {
        // main music
        channle_properties_results_music.audio_clip = m_sound_music;
        // The music loops on a single channel at priority 3 and 70% volume.
        channle_properties_results_music.is_loop = true;
        channle_properties_results_music.is_sound_effect = false;
        channle_properties_results_music.single_channel = true;
        channle_properties_results_music.priority = 3;
        channle_properties_results_music.volume = 0.7f;

        // play coin tick
        channle_properties_coin_tick.audio_clip = m_sound_coin_tick;
        // The coin tick loops from setup until Update finishes the score count and stops it with
        // these same properties.
        channle_properties_coin_tick.is_loop = true;
        channle_properties_coin_tick.is_sound_effect = true;
        channle_properties_coin_tick.single_channel = true;
        channle_properties_coin_tick.volume = 1.0f;

        // star reward sound
        channle_properties_star_smash.audio_clip = m_sound_star_reword_1;
        // Not single-channel, so overlapping star landings can each play their own sound.
        channle_properties_star_smash.is_loop = false;
        channle_properties_star_smash.is_sound_effect = true;
        channle_properties_star_smash.single_channel = false;

        // challenge sounds
        channle_properties_results_challenge.audio_clip = m_sound_challenge_stamp_win;
        channle_properties_results_challenge.is_loop = false;
        channle_properties_results_challenge.single_channel = false;
        channle_properties_results_challenge.is_sound_effect = true;
        channle_properties_results_challenge.volume = 1.0f;

        // header
        m_dialog_type = DIALOG_TYPE.LEVEL_RESULT;

        // initialize
        show_buttons(true, false, false);

        // title / body
        text_set_body(string.Empty);
        text_set_title(string.Empty);

        // buttons
        text_set_button_1(locale.BUTTON_TEXT_NEXT);
        // Only button 1 is used, so button 2's text is cleared and show_buttons shows only the
        // first.
        text_set_button_2(string.Empty);

        // do not forget
        m_text_body.Commit();

        // button lable placement
        button_layout_single_center();

        // move button up
        m_button_1.transform.localPosition = new Vector3(0, -330, -1);
        
        // turn on / off button
        show_button_sprites(false, true);

        // turn off bottom mask
        m_mask_bottom.gameObject.SetActive(false);
        // disable
        transform.gameObject.SetActive(false);

        // challenger panel
        m_fb_challenger_profile_panel.SetActive(false);
        // The panel starts hidden at the button position; setup_facebook may show it later.
        m_fb_challenger_profile_panel.transform.localPosition = BUTTON_POSITION_1;

        // prefabs
        Object text_mesh_instance = Resources.Load("menus_common_prefabs_text_mesh") as Object;

        // texts
        m_score_text = (GameObject.Instantiate(text_mesh_instance, transform.position, Quaternion.identity) as GameObject).GetComponent<tk2dTextMesh>();
        // Each label is its own instance of the prefab, created at the dialog's position and
        // reparented further down.
        m_coins_amount_text = (GameObject.Instantiate(text_mesh_instance, transform.position, Quaternion.identity) as GameObject).GetComponent<tk2dTextMesh>();
        m_enemies_killed_amount_text = (GameObject.Instantiate(text_mesh_instance, transform.position, Quaternion.identity) as GameObject).GetComponent<tk2dTextMesh>();
        m_collectible_amount_text = (GameObject.Instantiate(text_mesh_instance, transform.position, Quaternion.identity) as GameObject).GetComponent<tk2dTextMesh>();
        m_challenger_outcome_text = (GameObject.Instantiate(text_mesh_instance, transform.position, Quaternion.identity) as GameObject).GetComponent<tk2dTextMesh>();

        // get the recent levels stats
        int level_index = ((int)game_manager.get_current_world() - 1) * 6 + ((int)game_manager.get_current_level() - 1);
        // Six levels per world: world 2, level 3 gives (2-1)*6 + (3-1) = 8 as the index into the
        // per-level maximum tables.
        m_max_coins = (int)(constants.COIN_COUNT_LEVEL_MAX[level_index]);
        m_max_enemy_kills = (int)(constants.ENEMY_COUNT_LEVEL_MAX[level_index]);
        m_max_collectibles = (int)(constants.COLLECTIBLE_COUNT_LEVEL_MAX[level_index]);
        m_score_earned = game_manager.get_recent_score();
        // Collected counts are the sizes of the per-type lists from the most recent run.
        m_coins_collected = game_manager.instance.get_recent_score_list()[(int)constants.SCORE_TYPE.COINS].Count;
        m_enemies_killed = game_manager.instance.get_recent_score_list()[(int)constants.SCORE_TYPE.ENEMIES].Count;
        m_collectibles_collected = game_manager.instance.get_recent_score_list()[(int)constants.SCORE_TYPE.COLLECTIBLES].Count;

        // stars earned
        m_stars_earned = game_manager.instance.get_num_stars_score(m_score_earned, game_manager.game_worlds.INVALID, game_manager.game_levels.INVALID);

        // calculate how much to display
        m_score_increment = m_score_earned / 90;
        // Each tally steps by its total divided by 90, so it finishes in about 90 Update calls; a
        // score of 4500 steps by 50.
        m_coins_increment = m_coins_collected / 90;
        m_enemy_kills_increment = m_enemies_killed / 90;
        m_collectibles_increment = m_collectibles_collected / 90;

        // make sure 
        if (m_score_increment == 0) m_score_increment = 1;
        // Totals under 90 divide to zero, so the step is raised to 1; 40 coins then take 40
        // updates to count.
        if (m_coins_increment == 0) m_coins_increment = 1;
        if (m_enemy_kills_increment == 0) m_enemy_kills_increment = 1;
        if (m_collectibles_increment == 0) m_collectibles_increment = 1;

        ////////////// Level end rewards tally/tweeners

        // score text
        m_score_text.anchor = TextAnchor.MiddleCenter;
        // Parenting before setting scale and position makes both values local to the dialog.
        m_score_text.transform.parent = transform;
        m_score_text.maxChars = 100;
        m_score_text.transform.localScale = SCORE_SCALE;
        m_score_text.transform.localPosition = SCORE_TEXT_POSITION;
        m_score_text.text = "0";
        m_score_text.Commit();

        // coins text
        m_coins_amount_text.anchor = TextAnchor.MiddleRight;
        m_coins_amount_text.transform.parent = transform;
        m_coins_amount_text.maxChars = 100;
        m_coins_amount_text.transform.localScale = SCORE_SCALE;
        m_coins_amount_text.transform.localPosition = COIN_TEXT_POSITION;
        // Labels start at zero against the level maximum and count up in Update.
        m_coins_amount_text.text = "0 / " + m_max_coins.ToString();
        m_coins_amount_text.Commit();

        // enemies killed text
        m_enemies_killed_amount_text.anchor = TextAnchor.MiddleRight;
        m_enemies_killed_amount_text.transform.parent = transform;
        m_enemies_killed_amount_text.maxChars = 100;
        m_enemies_killed_amount_text.transform.localScale = SCORE_SCALE;
        m_enemies_killed_amount_text.transform.localPosition = ENEMIES_KILLED_TEXT_POSITION;
        m_enemies_killed_amount_text.text = "0 / " + m_max_enemy_kills.ToString();
        m_enemies_killed_amount_text.Commit();

        // collectibles text
        m_collectible_amount_text.anchor = TextAnchor.MiddleRight;
        m_collectible_amount_text.transform.parent = transform;
        m_collectible_amount_text.maxChars = 100;
        m_collectible_amount_text.transform.localScale = SCORE_SCALE;
        m_collectible_amount_text.transform.localPosition = COLLECTIBLES_TEXT_POSITION;
        m_collectible_amount_text.text = "0 / " + m_max_collectibles.ToString();
        m_collectible_amount_text.Commit();

        /////////// challenger text prep
        m_challenger_outcome_text.anchor = TextAnchor.MiddleCenter;
        m_challenger_outcome_text.gameObject.AddComponent<menus_common_script_maskable>();
        m_challenger_outcome_text.transform.parent = m_fb_challenger_profile_panel.transform;
        // The outcome text is tilted 45 degrees and left empty until display_challenger_outcome
        // fills it.
        m_challenger_outcome_text.transform.eulerAngles = new Vector3(0, 0, 45);
        m_challenger_outcome_text.transform.localPosition = OUTCOME_TEXT_POSITION;
        m_challenger_outcome_text.transform.localScale = OUTCOME_TEXT_SCALE;
        m_challenger_outcome_text.text = string.Empty;
        m_challenger_outcome_text.color = Color.black;
        m_challenger_outcome_text.Commit();

        // background
        m_background_script.transform.position = new Vector3(384.0525f, 1545.3f, 0.0f);
        m_background_script.setup_for_level_results();

        // foreground swap
        m_foregrounds_script.transform.position = new Vector3(384.0525f, 0.0f, -1.0f);
        // The second foreground goes below by the player's Y plus the offset carried over from the
        // previous level; with the player still at 450 from Awake, its Y is -(450 + offset).
        m_foregrounds_script.m_foreground_2.position = new Vector3(384.0525f, -(m_player.transform.position.y + game_manager.ms_foreground_offset_from_previus_level), 0.0f);

        // star sockets//the part it bounce in
        m_star_sockets = m_stars[0].parent.transform.parent.transform;
        // The sockets are the grandparent of the first star. The stars later tween to local zero,
        // so they land relative to their own parents.
        m_star_sockets.localPosition = STAR_CONTAINTER_POSITION_LARGE;

        //////////// Player animation stuff
        Object skes_skin_data = Resources.Load(constants.SKIN_COLLECTIONS[(int)worlds_common_level_manager.sm_skin], typeof(tk2dSpriteCollectionData)) as Object;
        Object skes_animations = Resources.Load(constants.SKIN_ANIMATIONS[(int)worlds_common_level_manager.sm_skin], typeof(tk2dSpriteAnimation)) as Object;

        m_player.GetComponent<tk2dAnimatedSprite>().Collection = skes_skin_data as tk2dSpriteCollectionData;
        m_player.GetComponent<tk2dAnimatedSprite>().anim = skes_animations as tk2dSpriteAnimation;
        // Plays the fly animation and its particle system for the fly-in.
        m_player.GetComponent<tk2dAnimatedSprite>().Play("fly");
        m_player.GetComponentInChildren<ParticleSystem>().Play();
        m_player_sprite.gameObject.SetActive(false);
        //////////

        // player
        Go.to(m_player, PLAYER_FLY_IN_DURATION, new GoTweenConfig().position(PLAYER_ENDING_POSITION).setDelay(0.1f)).setOnCompleteHandler((c) => 
        {
            // Runs when the player reaches the end position, about 0.6 seconds in (0.1 s delay
            // plus 0.5 s flight).
            setup();
        });

        // play main music
        game_manager.world_audio_script.play(channle_properties_results_music);

        // start scrolling the scenery
        InvokeRepeating("self_update", 0, 0.005f);

        // done!
        enabled = false;
    }

    /// <summary>
    /// Called repeatedly from Start. It moves the background and the foregrounds by the same amount
    /// with opposite signs.
    /// </summary>
    private void self_update()
    {
        // background
        m_background_script.parallax_by_offset(-15.02f);

        // foreground
        m_foregrounds_script.move_foregrounds(15.02f);
    }

    /// <summary>
    /// Called from the fly-in completion. It shows the dialog, hides the flying player, wires
    /// button 1, updates progress and starts the tally. Finishing the space world's sixth level
    /// leads to the story end scene and records no progress.
    /// </summary>
    public void setup()
    {
        // show the dialog
        gameObject.SetActive(true);

        // player 
        m_player.gameObject.SetActive(false);

        // check if space world
        if (game_manager.get_current_world() == game_manager.game_worlds.SPACE 
            && game_manager.get_current_level() == game_manager.game_levels.SIX)
        {
            // on button press
            button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                game_manager.world_audio_script.play_button_press_audio();

                // go to the game finish screen
                game_manager.instance.load_screen("story_end_scene");
            };
        }
        // if new level has been complete
        else
        {
            // on button press
            button_1_button_script.ButtonPressedEvent += delegate(tk2dButton source)
            {
                game_manager.world_audio_script.play_button_press_audio();

                // go to level select screen
                game_manager.instance.load_screen("world_select_map");
            };

            // check if need to progress level
            if (game_manager.get_current_world() == game_manager.get_highest_world() &&
                game_manager.get_current_level() == game_manager.get_highest_level())
            {
                // you've completed the world, go the next.
                if (game_manager.get_current_level() == game_manager.game_levels.SIX)
                {
                    // continue the step towards the game end
                    game_manager.set_highest_world(game_manager.get_highest_world() + 1);
                    // Finishing level six of the highest world unlocks the next world's first
                    // level; highest world 2, level 6 becomes world 3, level 1.
                    game_manager.set_highest_level(game_manager.game_levels.ONE);
                    game_manager.set_progressed_level(true);
                }
                // otherwise go to the next level
                else
                {
                    // Otherwise the next level of the same world is unlocked. Replaying an earlier
                    // level changes nothing, because the current pair does not match the highest
                    // pair.
                    game_manager.set_highest_level(game_manager.get_highest_level() + 1);
                    game_manager.set_progressed_level(true);
                }
            }
        }

        // play coin tick
        game_manager.world_audio_script.play(channle_properties_coin_tick);

        // Turns Update back on after Start disabled it. The tally begins with the first non-zero
        // count among coins, enemies and collectibles, or with the score if all are zero.
        enabled = true;                

        // start with the first tally that has something to count
        if (m_coins_collected > 0) m_should_count_coins = true;
        else if (m_enemies_killed > 0) m_should_count_enemies = true;
        else if (m_collectibles_collected > 0) m_should_count_collectibles = true;
        else m_should_count_score = true;

        setup_facebook();
    }

    private void Update()
    {
        if (m_initial_update == true)
        {
            // Captured once, on the first Update after setup, so shake_screen can return the
            // dialog to this spot after each shake.
            m_original_dialog_position = transform.position;
            m_initial_update = false;
        }

        // coins
        if (m_should_count_coins == true && m_score_display_coins < m_coins_collected)
        {
            // Mathf.Min clamps the last step so the count ends exactly on the total. 185 coins
            // step by 2 up to 184, then min(186, 185) gives 185.
            m_score_display_coins = Mathf.Min(m_score_display_coins + m_coins_increment, m_coins_collected);
            m_coins_amount_text.text = m_score_display_coins.ToString() + " / " + m_max_coins.ToString();
            m_coins_amount_text.Commit();

            // This equality test relies on the clamp above; on a match it hands off to the next
            // non-zero tally.
            if (m_score_display_coins == m_coins_collected)
            {
                m_should_count_coins = false;

                // go to kills
                if (m_enemies_killed > 0)
                {
                    m_should_count_enemies = true;
                }
                // check if collectible is not zero
                else if (m_collectibles_collected > 0)
                {
                    // go to the collectibles
                    m_should_count_collectibles = true;
                }
                // go to the score
                else
                {
                    m_should_count_score = true;
                }
            }
        }
        // enemies
        else if (m_should_count_enemies == true && m_score_display_enemies < m_enemies_killed)
        {
            // Enemy kills use the same clamped stepping; this branch is reached only after coins
            // finish or when there were none.
            m_score_display_enemies = Mathf.Min(m_score_display_enemies + m_enemy_kills_increment, m_enemies_killed);
            m_enemies_killed_amount_text.text = m_score_display_enemies.ToString() + " / " + m_max_enemy_kills.ToString();
            m_enemies_killed_amount_text.Commit();

            if (m_score_display_enemies == m_enemies_killed)
            {
                m_should_count_enemies = false;

                // check if collectible is not zero
                if (m_collectibles_collected > 0)
                {
                    // go to the collectibles
                    m_should_count_collectibles = true;
                }
                // go to the score
                else
                {
                    m_should_count_score = true;
                }
            }
        }
        // collectibles
        else if (m_should_count_collectibles == true && m_score_display_collectibles < m_collectibles_collected)
        {
            m_score_display_collectibles = Mathf.Min(m_score_display_collectibles + m_collectibles_increment, m_collectibles_collected);
            m_collectible_amount_text.text = m_score_display_collectibles.ToString() + " / " + m_max_collectibles.ToString();
            m_collectible_amount_text.Commit();

            if (m_score_display_collectibles == m_collectibles_collected)
            {
                // go to the score
                m_should_count_score = true;
                // Collectibles are the last of the three counts, so the score always follows.
                m_should_count_collectibles = false;
            }
        }
        // score
        else if (m_should_count_score == true && m_score_to_display <= m_score_earned)
        {
            // The <= in the condition lets a zero score enter once: min(0+1, 0) is 0, which equals
            // the total and ends the tally.
            m_score_to_display = Mathf.Min(m_score_to_display + m_score_increment, m_score_earned);
            m_score_text.text = locale.SCORE_LOCALIZED + " :   " + m_score_to_display.ToString();
            m_score_text.Commit();

            if (m_score_to_display == m_score_earned)
            {
                m_score_increment = 1;

                m_should_count_score = false;

                // With every count flag now false, the last branch picks up this flag on the next
                // Update.
                m_count_finished = true;

                // stop coin tick
                game_manager.world_audio_script.stop(channle_properties_coin_tick);
            }
        }
        else if (m_count_finished == true)
        {
            // Stars start one frame after the score finishes, and Update is then disabled for
            // good.
            stars_tween_in();
            m_count_finished = false;

            // we don't need Update any more.
            enabled = false;
        }
    }

    /// <summary>
    /// Stars drop to their sockets in order. The first drops at once, the second after 0.4 s if two
    /// or more were earned, and the third after 0.8 s only with three. Each tween takes 0.75 s.
    /// </summary>
    private void stars_tween_in()
    {
        if (m_stars_earned == 3)
        {
            // green star
            Go.to(m_stars[2], 0.75f, new GoTweenConfig().localPosition(Vector3.zero).
                setDelay(0.8f).
                onComplete((c) => 
                { 
                    // Each landing shakes the dialog and plays the star sound, then sets this
                    // star's clip on the shared sound properties.
                    shake_screen();
                    channle_properties_star_smash.audio_clip = m_sound_star_reword_3;
                }));
        }

        if (m_stars_earned >= 2)
        {
            // yellow star
            Go.to(m_stars[1], 0.75f, new GoTweenConfig().localPosition(Vector3.zero).
                setDelay(0.4f).
                onComplete((c) => 
                { 
                    shake_screen();
                    channle_properties_star_smash.audio_clip = m_sound_star_reword_2;
                }));
        }

        // red star
        Go.to(m_stars[0], 0.75f, new GoTweenConfig().localPosition(Vector3.zero).
            onComplete((c) => 
            { 
                shake_screen();
                channle_properties_star_smash.audio_clip = m_sound_star_reword_1;
            }));
    }

    /// <summary>
    /// Each call shakes the dialog for 0.5 s with a tween set to ignore gameplay pause, plays the
    /// star sound and counts itself. When the count equals the stars earned, the last star has
    /// landed and the outcome and title follow.
    /// </summary>
    private void shake_screen()
	{
        // screen shake
        Go.to(transform, 0.5f, new GoTweenConfig().shake(new Vector3(15, 15, 15), GoShakeType.Position, 1, false)
            .onComplete((c) =>
        {
            // Shaking moves the dialog, so it is put back at the position captured in Update.
            transform.position = m_original_dialog_position;
        })).m_ignore_gameplay_pause = true;

        // sound
        game_manager.world_audio_script.play(channle_properties_star_smash);

        ++m_screen_shake_counter;

        // output challengers stuffs
        if (m_screen_shake_counter == m_stars_earned)
        {
            display_challenger_outcome();

            set_title();
        }
	}

    /// <summary>
    /// Praise level depends on stars: three gives high, two gives medium, one or fewer gives low.
    /// </summary>
    private void set_title()
    {
        // display text
        if (m_stars_earned > 2)
        {
            m_text_title.text = locale.PRAISE_HIGH;
        }
        else if (m_stars_earned > 1)
        {
            m_text_title.text = locale.PRAISE_MEDIUM;
        }
        else 
        {
            m_text_title.text = locale.PRAISE_LOW;
        }

        // setup title text
        m_text_title.Commit();
        // Reparented to the third star's parent, the title starts 500 up, tilted 20 degrees and at
        // double scale. It bounces down to the centre at normal scale, then after 3.5 s shrinks to
        // nothing while spinning.
        m_text_title.gameObject.transform.parent = m_stars[2].parent.transform;
        m_text_title.transform.localPosition = new Vector3(0, 500, -2.0f);
        m_text_title.transform.eulerAngles = new Vector3(0, 0, 20);
        m_text_title.transform.localScale = TITLE_SCALE * 2;

        // put it on their place
        Go.to(m_text_title.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(0, 0, -2f)).scale(TITLE_SCALE).setEaseType(GoEaseType.BounceOut).onComplete((c) =>
            {
                Go.to(m_text_title.transform, 1f, new GoTweenConfig().scale(Vector3.zero).localRotation(TITLE_ROTATION, true).setDelay(3.5f));
            }));
    }

    /// <summary>
    /// The profile panel is shown only with a challenger and a successful Facebook connection. It
    /// is filled from the stored challenger's id, level score and costume, with the rank hidden.
    /// </summary>
    private void setup_facebook()
    {
        if (game_manager.has_fb_challenger == true && game_db.instance.m_facebook_db.connection_state == constants.STATE.SUCCESS)
        {
            // challenger profile
            m_profile_script.initialize(game_manager.beat_me_player_db_info.user_id, 0, game_manager.beat_me_player_db_info.m_level_score, game_manager.beat_me_player_db_info.m_costume);

            // display image
            m_fb_challenger_profile_panel.SetActive(true);
            m_profile_script.m_profile_picture_frame.SetActive(true);
            m_profile_script.gameObject.SetActive(true);

            // hide rank
            m_profile_script.show_rank(false);
        }
    }

    /// <summary>
    /// Passing true shows the dialog, resumes gameplay and closes the skrim; passing false only
    /// hides it. Nothing happens when gameObject is null.
    /// </summary>
    private void active_self(bool to_active)
    {
        if (gameObject != null)
        {
            if (to_active == true)
            {   
                gameObject.SetActive(true);

                // restart the game
                game_manager.resume_game_play();

                // close skrim
                common_script_skrim.instance.deactivate();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Checks only the challenger flag. The text is moved from its rest position (-70, 15, -20) to
    /// (-470, 15, -40), then bounces back, and the chosen stamp sound plays as that tween starts.
    /// </summary>
    private void display_challenger_outcome()
    {
        if (game_manager.has_fb_challenger)
        {
            m_challenger_outcome_text.transform.localPosition += new Vector3(-400, 0, -20);
            
            // A tie counts as a win, because a score equal to the challenger's level score takes
            // this branch.
            if (m_score_earned >= (int)game_manager.beat_me_player_db_info.m_level_score)
            {
                m_challenger_outcome_text.text = locale.FB_CHALLENGE_WIN;
                channle_properties_results_challenge.audio_clip = m_sound_challenge_stamp_win;
            }
            else
            {
                m_challenger_outcome_text.text = locale.FB_CHALLENGE_LOSE;
                channle_properties_results_challenge.audio_clip = m_sound_challenge_stamp_lose;

                if (m_sound_challenge_stamp_lose == null)
                {
                    Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@   shit its null");
                }
            }

            m_challenger_outcome_text.Commit();

            Go.to(m_challenger_outcome_text.transform, 0.45f, new GoTweenConfig().localPosition(OUTCOME_TEXT_POSITION).setEaseType(GoEaseType.BounceOut).onStart((c) =>
            {
                game_manager.world_audio_script.play(channle_properties_results_challenge);
            }));
        }
    }
}
