/// <summary>
/// Look at type.
/// </summary>
public enum GoLookAtType
{
	None,
	/// <summary>Look at next path node</summary>
	NextPathNode,
	/// <summary>Look at target object transform</summary>
	TargetTransform,
}
