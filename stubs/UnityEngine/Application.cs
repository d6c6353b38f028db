// Stand-in for UnityEngine.Application on an Android device: platform facts, the data folder, and the
// network state, which the host sets through Host.
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Platforms (values as in the engine).
	/// </summary>
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	/// <summary>
	/// How the device reaches the internet.
	/// </summary>
	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	/// <summary>
	/// Kinds of log messages.
	/// </summary>
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	/// <summary>
	/// The running application.
	/// </summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static string dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");

		/// <summary>
		/// Raised for every message written through Debug.
		/// </summary>
		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>
		/// A folder for saved data (created on first use); the host may point it elsewhere.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			internal set { dataPath = value; }
		}

		/// <summary>
		/// The network state the host set (by default a local network).
		/// </summary>
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Logs the URL instead of opening a browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}
}
