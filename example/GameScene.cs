using System.Collections.Generic;
using System.Reflection;
using elbeRo.UI.Menu;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform.Ads;
using PetHotel.Platform.IAP;
using PetHotel.Platform.Social.Achievements;
using PetHotel.UI;
using PetHotel.UI.Dialogs;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MainMenu;
using PetHotel.UI.Menus.MinigameEnclosure;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The game's scene, as its scene file would hold it: the main camera, the platform services,
	/// the user interface (the MenuManager with the menus and every dialog, and the shutter) and
	/// the world (the dog house and the cat house, each with its two enclosures).
	/// <see cref="Build"/> creates it the way the engine loads a scene: every serialized field is
	/// set before Awake, the objects run Awake and OnEnable as they become active, and the objects
	/// that start hidden (the HUD, the other menus, the dialogs, the shutter's mask) are active
	/// once at load, so that their singletons register, and then hidden. The fields are handles for the console and the tests.
	/// </summary>
	public sealed class GameScene
	{
		#region Fields

		/// <summary>
		/// The object of the platform services: achievements, store, ads and network reachability.
		/// </summary>
		public GameObject Services;

		/// <summary>
		/// The root canvas of the user interface.
		/// </summary>
		public UICanvas Canvas;

		/// <summary>
		/// The MenuManager, parent of the menus and dialogs.
		/// </summary>
		public MenuManager MenuManager;

		/// <summary>
		/// The menu "MainMenu", active at start.
		/// </summary>
		public UIMainMenu MainMenu;

		/// <summary>
		/// The menu "HUD".
		/// </summary>
		public UIHUDMenu HUD;

		/// <summary>
		/// The menu "MinigameEnclosure".
		/// </summary>
		public UIMinigameEnclosure MinigameEnclosure;

		/// <summary>
		/// The shutter that covers the screen while menus are swapped.
		/// </summary>
		public UIShutterMask ShutterMask;

		/// <summary>
		/// The message box with pooled buttons.
		/// </summary>
		public UIMessageBoxDialog MessageBoxDialog;

		/// <summary>
		/// The yes/no message box.
		/// </summary>
		public UIMessageBoxYesNoDialog MessageBoxYesNoDialog;

		/// <summary>
		/// The progress dialog.
		/// </summary>
		public UIProgressDialog ProgressDialog;

		/// <summary>
		/// The dialog that offers a mission.
		/// </summary>
		public UIMissionStartDialog MissionStartDialog;

		/// <summary>
		/// The dialog that scores a finished mission and shows its reward.
		/// </summary>
		public UIMissionFinishDialog MissionFinishDialog;

		/// <summary>
		/// The options: music and sound volume, version, legal link.
		/// </summary>
		public UIOptionsDialog OptionsDialog;

		/// <summary>
		/// The list of a building's upgrades.
		/// </summary>
		public UIUpgradeDialog UpgradeDialog;

		/// <summary>
		/// The confirmation of an upgrade.
		/// </summary>
		public UILevelUpDialog LevelUpDialog;

		/// <summary>
		/// The list of the player's quests.
		/// </summary>
		public UIQuestsDialog QuestsDialog;

		/// <summary>
		/// The daily spin.
		/// </summary>
		public UIDailySpinDialog DailySpinDialog;

		/// <summary>
		/// The in-app shop.
		/// </summary>
		public UIIAPShopDialog IAPShopDialog;

		/// <summary>
		/// Every dialog above, in the order of the MenuManager's children.
		/// </summary>
		public MonoBehaviour[] Dialogs;

		/// <summary>
		/// The dog house.
		/// </summary>
		public DefaultBuilding Building;

		/// <summary>
		/// The enclosures of the dog house, "Enclosure1" and "Enclosure2".
		/// </summary>
		public Enclosure[] Enclosures;

		/// <summary>
		/// The cat house, locked until the cats are bought.
		/// </summary>
		public DefaultBuilding CatBuilding;

		/// <summary>
		/// The enclosures of the cat house, "Enclosure1" and "Enclosure2" below it.
		/// </summary>
		public Enclosure[] CatEnclosures;

		#endregion

		#region Static Methods

		/// <summary>
		/// Builds the scene for the data and loads it: afterwards the main menu is the current
		/// menu. Works again after Host.Reset(); a player still loaded by an earlier scene is
		/// dropped unsaved, as a new process would start without one.
		/// </summary>
		public static GameScene Build(GameData data)
		{
			// Plain C# singletons outlive Host.Reset(), as they would not outlive the process.
			if (LocalPlayer.Instance.IsInitialized)
			{
				QuestManager.Shutdown();
				typeof(Singleton<LocalPlayer>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static)
					.SetValue(null, null);
			}

			var scene = new GameScene();

			var camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 10f, -10f);
			camera.AddComponent<Camera>();

			var ui = Root("UI");
			ui.AddComponent<RectTransform>();
			scene.Canvas = ui.AddComponent<UICanvas>();
			scene.MenuManager = Child<MenuManager>(ui, "MenuManager");
			var menus = scene.MenuManager.gameObject;
			scene.MainMenu = BuildMainMenu(menus);
			scene.HUD = BuildHUD(menus);
			scene.MinigameEnclosure = BuildPlayerMenu(Child<UIMinigameEnclosure>(menus, "MinigameEnclosure"));
			scene.MessageBoxDialog = BuildMessageBoxDialog(menus);
			scene.MessageBoxYesNoDialog = BuildMessageBoxYesNoDialog(menus);
			scene.ProgressDialog = BuildProgressDialog(menus);
			scene.MissionStartDialog = BuildMissionStartDialog(menus);
			scene.MissionFinishDialog = BuildMissionFinishDialog(menus);
			scene.OptionsDialog = BuildOptionsDialog(menus);
			scene.UpgradeDialog = BuildUpgradeDialog(menus);
			scene.LevelUpDialog = BuildLevelUpDialog(menus);
			scene.QuestsDialog = BuildQuestsDialog(menus);
			scene.DailySpinDialog = BuildDailySpinDialog(menus);
			scene.IAPShopDialog = BuildIAPShopDialog(menus);
			scene.Dialogs = new MonoBehaviour[]
			{
				scene.MessageBoxDialog, scene.MessageBoxYesNoDialog, scene.ProgressDialog, scene.MissionStartDialog,
				scene.MissionFinishDialog, scene.OptionsDialog, scene.UpgradeDialog, scene.LevelUpDialog,
				scene.QuestsDialog, scene.DailySpinDialog, scene.IAPShopDialog,
			};
			scene.ShutterMask = BuildShutterMask(ui);

			var world = Root("World");
			scene.Building = BuildBuilding(world, data.Building, Vector3.zero, out scene.Enclosures);
			scene.CatBuilding = BuildBuilding(world, data.CatBuilding, new Vector3(0f, 0f, 30f), out scene.CatEnclosures);

			// Made last, so that they are destroyed last when the scene goes: the menus use them
			// in OnDisable.
			scene.Services = Root("Services");
			scene.Services.AddComponent<AchievementsManager>();
			scene.Services.AddComponent<IAPManager>();
			scene.Services.AddComponent<SupersonicManager>();
			// Pings go to this machine, never to the component's default outside address.
			scene.Services.AddComponent<DetectNetworkReachability>().Set("pingAddress", "127.0.0.1");

			// Load: the services first, as the menus use them in Awake; then the user interface,
			// whose hidden parts are hidden once they have registered; then the world.
			scene.Services.SetActive(true);
			ui.SetActive(true);
			scene.HUD.gameObject.SetActive(false);
			scene.MinigameEnclosure.gameObject.SetActive(false);
			foreach (var dialog in scene.Dialogs)
			{
				dialog.gameObject.SetActive(false);
			}
			scene.ShutterMask.transform.GetChild(0).gameObject.SetActive(false);
			scene.MenuManager.ActivateMenuImmediately("MainMenu");
			world.SetActive(true);

			return scene;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the first GameObject, in creation order, that is active in the hierarchy and
		/// has the name (a copy's "(Clone)" suffix ignored); null when there is none. The name may
		/// be preceded by the names of its parents, separated by '/', e.g.
		/// "CatHouse/Enclosure1/FoodBowl".
		/// </summary>
		public static GameObject Find(string name)
		{
			var names = name.Split('/');
			foreach (var transform in Object.FindObjectsOfType<Transform>())
			{
				var t = transform;
				int i = names.Length - 1;
				while (i >= 0 && t != null && (t.name == names[i] || t.name == names[i] + "(Clone)"))
				{
					t = t.parent;
					i--;
				}

				if (i < 0)
				{
					return transform.gameObject;
				}
			}

			return null;
		}

		#endregion

		#region Menus

		private static UIMainMenu BuildMainMenu(GameObject parent)
		{
			var menu = Child<UIMainMenu>(parent, "MainMenu");
			var go = menu.gameObject;
			go.AddComponent<CanvasGroup>();
			var achievementsButton = Child(go, "AchievementsButton");
			return menu
				.Set("playButton", Child(go, "PlayButton"))
				.Set("optionsButton", Child(go, "OptionsButton"))
				.Set("achievementsButton", achievementsButton)
				.Set("iapButton", Child(go, "IAPButton"))
				.Set("moreGameButton", Child(go, "MoreGameButton"))
				.Set("achievementsButtonIcon", Child<Image>(achievementsButton, "AchievementsButtonIcon"))
				.Set("gameServicesIcon", GameData.BlankSprite("GameServicesIcon"))
				.Set("gameCenterIcon", GameData.BlankSprite("GameCenterIcon"))
				.Set("gameCircleIcon", GameData.BlankSprite("GameCircleIcon"))
				.Set("defaultAchievementsIcon", GameData.BlankSprite("DefaultAchievementsIcon"))
				.Set("fontNormal", new Font { name = "Normal" })
				.Set("fontBold", new Font { name = "Bold" })
				.Set("fontCounter", new Font { name = "Counter" });
		}

		private static UIHUDMenu BuildHUD(GameObject parent)
		{
			var menu = BuildPlayerMenu(Child<UIHUDMenu>(parent, "HUD"));
			var go = menu.gameObject;
			var dailySpinButton = Child(go, "DailySpinButton");
			var clock = Child(dailySpinButton, "Clock");
			return menu
				.Set("homeButton", Child(go, "HomeButton"))
				.Set("optionsButton", Child(go, "OptionsButton"))
				.Set("cycleDayButton", Child(go, "CycleDayButton"))
				.Set("iapButton", Child(go, "IAPButton"))
				.Set("dailySpinButton", dailySpinButton)
				.Set("clock", clock)
				.Set("dailySpinTimerText", Child<Text>(clock, "DailySpinTimerText"))
				.Set("dailySpinEffect", Child(dailySpinButton, "DailySpinEffect"))
				.Set("food", menu.FoodImage.transform.parent.GetComponent<CanvasGroup>())
				.Set("treat", menu.TreatImage.transform.parent.GetComponent<CanvasGroup>());
		}

		/// <summary>
		/// Adds what every player menu shows: the quest button with its indicators, the credits and
		/// days, the food and treat counters, and the quest sounds and effects.
		/// </summary>
		private static T BuildPlayerMenu<T>(T menu) where T : MonoBehaviour
		{
			var go = menu.gameObject;
			go.AddComponent<CanvasGroup>();
			var questButton = Child(go, "QuestButton");
			var credits = Child<Text>(go, "CreditsText");
			var food = Child<CanvasGroup>(go, "Food").gameObject;
			var treat = Child<CanvasGroup>(go, "Treat").gameObject;
			Child<Text>(food, "FoodNumberText").text = "x0";
			Child<Text>(treat, "TreatNumberText").text = "x0";
			return menu
				.Set("questButton", questButton)
				.Set("questSucceededIndicator", Label(questButton, "QuestSucceededIndicator", "quest done!"))
				.Set("newQuestIndicator", Label(questButton, "NewQuestIndicator", "new quest!"))
				.Set("daysText", Child<Text>(go, "DaysText"))
				.Set("creditsText", credits)
				.Set("creditsChangedEffect", Child<ParticleSystem>(credits.gameObject, "CreditsChangedEffect"))
				.Set("foodImage", Child<Image>(food, "FoodImage"))
				.Set("foodNumberText", food.GetComponentInChildren<Text>(true))
				.Set("treatImage", Child<Image>(treat, "TreatImage"))
				.Set("treatNumberText", treat.GetComponentInChildren<Text>(true))
				.Set("questChangedSound", Sound("QuestChanged"))
				.Set("questSucceededSound", Sound("QuestSucceeded"))
				.Set("questStartedSound", Sound("QuestStarted"))
				.Set("questChangedEffect", Child<ParticleSystem>(questButton, "QuestChangedEffect"))
				.Set("questSucceededEffect", Child<ParticleSystem>(questButton, "QuestSucceededEffect"))
				.Set("questStartedEffect", Child<ParticleSystem>(questButton, "QuestStartedEffect"));
		}

		private static UIShutterMask BuildShutterMask(GameObject parent)
		{
			var shutter = Child<UIShutterMask>(parent, "ShutterMask");
			var mask = Child<CanvasGroup>(shutter.gameObject, "Mask").gameObject;
			return shutter
				.Set("mask", mask)
				.Set("iconImage", Child<Image>(mask, "IconImage"));
		}

		#endregion

		#region Dialogs

		/// <summary>
		/// Creates a dialog object with a canvas group and, if asked, a close button.
		/// </summary>
		private static T Dialog<T>(GameObject parent, string name, bool closeButton) where T : MonoBehaviour
		{
			var dialog = Child<T>(parent, name);
			dialog.gameObject.AddComponent<CanvasGroup>();
			if (closeButton)
			{
				dialog.Set("closeButton", Child(dialog.gameObject, "CloseButton"));
			}

			return dialog;
		}

		private static UIMessageBoxDialog BuildMessageBoxDialog(GameObject parent)
		{
			var dialog = Dialog<UIMessageBoxDialog>(parent, "MessageBoxDialog", false);
			var go = dialog.gameObject;
			var buttons = Child<GridLayoutGroup>(go, "ButtonLayoutGroup");
			var button = Child(buttons.gameObject, "Button");
			Child<Text>(button, "Label");
			return dialog
				.Set("headlineText", Child<Text>(go, "HeadlineText"))
				.Set("messageText", Child<Text>(go, "MessageText"))
				.Set("buttonPrefab", button)
				.Set("buttonLayoutGroup", buttons);
		}

		private static UIMessageBoxYesNoDialog BuildMessageBoxYesNoDialog(GameObject parent)
		{
			var dialog = Dialog<UIMessageBoxYesNoDialog>(parent, "MessageBoxYesNoDialog", false);
			var go = dialog.gameObject;
			return dialog
				.Set("headlineText", Child<Text>(go, "HeadlineText"))
				.Set("messageText", Child<Text>(go, "MessageText"))
				.Set("acceptButton", Child(go, "AcceptButton"))
				.Set("declineButton", Child(go, "DeclineButton"));
		}

		private static UIProgressDialog BuildProgressDialog(GameObject parent)
		{
			var dialog = Dialog<UIProgressDialog>(parent, "ProgressDialog", true);
			var go = dialog.gameObject;
			return dialog
				.Set("image", Child<Image>(go, "Image"))
				.Set("progressBar", Child<Image>(go, "ProgressBar"));
		}

		private static UIMissionStartDialog BuildMissionStartDialog(GameObject parent)
		{
			var dialog = Dialog<UIMissionStartDialog>(parent, "MissionStartDialog", false);
			var go = dialog.gameObject;
			return dialog
				.Set("animalPortrait", Child<Image>(go, "AnimalPortrait"))
				.Set("briefingTextLabel", Child<Text>(go, "BriefingTextLabel"))
				.Set("ownerPortrait", Child<Image>(go, "OwnerPortrait"))
				.Set("acceptButton", Child(go, "AcceptButton"))
				.Set("skipButton", Child(go, "SkipButton"))
				.Set("missionAcceptedSound", Sound("MissionAccepted"));
		}

		private static UIMissionFinishDialog BuildMissionFinishDialog(GameObject parent)
		{
			var dialog = Dialog<UIMissionFinishDialog>(parent, "MissionFinishDialog", false);
			var go = dialog.gameObject;
			var icons = new GameObject[4];
			for (int i = 0; i < icons.Length; i++)
			{
				icons[i] = Child<CanvasGroup>(go, "SatisfactionIcon" + (i + 1)).gameObject;
			}

			var coinImage = Child<Image>(go, "CoinImage");
			coinImage.sprite = GameData.BlankSprite("Coin");
			return dialog
				.Set("bonusButton", Child(go, "BonusButton"))
				.Set("animalPortrait", Child<Image>(go, "AnimalPortrait"))
				.Set("debriefingTextLabel", Child<Text>(go, "DebriefingTextLabel"))
				.Set("ownerPortrait", Child<Image>(go, "OwnerPortrait"))
				.Set("rewardCreditsText", Child<Text>(go, "RewardCreditsText"))
				.Set("coinImage", coinImage)
				.Set("rewardSound", Sound("Reward"))
				.Set("singleRewardSound", Sound("SingleReward"))
				.Set("missionFinishedSound", Sound("MissionFinished"))
				.Set("popinSound", Sound("Popin"))
				.Set("satisfactionIcons", icons)
				.Set("effect", Child(go, "Effect"))
				.Set("coinSound", Sound("Coin"));
		}

		private static UIOptionsDialog BuildOptionsDialog(GameObject parent)
		{
			var dialog = Dialog<UIOptionsDialog>(parent, "OptionsDialog", true);
			var go = dialog.gameObject;
			var grid = Child<GridLayoutGroup>(go, "Grid");
			return dialog
				.Set("musicSlider", Child<Slider>(go, "MusicSlider"))
				.Set("sfxSlider", Child<Slider>(go, "SfxSlider"))
				.Set("restoreButton", Child(grid.gameObject, "RestoreButton"))
				.Set("logOutButton", Child(grid.gameObject, "LogOutButton"))
				.Set("legalButton", Child(grid.gameObject, "LegalButton"))
				.Set("grid", grid)
				.Set("germanLegalLink", "https://www.example.com/de/impressum")
				.Set("englishLegalLink", "https://www.example.com/en/legal")
				.Set("versionText", Child<Text>(go, "VersionText"));
		}

		private static UIUpgradeDialog BuildUpgradeDialog(GameObject parent)
		{
			var dialog = Dialog<UIUpgradeDialog>(parent, "UpgradeDialog", true);
			var go = dialog.gameObject;
			var rows = Child<GridLayoutGroup>(go, "UpgradeLayoutGroup");
			return dialog
				.Set("headlineText", Child<Text>(go, "HeadlineText"))
				.Set("upgradeItemPrefab", BuildUpgradeItem(rows.gameObject).gameObject)
				.Set("upgradeLayoutGroup", rows);
		}

		/// <summary>
		/// The row template of the upgrade dialog: one upgrade level with its buttons, texts, lock
		/// state and a list of reward lines.
		/// </summary>
		private static UIUpgradeItem BuildUpgradeItem(GameObject parent)
		{
			var item = Child<UIUpgradeItem>(parent, "UpgradeItem");
			var go = item.gameObject;
			var rewards = Child<GridLayoutGroup>(go, "RewardLayoutGroup");
			var reward = Child<UIUpgradeRewardItem>(rewards.gameObject, "RewardItem");
			reward.Set("text", Child<Text>(reward.gameObject, "Text"));
			var upgradeButton = Child(go, "UpgradeButton");
			upgradeButton.AddComponent<Image>();
			return item
				.Set("upgradeButton", upgradeButton)
				.Set("purchaseButton", Child(go, "PurchaseButton"))
				.Set("iconImage", Child<Image>(go, "IconImage"))
				.Set("titleText", Child<Text>(go, "TitleText"))
				.Set("costsText", Child<Text>(go, "CostsText"))
				.Set("unlockedColor", Color.white)
				.Set("lockedColor", new Color(0.5f, 0.5f, 0.5f, 1f))
				.Set("upgradeColor", new Color(0f, 1f, 0f, 1f))
				.Set("backgroundImage", Child<Image>(go, "BackgroundImage"))
				.Set("unlocked", Child(go, "Unlocked"))
				.Set("locked", Child(go, "Locked"))
				.Set("rewardItemPrefab", reward.gameObject)
				.Set("rewardLayoutGroup", rewards)
				.Set("purchaseSound", Sound("Purchase"))
				.Set("defaultBackground", GameData.BlankSprite("UpgradeButton"))
				.Set("disabledBackground", GameData.BlankSprite("UpgradeButtonDisabled"));
		}

		private static UILevelUpDialog BuildLevelUpDialog(GameObject parent)
		{
			var dialog = Dialog<UILevelUpDialog>(parent, "LevelUpDialog", true);
			var go = dialog.gameObject;
			return dialog
				.Set("levelText", Child<Text>(go, "LevelText"))
				.Set("upgradeNameText", Child<Text>(go, "UpgradeNameText"))
				.Set("costsText", Child<Text>(go, "CostsText"))
				.Set("iconImage", Child<Image>(go, "IconImage"))
				.Set("confirmButton", Child(go, "ConfirmButton"));
		}

		private static UIQuestsDialog BuildQuestsDialog(GameObject parent)
		{
			var dialog = Dialog<UIQuestsDialog>(parent, "QuestsDialog", true);
			var rows = Child<GridLayoutGroup>(dialog.gameObject, "QuestLayoutGroup");
			var row = Child<Text>(rows.gameObject, "QuestItem").gameObject;
			Child<Text>(row, "DescriptionText");
			Child<Text>(row, "ProgressText");
			Child(row, "ClaimButton");
			return dialog
				.Set("questItemPrefab", row)
				.Set("questLayoutGroup", rows);
		}

		private static UIDailySpinDialog BuildDailySpinDialog(GameObject parent)
		{
			var dialog = Dialog<UIDailySpinDialog>(parent, "DailySpinDialog", true);
			var go = dialog.gameObject;
			return dialog
				.Set("rewardImage", Child<Image>(go, "RewardImage"))
				.Set("rewardNameText", Child<Text>(go, "RewardNameText"))
				.Set("spinButton", Child(go, "SpinButton"));
		}

		private static UIIAPShopDialog BuildIAPShopDialog(GameObject parent)
		{
			var dialog = Dialog<UIIAPShopDialog>(parent, "IAPShopDialog", true);
			var rows = Child<GridLayoutGroup>(dialog.gameObject, "ShopLayoutGroup");
			return dialog
				.Set("shopItemPrefab", Child<Text>(rows.gameObject, "ShopItem").gameObject)
				.Set("shopLayoutGroup", rows);
		}

		#endregion

		#region World

		/// <summary>
		/// A tappable building named after its settings' asset (e.g. "DogHouse"), with one
		/// enclosure per enclosure of the settings, "Enclosure1" and so on, side by side.
		/// </summary>
		private static DefaultBuilding BuildBuilding(GameObject world, BuildingSettings settings, Vector3 position, out Enclosure[] enclosures)
		{
			var building = Child<DefaultBuilding>(world, settings.name).Set("settings", settings);
			building.gameObject.AddComponent<Collider>();
			building.transform.localPosition = position;
			enclosures = new Enclosure[settings.Enclosures.Count];
			for (int i = 0; i < enclosures.Length; i++)
			{
				enclosures[i] = BuildEnclosure(building.gameObject, "Enclosure" + (i + 1),
					settings.Enclosures[i], new Vector3(i * 10f, 0f, 0f));
			}

			return building;
		}

		/// <summary>
		/// An enclosure of the building: tappable (a collider), with its tappable food and water
		/// bowls (one object per fill state), toy and dirt (with its animator), the camera point
		/// looking at it and two spawnpoints.
		/// </summary>
		private static Enclosure BuildEnclosure(GameObject building, string name, EnclosureSettings settings, Vector3 position)
		{
			var enclosure = Child<Enclosure>(building, name);
			var go = enclosure.gameObject;
			go.transform.localPosition = position;
			go.AddComponent<Collider>();
			Child<InteractableObject>(go, "Toy").gameObject.AddComponent<Collider>();

			var dirt = Child<Dirt>(go, "Dirt").gameObject;
			dirt.AddComponent<Animator>();
			dirt.AddComponent<Collider>();

			var camera = Child<Camerapoint>(go, "EnclosureCamera");
			camera.transform.localPosition = new Vector3(0f, 5f, -5f);
			camera.Set("target", go.transform);

			var spawnpoints = new Spawnpoint[2];
			for (int i = 0; i < spawnpoints.Length; i++)
			{
				spawnpoints[i] = Child<Spawnpoint>(go, "Spawnpoint" + (i + 1)).Set("guid", settings.Id + ".spawn." + i);
				spawnpoints[i].transform.localPosition = new Vector3(i * 2f - 1f, 0f, 0f);
			}

			return enclosure
				.Set("foodBowl", Bowl(go, "FoodBowl"))
				.Set("waterBowl", Bowl(go, "WaterBowl"))
				.Set("dirt", dirt)
				.Set("dirtState", "Dirty")
				.Set("cleanState", "Clean")
				.Set("dirtTrigger", "Dirty")
				.Set("cleanTrigger", "Clean")
				.Set("enclosureCamera", camera)
				.Set("settings", settings)
				.Set("spawnpoints", spawnpoints);
		}

		/// <summary>
		/// A tappable bowl with one object per fill state, named after the state, and a fill
		/// effect.
		/// </summary>
		private static Bowl Bowl(GameObject enclosure, string name)
		{
			var bowl = Child<Bowl>(enclosure, name);
			bowl.gameObject.AddComponent<Collider>();
			var names = System.Enum.GetNames(typeof(BowlState));
			var fillStates = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				fillStates[i] = Child(bowl.gameObject, names[i]);
			}

			return bowl
				.Set("fillStates", fillStates)
				.Set("fillEffect", Child<ParticleSystem>(bowl.gameObject, "FillEffect"));
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Creates an inactive root object, under which the scene is built before it loads.
		/// </summary>
		private static GameObject Root(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Creates a child object; below the user interface it has a RectTransform.
		/// </summary>
		private static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name);
			if (parent.GetComponent<RectTransform>())
			{
				go.AddComponent<RectTransform>();
			}

			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>
		/// Creates a child object with a component.
		/// </summary>
		private static T Child<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		/// <summary>
		/// Creates a child object that shows a fixed text.
		/// </summary>
		private static GameObject Label(GameObject parent, string name, string text)
		{
			var label = Child<Text>(parent, name);
			label.text = text;
			return label.gameObject;
		}

		/// <summary>
		/// A sound effect of the Sfx category with one short clip.
		/// </summary>
		private static AudioObject Sound(string name)
		{
			var sound = ScriptableObject.CreateInstance<AudioObject>();
			sound.name = name;
			return sound
				.Set("categoryType", elbeRo.Audio.CategoryType.Sfx)
				.Set("audioClips", new[] { new AudioObjectClip { clip = AudioClip.Create(name, 4410, 1, 44100, false) } });
		}

		#endregion
	}
}
