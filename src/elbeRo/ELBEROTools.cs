namespace elbeRo
{
	/// <summary>
	/// Platform information.
	/// </summary>
	public static class ELBEROTools
	{
		/// <summary>
		/// Gets the iOS version as major.minor, or 0 on other platforms. This build targets Android.
		/// </summary>
		public static float iOSVersion
		{
			get { return 0f; }
		}
	}
}
