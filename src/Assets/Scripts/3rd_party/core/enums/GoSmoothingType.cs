/// <summary>
/// Smoothing type.
/// </summary>
public enum GoSmoothingType
{
	Lerp,
	Slerp,
}
