/*
 * Projectile thrown by the penguin enemy. It kills the player on collision or trigger contact
 * unless auto-pilot is active. Its looping sound plays only while it is on screen. Awake fills the
 * audio channel properties with a clip, either once sound_player finishes loading (load_complete)
 * or straight from the inspector field. Each frame Update passes these properties and the previous
 * on-screen flag to the world audio manager, and OnDestroy stops the channel.
 */
using UnityEngine;
public class world_3_common_script_ai_penguin_boomerang : worlds_common_ai_enemy_projectile
{
    public AudioClip m_audio_pinguinito_boomerang;
    private float m_sprite_hlaf_size;
    private bool m_is_on_screen;
    /// <summary>
    /// Static, so every boomerang shares one set of channel properties, and each Awake overwrites
    /// its clip and flags.
    /// </summary>
    private static worlds_common_script_audio_manager.channel_properties ms_channle_properties = new worlds_common_script_audio_manager.channel_properties();
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        m_name = "penguin boomerang";
        m_move_speed = 0.0011f;
        // Half the renderer's height, passed to the audio manager's on-screen check on every
        // Update.
        m_sprite_hlaf_size = renderer.bounds.size.y / 2;

        ms_channle_properties.single_channel = false;
        ms_channle_properties.is_loop = true;
        if( GetComponent<sound_player>().using_sound)
        {
            // The clip is assigned later by load_complete, so until that callback runs the shared
            // properties keep whatever clip they held before.
            GetComponent<sound_player>().load(load_complete);
        }
        else
        {
            ms_channle_properties.audio_clip = m_audio_pinguinito_boomerang;
        }
    }

    public void load_complete()
    {
        ms_channle_properties.audio_clip = GetComponent<sound_player>().get_audio_clip();
    }

    protected override void OnCollisionEnter(Collision collision_info)
    {
        if(collision_info.gameObject.CompareTag("Player")  && !worlds_common_auto_pilot.sm_active )
        {
            handle_player_kill(constants.FLURRY_CAUSE_OF_DEATH.PINGUINITO_WEAPON);
        }
    }
    protected override void OnTriggerEnter(Collider collider )
    {
   
        if( collider.gameObject.CompareTag("Player")  && !worlds_common_auto_pilot.sm_active )
        {
            handle_player_kill(constants.FLURRY_CAUSE_OF_DEATH.PINGUINITO_WEAPON);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (game_manager.is_initialized && Application.isLoadingLevel == false)
        {
            // The returned flag is stored and handed back on the next frame.
            m_is_on_screen = game_manager.world_audio_script.update_on_screen_only_sound(transform.position, ms_channle_properties, m_is_on_screen, m_sprite_hlaf_size);
        }
    }
    void OnDestroy()
    {
        enabled = false;
        // The same guard as Update: nothing is sent to the audio manager before game_manager is
        // initialized or while a level is loading.
        if (game_manager.is_initialized && Application.isLoadingLevel == false)
        {
            game_manager.world_audio_script.stop(ms_channle_properties);
        }
    }
}
