// Stand-in for UnityEngine.ScriptableObject: data assets that live outside the scene.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Base class of data assets; OnEnable runs when an instance is created, loaded or instantiated.
	/// </summary>
	public class ScriptableObject : Object
	{
		/// <summary>
		/// Creates an instance and calls its OnEnable.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			var instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Send(instance, "OnEnable");
			return instance;
		}
	}
}
