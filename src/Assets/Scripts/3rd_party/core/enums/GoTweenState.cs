/// <summary>
/// Tween state type.
/// </summary>
public enum GoTweenState
{
	/// <summary>The tween is playing.</summary>
	Running,
	/// <summary>The tween is paused.</summary>
	Paused,
	/// <summary>The tween is completed.</summary>
	Complete,
	/// <summary>The tween has been destroyed.</summary>
	Destroyed
}
