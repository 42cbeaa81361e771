// Stand-in for Unity's AudioSource and AudioClip: nothing is heard; a source plays (isPlaying) from Play() until Stop/Pause,
// or, when not looping, until its clip's length has passed in game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; private set; }
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_start;
		float m_offset;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool bypassEffects { get; set; }
		public bool bypassListenerEffects { get; set; }
		public bool bypassReverbZones { get; set; }

		void Awake()
		{
			m_playing = false;
			if (playOnAwake && clip != null) Play();
		}

		float Elapsed { get { return m_offset + (m_playing ? (Time.time - m_start) * pitch : 0f); } }

		public bool isPlaying
		{
			get
			{
				if (m_playing && (clip == null || !loop && Elapsed >= clip.length))
				{
					m_playing = false;
					m_offset = 0f;
				}
				return m_playing;
			}
		}

		// Playback position in seconds.
		public float time
		{
			get
			{
				_ = isPlaying;
				float t = Elapsed;
				return clip != null && clip.length > 0f ? t % clip.length : 0f;
			}
			set { m_offset = value; m_start = Time.time; }
		}

		public void Play()
		{
			if (isPlaying) m_offset = 0f;
			m_playing = clip != null;
			m_start = Time.time;
		}

		public void Pause()
		{
			if (!m_playing) return;
			m_offset = Elapsed;
			m_playing = false;
		}

		public void Stop()
		{
			m_playing = false;
			m_offset = 0f;
		}
	}
}
