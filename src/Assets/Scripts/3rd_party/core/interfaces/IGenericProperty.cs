/// <summary>
/// Used to make a property generic
/// </summary>
public interface IGenericProperty
{
	/// <summary>
	/// The name of the property to alter
	/// </summary>
	string propertyName { get; }
}
