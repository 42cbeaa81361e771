// Stand-in for ootii's message dispatcher: the scripts only import the namespace, so it holds this one type to make
// `using com.ootii.Messages;` compile.
namespace com.ootii.Messages
{
	internal static class ImportedOnly
	{
	}
}
