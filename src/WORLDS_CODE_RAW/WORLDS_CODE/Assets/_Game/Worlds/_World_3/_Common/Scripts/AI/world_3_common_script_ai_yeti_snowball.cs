/*
 * A yeti's snowball flies along a curved three-point path toward a target cannon and reports the
 * outcome back to the yeti. launch plays the flying sound, builds the spline and starts a linear
 * position tween whose duration scales with the start-to-end distance. Update turns the snowball
 * toward its direction of travel each frame. The flight ends in one of three ways. Colliding with
 * the player kills them unless auto pilot is active. Touching a cannon, barrel or start cannon
 * trigger counts as a hit. Or the tween completes and reach_target_cannon runs. Each way
 * deactivates the object.
 */
using System;
using UnityEngine;
public class world_3_common_script_ai_yeti_snowball : MonoBehaviour
{
    /// <summary>
    /// Tween duration is distance times this value, so a 1000-unit throw takes 1 s.
    /// </summary>
    const float SNOWBALL_MOVE_SPEED = 0.001f;

    public ParticleSystem m_snow_explosion_particles_prefab;

    public AudioClip m_audio_flying;
    public AudioClip m_audio_hit;
    worlds_common_script_audio_manager.channel_properties channle_properties_flying = new worlds_common_script_audio_manager.channel_properties();

    /// <summary>
    /// Static, so one explosion instance is shared by all snowballs; the first snowball to start
    /// creates it from its prefab, and the rest reuse it.
    /// </summary>
    static ParticleSystem ms_snow_explosion_particles;

    worlds_common_cannon m_target_cannon;
    /// <summary>
    /// Added to the target cannon's position both for the path's end point and for the hit test in
    /// reach_target_cannon.
    /// </summary>
    Vector3 cannon_attach_offset = new Vector3(0, 50, -2);
    GoTween m_throw_path_tween;

    Vector3 m_last_position = Vector3.zero;
    world_3_common_script_ai_yeti_enemy m_yeti;
    public world_3_common_script_ai_yeti_enemy yeti
    {
        get { return m_yeti; }
        set { m_yeti = value; }
    }
    // Use this for initialization
    void Start()
    {

        if (ms_snow_explosion_particles == null)
        {
            ms_snow_explosion_particles = Instantiate(m_snow_explosion_particles_prefab, Vector3.zero, Quaternion.identity) as ParticleSystem;
            ms_snow_explosion_particles.transform.eulerAngles = new Vector3(180, 0, 0);
            ms_snow_explosion_particles.transform.localScale = m_snow_explosion_particles_prefab.transform.localScale;
            ms_snow_explosion_particles.gameObject.SetActive(false);
        }

        // With sound in use, the clip arrives later through load_complete; otherwise the assigned
        // clip is used at once. Both paths then set up the channel as a single-channel sound
        // effect.
        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            channle_properties_flying.audio_clip = m_audio_flying;
        }
        channle_properties_flying.is_sound_effect = true;
        channle_properties_flying.single_channel = true;
    }
    void Update()
    {
        // Once the yeti is dead, the collider is switched off so this snowball raises no further
        // collisions or triggers.
        if (yeti.is_dead)
        {
            collider.enabled = false;
        }
        // Vector3.Angle is unsigned, from 0 to 180, measured between left and the movement since
        // last frame; for example, straight-down movement gives 90. Facing right adds 180.
        float rotation_z = Vector3.Angle(Vector3.left, transform.position - m_last_position);

        if (yeti.facing_direction == constants.DIRECTION.LEFT)
        {
            transform.localEulerAngles = new Vector3(0, 0, rotation_z);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 0, 180 + rotation_z);
        }

        m_last_position = transform.position;

        // show the snowball now that we're fairly confident that the tween has fired
        if (renderer.enabled == false)
        {
            renderer.enabled = true;
        }
    }
    public void load_complete()
    {
        m_audio_flying= GetComponent<sound_player>().get_audio_clip();
        channle_properties_flying.audio_clip = m_audio_flying;
    }

    void OnCollisionEnter(Collision collision_info)
    {
        if ( collision_info.gameObject.CompareTag("Player") && !worlds_common_auto_pilot.sm_active )
        {
            debug_velvevio.log("killed by Yeti snowball.");
            worlds_common_player.flurry_death_params param;
            param.world_number = ( (int)game_manager.get_current_world()).ToString();
            param.level_number = ((int)game_manager.get_current_level()).ToString();
            param.cause_of_death_number = constants.FLURRY_CAUSE_OF_DEATH_VALUES[(int)constants.FLURRY_CAUSE_OF_DEATH.SNOWBALL];
            param.cannon_number = game_manager.current_level_manager.all_cannons.IndexOf(game_manager.current_level_manager.player_script.m_last_attached_cannon).ToString() ;
            game_manager.current_level_manager.player_script.kill_player(param, false);

            yeti.snowball_killed_player();
        }
        // Any collision deactivates the snowball, not only one with the player.
        gameObject.SetActive(false);
    }
    void OnTriggerEnter(Collider collider_info)
    {
        // snowball has hit one of our cannons
        if (collider_info.gameObject.CompareTag("cannon") || collider_info.gameObject.CompareTag("barrel") || collider_info.gameObject.CompareTag("start_cannon"))
        {
            if (m_throw_path_tween != null)
            {
                // Destroying the path tween ends the flight here, instead of letting it run on to
                // its completion callback.
                m_throw_path_tween.destroy();
            }
            game_manager.world_audio_script.stop(channle_properties_flying);
            yeti.snowball_hit();
            gameObject.SetActive(false);
        }
    }

    public void launch(worlds_common_cannon target_cannon)
    {


        game_manager.world_audio_script.play(channle_properties_flying);

        m_target_cannon = target_cannon;
        // The path ends 500 units below the offset cannon point.
        float y_spline_mod = -500;
        Vector3[] spline = new Vector3[3];
        spline[0] = transform.position;
        spline[2] = m_target_cannon.transform.position + cannon_attach_offset + new Vector3(0, y_spline_mod, 0);
        float x_dist = (spline[2].x - spline[0].x);
        float y_dist = (spline[2].y - spline[0].y);
        Vector3 mid_point = new Vector3();
        // Both outer branches are the same, so only the sign of y_dist picks the midpoint. If the
        // end is higher, the midpoint takes the start x and the end y plus 500. Otherwise it takes
        // the end x and the start y.
        if (x_dist > 0)
        {
            if (y_dist > 0)
            {
                mid_point.x = spline[0].x;
                mid_point.y = spline[2].y - y_spline_mod;
            }
            else
            {
                mid_point.x = spline[2].x;
                mid_point.y = spline[0].y;
            }
        }
        else
        {
            if (y_dist > 0)
            {
                mid_point.x = spline[0].x;
                mid_point.y = spline[2].y - y_spline_mod;
            }
            else
            {
                mid_point.x = spline[2].x;
                mid_point.y = spline[0].y;
            }
        }
        // The midpoint keeps the start's z, while the end carries the offset's z of -2.
        mid_point.z = spline[0].z;

        // use the x_dist to create a curve (just increase the height by some percent relative distance)
        mid_point.y = mid_point.y + Mathf.Abs((x_dist) * 0.4f);
        spline[1] = mid_point;
        GoTweenConfig mTweenConfig = new GoTweenConfig()
                    .positionPath(new GoSpline(spline), false)
                    .onComplete(c =>
                        {
                            reach_target_cannon();
                        }
                    ).setEaseType(GoEaseType.Linear);
        // This is the straight start-to-end distance, not the curve length; the example above
        // gives 1000, so the tween takes 1 s.
        float move_distance = Vector3.Distance(spline[0], spline[spline.Length - 1]);
        m_throw_path_tween = Go.to(transform, move_distance * SNOWBALL_MOVE_SPEED, mTweenConfig);
        // Resets the last position so the first Update angle is measured from the launch point.
        m_last_position = transform.position;
    }
    void reach_target_cannon()
    {
        m_throw_path_tween.destroy();

        // The shared explosion is placed at the cannon itself, not at the snowball's final
        // position.
        ms_snow_explosion_particles.transform.position = m_target_cannon.transform.position;
        ms_snow_explosion_particles.gameObject.SetActive(true);
        gameObject.SetActive(false);
        // check current proximity to target cannon
        if (m_target_cannon.is_player_attached)
        {
            BoxCollider target_collider = m_target_cannon.transform.GetComponent<BoxCollider>();
            SphereCollider this_collider = GetComponent<SphereCollider>();
            Vector3 target_position = m_target_cannon.transform.position + cannon_attach_offset;
            if (target_collider != null && this_collider != null)
            {
                // Each axis hits if its margin is under 1.25 times the sphere radius plus half the
                // box size. For example, a radius of 20 and a box of 100 give a limit of 75, so
                // margins of 60 and 80 are a miss.
                float x_margin = Mathf.Abs(target_position.x - transform.position.x);
                float y_margin = Mathf.Abs(target_position.y - transform.position.y);
                if (x_margin < (this_collider.radius * 1.25f) + (target_collider.size.x / 2.0f))
                {
                    if (y_margin < (this_collider.radius * 1.25f) + (target_collider.size.y / 2.0f))
                    {
                        yeti.snowball_hit();
                    }
                    else
                    {
                        yeti.snowball_miss();
                    }
                }
                else
                {
                    yeti.snowball_miss();
                }
            }
        }

        // The flying sound stops only after the outcome has been reported, on every ending that
        // reaches this method.
        game_manager.world_audio_script.stop(channle_properties_flying);

    }

}
