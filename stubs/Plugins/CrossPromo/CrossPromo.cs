// Stand-in for the CrossPromo "more games" overlay plug-in. Nothing is drawn or downloaded: it
// keeps the options it was given and its state, and counts as visible while the state is FULL.
using UnityEngine;

namespace CrossPromo
{
	public enum State
	{
		FULL,
		HIDDEN
	}

	public enum PlatformID
	{
		ANDROID
	}

	/// <summary>
	/// Settings of the overlay: app, texts, fonts, canvas order, refresh and links.
	/// </summary>
	public class Options
	{
		public PlatformID platform;
		public string id;
		public string language;
		public bool parentalMode;
		public string textStartButton;
		public string textTitleBanner;
		public string textParentPopup;
		public string textParentButton;
		public Font fontStartButton;
		public Font fontStartButtonCounter;
		public Font fontParentPopup;
		public Font fontParentButton;
		public Font fontParentCounter;
		public Font fontTitleBanner;
		public bool setCanvasOrder;
		public int canvasOrderFull;
		public int canvasOrderStandard;
		public float refreshInterval;
		public string urlFacebookBrowser;
		public string urlFacebookApp;
		public string pathSaveFile;
	}

	public static class CrossPromo
	{
		private static Options options;
		private static State state = State.HIDDEN;

		/// <summary>
		/// True while the full overlay is showing.
		/// </summary>
		public static bool IsVisible
		{
			get { return options != null && state == State.FULL; }
		}

		public static void Init(Options options)
		{
			CrossPromo.options = options;
		}

		public static void SetState(State state)
		{
			CrossPromo.state = state;
		}
	}
}
