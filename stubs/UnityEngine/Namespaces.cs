// Stand-in for engine namespaces the code imports without using any of their members; each only has to exist.
namespace UnityEngine.Assertions
{
	/// <summary>
	/// Placeholder so that the namespace exists.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}

namespace UnityEngine.Networking
{
	/// <summary>
	/// Placeholder so that the namespace exists.
	/// </summary>
	internal static class NamespacePlaceholder
	{
	}
}
