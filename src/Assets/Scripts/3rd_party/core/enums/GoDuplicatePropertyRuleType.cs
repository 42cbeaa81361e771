/// <summary>
/// Duplicate rule types.
/// </summary>
public enum GoDuplicatePropertyRuleType
{
	None,
	RemoveRunningProperty,
	DontAddCurrentProperty
}
