using System.Collections.Generic;
using System.IO;
using Example;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Player;

namespace Tests.Quests
{
	/// <summary>
	/// Base of the quest and item tests: the example's game data, the local player (shut down
	/// afterwards) and the quest events received, as "started/changed/succeeded questId".
	/// </summary>
	public abstract class GameTest : EngineTest
	{
		protected readonly GameData data;
		protected readonly List<string> events = new List<string>();

		protected static LocalPlayer Player => LocalPlayer.Instance;

		protected GameTest()
		{
			// A player left loaded would make Load do nothing.
			if (Player.IsInitialized)
			{
				Player.Shutdown();
				File.Delete(Path.Combine(dataPath, "player.json"));
			}
			data = GameData.Create();
			var eventSystem = Singleton<EventSystem>.Instance;
			eventSystem.AddListener<QuestStarted>(OnStarted);
			eventSystem.AddListener<QuestChangedEvent>(OnChanged);
			eventSystem.AddListener<QuestSucceeded>(OnSucceeded);
		}

		void OnStarted(QuestStarted e) => events.Add("started " + e.Quest.Settings.Id);
		void OnChanged(QuestChangedEvent e) => events.Add("changed " + e.Quest.Settings.Id);
		void OnSucceeded(QuestSucceeded e) => events.Add("succeeded " + e.Quest.Settings.Id);

		public override void Dispose()
		{
			var eventSystem = Singleton<EventSystem>.Instance;
			eventSystem.RemoveListener<QuestStarted>(OnStarted);
			eventSystem.RemoveListener<QuestChangedEvent>(OnChanged);
			eventSystem.RemoveListener<QuestSucceeded>(OnSucceeded);
			Player.Shutdown();
			data.Destroy();
			base.Dispose();
		}
	}
}
