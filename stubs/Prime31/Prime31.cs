// Stand-in for the Prime31 plugins: the scripts only import the namespace, so it holds this one type to make
// `using Prime31;` compile.
namespace Prime31
{
	internal static class ImportedOnly
	{
	}
}
