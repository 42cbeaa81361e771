// Stand-in for the tk2d animated sprite: plays the clips of its animation library over engine frames (scaled
// Time.deltaTime, in Update, so a disabled sprite or an inactive object holds still).
// Which clips loop: a clip whose wrapMode is Loop repeats until stopped (ClipTimeSeconds keeps growing); any other clip
// ends after frames.Length / fps seconds, then Playing turns false and animationCompleteDelegate(sprite, clipId) is
// called. The clips of a blank placeholder library have one frame and play once. While `anim` is not set, the sprite
// uses a blank library of its own.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public tk2dSpriteAnimation anim;
	public AnimationCompleteDelegate animationCompleteDelegate;

	private tk2dSpriteAnimation m_blank_anim;
	private tk2dSpriteAnimationClip m_clip;
	private int m_clip_id = -1;
	private float m_time;
	private bool m_playing;
	private bool m_paused;

	public bool Playing { get { return m_playing; } }
	public bool Paused { get { return m_paused; } }
	public float ClipTimeSeconds { get { return m_time; } }

	private tk2dSpriteAnimation library
	{
		get
		{
			if (anim != null)
				return anim;
			if (m_blank_anim == null)
				m_blank_anim = new tk2dSpriteAnimation();
			return m_blank_anim;
		}
	}

	// The clip that Play() and PlayFromFrame() use: the current one, else the library's first (a blank library's "default").
	private int current_clip_id
	{
		get
		{
			if (m_clip != null && library.GetClipById(m_clip_id) == m_clip)
				return m_clip_id;
			tk2dSpriteAnimation lib = library;
			return lib.clips != null && lib.clips.Length > 0 ? 0 : lib.GetClipIdByName("default");
		}
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return library.GetClipByName(name);
	}

	public void Play()
	{
		start_clip(current_clip_id, 0f);
	}

	public void Play(string name)
	{
		Play(name, 0f);
	}

	public void Play(string name, float clipStartTime)
	{
		int id = library.GetClipIdByName(name);
		if (id >= 0)
			start_clip(id, clipStartTime);
	}

	public void PlayFromFrame(int frame)
	{
		int id = current_clip_id;
		start_clip(id, frame_time(library.GetClipById(id), frame));
	}

	public void SetFrame(int frame)
	{
		if (m_clip == null)
		{
			m_clip_id = current_clip_id;
			m_clip = library.GetClipById(m_clip_id);
		}
		m_time = frame_time(m_clip, frame);
	}

	public void Pause()
	{
		m_paused = true;
	}

	public void Resume()
	{
		m_paused = false;
	}

	public void Stop()
	{
		m_playing = false;
		m_paused = false;
	}

	public void StopAndResetFrame()
	{
		Stop();
		m_time = 0f;
	}

	// Rebuilds the mesh in tk2d; nothing is drawn here.
	public void ForceBuild()
	{
	}

	private void start_clip(int id, float start_time)
	{
		m_clip_id = id;
		m_clip = library.GetClipById(id);
		m_time = start_time;
		m_playing = m_clip != null;
		m_paused = false;
	}

	private static float frame_time(tk2dSpriteAnimationClip clip, int frame)
	{
		if (clip == null || clip.fps <= 0f)
			return 0f;
		return Mathf.Clamp(frame, 0, clip.frames.Length - 1) / clip.fps;
	}

	private void Update()
	{
		if (!m_playing || m_paused)
			return;
		m_time += Time.deltaTime;
		if (m_clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
			return;
		float duration = m_clip.fps > 0f ? m_clip.frames.Length / m_clip.fps : 0f;
		if (m_time < duration)
			return;
		m_playing = false;
		if (animationCompleteDelegate != null)
			animationCompleteDelegate(this, m_clip_id);
	}
}
