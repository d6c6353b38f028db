// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass, the engine's JNI bridge. There is no Java VM:
// every call is logged and returns the default value; a static object field gives a stand-in object so that
// chained calls go on.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A Java object reached through JNI.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Logs the call and returns default(T).
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			this.Log("Call", methodName, args);
			return default(T);
		}

		/// <summary>
		/// Logs the call of the static method.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			this.Log("CallStatic", methodName, args);
		}

		/// <summary>
		/// Logs the read; an AndroidJavaObject field gives a stand-in object, anything else default(T).
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			this.Log("GetStatic", fieldName, null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(this.className + "." + fieldName) : default(T);
		}

		public void Dispose()
		{
		}

		void Log(string kind, string member, object[] args)
		{
			Debug.Log(string.Format("AndroidJavaObject {0} {1}.{2}{3}", kind, this.className, member, args == null ? "" : "(" + string.Join(", ", args) + ")"));
		}
	}

	/// <summary>
	/// A Java class, for its static members.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
