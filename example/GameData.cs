using System.Collections.Generic;
using elbeRo;
using elbeRo.Database;
using elbeRo.Statemachine;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Minigames.Statemachine;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.Platform.IAP;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The game's data assets, as the asset files of the project would hold them: the game
	/// settings, the item, quest, minigame, mission and shop databases and the settings of the
	/// dog house and of the cat house. <see cref="Create"/> makes them and registers them where
	/// the game looks them up (Resources.Load and <see cref="Data"/>). Every asset has a fixed id,
	/// so a saved game finds its items, quests and buildings again in the next run. Missing art is
	/// a blank sprite.
	/// </summary>
	public sealed class GameData
	{
		#region Fields

		/// <summary>
		/// The game settings, loadable as the resource "GameSettings".
		/// </summary>
		public GameSettings Settings;

		/// <summary>
		/// The keyed player settings (the Twitter key and secret), loadable as the resource
		/// "RuntimePlayerSettings".
		/// </summary>
		public RuntimePlayerSettings PlayerSettings;

		/// <summary>
		/// The item database: <see cref="Coin"/>, <see cref="CoinBag"/>, <see cref="DogFood"/>,
		/// <see cref="CatFood"/>, <see cref="Treat"/> and <see cref="Toy"/>.
		/// </summary>
		public ItemDatabase Items;

		/// <summary>
		/// A coin (CoinComponent).
		/// </summary>
		public ItemSettings Coin;

		/// <summary>
		/// A reference item: ten of the <see cref="Coin"/>.
		/// </summary>
		public ItemSettings CoinBag;

		/// <summary>
		/// Food for dogs (FoodComponent).
		/// </summary>
		public ItemSettings DogFood;

		/// <summary>
		/// Food for cats (FoodComponent).
		/// </summary>
		public ItemSettings CatFood;

		/// <summary>
		/// A treat for dogs and cats (TreatComponent).
		/// </summary>
		public ItemSettings Treat;

		/// <summary>
		/// A toy, an item without components.
		/// </summary>
		public ItemSettings Toy;

		/// <summary>
		/// The quest database with the quest chains <see cref="Chains"/>.
		/// </summary>
		public QuestDatabase Quests;

		/// <summary>
		/// The quest chains, by their index: 0, the care chain (three quests, cycling); 1, the
		/// hotel chain (one upgrade quest). Their goals cover all eight goal types, and each goal
		/// is one the game reports, the care chain's for the cats a purchase brings.
		/// </summary>
		public QuestChain[] Chains;

		/// <summary>
		/// The minigame database; its enclosure minigame is <see cref="EnclosureMinigame"/>.
		/// </summary>
		public MinigameDatabase Minigames;

		/// <summary>
		/// The minigame played in an enclosure: a statemachine with the one state "Play".
		/// </summary>
		public MinigameSettings EnclosureMinigame;

		/// <summary>
		/// The mission database with <see cref="DogMission"/> and <see cref="CatMission"/>.
		/// </summary>
		public MissionDatabase Missions;

		/// <summary>
		/// A mission: <see cref="Owner"/> leaves <see cref="Dog"/> at the hotel.
		/// </summary>
		public MissionSettings DogMission;

		/// <summary>
		/// A mission: <see cref="Owner"/> leaves <see cref="Cat"/> at the hotel.
		/// </summary>
		public MissionSettings CatMission;

		/// <summary>
		/// The owner of <see cref="DogMission"/> and <see cref="CatMission"/>.
		/// </summary>
		public OwnerSettings Owner;

		/// <summary>
		/// The animal of <see cref="DogMission"/>.
		/// </summary>
		public AnimalSettings Dog;

		/// <summary>
		/// The animal of <see cref="CatMission"/>.
		/// </summary>
		public AnimalSettings Cat;

		/// <summary>
		/// The in-app shop's database: <see cref="CatsUnlock"/> and <see cref="CreditsPack"/>.
		/// </summary>
		public IAPItemDatabase ShopItems;

		/// <summary>
		/// The product that unlocks the cats: it unlocks <see cref="CatBuilding"/>.
		/// </summary>
		public IAPItemSettings CatsUnlock;

		/// <summary>
		/// A pack of credits.
		/// </summary>
		public IAPItemSettings CreditsPack;

		/// <summary>
		/// The dog house: unlocked, two enclosures (the first unlocked, the second locked) and the
		/// upgrade levels <see cref="UpgradeLevels"/>.
		/// </summary>
		public BuildingSettings Building;

		/// <summary>
		/// The upgrade states of <see cref="Building"/>, by level: level 0 is the start state and
		/// unlocked; level 1 costs 100 credits and follows level 0 by a transition. These are the
		/// asset's states; once the building is in the world, the game works on the runtime copies
		/// (BuildingRecord.GetUpgradeState(level)), which alone PlayerRecord.CanUpgradeBuilding
		/// accepts.
		/// </summary>
		public UpgradeState[] UpgradeLevels;

		/// <summary>
		/// The cat house: locked until <see cref="CatsUnlock"/> is bought, and otherwise like the
		/// dog house: two enclosures (the first unlocked, the second locked) and two upgrade
		/// levels.
		/// </summary>
		public BuildingSettings CatBuilding;

		/// <summary>
		/// Every asset made, so that <see cref="Destroy"/> can take them down.
		/// </summary>
		private readonly List<Object> assets = new List<Object>();

		/// <summary>
		/// The data made last.
		/// </summary>
		private static GameData current;

		#endregion

		#region Static Methods

		/// <summary>
		/// Destroys the data made before, if any, then makes every asset and registers the
		/// settings as the resources "GameSettings" and "RuntimePlayerSettings" and the databases
		/// and the buildings with <see cref="Data"/>. Works again after Host.Reset().
		/// </summary>
		public static GameData Create()
		{
			if (current != null)
			{
				current.Destroy();
			}

			var data = new GameData();
			data.CreateItems();
			data.CreateMinigames();
			data.CreateMissions();
			data.CreateShopItems();
			data.CreateBuildings();
			data.CreateQuests();
			data.CreateSettings();
			data.Register();

			current = data;
			return data;
		}

		/// <summary>
		/// Makes a blank sprite of the given size, standing in for missing art.
		/// </summary>
		public static Sprite BlankSprite(string name, int width = 64, int height = 64)
		{
			var sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), Vector2.zero);
			sprite.name = name;
			return sprite;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Destroys every asset of this data; the databases unregister from <see cref="Data"/>.
		/// </summary>
		public void Destroy()
		{
			foreach (var asset in this.assets)
			{
				Object.DestroyImmediate(asset);
			}

			this.assets.Clear();
			if (current == this)
			{
				current = null;
			}
		}

		/// <summary>
		/// The items: a coin and a reference to ten of them, two foods, a treat and a toy.
		/// </summary>
		private void CreateItems()
		{
			this.Coin = this.CreateItem("item.coin", "Item.Coin", 0, 1);
			this.AddComponent<CoinComponent>(this.Coin);

			this.CoinBag = this.CreateItem("item.coinbag", "Item.CoinBag", 0, 10)
				.Set("type", ItemType.Reference)
				.Set("reference", this.Coin);

			this.DogFood = this.CreateItem("item.food.dog", "Item.DogFood", 10, 1);
			this.AddComponent<FoodComponent>(this.DogFood).Set("animalType", AnimalType.Dog);

			this.CatFood = this.CreateItem("item.food.cat", "Item.CatFood", 10, 1);
			this.AddComponent<FoodComponent>(this.CatFood).Set("animalType", AnimalType.Cat);

			this.Treat = this.CreateItem("item.treat", "Item.Treat", 15, 1);
			this.AddComponent<TreatComponent>(this.Treat).Set("animalType", AnimalType.All);

			this.Toy = this.CreateItem("item.toy", "Item.Toy", 25, 1);

			this.Items = this.CreateAsset<ItemDatabase>("ItemDatabase");
			this.Items.Items.AddRange(new[] { this.Coin, this.CoinBag, this.DogFood, this.CatFood, this.Treat, this.Toy });
		}

		/// <summary>
		/// The enclosure minigame: a minigame statemachine with one state.
		/// </summary>
		private void CreateMinigames()
		{
			var play = this.CreateAsset<SerializedState>("Play");
			var graph = this.CreateAsset<MinigameStatemachine>("EnclosureMinigame");
			graph.AddState(play);
			graph.StartState = play;

			this.EnclosureMinigame = this.CreateAsset<MinigameSettings>("EnclosureMinigame")
				.Set("id", "minigame.enclosure")
				.Set("image", BlankSprite("EnclosureMinigame"));
			this.EnclosureMinigame.Statemachine = graph;

			this.Minigames = this.CreateAsset<MinigameDatabase>("MinigameDatabase")
				.Set("enclosureMinigame", this.EnclosureMinigame);
			this.Minigames.Items.Add(this.EnclosureMinigame);
		}

		/// <summary>
		/// Two missions: an owner brings a dog, or a cat.
		/// </summary>
		private void CreateMissions()
		{
			this.Owner = this.CreateIdAsset<OwnerSettings>("owner.0")
				.Set("portrait", BlankSprite("Owner"));
			this.Dog = this.CreateIdAsset<AnimalSettings>("animal.dog")
				.Set("type", AnimalType.Dog)
				.Set("portraitImage", BlankSprite("Dog"));
			this.Cat = this.CreateIdAsset<AnimalSettings>("animal.cat")
				.Set("type", AnimalType.Cat)
				.Set("portraitImage", BlankSprite("Cat"));

			this.DogMission = this.CreateMission(this.Dog);
			this.CatMission = this.CreateMission(this.Cat);

			this.Missions = this.CreateAsset<MissionDatabase>("MissionDatabase");
			this.Missions.Items.Add(this.DogMission);
			this.Missions.Items.Add(this.CatMission);
		}

		/// <summary>
		/// Two products of the in-app shop.
		/// </summary>
		private void CreateShopItems()
		{
			this.CatsUnlock = this.CreateAsset<IAPItemSettings>("pethotel.unlock.cats")
				.Set("sku", "pethotel.unlock.cats");
			this.CreditsPack = this.CreateAsset<IAPItemSettings>("pethotel.credits")
				.Set("sku", "pethotel.credits");

			this.ShopItems = this.CreateAsset<IAPItemDatabase>("IAPItemDatabase");
			this.ShopItems.Items.Add(this.CatsUnlock);
			this.ShopItems.Items.Add(this.CreditsPack);
		}

		/// <summary>
		/// The dog house, unlocked, and the cat house, sold as <see cref="CatsUnlock"/>.
		/// </summary>
		private void CreateBuildings()
		{
			this.Building = this.CreateBuilding(AnimalType.Dog, this.DogFood, null, out this.UpgradeLevels);
			this.CatBuilding = this.CreateBuilding(AnimalType.Cat, this.CatFood, this.CatsUnlock, out _);
		}

		/// <summary>
		/// Two quest chains whose goals cover the eight goal types. The care chain can be played
		/// with one stay of cats: a first day, then taking the guests in and caring for them, then
		/// their happy leave.
		/// </summary>
		private void CreateQuests()
		{
			this.Quests = this.CreateAsset<QuestDatabase>("QuestDatabase");
			this.Chains = new[] { this.CreateChain("chain.care", true), this.CreateChain("chain.hotel", false) };
			this.Quests.Set("questChains", this.Chains);

			var firstDay = this.CreateQuest(0, "quest.firstday", "Quest.FirstDay", 20, new[] { this.CatFood },
				this.CreateGoal<PlayerGoal>("goal.firstday.day", 1).Set("trigger", PlayerGoal.TriggerType.DayCycle),
				this.CreateGoal<CollectibleGoal>("goal.firstday.coin", 1).Set("items", new List<ItemSettings> { this.Coin }));

			var guests = this.CreateQuest(0, "quest.guests", "Quest.Guests", 0, new[] { this.Treat },
				this.CreateGoal<MissionGoal>("goal.guests.accept", 1).Set("type", AnimalType.Cat).Set("trigger", "accept"),
				this.CreateGoal<EnclosureGoal>("goal.guests.food", 1).Set("type", AnimalType.Cat).Set("trigger", "food"),
				this.CreateGoal<InteractionGoal>("goal.guests.toy", 1).Set("type", AnimalType.Cat).Set("objectName", new List<string> { "Toy" }));

			var happyGuests = this.CreateQuest(0, "quest.happyguests", "Quest.HappyGuests", 50, new ItemSettings[0],
				this.CreateGoal<MinigameGoal>("goal.happyguests.minigame", 1).Set("type", AnimalType.Cat).Set("minigame", this.EnclosureMinigame),
				this.CreateGoal<MissionGoal>("goal.happyguests.finish", 1).Set("type", AnimalType.Cat).Set("trigger", "finish"),
				this.CreateGoal<SatisfactionGoal>("goal.happyguests.satisfied", 1).Set("satisfaction", 3));

			var upgrade = this.CreateQuest(1, "quest.upgrade", "Quest.Upgrade", 100, new[] { this.Toy },
				this.CreateGoal<UpgradeGoal>("goal.upgrade.dogs", 1).Set("type", AnimalType.Dog).Set("targetLevel", 1));

			this.Chains[0].Set("quests", new List<QuestSettings> { firstDay, guests, happyGuests });
			this.Chains[1].Set("quests", new List<QuestSettings> { upgrade });
		}

		/// <summary>
		/// The game settings: daily reward, reward and debriefing tables, satisfaction icons and the
		/// weighted collectibles; and the keyed player settings.
		/// </summary>
		private void CreateSettings()
		{
			this.Settings = this.CreateAsset<GameSettings>("GameSettings")
				.Set("petSettings", new GameSettings.PetSettings())
				.Set("showerSettings", new GameSettings.ShowerSettings())
				.Set("catCareSettings", new GameSettings.CatCareSettings())
				.Set("satisfactionIcons", new[]
				{
					BlankSprite("Satisfaction1"),
					BlankSprite("Satisfaction2"),
					BlankSprite("Satisfaction3"),
					BlankSprite("Satisfaction4"),
				})
				.Set("rewardPerDay", 10)
				.Set("defaultRewardTable", new[] { 25, 50, 60, 75 })
				.Set("defaultDebriefing", new[]
				{
					"Mission.Debriefing.Bad",
					"Mission.Debriefing.Okay",
					"Mission.Debriefing.Good",
					"Mission.Debriefing.Excellent",
				})
				.Set("collectibles", new List<WeightedRandomItemSettings>
				{
					new WeightedRandomItemSettings(this.Coin, 4f),
					new WeightedRandomItemSettings(this.CoinBag, 1f),
					new WeightedRandomItemSettings(this.DogFood, 2f),
					new WeightedRandomItemSettings(this.CatFood, 2f),
					new WeightedRandomItemSettings(this.Treat, 1f),
					new WeightedRandomItemSettings(this.Toy, 1f),
				});

			this.PlayerSettings = this.CreateAsset<RuntimePlayerSettings>("RuntimePlayerSettings")
				.Set("keys", new[] { "twitterKey", "twitterSecret" })
				.Set("values", new[] { "example-twitter-key", "example-twitter-secret" });
		}

		/// <summary>
		/// Makes the settings loadable and the buildings findable; the databases registered
		/// themselves when they were created. A settings instance the game loaded before (an old
		/// one, or the empty fallback) is destroyed so that the next use loads these settings.
		/// </summary>
		private void Register()
		{
			Host.RegisterResource("GameSettings", this.Settings);
			Host.RegisterResource("RuntimePlayerSettings", this.PlayerSettings);
			if (GameSettings.Instance != this.Settings)
			{
				Object.DestroyImmediate(GameSettings.Instance);
			}

			Data.RegisterAsset(this.Building);
			Data.RegisterAsset(this.CatBuilding);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Creates a named asset of this data.
		/// </summary>
		private T CreateAsset<T>(string name) where T : ScriptableObject
		{
			var asset = ScriptableObject.CreateInstance<T>();
			asset.name = name;
			this.assets.Add(asset);
			return asset;
		}

		/// <summary>
		/// Creates an <see cref="IdAsset"/> with a fixed id, named after it.
		/// </summary>
		private T CreateIdAsset<T>(string id) where T : IdAsset
		{
			return this.CreateAsset<T>(id).Set("id", id);
		}

		/// <summary>
		/// Creates a plain item with a loca id, a price and a count.
		/// </summary>
		private ItemSettings CreateItem(string id, string locaId, int price, int count)
		{
			return this.CreateIdAsset<ItemSettings>(id)
				.Set("itemName", locaId)
				.Set("itemDescription", locaId + ".Description")
				.Set("image", BlankSprite(locaId))
				.Set("smallIcon", BlankSprite(locaId + ".Small", 32, 32))
				.Set("typeIcon", BlankSprite(locaId + ".Type", 32, 32))
				.Set("attributes", new ItemAttributes { price = price, count = count });
		}

		/// <summary>
		/// Adds a component to the item, as the item editor does.
		/// </summary>
		private T AddComponent<T>(ItemSettings item) where T : AbstractItemComponent
		{
			var component = this.CreateAsset<T>(item.name + "." + typeof(T).Name).Set("item", item);
			item.GetComponents().Add(component);
			return component;
		}

		/// <summary>
		/// Creates a mission in which <see cref="Owner"/> leaves the animal at the hotel, with ids
		/// and loca ids after its animal type (e.g. "mission.dog", "Mission.Dog.Briefing").
		/// </summary>
		private MissionSettings CreateMission(AnimalSettings animal)
		{
			var mission = this.CreateIdAsset<MissionSettings>("mission." + animal.Type.ToString().ToLowerInvariant())
				.Set("briefing", "Mission." + animal.Type + ".Briefing")
				.Set("owner", this.Owner);
			mission.Animals.Add(animal);
			return mission;
		}

		/// <summary>
		/// Creates the house of an animal type (e.g. "DogHouse", id "building.dogs"): two upgrade
		/// levels (level 0 the start state and unlocked, level 1 for 100 credits) and two
		/// enclosures (the first unlocked, the second locked). It is unlocked unless an in-app
		/// product sells it.
		/// </summary>
		private BuildingSettings CreateBuilding(AnimalType animalType, ItemSettings foodItem, IAPItemSettings iapItem, out UpgradeState[] levels)
		{
			var name = animalType + "House";
			var key = animalType + "s";
			var id = key.ToLowerInvariant();
			var level0 = this.CreateUpgradeState(key, 0, 0, true);
			var level1 = this.CreateUpgradeState(key, 1, 100, false);
			levels = new[] { level0, level1 };

			var graph = this.CreateAsset<BuildingStatemachine>(name);
			graph.AddState(level0);
			graph.AddState(level1);
			graph.StartState = level0;
			graph.AddTransition(this.CreateAsset<SerializedTransition>("Level0 -> Level1"), level0, level1);

			var building = this.CreateAsset<BuildingSettings>(name)
				.Set("id", "building." + id)
				.Set("animalType", animalType)
				.Set("buildingName", "Building." + key)
				.Set("description", "Building." + key + ".Description")
				.Set("image", BlankSprite(name))
				.Set("animalTypeIcon", BlankSprite(animalType + "Icon"))
				.Set("isUnlocked", iapItem == null)
				.Set("iapItem", iapItem)
				.Set("foodItem", foodItem)
				.Set("treatItem", this.Treat);
			building.Statemachine = graph;
			building.Enclosures.Add(this.CreateIdAsset<EnclosureSettings>("enclosure." + id + ".0").Set("isUnlocked", true));
			building.Enclosures.Add(this.CreateIdAsset<EnclosureSettings>("enclosure." + id + ".1").Set("isUnlocked", false));
			return building;
		}

		/// <summary>
		/// Creates an upgrade state of a house (its key e.g. "Dogs"), named after its level.
		/// </summary>
		private UpgradeState CreateUpgradeState(string key, int level, int costs, bool unlocked)
		{
			return this.CreateAsset<UpgradeState>("Level" + level)
				.Set("guid", "upgrade." + key.ToLowerInvariant() + "." + level)
				.Set("level", level)
				.Set("costs", costs)
				.Set("unlocked", unlocked)
				.Set("upgradeName", "Upgrade." + key + ".Level" + level)
				.Set("upgradeDescription", "Upgrade." + key + ".Level" + level + ".Description")
				.Set("image", BlankSprite("Upgrade." + key + ".Level" + level));
		}

		/// <summary>
		/// Creates an empty quest chain of the quest database.
		/// </summary>
		private QuestChain CreateChain(string id, bool cycle)
		{
			return this.CreateAsset<QuestChain>(id)
				.Set("id", id)
				.Set("parent", this.Quests)
				.Set("cycle", cycle);
		}

		/// <summary>
		/// Creates a goal that needs the given number of progress events.
		/// </summary>
		private T CreateGoal<T>(string id, int value) where T : AbstractQuestGoal
		{
			return this.CreateIdAsset<T>(id).Set("value", value);
		}

		/// <summary>
		/// Creates a quest of the chain with the given index, with its goals and rewards, and adds it
		/// to the quest database.
		/// </summary>
		private QuestSettings CreateQuest(int chain, string id, string locaId, int rewardCredits, ItemSettings[] rewardItems, params AbstractQuestGoal[] goals)
		{
			var quest = this.CreateIdAsset<QuestSettings>(id)
				.Set("questName", locaId)
				.Set("questDescription", locaId + ".Description")
				.Set("image", BlankSprite(locaId))
				.Set("goals", new List<AbstractQuestGoal>(goals))
				.Set("rewardItems", new List<ItemSettings>(rewardItems))
				.Set("rewardCredits", rewardCredits)
				.Set("chain", chain);
			foreach (var goal in goals)
			{
				goal.Set("quest", quest);
			}
			this.Quests.Items.Add(quest);
			return quest;
		}

		#endregion
	}
}
