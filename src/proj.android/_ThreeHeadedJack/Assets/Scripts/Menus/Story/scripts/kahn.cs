/*
 * Plays a villain intro in the story scene: a growl first, then a second clip 0.6 s later, while
 * the object bobs up and down without end. The clips come from the inspector fields, or, when the
 * sound_player component is in use, from its asynchronous load, and finished_loading then plays
 * the same sequence.
 */
using UnityEngine;
using Prime31;

public class menus_story_begin_script_kahn : MonoBehaviour 
{
    //=============================
    // Private constants
    //=============================
    private const float KHAN_LUAGH_DELAY = 0.6f;

    //=============================
    // Public members 
    //=============================
    public AudioClip m_audio_velvevio_growl;
    public AudioClip m_audio_justine_scream;

    private worlds_common_script_audio_manager.channel_properties channel_justine_khan = new worlds_common_script_audio_manager.channel_properties();
    private worlds_common_script_audio_manager.channel_properties channel_velvevio_growl = new worlds_common_script_audio_manager.channel_properties();

    void Start () 
    {
        channel_justine_khan.single_channel = true;
        channel_velvevio_growl.single_channel = true;
        if (this.GetComponent<sound_player>().using_sound)
        {
            this.GetComponent<sound_player>().load(finished_loading);
        }
        else
        {
            channel_justine_khan.audio_clip = m_audio_justine_scream;
            channel_velvevio_growl.audio_clip = m_audio_velvevio_growl;
            game_manager.world_audio_script.play(channel_velvevio_growl);
            Invoke("play_khan_audio", KHAN_LUAGH_DELAY);
        }

        // Moves 18 units up relative to the start over 1.7 s and ping-pongs with no iteration
        // limit. It starts at once, even while the audio is still loading.
        Go.to(transform, 1.7f, new GoTweenConfig().localPosition(new Vector3(0.0f, 18.0f, 0.0f), true).setIterations(-1, GoLoopType.PingPong));
	}

    private void finished_loading()
    {
        // The first loaded clip goes to the channel played second, and the second loaded clip to
        // the growl played first.
        channel_justine_khan.audio_clip = this.GetComponent<sound_player>().get_audio_clip();
        channel_velvevio_growl.audio_clip = this.GetComponent<sound_player>().get_second_audio_clip();
        game_manager.world_audio_script.play(channel_velvevio_growl);
        // Uses the same delay as the inspector path, so both paths give the same timing.
        Invoke("play_khan_audio", KHAN_LUAGH_DELAY);
    }

    private void play_khan_audio()
    {
        game_manager.world_audio_script.play(channel_justine_khan);
    }
}
