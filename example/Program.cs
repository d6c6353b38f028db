using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The console host: plays Unity's part for the game. It points the save folder at ./save
	/// (or the first argument), builds the game data and the scene, runs frames and reads one
	/// command a line from standard input:
	/// <list type="bullet">
	/// <item>tap NAME: taps the first active object with that name, which may be preceded by
	/// its parents' names, e.g. "CatHouse/Enclosure1/FoodBowl"</item>
	/// <item>escape: presses the back key</item>
	/// <item>wait SECONDS: lets that much game time pass</item>
	/// <item>set NAME VALUE: moves the slider with that name to the value</item>
	/// <item>quit (or the end of the input): quits</item>
	/// </list>
	/// After each command, and once at start, it lets the screen settle and prints it: the
	/// current menu, the open dialogs, the text of every active Text and slider, the guests,
	/// bowls and dirt of each enclosure in use, and the buttons that take a tap.
	/// </summary>
	public static class Program
	{
		#region Constants

		/// <summary>
		/// The length of one frame, in seconds.
		/// </summary>
		private const float FrameTime = 1f / 30f;

		/// <summary>
		/// The time run after each command, enough for the shutter and the dialogs to finish
		/// their animations.
		/// </summary>
		private const float SettleTime = 0.6f;

		#endregion

		#region Methods

		private static void Main(string[] args)
		{
			var savePath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
			Directory.CreateDirectory(savePath);
			Host.SetPersistentDataPath(savePath);

			var scene = GameScene.Build(GameData.Create());
			Run(SettleTime);
			Print(scene);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}

				Console.WriteLine("> " + line);
				var words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				var argument = words.Length > 1 ? words[1].Trim() : "";
				if (words[0] == "quit")
				{
					break;
				}

				if (Execute(words[0], argument))
				{
					Run(SettleTime);
					Print(scene);
				}
			}

			Host.Quit();
		}

		/// <summary>
		/// Runs one command; false (after printing why) when there was nothing to do.
		/// </summary>
		private static bool Execute(string command, string argument)
		{
			switch (command)
			{
				case "tap":
					var target = GameScene.Find(argument);
					if (!target)
					{
						Console.WriteLine("error: no active object named '" + argument + "'");
						return false;
					}

					if (!Host.Click(target))
					{
						Console.WriteLine("(nothing on '" + argument + "' takes a tap)");
					}
					return true;

				case "escape":
					Host.PressKey(KeyCode.Escape);
					Host.RunFrame(FrameTime);
					return true;

				case "wait":
					float seconds;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						Console.WriteLine("error: wait needs a number of seconds");
						return false;
					}

					Run(seconds);
					return true;

				case "set":
					var parts = argument.Split(' ');
					float value;
					var slider = parts.Length == 2 ? GameScene.Find(parts[0]) : null;
					if (!slider || !slider.GetComponent<Slider>() ||
						!float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					{
						Console.WriteLine("error: set needs the name of an active slider and a value");
						return false;
					}

					slider.GetComponent<Slider>().value = value;
					return true;

				default:
					Console.WriteLine("error: unknown command '" + command + "' (tap NAME, escape, wait SECONDS, set SLIDER VALUE, quit)");
					return false;
			}
		}

		/// <summary>
		/// Runs frames until the time has passed.
		/// </summary>
		private static void Run(float seconds)
		{
			for (float time = 0f; time < seconds; time += FrameTime)
			{
				Host.RunFrame(FrameTime);
			}
		}

		/// <summary>
		/// Prints what the screen shows, in the order of the user interface's hierarchy, then the
		/// enclosures in use.
		/// </summary>
		private static void Print(GameScene scene)
		{
			var screen = new StringBuilder();
			var menu = scene.MenuManager.CurrentMenu;
			screen.Append("== menu: ").Append(menu ? menu.name : "none");

			var dialogs = new StringBuilder();
			foreach (var dialog in scene.Dialogs)
			{
				if (dialog.gameObject.activeSelf)
				{
					dialogs.Append(' ').Append(dialog.name);
				}
			}
			screen.Append(" | dialogs:").Append(dialogs.Length > 0 ? dialogs.ToString() : " none");
			if (scene.ShutterMask.transform.GetChild(0).gameObject.activeSelf)
			{
				screen.Append(" | shutter closed");
			}
			screen.AppendLine();

			foreach (var text in scene.Canvas.GetComponentsInChildren<Text>(false))
			{
				screen.Append("   ").Append(text.name).Append(": ").AppendLine(text.text);
			}

			foreach (var slider in scene.Canvas.GetComponentsInChildren<Slider>(false))
			{
				screen.Append("   ").Append(slider.name).Append(": ")
					.AppendLine(slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			}

			// The world: each enclosure the player can use, with its guests, bowls and dirt.
			foreach (var enclosure in scene.Enclosures.Concat(scene.CatEnclosures))
			{
				var record = enclosure.Record;
				if (record != null && record.IsUnlocked && enclosure.Building.Controller.Record.IsUnlocked)
				{
					screen.Append("   ").Append(enclosure.Building.name).Append('/').Append(enclosure.name)
						.Append(": ").Append(record.IsEmpty ? "no guests" : "guests of " + record.Mission.Id)
						.Append(", food ").Append(record.FoodBowlState).Append(", water ").Append(record.WaterBowlState)
						.AppendLine(record.IsDirty ? ", dirty" : ", clean");
				}
			}

			screen.Append("   buttons:");
			foreach (var button in scene.Canvas.GetComponentsInChildren<UGUIEventListener>(false))
			{
				if (button.Interactable)
				{
					screen.Append(' ').Append(button.name);
				}
			}

			Console.WriteLine(screen.AppendLine().ToString());
		}

		#endregion
	}
}
