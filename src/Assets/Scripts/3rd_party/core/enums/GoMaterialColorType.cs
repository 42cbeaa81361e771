/// <summary>
/// Material color type.
/// </summary>
public enum GoMaterialColorType
{
	Color,
	SpecColor,
	Emission,
	ReflectColor,
}
