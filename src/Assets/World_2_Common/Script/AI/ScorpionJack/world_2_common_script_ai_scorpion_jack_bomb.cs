/*
 * Runs one thrown bomb: it arcs to a target cannon, attaches to it, blinks through a colour
 * sequence while a fuse counts down, then explodes and can kill the player riding that cannon.
 * Start builds a three-point spline and tweens along it, and the tween's completion calls
 * reach_target_cannon, which parents the bomb to the cannon and sets m_attached so Update starts
 * counting. Update then drives blinking, explode, the kill window and finally destroy_dynamite.
 * Every bomb shares one static explosion particle system. The level's is_dynamite_on_screen flag
 * is cleared both at the explosion and on destruction, which is what lets the thrower attack
 * again.
 */
using UnityEngine;

public class world_2_common_script_ai_scorpion_jack_bomb : MonoBehaviour 
{
    /// <summary>
    /// The sound to be played on explosion
    /// </summary>
    public AudioClip m_sound_explosion;
    private worlds_common_script_audio_manager.channel_properties channel_properties_explode = new worlds_common_script_audio_manager.channel_properties();
    /// <summary>
    /// The sound to be played when the bomb countdown
    /// </summary>
    public AudioClip m_sound_count_down;
    private worlds_common_script_audio_manager.channel_properties channel_properties_count_down = new worlds_common_script_audio_manager.channel_properties();

    private worlds_common_cannon m_target_cannon;
    public worlds_common_cannon target_cannon
    { get { return m_target_cannon; } set { m_target_cannon = value; } }

    /// <summary>
    /// Sets both the fuse length and, through Start, the blink interval, so a longer fuse gives
    /// slower blinking.
    /// </summary>
    public float m_bomb_time = 3.0f;  //seconds until pop
    /// <summary>
    /// Used twice: once as the tween's end point relative to the cannon, then as the local position
    /// after parenting, so the bomb lands exactly where it is then pinned.
    /// </summary>
    private Vector3 cannon_attach_offset = new Vector3(0.0f, 50.0f, -2.0f);

    //Light Related
    private const int NUM_LIGHT_BLINKS = 12;
    private Color[] LIGHT_COLORS = new Color[NUM_LIGHT_BLINKS];
    /// <summary>
    /// Stays at -1 until reach_target_cannon loads it; Update ignores it until m_attached is true.
    /// </summary>
    private float m_timer = -1f;

    public ParticleSystem m_explosion_particles_prefab;
    /// <summary>
    /// Static, so it is created by whichever bomb starts first and is reused and re-parented by
    /// every later bomb.
    /// </summary>
    private static ParticleSystem m_explosion_particles;

    private bool m_attached = false;
    private bool m_killed_player_already = false;
    /// <summary>
    /// Flight duration is straight-line distance times this, e.g. 600 units takes 0.9 s.
    /// </summary>
    private const float BOMB_MOVE_SPEED = 0.0015f;   //seconds per pixel travelled to the cannon

    #region LIGHT_RELATED_STUFF
    private bool m_visible = false;
    private float m_light_time;
    private tk2dSprite m_light_sprite;
    private float m_light_timer;
    private int m_light_color_index;
    #endregion LIGHT_RELATED_STUFF

    void Start()
    {
        // The clips come either from sound_player, filled in later by load_complete, or straight
        // from the inspector fields.
        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(new sound_player.call_back_delegate(load_complete));
        }
        else
        {
            channel_properties_count_down.audio_clip = m_sound_count_down;
            channel_properties_explode.audio_clip = m_sound_explosion;
        }
        channel_properties_count_down.single_channel = true;
        channel_properties_explode.single_channel = true;

        if (m_explosion_particles == null)
        {
            m_explosion_particles = Instantiate(m_explosion_particles_prefab, Vector3.zero, Quaternion.identity) as ParticleSystem;
        }

        // Pairs of full and half brightness: green, green, then yellow, then red, so the light
        // warms up as the fuse runs out.
        LIGHT_COLORS[0] = new Color(0f, 1f, 0f, 1f);
        LIGHT_COLORS[1] = new Color(0f, 0.5f, 0f, 1f);
        LIGHT_COLORS[2] = new Color(0f, 1f, 0f, 1f);
        LIGHT_COLORS[3] = new Color(0f, 0.5f, 0f, 1f);
        LIGHT_COLORS[4] = new Color(1f, 1f, 0f, 1f);
        LIGHT_COLORS[5] = new Color(0.5f, 0.5f, 0f, 1f);
        LIGHT_COLORS[6] = new Color(1f, 1f, 0f, 1f);
        LIGHT_COLORS[7] = new Color(0.5f, 0.5f, 0f, 1f);
        LIGHT_COLORS[8] = new Color(1f, 0f, 0f, 1f);
        LIGHT_COLORS[9] = new Color(0.5f, 0f, 0f, 1f);
        LIGHT_COLORS[10] = new Color(1f, 0f, 0f, 1f);
        LIGHT_COLORS[11] = new Color(0.5f, 0f, 0f, 1f);

        m_light_sprite = transform.FindChild("light").GetComponent<tk2dSprite>();
        m_light_sprite.color = LIGHT_COLORS[0];

        // With the default 3 s fuse and 12 blinks each colour lasts 0.25 s, so the red entries
        // show in the last second.
        m_light_time = m_bomb_time / NUM_LIGHT_BLINKS;

        // The middle point is only a placeholder here; it is replaced by the computed arc point
        // below.
        Vector3[] path = new []
                       {
            transform.position,
            transform.position,
            m_target_cannon.transform.position + cannon_attach_offset
        };

        float delta_x = path[2].x - path[0].x;
        float delta_y = path[2].y - path[0].y;

        Vector3 path_mid_point = new Vector3();

        // The result depends only on the sign of delta_y: rising targets bend at (start.x, end.y),
        // the rest at (end.x, start.y). Example: start (0,0), end (500,200) gives (0,200), then
        // the lift below raises it to (0,400).
        if (delta_x > 0)
        {
            if (delta_y > 0)
            {
                path_mid_point.x = path[0].x;
                path_mid_point.y = path[2].y;
            }
            else
            {
                path_mid_point.x = path[2].x;
                path_mid_point.y = path[0].y;
            }
        }
        else
        {
            if (delta_y > 0)
            {
                path_mid_point.x = path[0].x;
                path_mid_point.y = path[2].y;
            }
            else
            {
                path_mid_point.x = path[2].x;
                path_mid_point.y = path[0].y;
            }
        }

        path_mid_point.z = path[0].z;

        // Lifts the bend by 40% of the horizontal distance so even a level throw arcs upward.
        path_mid_point.y += Mathf.Abs(delta_x * 0.4f);

        path[1] = path_mid_point;

        // Linear easing keeps speed even along the spline; completion hands control to
        // reach_target_cannon.
        GoTweenConfig config = new GoTweenConfig().positionPath(new GoSpline(path), lookAtType: GoLookAtType.None).onComplete(tween => reach_target_cannon()).setEaseType(GoEaseType.Linear);

        // Duration uses the straight start-to-end distance, not the longer spline length, so arcs
        // with more lift fly faster along their path.
        float dist = Vector3.Distance(path[0], path[path.Length - 1]);
        Go.to(transform, dist * BOMB_MOVE_SPEED, config);
    }

    public void destroy_dynamite()
    {
        // Clearing this flag is what lets the enemy's is_attack_allowed permit another throw.
        game_manager.current_level_manager.is_dynamite_on_screen = false;
        
        Destroy(gameObject);
    }
    public void load_complete()
    {
        // The first loaded clip is the explosion and the second is the countdown.
        channel_properties_explode.audio_clip = GetComponent<sound_player>().get_audio_clip();
        channel_properties_count_down.audio_clip = GetComponent<sound_player>().get_second_audio_clip();

    }

    #region LIGHT_RELATED_STUFF
    public void OnBecameVisible()
    {
        // Volume is only restored if the countdown is already playing; an off-screen bomb never
        // started it.
        if (game_manager.world_audio_script.is_playing(channel_properties_count_down))
        {
            channel_properties_count_down.volume = 1f;
            game_manager.world_audio_script.set_audio_clip_volume(channel_properties_count_down);
        }
        m_visible = true;
    }

    public void OnBecameInvisible()
    {
        m_visible = false;

        if ( (!Application.isLoadingLevel) && game_manager.world_audio_script.is_playing(channel_properties_count_down) && 
            (channel_properties_count_down.audio_clip != null) )
        {
            // Hides the countdown while off screen by setting the channel volume to
            // float.MinValue; OnBecameVisible sets it back to 1.
            channel_properties_count_down.volume = float.MinValue;
            game_manager.world_audio_script.set_audio_clip_volume(channel_properties_count_down);
        }
    }

    void Update()
    {
        //timer for the bomb ticking
        if (m_attached)
        {
            m_timer -= Time.deltaTime;
            m_light_timer -= Time.deltaTime;

            // Player death is checked first, so the bomb is removed at any stage, even
            // mid-explosion.
            if (game_manager.current_level_manager.player_script.get_player_state() == worlds_common_player.player_state.DEAD)
            {
                destroy_dynamite();
            }
            else if (!m_has_exploded)
            {
                // Fuse expiry wins over a due blink in the same frame.
                if (m_timer < 0)
                {
                    explode();
                }
                else if (m_light_timer < 0)
                {
                    //Change the light color
                    m_light_timer = m_light_time;
                    m_light_color_index++;
                    if (m_light_color_index >= LIGHT_COLORS.Length)
                    {
                        m_light_color_index = 0;
                    }
                    m_light_sprite.color = LIGHT_COLORS[m_light_color_index];
                }
            }
            else if (!m_explosion_particles.IsAlive())
            {
                destroy_dynamite();
            }
            else if (!m_killed_player_already && 
				m_target_cannon.GetComponent<worlds_common_cannon>().is_player_attached && 
                !worlds_common_auto_pilot.sm_active && 
                m_explosion_particles.time > m_explosion_particles.duration / 14f &&  //big flame
                m_explosion_particles.time < m_explosion_particles.duration / 5f) //small flame
            {
                game_manager.current_level_manager.player_script.detach_from_object(m_target_cannon.gameObject);
                m_killed_player_already = true;
                worlds_common_player.flurry_death_params cod;
                cod.world_number = ((int)game_manager.get_current_world()).ToString();
                cod.level_number = ((int)game_manager.get_current_level()).ToString();
                cod.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.CAUSE_OF_DEATH_LEVEL_VALUES.WORLD2_SCORPIONJACK];
                // Reports the index of the last attached cannon in the level's cannon list, or
                // "-1" if it is not in it.
                cod.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString();
                game_manager.current_level_manager.player_script.kill_player(cod, false);
            }
        }
    }

    #endregion LIGHT_RELATED_STUFF

    bool m_has_exploded = false;
    void reach_target_cannon()
    {
        if (m_visible)
        {
            game_manager.world_audio_script.play(channel_properties_count_down);
        }
        
        // Position is zeroed before parenting so the local offset below places the bomb relative
        // to the cannon, and the bomb then moves with it.
        transform.position = Vector3.zero;
        transform.parent = m_target_cannon.transform;
        transform.localPosition = cannon_attach_offset;

        m_timer = m_bomb_time;
        m_light_timer = m_light_time;

        m_attached = true;
    }

    void explode()
    {
        if (m_visible)
        {
            game_manager.world_audio_script.play(channel_properties_explode);
        }

        // The shared particle system is moved onto this target cannon, pushed 10 units toward the
        // camera and turned 90 degrees on x before playing.
        if (m_explosion_particles != null)
        {
            m_explosion_particles.transform.parent = m_target_cannon.transform;
            m_explosion_particles.transform.localPosition = new Vector3(0f, 0f, -10f);
            m_explosion_particles.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            m_explosion_particles.Play();
            m_has_exploded = true;
        }

        // Cleared at the explosion, not at destruction, so a new bomb can be thrown while these
        // particles still play.
        game_manager.current_level_manager.is_dynamite_on_screen = false;

        // The body and light are hidden by alpha rather than destroyed, because Update still needs
        // this object to run the kill window and to wait for the particles.
        tk2dSprite spr = gameObject.GetComponent<tk2dSprite>();
        spr.color = new Color(
            gameObject.GetComponent<tk2dSprite>().color.r,
            gameObject.GetComponent<tk2dSprite>().color.g,
            gameObject.GetComponent<tk2dSprite>().color.b,
            0f);
        m_light_sprite.color = new Color(0f, 0f, 0f, 0f);
    }
}
