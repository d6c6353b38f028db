// Stand-in for UnityEngine.QualitySettings, Screen and SystemInfo: the quality levels of a default project and
// the values of a plain device (screen size settable through Screen.SetResolution).
using System;

namespace UnityEngine
{
	/// <summary>
	/// The project's quality levels and the current one.
	/// </summary>
	public static class QualitySettings
	{
		internal static readonly string[] DefaultNames = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		internal static string[] levelNames = DefaultNames;
		static int level;

		/// <summary>
		/// Names of the quality levels, lowest first.
		/// </summary>
		public static string[] names
		{
			get { return (string[])levelNames.Clone(); }
		}

		public static int GetQualityLevel()
		{
			return level;
		}

		/// <summary>
		/// Switches to the level, clamped to the existing ones.
		/// </summary>
		public static void SetQualityLevel(int index)
		{
			level = Math.Clamp(index, 0, levelNames.Length - 1);
		}
	}

	/// <summary>
	/// The screen in pixels.
	/// </summary>
	public static class Screen
	{
		public static int width { get; private set; } = 1280;

		public static int height { get; private set; } = 720;

		/// <summary>
		/// Changes the screen size.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>
	/// What the device offers: processor cores from the machine, the rest as a mid-range phone.
	/// </summary>
	public static class SystemInfo
	{
		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}

		/// <summary>
		/// Video memory in megabytes.
		/// </summary>
		public static int graphicsMemorySize
		{
			get { return 512; }
		}

		/// <summary>
		/// Shader capability: 35 is OpenGL ES 3.0.
		/// </summary>
		public static int graphicsShaderLevel
		{
			get { return 35; }
		}

		public static bool supportsRenderTextures
		{
			get { return true; }
		}

		/// <summary>
		/// Every format the engine names is supported.
		/// </summary>
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
		{
			return Enum.IsDefined(typeof(RenderTextureFormat), format);
		}
	}
}
