using UnityEngine;

// Loads the clips named in its inspector slots from Resources and hands them to the other scripts on its object.
public class sound_player : MonoBehaviour
{
	// Names of the clips under Resources; none leaves a slot empty.
	public enum sound_clip
	{
		none,
		button_press,
		daily_gift_fanfare,
		daily_gift_spin
	}

	public delegate void call_back_delegate();

	public bool using_sound = true;

	public sound_clip m_clip_name = sound_clip.none;
	public sound_clip m_secondary_clip_name = sound_clip.none;
	public sound_clip m_third_clip_name = sound_clip.none;
	public sound_clip m_fourth_clip_name = sound_clip.none;

	private AudioClip[] m_clips = new AudioClip[4];

	// Loads the four slots' clips, then calls back; loading again picks up changed names.
	public void load( call_back_delegate call_back )
	{
		m_clips = new AudioClip[]
		{
			load_clip( m_clip_name ),
			load_clip( m_secondary_clip_name ),
			load_clip( m_third_clip_name ),
			load_clip( m_fourth_clip_name )
		};

		if ( call_back != null )
		{
			call_back();
		}
	}

	public AudioClip get_audio_clip()
	{
		return m_clips[0];
	}

	public AudioClip get_second_audio_clip()
	{
		return m_clips[1];
	}

	public AudioClip get_third_audio_clip()
	{
		return m_clips[2];
	}

	public AudioClip get_fourth_audio_clip()
	{
		return m_clips[3];
	}

	private static AudioClip load_clip( sound_clip clip_name )
	{
		if ( clip_name == sound_clip.none )
		{
			return null;
		}
		return Resources.Load( clip_name.ToString(), typeof( AudioClip ) ) as AudioClip;
	}
}
