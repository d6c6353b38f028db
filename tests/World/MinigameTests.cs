using System.Collections.Generic;
using Example;
using PetHotel.GameLogic.Minigames;
using UnityEngine;
using Xunit;

namespace Tests.World
{
	/// <summary>
	/// Base of the world tests: the game data, the errors logged, and a player left loaded by a
	/// failed test is shut down so the next one starts without it.
	/// </summary>
	public abstract class WorldTest : EngineTest
	{
		protected readonly GameData data = GameData.Create();
		protected readonly List<string> errors = new List<string>();

		protected WorldTest()
		{
			Application.logMessageReceived += OnLog;
		}

		void OnLog(string message, string stackTrace, LogType type)
		{
			if (type == LogType.Error || type == LogType.Exception) errors.Add(message);
		}

		/// <summary>Builds the game's scene and loads the player, as the main menu's play does.</summary>
		protected GameScene LoadScene()
		{
			var scene = GameScene.Build(data);
			PetHotel.GameLogic.Player.LocalPlayer.Instance.Load();
			return scene;
		}

		public override void Dispose()
		{
			Application.logMessageReceived -= OnLog;
			if (PetHotel.GameLogic.Player.LocalPlayer.Instance.IsInitialized) PetHotel.GameLogic.Player.LocalPlayer.Instance.Shutdown();
			base.Dispose();
		}
	}

	public class MinigameTests : WorldTest
	{
		[Fact]
		public void StartMinigame_ReturnsAndTracksTheNewRuntime()
		{
			var started = new List<MinigameRuntime>();
			System.Action<MinigameRuntime> onStarted = r => started.Add(r);
			MinigameRuntimeManager.OnMinigameStarted += onStarted;
			try
			{
				var runtime = MinigameRuntimeManager.StartMinigame(data.EnclosureMinigame, null);

				Assert.NotNull(runtime);
				Assert.Same(runtime, MinigameRuntimeManager.Current);
				Assert.Equal(new[] { runtime }, started);
				Assert.True(MinigameRuntimeManager.TryGetMinigameRuntime(data.EnclosureMinigame, out var found));
				Assert.Same(runtime, found);
				// Already running: nothing new starts and null comes back.
				Assert.Null(MinigameRuntimeManager.StartMinigame(data.EnclosureMinigame, null));
				Assert.Single(started);
			}
			finally
			{
				MinigameRuntimeManager.OnMinigameStarted -= onStarted;
			}
		}

		[Fact]
		public void StopMinigame_ReenablesThePreviousAndRaisesStopped()
		{
			var other = Object.Instantiate(data.EnclosureMinigame).Set("id", "minigame.other");
			var third = Object.Instantiate(data.EnclosureMinigame).Set("id", "minigame.third");
			var first = MinigameRuntimeManager.StartMinigame(data.EnclosureMinigame, null);
			var second = MinigameRuntimeManager.StartMinigame(other, null);
			var behaviours = Object.FindObjectsOfType<MinigameRuntimeBehaviour>();
			var firstBehaviour = System.Array.Find(behaviours, b => b.Runtime == first);
			Assert.False(firstBehaviour.enabled);
			Assert.Same(second, MinigameRuntimeManager.Current);

			// A third one disables the second; stopping it enables the second again, not the first.
			var thirdRuntime = MinigameRuntimeManager.StartMinigame(third, null);
			var secondBehaviour = System.Array.Find(Object.FindObjectsOfType<MinigameRuntimeBehaviour>(), b => b.Runtime == second);
			Assert.False(secondBehaviour.enabled);
			Assert.True(MinigameRuntimeManager.StopMinigame(thirdRuntime));
			Assert.True(secondBehaviour.enabled);
			Assert.False(firstBehaviour.enabled);
			Host.RunFrame(0.02f);

			var stopped = new List<MinigameRuntime>();
			System.Action<MinigameRuntime> onStopped = r => stopped.Add(r);
			MinigameRuntimeManager.OnMinigameStopped += onStopped;
			try
			{
				Assert.True(MinigameRuntimeManager.StopMinigame(second));
				Host.RunFrame(0.02f);

				Assert.Equal(new[] { second }, stopped);
				Assert.True(firstBehaviour.enabled);
				Assert.Same(first, MinigameRuntimeManager.Current);
				Assert.Single(Object.FindObjectsOfType<MinigameRuntimeBehaviour>());
				// A stopped runtime or a minigame not running cannot be stopped again.
				Assert.False(MinigameRuntimeManager.StopMinigame(second));
				Assert.False(MinigameRuntimeManager.StopMinigame(other));
				Assert.Equal(2, errors.Count);
			}
			finally
			{
				MinigameRuntimeManager.OnMinigameStopped -= onStopped;
			}

			MinigameRuntimeManager.StopAllMinigames();
			Assert.Null(MinigameRuntimeManager.Current);
			Assert.Null(MinigameRuntimeManager.StartMinigame(null, null));
		}
	}
}
