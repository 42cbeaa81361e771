/// <summary>
/// Defines on which update kind the tween timeline will update
/// </summary>
public enum GoUpdateType
{
	/// <summary>Normal Update call</summary>
	Update,
	/// <summary>LateUpdate call</summary>
	LateUpdate,
	/// <summary>FixedUpdate call</summary>
	FixedUpdate,
	/// <summary>Update that ignores the time scale</summary>
	TimeScaleIndependentUpdate,
}
