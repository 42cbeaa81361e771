/*
 * Runs a timed disco power-up. Start forces enemies to dance, starts looping music, parents the
 * ball to the camera, pushes the background and foreground layers back with swapped shaders, and
 * tweens the motion guide down into view. Update counts m_timer down from DANCE_TIME through three
 * phases: a fade to darkness, a dance phase that spawns twinkles, and a final BALL_RETURN_TIME
 * window in which the ball returns and the colours brighten. restore_background is reached from
 * end_disco_effect or OnDestroy and undoes the layer changes once. The static sm_active and
 * sm_force_stop flags let other code see the effect and cut it short.
 */
using UnityEngine;

public class worlds_common_script_powerup_disco : MonoBehaviour {
    /// <summary>
    /// Lowest colour multiplier reached during the opening fade. Falling by 0.5 per second from
    /// 1.0, it is reached after about 1.2 seconds, inside the first two seconds of the effect.
    /// </summary>
    private const float FADE_LEVEL = 0.4f;
    private const float TWINKLE_TIME = 0.25f;
    private const float BALL_STOP_TIME = 2.0f;
    private const float BALL_RETURN_TIME = 2.0f;
    private const float DISTANCE_MOVED = 1140.0f;
    private const float BALL_ROTATION_SPEED = 90.0f;
    /// <summary>
    /// Z distance the background and foreground layers move in Start; restore_background moves them
    /// back by the same amount.
    /// </summary>
    private const float DISTANCE_TO_PUSH_BACK = 400.0f;
    private const int DISCO_LIGHTS_NUM = 45;

    public Transform m_disco_ball;
    public GameObject m_disco_light;
    public AudioClip m_audio_clip;
    public GameObject m_twinkle_prefab;
    public Transform m_lightbeams;
    public Transform m_motionguide;

    /// <summary>
    /// Start sets sm_active, and end_disco_effect and OnDestroy clear it. Start clears
    /// sm_force_stop, and Update reads it each frame to trigger stop_effect.
    /// </summary>
    public static bool sm_active = false;
    public static bool sm_force_stop = false;
    /// <summary>
    /// Length of the whole effect in seconds. Start copies it into m_timer and into each enemy's
    /// forced_dance_time, and Update compares against it to detect the opening fade window.
    /// </summary>
    public static float DANCE_TIME = 15.0f;

    /// <summary>
    /// A viewport y of 1.8 places the ball above the top of the screen at spawn, and 0.65 is the
    /// height the motion guide's tween brings it to.
    /// </summary>
    private static readonly Vector3 TOP_VIEWPORT_POS = new Vector3(0.5f, 1.8f, 0.0f);
    private static readonly Vector3 DESTINATION_VIEWPORT_POS = new Vector3(0.5f, 0.65f, 0.0f);

    private Transform m_transform;
    private float m_timer;
    private float m_twinkle_timer;
    private Transform m_background;
    private Transform m_foregrounds;
    private Shader m_background_base_shader;
    private Shader m_foreground_base_shader;
    private Material m_background_mat;
    private Renderer[] m_foregrounds_rends;
    private Color m_base_background_color = new Color();
    /// <summary>
    /// Holds one entry per renderer in m_foregrounds_rends, with a transparent black placeholder
    /// for renderers not named foreground. This keeps index i matching the renderer array in Update
    /// and restore_background.
    /// </summary>
    private System.Collections.Generic.List<Color> m_base_foreground_colors = new System.Collections.Generic.List<Color>();
    private bool has_started_returning;
    /// <summary>
    /// Scales the saved base colours, where 1.0 is full brightness; 1.0 minus this value is used as
    /// the lightbeam alpha.
    /// </summary>
    private float m_color_multiplier = 1.0f;
    /// <summary>
    /// Guards restore_background so the layers move back only once, even though both
    /// end_disco_effect and OnDestroy call it.
    /// </summary>
    private bool m_background_restored;
    private Transform[] disco_lights = new Transform[DISCO_LIGHTS_NUM];
    private worlds_common_script_audio_manager.channel_properties channel_properties = new worlds_common_script_audio_manager.channel_properties();

    /// <summary>
    /// Ends the effect at once. It zeroes every enemy's forced dance time, restores the scene,
    /// clears both static flags, stops the music stream and destroys this object, which then runs
    /// OnDestroy.
    /// </summary>
    public void end_disco_effect()
    {
        // reset all enemy dance times
        worlds_common_ai_enemy[] script_array = FindObjectsOfType(typeof(worlds_common_ai_enemy)) as worlds_common_ai_enemy[];
        foreach (worlds_common_ai_enemy item in script_array) {
            item.forced_dance_time = 0.0f;
        }

        restore_background();

        sm_force_stop = false;
        sm_active = false;

        channel_properties.audio_clip = m_audio_clip;
        game_manager.world_audio_script.stop_stream(channel_properties);

        Destroy(gameObject);
    }

    public void restore_background()
    {
        // Returns early when the scene is already restored, or when Start has not yet found the
        // background and foreground layers.
        if (m_background_restored || m_background == null || m_foregrounds == null) {
            return;
        }

        m_background.Translate(new Vector3(0.0f, 0.0f, -DISTANCE_TO_PUSH_BACK));
        m_foregrounds.Translate(new Vector3(0.0f, 0.0f, -DISTANCE_TO_PUSH_BACK));

        m_background_mat.color = m_base_background_color;
        m_background_mat.shader = m_background_base_shader;
        for (int i = 0; i < m_foregrounds_rends.Length; i++) {
            // Only renderers named foreground were changed in Start, so only they get their saved
            // colour back. They all receive the shader saved from the first such renderer.
            if (m_foregrounds_rends[i].name.StartsWith("foreground")) {
                m_foregrounds_rends[i].material.color = m_base_foreground_colors[i];
                m_foregrounds_rends[i].material.shader = m_foreground_base_shader;
            }
        }

        // All lights are created together in spawn_disco_lights, so the first slot shows whether
        // any exist.
        if (disco_lights[0] != null) {
            for (int i = 0; i < DISCO_LIGHTS_NUM; ++i) {
                Destroy(disco_lights[i].gameObject);
            }
        }

        m_background_restored = true;
    }

    /// <summary>
    /// Cuts the effect short by jumping m_timer to BALL_RETURN_TIME, so the next Update enters the
    /// return phase. For example, with 9 seconds left the ball starts leaving and the effect ends 2
    /// seconds later. If the timer is already at or below that mark, nothing changes and
    /// sm_force_stop stays set until end_disco_effect clears it.
    /// </summary>
    public void stop_effect()
    {
        if (m_timer > BALL_RETURN_TIME && !has_started_returning) {
            m_timer = BALL_RETURN_TIME;
            sm_force_stop = false;
        }
    }

    // Use this for initialization
    void Start () {
        sm_force_stop = false;
        m_background_restored = false;

        m_timer = DANCE_TIME;
        sm_active = true;

        channel_properties.is_loop = true;
        channel_properties.single_channel = false;
        channel_properties.volume = 1.0f;
        channel_properties.is_sound_effect = false;
        channel_properties.priority = 2;

        // When sound_player is in use, the music starts only when its load calls finished_loading;
        // otherwise the assigned clip streams at once.
        if (GetComponent<sound_player>().using_sound) {
            GetComponent<sound_player>().load(finished_loading);
        } else {
            channel_properties.audio_clip = m_audio_clip;
            game_manager.world_audio_script.play_stream(channel_properties);
        }
        
        // force dance on all enemies
        worlds_common_ai_enemy[] script_array = FindObjectsOfType(typeof(worlds_common_ai_enemy)) as worlds_common_ai_enemy[];
        foreach (worlds_common_ai_enemy item in script_array) {
            item.forced_dance_time = DANCE_TIME;
        }

        // position the disco ball 
        m_transform = base.transform;
        // Placed above the visible area and 400 units deeper, then parented to the camera so it
        // moves with the view.
        m_transform.position = common_script_camera.instance.camera.ViewportToWorldPoint(TOP_VIEWPORT_POS) + new Vector3(9.0f, 0.0f, DISTANCE_TO_PUSH_BACK);
        m_transform.parent = common_script_camera.instance.camera.transform;

        // push the background back
        Shader background_no_blend_shader = Shader.Find("Mobile/Unlit with Color");
        m_background = GameObject.Find("background").transform;
        m_background.Translate(new Vector3(0.0f, 0.0f, DISTANCE_TO_PUSH_BACK));
        m_background_mat = m_background.renderer.material;
        m_background_base_shader = m_background_mat.shader;
        m_background_mat.shader = background_no_blend_shader;
        m_base_background_color = m_background_mat.color;

        // push the foreground back
        Shader foreground_no_blend_shader = Shader.Find("Mobile/Particles/Alpha Blended with Color");
        m_foregrounds = GameObject.Find("foregrounds").transform;
        m_foregrounds.Translate(new Vector3(0.0f, 0.0f, DISTANCE_TO_PUSH_BACK));
        m_foregrounds_rends = m_foregrounds.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < m_foregrounds_rends.Length; i++) {
            if (m_foregrounds_rends[i].name.StartsWith("foreground")) {
                // Only the first foreground renderer's shader is kept as the base shader, while
                // every renderer's colour is recorded.
                if (m_foreground_base_shader == null) {
                    m_foreground_base_shader = m_foregrounds_rends[i].material.shader;
                }
                m_foregrounds_rends[i].material.shader = foreground_no_blend_shader;
                m_base_foreground_colors.Add(m_foregrounds_rends[i].material.color);
            } else {
                m_base_foreground_colors.Add(new Color(0.0f, 0.0f, 0.0f, 0.0f));
            }
        }

        m_twinkle_timer = TWINKLE_TIME;

        spawn_disco_lights();

        // The tween moves the motion guide by the world-space height difference between the
        // destination point and the ball. For example, a ball at y 900 with a destination at y 300
        // gives a local y of -600.
        Vector3 vp = common_script_camera.instance.camera.ViewportToWorldPoint(DESTINATION_VIEWPORT_POS);
        GoTweenConfig config = new GoTweenConfig()
                             .setEaseType(GoEaseType.ExpoInOut)
                             .localPosition(new Vector3(0.0f, vp.y - m_transform.position.y, 0.0f), false);
        Go.to(m_motionguide, 2.0f, config);
    }

    void Update () {
        // Checked every frame, so other code can stop the effect by setting the static flag.
        if (sm_force_stop) {
            stop_effect();
        }

        m_disco_ball.Rotate(Vector3.up, Time.deltaTime * BALL_ROTATION_SPEED);
        m_lightbeams.Rotate(Vector3.forward, Time.deltaTime * -BALL_ROTATION_SPEED);

        // Each light orbits the motion guide's current position at half the ball's speed, 45
        // degrees per second.
        for (int i = 0; i < DISCO_LIGHTS_NUM; ++i) {
            Vector3 center = m_motionguide.position;
            disco_lights[i].RotateAround(center, Vector3.forward, Time.deltaTime * -(BALL_ROTATION_SPEED / 2));
        }

        // With DANCE_TIME 15 and BALL_RETURN_TIME 2, a remaining time of 13 seconds or more is the
        // fade-in, 2 seconds or less is the return, and everything between is the dance.
        m_timer -= Time.deltaTime;
        if (m_timer <= 0.0f) {
            end_disco_effect();
        } else if (m_timer >= DANCE_TIME - BALL_RETURN_TIME) {
            // initial animation of scene going dark
            if (m_color_multiplier > FADE_LEVEL) {
                // Darkens at 0.5 per second, so the multiplier passes FADE_LEVEL after about 1.2
                // seconds; the last step can land slightly below 0.4.
                m_color_multiplier -= Time.deltaTime / 2.0f;
                m_background_mat.color = new Color(m_base_background_color.r * m_color_multiplier, 
                                                   m_base_background_color.g * m_color_multiplier, 
                                                   m_base_background_color.b * m_color_multiplier, 
                                                   1.0f);
                for (int i = 0; i < m_foregrounds_rends.Length; i++) {
                    if (m_foregrounds_rends[i].name.StartsWith("foreground")) {
                        m_foregrounds_rends[i].material.color = new Color(m_base_foreground_colors[i].r * m_color_multiplier, 
                                                                           m_base_foreground_colors[i].g * m_color_multiplier, 
                                                                           m_base_foreground_colors[i].b * m_color_multiplier, 
                                                                           1.0f);
                    }
                }

                // The beams brighten as the scene darkens, reaching an alpha of about 0.6 at
                // FADE_LEVEL.
                fade_lightbeams(1.0f - m_color_multiplier);
            } else {
                // Once the scene is dark, twinkles start even before the fade window ends.
                m_twinkle_timer -= Time.deltaTime;
                if (m_twinkle_timer <= 0.0f) {
                    // Random offsets of -384 to 383 in x and -512 to 511 in y around the ball, 200
                    // units nearer on z. Parenting each twinkle to the motion guide makes it
                    // follow the ball.
                    Vector3 pos = m_motionguide.position + new Vector3((float)Random.Range(-384, 384), (float)Random.Range(-512, 512), -200.0f);
                    GameObject twinkle = Instantiate(m_twinkle_prefab, pos, Quaternion.identity) as GameObject;
                    twinkle.transform.parent = m_motionguide;
                    m_twinkle_timer = TWINKLE_TIME;
                }
            }
        } else if (m_timer <= BALL_RETURN_TIME) {
            // send the ball back home
            if (!has_started_returning) {
                // Runs once per effect: the music stops and the motion guide tweens back to its
                // starting local position over 2 seconds, matching the time left.
                has_started_returning = true;

                game_manager.world_audio_script.stop_stream(channel_properties);
                GoTweenConfig config = new GoTweenConfig()
                             .setEaseType(GoEaseType.ExpoInOut)
                             .localPosition(new Vector3(0.0f, 0.0f, 0.0f), false);
                Go.to(m_motionguide, 2.0f, config);
            }

            if (m_color_multiplier < 1.0f) {
                // Brightens at the same rate and is clamped at 1.0. From 0.4 this takes about 1.2
                // seconds, so it finishes before m_timer reaches zero.
                m_color_multiplier += Time.deltaTime / 2.0f;
                if (m_color_multiplier > 1.0f) {
                    m_color_multiplier = 1.0f;
                }
                m_background_mat.color = new Color(m_base_background_color.r * m_color_multiplier, 
                                                   m_base_background_color.g * m_color_multiplier, 
                                                   m_base_background_color.b * m_color_multiplier, 
                                                   1.0f);
                for (int i = 0; i < m_foregrounds_rends.Length; i++) {
                    if (m_foregrounds_rends[i].name.StartsWith("foreground")) {
                        m_foregrounds_rends[i].material.color = new Color(m_base_foreground_colors[i].r * m_color_multiplier, 
                                                                           m_base_foreground_colors[i].g * m_color_multiplier, 
                                                                           m_base_foreground_colors[i].b * m_color_multiplier, 
                                                                           1.0f);
                    }
                }

                fade_lightbeams(1.0f - m_color_multiplier);
            }
        } else {
            // disco ball is active
            m_twinkle_timer -= Time.deltaTime;
            if (m_twinkle_timer <= 0.0f) {
                Vector3 pos = m_motionguide.position + new Vector3((float)Random.Range(-384, 384), (float)Random.Range(-512, 512), -200.0f);
                GameObject twinkle = Instantiate(m_twinkle_prefab, pos, Quaternion.identity) as GameObject;
                twinkle.transform.parent = m_motionguide;
                m_twinkle_timer = TWINKLE_TIME;
            }
        }
    }

    /// <summary>
    /// Restores the scene if the object is destroyed without end_disco_effect; after
    /// end_disco_effect, the restored flag makes this call return at once.
    /// </summary>
    void OnDestroy()
    {
        sm_active = false;
        restore_background();
    }

    /// <summary>
    /// Creates DISCO_LIGHTS_NUM lights under the motion guide. Offsets of -512 to 511 are divided
    /// per axis by this object's local scale, so 300 with a scale of 2 becomes 150. Each light's
    /// own scale is then multiplied by a random 0.15 to 1.0.
    /// </summary>
    private void spawn_disco_lights()
    {
        for (int i = 0; i < DISCO_LIGHTS_NUM; ++i) {
            disco_lights[i] = (Instantiate(m_disco_light) as GameObject).transform;
            disco_lights[i].parent = m_motionguide;

            disco_lights[i].localPosition = new Vector3(Random.Range(-512, 512) / m_transform.localScale.x,
                                                        Random.Range(-512, 512) / m_transform.localScale.y,
                                                        20.0f / m_transform.localScale.z);

            float scale = Random.Range(0.15f, 1.0f);
            disco_lights[i].localScale *= scale;
        }
    }

    /// <summary>
    /// Sets a white tint with the given alpha on every child of m_lightbeams; each child needs a
    /// tk2dSprite component.
    /// </summary>
    private void fade_lightbeams(float alpha)
    {
        foreach (Transform child in m_lightbeams) {
            tk2dSprite sprite = child.GetComponent<tk2dSprite>();
            sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
        }
    }    

    /// <summary>
    /// Callback from sound_player after loading. It takes the loaded clip and starts the stream
    /// with the properties already set in Start.
    /// </summary>
    public void finished_loading()
    {
        m_audio_clip = GetComponent<sound_player>().get_audio_clip();
        channel_properties.audio_clip = m_audio_clip;
        game_manager.world_audio_script.play_stream(channel_properties);
    }
}
