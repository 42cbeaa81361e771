// Stand-in for the tk2d sprite animation library and its clips. A library that holds clips answers with them (an unknown
// name gives null); a blank placeholder library (what Resources.Load gives when there is no file) answers any name with a
// one-frame clip of that name at 30 fps that plays once, made on first request and kept so its clip id stays the same.
using System.Collections.Generic;

public class tk2dSpriteAnimation : UnityEngine.Object
{
	public tk2dSpriteAnimationClip[] clips;

	private List<tk2dSpriteAnimationClip> m_blank_clips;

	private bool is_blank
	{
		get { return clips == null || clips.Length == 0; }
	}

	public int GetClipIdByName(string name)
	{
		if (!is_blank)
		{
			for (int i = 0; i < clips.Length; ++i)
				if (clips[i] != null && clips[i].name == name)
					return i;
			return -1;
		}
		if (m_blank_clips == null)
			m_blank_clips = new List<tk2dSpriteAnimationClip>();
		int id = m_blank_clips.FindIndex(c => c.name == name);
		if (id < 0)
		{
			m_blank_clips.Add(new tk2dSpriteAnimationClip(name, 1, 30f, tk2dSpriteAnimationClip.WrapMode.Once));
			id = m_blank_clips.Count - 1;
		}
		return id;
	}

	public tk2dSpriteAnimationClip GetClipById(int id)
	{
		if (id < 0)
			return null;
		if (!is_blank)
			return id < clips.Length ? clips[id] : null;
		return m_blank_clips != null && id < m_blank_clips.Count ? m_blank_clips[id] : null;
	}

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return GetClipById(GetClipIdByName(name));
	}
}

public class tk2dSpriteAnimationClip
{
	// Loop repeats the frames until stopped; Once ends on the last frame and raises the completion delegate.
	public enum WrapMode { Loop, Once }

	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationClip()
	{
	}

	public tk2dSpriteAnimationClip(string name, int frame_count, float fps, WrapMode wrap_mode)
	{
		this.name = name;
		frames = new tk2dSpriteAnimationFrame[frame_count];
		for (int i = 0; i < frame_count; ++i)
			frames[i] = new tk2dSpriteAnimationFrame();
		this.fps = fps;
		wrapMode = wrap_mode;
	}
}

// One frame of a clip (nothing is drawn, so it holds nothing).
public class tk2dSpriteAnimationFrame
{
}
