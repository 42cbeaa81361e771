/*
 * Plays one looping music track for the level through the shared world audio manager. The clip
 * comes either from a sound_player, which loads it and then calls finished_loading, or straight
 * from m_music_clip. On the loaded path the clip is queued and change_music is scheduled after one
 * clip length. change_music then replays the track and reschedules itself, so the track restarts
 * each time it runs out.
 */
using UnityEngine;

public class worlds_common_script_music : MonoBehaviour
{
    public AudioClip m_music_clip;
    /// <summary>
    /// Delay in seconds until change_music runs; it is overwritten with the clip length before any
    /// Invoke uses it.
    /// </summary>
    private float m_change_music_timer = 9999.0f;
    private float m_music_last_changed_time;
    private worlds_common_script_audio_manager.channel_properties channel_properties_music = new worlds_common_script_audio_manager.channel_properties();
    bool m_is_current_track_is_music = false;

    private void Start()
    {
        common_unused.unused(m_music_last_changed_time);

		common_unused.unused(m_is_current_track_is_music);

        // Load Sound.
        channel_properties_music.single_channel = true;
        channel_properties_music.is_sound_effect = false;
        channel_properties_music.is_loop = true;
        channel_properties_music.volume = 0.7f;
        channel_properties_music.priority = 0;

        // With sound_player in use nothing plays here; playback waits for finished_loading.
        if (GetComponent<sound_player>().using_sound)
        {
            GetComponent<sound_player>().load(finished_loading);
        }
        else
        {
            channel_properties_music.audio_clip = m_music_clip;
            if (m_music_clip != null)
            {
                game_manager.world_audio_script.play_stream(channel_properties_music);

			    // The stream starts even with music disabled, then is faded to zero volume at
			    // once.
			    if (!game_manager.get_is_audio_music_enabled())
			    {
				    game_manager.world_audio_script.fade_stream_channel(0.0f, 0.0f);
			    }
            }

			m_is_current_track_is_music = true;
            m_music_last_changed_time = Time.timeSinceLevelLoad;
        }
    }

    public void stop_music()
    {
        game_manager.world_audio_script.stop_stream();
    }

    public AudioClip get_current_music_clip()
    {
        return channel_properties_music.audio_clip;
    }

    public void finished_loading()
    {
        m_music_clip = GetComponent<sound_player>().get_audio_clip();
        channel_properties_music.audio_clip = m_music_clip;

        if (channel_properties_music.audio_clip != null)
        {
            game_manager.world_audio_script.add_to_queue(channel_properties_music);
            // Both bounds are the clip length, so the delay equals it: a 90-second clip schedules
            // change_music 90 seconds out.
            m_change_music_timer = Random.Range(channel_properties_music.audio_clip.length * 1.0f, channel_properties_music.audio_clip.length * 1.0f);

            // Set up the change timer.
            Invoke("change_music", m_change_music_timer);
            m_music_last_changed_time = Time.timeSinceLevelLoad;
        }

        m_is_current_track_is_music = true;
    }

    // Invoked when the track has played through: start it again if it has stopped, and wait for its next end.
    public void change_music()
    {
        if (!m_is_current_track_is_music || channel_properties_music.audio_clip == null)
        {
            return;
        }

        game_manager.world_audio_script.play(channel_properties_music);
        m_music_last_changed_time = Time.timeSinceLevelLoad;

        m_change_music_timer = channel_properties_music.audio_clip.length;
        // Only a positive length reschedules, so a zero-length clip ends the replay loop.
        if (m_change_music_timer > 0.0f)
        {
            Invoke("change_music", m_change_music_timer);
        }
    }

    public void dont_destroy_on_load()
    {
        // Passing the component keeps its whole game object alive across scene loads.
        DontDestroyOnLoad(this);
    }
}
