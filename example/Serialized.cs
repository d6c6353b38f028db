using System;
using System.Reflection;

namespace Example
{
	/// <summary>
	/// Sets serialized fields the way Unity's deserializer fills them from the scene and asset
	/// files: private [SerializeField] fields of the game's assets and components have no setter.
	/// </summary>
	public static class Serialized
	{
		#region Methods

		/// <summary>
		/// Sets the instance field named <paramref name="field"/>, declared on the target's type or
		/// one of its base types, and returns the target so calls can be chained.
		/// </summary>
		/// <exception cref="ArgumentException">No such field exists.</exception>
		public static T Set<T>(this T target, string field, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var info = type.GetField(field, flags);
				if (info != null)
				{
					info.SetValue(target, value);
					return target;
				}
			}

			throw new ArgumentException("No field '" + field + "' in " + target.GetType().Name + ".", "field");
		}

		#endregion
	}
}
