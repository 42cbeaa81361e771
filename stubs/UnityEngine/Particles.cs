// Stand-in for Unity's ParticleSystem (Shuriken): no particles are drawn; it keeps its settings and tracks playing and
// alive state over game time (duration, loop, and the start lifetime of emitted particles).
namespace UnityEngine
{
	/// <summary>
	/// Nothing is simulated: a fresh Play adds one particle when emission is on, Emit adds its
	/// count and Clear zeroes them. A system stays alive while playing, or for startLifetime after
	/// an Emit or after a Stop while playing.
	/// </summary>
	public class ParticleSystem : Component
	{
		bool m_playing;
		float m_start;
		float m_alive_until = float.NegativeInfinity;

		public ParticleSystem() { }

		void Awake()
		{
			m_playing = false;
			if (playOnAwake) Play(false);
		}

		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public float startRotation { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public int particleCount { get; private set; }

		public bool isPlaying
		{
			get
			{
				if (m_playing && !loop && Time.time - m_start >= duration) Stop(false);
				return m_playing;
			}
		}
		public bool isStopped { get { return !isPlaying && !IsAlive(false); } }

		// Seconds into the current cycle.
		public float time
		{
			get
			{
				if (!isPlaying) return 0f;
				float t = Time.time - m_start;
				return loop && duration > 0f ? t % duration : t;
			}
		}

		ParticleSystem[] Systems(bool with_children)
		{
			if (!with_children || (object)gameObject == null) return new[] { this };
			return GetComponentsInChildren<ParticleSystem>();
		}

		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				if (p.isPlaying || (p.particleCount > 0 && Time.time < p.m_alive_until)) return true;
			return false;
		}

		public void Emit(int count)
		{
			particleCount += count;
			m_alive_until = Time.time + startLifetime;
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_playing) continue;
				p.m_playing = true;
				p.m_start = Time.time;
				if (p.enableEmission) p.particleCount++;
			}
		}

		// Stops emitting; particles already out live on for their lifetime.
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_playing && p.particleCount > 0) p.m_alive_until = Time.time + p.startLifetime;
				p.m_playing = false;
			}
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				p.particleCount = 0;
		}
	}
}
