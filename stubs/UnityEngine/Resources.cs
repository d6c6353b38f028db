// Stand-in for UnityEngine.Resources: assets by name, as the host registered them (Host.RegisterResource).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Loads assets by their path in a Resources folder.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// The asset registered under the path, or null.
		/// </summary>
		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out var asset) && asset ? asset : null;
		}

		/// <summary>
		/// The asset registered under the path if it is of the type, otherwise null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}
	}
}
