/*
 * The game's scene, built in code as the scene file would hold it: every manager and panel wired
 * to the others and to the asset data in Data/. Art is blank named sprites, sound silent sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra.Example
{
    /// <summary>
    /// Builds the game's whole object hierarchy in code from the JSON files in Data/, wires every
    /// manager and panel to the others, and steps frames through EngineLoop. Load parses the asset
    /// files once and registers Open as the engine's rebuild callback, so a later scene load
    /// rebuilds the same scene from the same asset objects. Open calls Build, runs one frame, then
    /// deactivates the objects listed in closedAfterStart. Build makes the Canvas and an inactive
    /// Prefabs root, adds the managers and panels through the Node, Add and Widget helpers, and
    /// finishes by letting Fill create a child for every public field still left null. Components,
    /// Get, Hud and Screen search only under the canvas, so objects under Prefabs are never
    /// counted.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Length of each simulated frame in seconds; Wait(1) runs ten frames of this length, and a
        /// key press or a swipe step lasts exactly one.
        /// </summary>
        public const float FrameTime = 0.1f;
        /// <summary>
        /// Five entries, one per skill, matching the five-element skill arrays built below; they
        /// also name the quest item's skill text nodes, and each of those texts shows its own name.
        /// </summary>
        private static readonly string[] SkillNames = { "STRENGTH", "SPEED", "STAMINA", "FOCUS", "CHARISMA" };

        /// <summary>Every asset by its name, for the methods that take one.</summary>
        public readonly Dictionary<string, UnityEngine.Object> Assets = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// Root of everything in the scene; Build replaces it, and every query in this class
        /// searches only beneath it.
        /// </summary>
        private GameObject canvas;
        /// <summary>
        /// Inactive root for templates such as the quest item and the upgrade tab, which are then
        /// neither active nor found by Components.
        /// </summary>
        private GameObject prefabs;
        /// <summary>
        /// Objects that must stay active through the first frame and be switched off after it; Open
        /// clears the list, so a rebuild never touches objects from an earlier build.
        /// </summary>
        private readonly List<GameObject> closedAfterStart = new List<GameObject>();
        private MainGameData mainData;
        /// <summary>
        /// Both arrays are parsed from Factories.json but are separate instances; only the first
        /// set is entered in Assets, so values written into factories during play leave templates
        /// as they were loaded.
        /// </summary>
        private FactoryData[] factories, templates;
        private QuestData[] quests;
        private UpgradesData[] upgrades;
        private StatData[] stats;
        private TutorialStep[] steps;
        private ItemData[] items;

        #region Running

        /// <summary>Unloads the scene that runs, loads the assets, builds this scene in the save folder and
        /// runs its first frame. SceneManager.LoadScene builds it again with the same assets.</summary>
        public static Scene Load(string saveFolder)
        {
            // The engine is reset before persistentDataPath changes, so whatever the previous
            // scene does while ending still uses its own folder.
            EngineLoop.EndScene();
            // Set before anything is built, so components that read or write the save during their
            // first frame use this folder; CreateDirectory leaves an existing folder as it is.
            Application.persistentDataPath = saveFolder;
            Directory.CreateDirectory(saveFolder);
            var scene = new Scene();
            scene.LoadAssets();
            // The callback ignores the build index: any scene load rebuilds this one scene on this
            // same Scene object, reusing the asset objects that LoadAssets created.
            EngineLoop.BuildScene = buildIndex => scene.Open();
            scene.Open();
            return scene;
        }

        private void Open()
        {
            // Without this clear, a rebuild would also switch off the previous build's objects and
            // keep the list growing.
            closedAfterStart.Clear();
            Build();
            // Objects built inactive stay inactive through this frame; only those in
            // closedAfterStart go through it active and are closed afterwards.
            EngineLoop.Frame(FrameTime);
            // These needed their Start to have run; the scene holds them closed.
            foreach (GameObject closed in closedAfterStart)
                closed.SetActive(false);
        }

        public void Wait(float seconds)
        {
            // The half-frame margin rounds to the nearest whole frame count despite float drift: 1
            // second gives a bound of 0.95, so times 0 to 0.9 run ten frames; 0.16 gives two
            // frames; 0.04 or anything not positive gives none.
            for (float time = 0; time < seconds - FrameTime / 2; time += FrameTime)
                EngineLoop.Frame(FrameTime);
        }

        /// <summary>The scene's components of a type, in the order the hierarchy holds them; prefabs are not in the scene.</summary>
        public IEnumerable<Component> Components(Type type)
        {
            // The true flag includes inactive objects, so closed panels can still be targeted; the
            // exact type test leaves out subclasses of the requested type.
            return canvas.GetComponentsInChildren<Component>(true).Where(component => component.GetType() == type);
        }

        public T Get<T>(int index = 0) where T : Component
        {
            // ElementAt throws when index is not less than the number of matches, so a Type[n]
            // beyond the count fails rather than picking another component.
            return (T)Components(typeof(T)).ElementAt(index);
        }

        /// <summary>The HUD texts as UIManager set them.</summary>
        public string Hud()
        {
            // The UIManager sits on the HUD node; the four texts are printed exactly as that
            // manager last wrote them, with no formatting here.
            UIManager ui = Get<UIManager>();
            return "Balance " + ui.CurrentBalanceText.text + " | Gems " + ui.CurrentGemsText.text + " | Level "
                + ui.CurrentResourceAText.text + " | Energy " + ui.EnergyText.text;
        }

        /// <summary>Every active Text and Button whose path holds the filter.</summary>
        public IEnumerable<string> Screen(string filter)
        {
            // The false flag skips inactive objects and everything under them, so closed panels
            // and popups print nothing.
            foreach (Component component in canvas.GetComponentsInChildren<Component>(false))
            {
                // Paths start at the canvas, for example Canvas/Panels/ShopPanel/BuyGems1Button.
                string path = PathOf(component.transform);
                // An empty filter, as the screen command sends with no argument, is contained in
                // every path, so everything active is printed.
                if (!path.Contains(filter))
                    continue;
                // Text and Button are on separate nodes in this build, so each prints its own
                // line; a button shows its sprite name, which Widget sets to the node's name, or a
                // dash when there is none.
                if (component is Text text)
                    yield return path + ": " + text.text;
                else if (component is Button button)
                    yield return path + " [button " + (button.image != null && button.image.sprite != null ? button.image.sprite.name : "-")
                        + (button.interactable ? "" : ", not pressable") + "]";
            }
        }

        private static string PathOf(Transform transform)
        {
            // Recurses up to the node with no parent; for scene objects that is the Canvas, for
            // templates the Prefabs root.
            return transform.parent == null ? transform.gameObject.name : PathOf(transform.parent) + "/" + transform.gameObject.name;
        }

        #endregion

        #region Building

        /// <summary>Loads the asset data once: Unity keeps assets loaded across scene loads.</summary>
        private void LoadAssets()
        {
            // Only the first object of the file is used; an empty file makes the index throw.
            mainData = Load<MainGameData>("MainGameData.json")[0];
            factories = Load<FactoryData>("Factories.json");
            // The same file parsed a second time without registering names, so Assets keeps
            // pointing at the first set.
            templates = Load<FactoryData>("Factories.json", false);
            quests = Load<QuestData>("Quests.json");
            upgrades = Load<UpgradesData>("Upgrades.json");
            stats = Load<StatData>("Stats.json");
            steps = Load<TutorialStep>("Tutorial.json");
            // No array is kept for rewards; they are reached by name through Assets, as AdBar,
            // BuildShopChest and the loop below do.
            Load<RewardData>("Rewards.json");
            items = Load<ItemData>("Items.json");
            // Every factory, in both sets, gets a blank sprite named after it and an empty
            // Upgrades array, so no factory is left with a null one.
            foreach (FactoryData data in factories.Concat(templates))
            {
                data.FactoryImage = new Sprite(data.name);
                data.Upgrades = new UpgradesData[0];
            }
            foreach (UpgradesData data in upgrades)
                data.Image = new Sprite(data.name);
            foreach (StatData data in stats)
                data.AchivementImage = new Sprite(data.name);
            foreach (ItemData data in items)
                data.Image = new Sprite(data.name);
            // OfType picks the rewards out of Assets because Rewards.json's array was discarded
            // above.
            foreach (RewardData data in Assets.Values.OfType<RewardData>())
                data.RewardImage = new Sprite(data.name);
        }

        private void Build()
        {
            canvas = new GameObject("Canvas");
            prefabs = new GameObject("Prefabs");
            // Made inactive before anything is added, so templates placed under it never become
            // active in the hierarchy.
            prefabs.SetActive(false);
            Transform managers = Node("Managers", canvas.transform).transform;

            // A single animator, placed under Prefabs, is shared by every quest's data; it has
            // three pictures and does not loop.
            SpriteAnimator questAnimation = Animator("QuestAnimation", prefabs.transform, 3, 0.3f, false, true);
            foreach (QuestData data in quests)
                data.QuestAnimation = questAnimation;

            var game = Add<GameManager>("GameManager", managers);
            game.MainData = mainData;
            game.StartingResourceB = 20;
            // One starting maximum per skill, in SkillNames order.
            game.StartingMaxSkillExp = new double[] { 50, 50, 50, 50, 50 };
            game.SkillExpGrowth = 1.5;
            game.EnergyRegenSeconds = 60;
            game.AdSlots = 3;

            var factoriesManager = Add<FactoriesManager>("FactoriesManager", managers);
            factoriesManager.FDs = factories;
            factoriesManager.NewGameFactoriesData = templates;
            var work = Add<WorkManager>("WorkManager", managers);
            // The first ten entries of Factories.json are the workplaces, matching the ten Job
            // slots built in BuildPanels; the factories panel receives the entries after the
            // tenth.
            work.WorkplacesData = factories.Take(10).ToArray();
            work.EnergyDrainSeconds = 30;

            var upgradesManager = Add<UpgradesManager>("UpgradesManager", managers);
            upgradesManager.AllUpgrades = upgrades;
            // Keeps file order within each type; a type with no upgrades gets an empty array, not
            // null.
            Func<Upgrade, UpgradesData[]> of = type => upgrades.Where(upgrade => upgrade.UpgradeType == type).ToArray();
            upgradesManager.CurrencyWorkGainUpgrades = of(Upgrade.CurrencyWorkGain);
            upgradesManager.CurrencyFactoriesGain = of(Upgrade.CurrencyFactoriesGain);
            upgradesManager.ResourceBGainUpgrades = of(Upgrade.ResourceBGain);
            upgradesManager.ResourceAGainUpgrades = of(Upgrade.ResourceAGain);
            upgradesManager.RareRollChance = of(Upgrade.RareRollChance);
            upgradesManager.ItemResourceGain = of(Upgrade.ItemResourceGain);
            upgradesManager.MaxResourceB = of(Upgrade.MaxResourceB);
            upgradesManager.TrainingBonus = of(Upgrade.TrainingBonus);
            upgradesManager.WorkLength = of(Upgrade.WorkLength);
            upgradesManager.WorkEnergyDrain = of(Upgrade.WorkEnergyDrain);

            var questData = Add<QuestDataManager>("QuestDataManager", managers);
            questData.QuestDataObjects = quests;
            questData.SkillNames = SkillNames;
            Add<StatsManager>("StatsManager", managers).StatsData = stats;
            Add<TutorialDataManager>("TutorialDataManager", managers).TutorialSteps = steps;
            Add<ItemsManager>("ItemsManager", managers).ItemsData = items;
            var multiplier = Add<MoneyMultiplierManager>("MoneyMultiplierManager", managers);
            multiplier.Multiplier = 2;
            multiplier.Duration = 600;
            var audio = Add<AudioManager>("AudioManager", managers);
            // Both players are children of the AudioManager node; BuildPanels hands the options
            // panel this same array.
            audio.MusicPlayers = new[] { Add<AudioSource>("MainMusic", audio.transform), Add<AudioSource>("TrainingMusic", audio.transform) };
            Add<SwipeManager>("SwipeManager", managers);
            // The options panel later finds this listener by searching the canvas.
            Node("Camera", canvas.transform).AddComponent<AudioListener>();

            // Order matters: BuildHud reads FactoriesManager through Get, BuildPanels reads
            // ItemsManager and AudioManager, and BuildTutorial looks up the menu buttons and
            // panels that BuildPanels makes.
            BuildHud(managers);
            BuildPanels(managers, factories, quests);
            BuildQuest(managers);
            BuildShopChest(managers);
            BuildTutorial(managers, steps);

            // Runs after all explicit wiring, over scene and templates alike and including
            // inactive objects, so only fields still null get generated children.
            foreach (Component component in canvas.GetComponentsInChildren<Component>(true).Concat(prefabs.GetComponentsInChildren<Component>(true)))
                Fill(component);
        }

        private void BuildHud(Transform managers)
        {
            // The HUD node carries the UIManager that Hud() reads.
            var ui = Add<UIManager>("HUD", canvas.transform);
            ui.ManagerPanel = Node("ManagerPanel", canvas.transform, false);
            ui.ManagerListPanel = Node("ManagerListPanel", ui.ManagerPanel.transform);
            // One UIUpgrade per factory, named Manager followed by the factory's name, each
            // holding its factory data.
            foreach (FactoryData data in Get<FactoriesManager>().FDs)
                Add<UIUpgrade>("Manager" + data.name, ui.ManagerListPanel.transform).FD = data;
            Button(ui.ManagerPanel.transform, "ManagersCloseButton");
            ui.IdleProfitsPanel = Add<UIIdleProfits>("IdleProfitsPanel", canvas.transform, false);
            Button(ui.IdleProfitsPanel.transform, "CloseButton");
            AdVideo(ui.IdleProfitsPanel.transform, "DoubleIdleAdButton", AdRewardType.DoubleIdle);
            ui.LevelUpPopup = Add<UILevelUpPopup>("LevelUpPopup", canvas.transform, false);
            // A hundred entries, indexed by level from 0 to 99, with matching sprites on the next
            // line.
            ui.LevelUpPopup.Descriptions = Enumerable.Range(0, 100).Select(level => "YOU REACHED LEVEL " + level + "!").ToArray();
            ui.LevelUpPopup.LevelUpSprites = Enumerable.Range(0, 100).Select(level => new Sprite("Level" + level)).ToArray();
            Button(ui.LevelUpPopup.transform, "CloseButton");

            var progress = Add<UIProgressManager>("UIProgressManager", managers);
            // Five thresholds, paired with the five progress images below.
            progress.ProgressValues = new double[] { 0, 1, 3, 6, 10 };
            var progressImage = Add<UIProgressElement>("ProgressImage", ui.transform);
            progressImage.gameObject.AddComponent<Image>();
            progressImage.ProgressImages = Enumerable.Range(0, 5).Select(level => new Sprite("Progress" + level)).ToArray();

            var multiplierPanel = Add<UIMultiplierPanel>("MultiplierPanel", ui.transform);
            multiplierPanel.WatchAdPanel = Node("WatchAdPanel", multiplierPanel.transform);
            multiplierPanel.TimerPanel = Node("TimerPanel", multiplierPanel.transform);
            multiplierPanel.Timer = Widget<Text>(multiplierPanel.TimerPanel.transform, "Timer");
            AdVideo(multiplierPanel.WatchAdPanel.transform, "MultiplierAdButton", AdRewardType.DoubleTimer);
            AdVideo(ui.transform, "ExtraMoneyAdButton", AdRewardType.ExtraCurrency);
            AdVideo(ui.transform, "FixedSumAdButton", AdRewardType.FactoryCompleted);

            var burster = Add<IconsBurster>("CurrencyBurster", ui.transform, false);
            // Five coin images for the burster to show.
            burster.Icons = Enumerable.Range(0, 5).Select(i => Widget<Image>(burster.transform, "Coin" + i).gameObject).ToArray();
            burster.ShowTime = 1;
            Add<UIFactoriesManager>("UIFactoriesManager", managers).CurrencyBurster = burster;

            var background = Add<BackgroundAnimator>("Background", canvas.transform);
            background.AnimationImages = Enumerable.Range(0, 3).Select(i => Widget<Image>(background.transform, "Background" + i).gameObject).ToArray();
            background.AnimationSpeed = 10;

            var loading = Add<LoadingPanel>("LoadingPanel", managers);
            // The LoadingPanel component sits among the managers while the panel it shows is an
            // inactive child of the canvas.
            loading.Panel = Node("Loading", canvas.transform, false);
            Widget<Text>(loading.Panel.transform, "LoadingText").text = "LOADING...";
            loading.ShowTime = 2;

            var achivements = Add<AchivementUIManager>("AchivementUIManager", managers);
            achivements.AchivementPopup = Add<UIAchivement>("AchivementPopup", canvas.transform, false);
            Button(achivements.AchivementPopup.transform, "AcceptButton");
            var rewards = Add<RewardManager>("RewardManager", managers);
            rewards.RewardUI = Add<UIReward>("RewardPanel", canvas.transform, false);
            Button(rewards.RewardUI.transform, "TakeButton");
        }

        private void BuildPanels(Transform managers, FactoryData[] factories, QuestData[] quests)
        {
            var panelsManager = Add<UIPanelsManager>("UIPanelsManager", managers);
            panelsManager.SlidingParent = Node("Panels", canvas.transform);
            Transform panels = panelsManager.SlidingParent.transform;
            Button(panels, "ClosePanelsButton");

            // Every sliding panel is built inactive and tagged with its PanelType.
            var questPanel = Add<UIQuestPanel>("QuestListPanel", panels, false);
            questPanel.UIPanelType = PanelType.Quest;
            questPanel.ItemPrefab = QuestItemPrefab();
            questPanel.ItemsParent = Node("Quests", questPanel.transform).transform;
            // Bars and texts come in fives, one per skill, named SkillBar0 to SkillBar4 and so on.
            questPanel.SkillValuesBars = Widgets<Image>(questPanel.transform, "SkillBar", 5);
            questPanel.SkillLvlsTexts = Widgets<Text>(questPanel.transform, "SkillLevel", 5);
            questPanel.SkillProgressTexts = Widgets<Text>(questPanel.transform, "SkillProgress", 5);
            // Index 2 matches this bar's place in the AdBars array built below, after the gems bar
            // at 0 and the chest bar at 1.
            WatchAdBar questAdBar = AdBar(questPanel.transform, "QuestTimeAdBar", "Rest", 2);
            questAdBar.DependentOnQuestTimers = true;
            questAdBar.gameObject.AddComponent<Image>();

            var works = Add<UIWorksManager>("WorkPanel", panels, false);
            works.gameObject.AddComponent<Swipe>();
            works.UIPanelType = PanelType.Work;
            works.Works = new UIWork[10];
            works.LockedWorks = new UILockedWork[10];
            works.WorkAnimations = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // Each Job node carries both a UIWork and a UILockedWork.
                works.Works[i] = Add<UIWork>("Job" + i, works.transform);
                Button(works.Works[i].transform, "TapButton");
                works.LockedWorks[i] = works.Works[i].gameObject.AddComponent<UILockedWork>();
                works.LockedWorks[i].LockedPanel = Node("LockedPanel", works.Works[i].transform);
                // Called here so the locked component's missing children go under its LockedPanel;
                // the final Fill in Build then finds these fields set and skips them, while
                // UIWork's unset fields are filled under the Job node.
                Fill(works.LockedWorks[i], works.LockedWorks[i].LockedPanel.transform);
                // Work animations are templates under Prefabs that loop and start out running.
                works.WorkAnimations[i] = Animator("WorkAnimation" + i, prefabs.transform, 2, 0.5f, true, true).gameObject;
            }
            GameObject workSystem = Node("WorkSystem", works.transform);
            workSystem.AddComponent<Image>();
            Button(workSystem.transform, "LeftArrow");
            Button(workSystem.transform, "RightArrow");

            var itemsPanel = Add<UIItemsPanel>("ItemsPanel", panels, false);
            itemsPanel.UIPanelType = PanelType.Items;
            // One text per item, so the count follows Items.json.
            itemsPanel.ItemTexts = Widgets<Text>(itemsPanel.transform, "Item", Get<ItemsManager>().ItemsData.Length);

            var shop = Add<UIShop>("ShopPanel", panels, false);
            shop.UIPanelType = PanelType.Shop;
            // Five prices, paired by position with the five cost texts and the BuyGems1 to
            // BuyGems5 buttons.
            shop.GemsCosts = new float[] { 0.99f, 4.99f, 14.99f, 9.99f, 24.99f };
            shop.GemsCostsTexts = Widgets<Text>(shop.transform, "GemsCost", 5);
            for (int i = 1; i <= 5; i++)
                Button(shop.transform, "BuyGems" + i + "Button");
            // Three chest tiers, the same costs that BuildShopChest gives the ShopChest.
            shop.ChestsCosts = new float[] { 10, 30, 80 };
            shop.ChestAmountText = Widgets<Text>(shop.transform, "ChestAmount", 3);
            shop.ChestButton = Widgets<Button>(shop.transform, "OpenChestButton", 3);
            shop.BuyChestButtons = Widgets<Button>(shop.transform, "BuyChestButton", 3);
            WatchAdBar gemsAdBar = AdBar(shop.transform, "GemsAdBar", "FewGems", 0);
            WatchAdBar chestAdBar = AdBar(shop.transform, "ChestAdBar", "WoodenChest", 1);
            Add<AdsDisplyManager>("AdsDisplyManager", managers).AdBars = new[] { gemsAdBar, chestAdBar, questAdBar };

            var upgradesPanel = Add<UIUpgradesPanel>("UpgradesPanel", panels, false);
            upgradesPanel.UIPanelType = PanelType.Upgrades;
            // The upgrade tab is a template under Prefabs; only its box, cost text and buy button
            // are made here.
            upgradesPanel.UpgradeTab = Add<UIUpgradeTab>("UpgradeTab", prefabs.transform);
            upgradesPanel.UpgradeTab.UpgradeBox = Node("UpgradeBox", upgradesPanel.UpgradeTab.transform);
            upgradesPanel.UpgradeTab.UpgradeCost = Widget<Text>(upgradesPanel.UpgradeTab.UpgradeBox.transform, "UpgradeCost");
            upgradesPanel.UpgradeTab.BuyButton = Button(upgradesPanel.UpgradeTab.UpgradeBox.transform, "BuyButton");
            upgradesPanel.ParentTransform = Node("Tabs", upgradesPanel.transform).transform;
            upgradesPanel.NewUpgradesTab = Node("NewUpgradesTab", upgradesPanel.ParentTransform);

            var gyms = Add<UIFactoriesPanel>("FactoriesPanel", panels, false);
            gyms.UIPanelType = PanelType.Factories;
            // Nine gym slots below match the nine unlock levels on the next line.
            gyms.AllFactoriesData = factories.Skip(10).ToArray();
            gyms.UnlockFactoriesLevel = new double[] { 0, 1, 2, 3, 5, 7, 9, 11, 13 };
            gyms.UIFactories = new UIFactory[9];
            for (int i = 0; i < 9; i++)
            {
                gyms.UIFactories[i] = Add<UIFactory>("Gym" + i, gyms.transform);
                Button(gyms.UIFactories[i].transform, "TimerButton");
            }
            Button(gyms.transform, "CollectButton");
            Button(gyms.transform, "BuyMultiplierButton");

            var options = Add<UIOptionsPanel>("OptionsPanel", panels, false);
            options.UIPanelType = PanelType.Options;
            options.Listener = canvas.GetComponentInChildren<AudioListener>();
            options.MusicSource = Get<AudioManager>().MusicPlayers;
            Text musicOn = Widget<Text>(Button(options.transform, "MusicButton").transform, "MusicToggleON");
            Text soundOn = Widget<Text>(Button(options.transform, "SoundButton").transform, "SoundToggleON");
            // Both toggles start out showing ON.
            musicOn.text = soundOn.text = "ON";
            options.MusicToggleON = musicOn.gameObject;
            options.SoundToggleON = soundOn.gameObject;
            Button(options.transform, "ResetButton");
            Button(options.transform, "ExitButton");

            // Array order follows the order in which the panels were built.
            panelsManager.Panels = new[] { questPanel.gameObject, works.gameObject, itemsPanel.gameObject, shop.gameObject,
                upgradesPanel.gameObject, gyms.gameObject, options.gameObject };

            Transform menu = Node("Menu", canvas.transform).transform;
            // Each menu button gets an Icon image child; BuildTutorial finds these buttons by
            // name.
            foreach (string name in new[] { "Quest", "Work", "Items", "Shop", "Upgrades", "Factories", "Options", "Managers" })
                Widget<Image>(Button(menu, name + "Button").transform, "Icon");
        }

        private UIQuestListItem QuestItemPrefab()
        {
            var item = Add<UIQuestListItem>("QuestItem", prefabs.transform);
            item.UnlockPanel = Node("UnlockPanel", item.transform);
            item.UnlockQuestButton = Button(item.UnlockPanel.transform, "UnlockButton");
            item.StartPanel = Node("StartPanel", item.transform);
            item.StartQuestButton = Button(item.StartPanel.transform, "StartButton");
            item.StartButtonText = Widget<Text>(item.StartPanel.transform, "StartButtonText");
            item.TimeText = Widget<Text>(item.StartPanel.transform, "TimeText");
            item.ResourceBStartReq = Widget<Text>(item.StartPanel.transform, "EnergyNeeded");
            // Five skill panels built inactive, one per skill.
            item.MaxSkillsPanels = Enumerable.Range(0, 5).Select(i => Node("Skill" + i, item.transform, false)).ToArray();
            // Text nodes named after SkillNames; the loop below makes each one show its own name.
            item.SkillNames = Enumerable.Range(0, 5).Select(i => Widget<Text>(item.MaxSkillsPanels[i].transform, SkillNames[i])).ToArray();
            foreach (Text skill in item.SkillNames)
                skill.text = skill.name;
            item.RequiredSkillColor = new Color(1, 0.5f, 0);
            return item;
        }

        private void BuildQuest(Transform managers)
        {
            var quest = Add<UIQuest>("QuestPanel", canvas.transform);
            // The quest panel is built active for the first frame and closed after it.
            closedAfterStart.Add(quest.gameObject);
            var manager = Add<QuestManager>("QuestManager", managers);
            manager.QuestUI = quest;
            manager.QuestPanel = quest.gameObject;
            quest.Manager = manager;
            quest.ButtonAnimators = new SpriteAnimator[0];
            quest.ButtonsPanel = Node("ButtonsPanel", quest.transform);
            quest.ButtonsPanel2 = Node("ButtonsPanel2", quest.transform);
            // Eight train buttons: TrainButton0 to 3 under the first panel and TrainButton4 to 7
            // under the second.
            quest.Buttons = Widgets<Button>(quest.ButtonsPanel.transform, "TrainButton", 4)
                .Concat(Enumerable.Range(4, 4).Select(i => Button(quest.ButtonsPanel2.transform, "TrainButton" + i))).ToArray();
            // Two normal images, two pressed images and two colors, paired by index.
            quest.ButtonImages = new[] { new Sprite("Avoid"), new Sprite("Tap") };
            quest.PressedButtonImages = new[] { new Sprite("AvoidPressed"), new Sprite("TapPressed") };
            quest.ButtonColors = new[] { Color.white, new Color(1, 1, 1, 0) };
            quest.QuestResultPanel = Node("QuestResultPanel", quest.transform, false);
            quest.ExtraRewardButtons = new[] { Button(quest.QuestResultPanel.transform, "BonusButton") };
            quest.QuestResultBars = Enumerable.Range(0, 5).Select(i => Add<UIQuestResultBar>("ResultBar" + i, quest.QuestResultPanel.transform)).ToArray();
            Button(quest.QuestResultPanel.transform, "CloseButton");
            quest.MoreDiamondsPopup = Add<UIPopup>("MoreDiamondsPopup", canvas.transform, false);
            Button(quest.MoreDiamondsPopup.transform, "CloseButton");
        }

        private void BuildShopChest(Transform managers)
        {
            var chest = Add<ShopChest>("ShopChest", managers);
            // Looks rewards up by name; a name missing from Rewards.json throws
            // KeyNotFoundException and stops the build.
            Func<string[], RewardData[]> rewards = names => names.Select(name => (RewardData)Assets[name]).ToArray();
            chest.NormalRewards = rewards(new[] { "Money", "StrengthExp", "SpeedExp", "Shake" });
            chest.RareRewards = rewards(new[] { "MoneyByLevel", "FewGems", "StaminaExp", "FocusExp", "Rest", "IdleBonus", "WoodenChest" });
            chest.EpicRewards = rewards(new[] { "IronChest", "ManyGems", "CharismaExp", "GymHour", "Shoes" });
            chest.ChestsCosts = new float[] { 10, 30, 80 };
            chest.ChestDescriptions = new[] { "WOODEN CHEST", "IRON CHEST", "GOLD CHEST" };
            chest.ChestRewardsPopup = Node("ChestRewardsPopup", canvas.transform);
            // The popup and its reward view are active for the first frame and closed afterwards.
            closedAfterStart.Add(chest.ChestRewardsPopup);
            // Three non-looping opening animations, one per chest tier, each set to disappear once
            // it finishes.
            chest.ChestAnimations = Enumerable.Range(0, 3).Select(i => Animator("ChestOpening" + i, chest.ChestRewardsPopup.transform, 3, 0.3f, false, false)).ToArray();
            foreach (SpriteAnimator opening in chest.ChestAnimations)
                opening.DissapearAfterFinition = true;
            chest.RewardUI = Add<UIShopChestReward>("ChestReward", chest.ChestRewardsPopup.transform);
            closedAfterStart.Add(chest.RewardUI.gameObject);
            // Six reward animation images under the reward view.
            chest.RewardUI.Animators = Enumerable.Range(0, 6).Select(i => Widget<Image>(chest.RewardUI.transform, "RewardAnimation" + i).gameObject).ToArray();
            chest.RewardUI.SkillBar = Add<UIQuestResultBar>("SkillBar", chest.RewardUI.transform);
            Button(chest.RewardUI.transform, "TakeButton");
        }

        private void BuildTutorial(Transform managers, TutorialStep[] steps)
        {
            var cutscene = Add<CutsceneManager>("Cutscene", canvas.transform);
            // Three pictures of two frames each, none looping; each gets a caption counting it out
            // of three.
            cutscene.SpriteAnimators = Enumerable.Range(0, 3).Select(i => Animator("Picture" + i, cutscene.transform, 2, 1.5f, false, false)).ToArray();
            for (int i = 0; i < 3; i++)
                Widget<Text>(cutscene.SpriteAnimators[i].transform, "Caption").text = "PICTURE " + (i + 1) + " OF 3";
            cutscene.FinishPanel = Node("FinishPanel", cutscene.transform, false);
            Button(cutscene.FinishPanel.transform, "ReplayButton");
            Button(cutscene.FinishPanel.transform, "HideButton");
            cutscene.PreviousArrow = Button(cutscene.FinishPanel.transform, "PreviousArrow").gameObject;
            cutscene.NextArrow = Button(cutscene.FinishPanel.transform, "NextArrow").gameObject;

            var tutorial = Add<TutorialManager>("TutorialManager", managers);
            tutorial.TutorialSteps = steps;
            var consent = Add<UIPopup>("ConsentPanel", canvas.transform, false);
            Widget<Text>(consent.transform, "ConsentText").text = "WE SHOW ADS. DO YOU AGREE?";
            Button(consent.transform, "AcceptButton");
            tutorial.ConsentPanel = consent.gameObject;
            var description = Add<UIPopup>("TutorialPanel", canvas.transform, false);
            Button(description.transform, "OkButton");
            tutorial.DescriptionPanel = description.gameObject;
            tutorial.Description = Widget<Text>(description.transform, "Description");
            // Find throws if a name is missing, so the menu and the panels must already exist.
            Transform menu = Find(canvas.transform, "Menu").transform;
            // Maps the tutorial's object keys to the objects its steps point at.
            var objects = new Dictionary<string, GameObject>
            {
                { "quest", Find(menu, "QuestButton") },
                { "questAd", Find(Get<UIQuestPanel>().transform, "QuestTimeAdBar") },
                { "items", Find(menu, "ItemsButton") },
                { "work", Find(menu, "WorkButton") },
                { "workSystem", Find(Get<UIWorksManager>().transform, "WorkSystem") },
                { "upgrades", Find(menu, "UpgradesButton") },
                { "shop", Find(menu, "ShopButton") },
                { "engine", Find(menu, "FactoriesButton") },
            };
            // Keys and Values of an unchanged Dictionary enumerate in the same order, so
            // ObjectsKeys[i] names Objects[i].
            tutorial.ObjectsKeys = objects.Keys.ToArray();
            tutorial.Objects = objects.Values.ToArray();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The file's root must be a JSON object; each top-level property becomes one asset named
        /// by its key, with fields filled from its value. A name repeated across registering files
        /// replaces the earlier entry in Assets.
        /// </summary>
        private T[] Load<T>(string file, bool named = true) where T : ScriptableObject, new()
        {
            var assets = new List<T>();
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))))
            {
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    T asset = ScriptableObject.CreateInstance<T>();
                    asset.name = property.Name;
                    JsonUtility.FromJsonOverwrite(property.Value.GetRawText(), asset);
                    if (named)
                        Assets[property.Name] = asset;
                    assets.Add(asset);
                }
            }
            return assets.ToArray();
        }

        /// <summary>
        /// Parents the node first, then sets its active state.
        /// </summary>
        private static GameObject Node(string name, Transform parent, bool active = true)
        {
            var node = new GameObject(name);
            node.transform.SetParent(parent);
            node.SetActive(active);
            return node;
        }

        private static T Add<T>(string name, Transform parent, bool active = true) where T : Component
        {
            return Node(name, parent, active).AddComponent<T>();
        }

        private static T Widget<T>(Transform parent, string name) where T : Component
        {
            return (T)Widget(typeof(T), parent, name);
        }

        /// <summary>
        /// Names are suffixed 0 to count minus 1.
        /// </summary>
        private static T[] Widgets<T>(Transform parent, string name, int count) where T : Component
        {
            return Enumerable.Range(0, count).Select(i => Widget<T>(parent, name + i)).ToArray();
        }

        /// <summary>
        /// A button also gets an Image whose sprite carries the node's name, which is what Screen
        /// prints for it.
        /// </summary>
        private static Component Widget(Type type, Transform parent, string name)
        {
            GameObject node = Node(name, parent);
            if (type == typeof(Button))
            {
                node.AddComponent<Image>().sprite = new Sprite(name);
                return node.AddComponent<Button>();
            }
            return node.AddComponent(type);
        }

        private static Button Button(Transform parent, string name)
        {
            return Widget<Button>(parent, name);
        }

        /// <summary>
        /// Searches depth first including inactive objects and returns the first match; First
        /// throws when no child has the name.
        /// </summary>
        private static GameObject Find(Transform parent, string name)
        {
            return parent.gameObject.GetComponentsInChildren<Transform>(true).First(child => child.gameObject.name == name).gameObject;
        }

        /// <summary>
        /// Only the first picture starts active; Running copies loop, so looping animators start at
        /// once and the others wait to be started.
        /// </summary>
        private static SpriteAnimator Animator(string name, Transform parent, int pictures, float speed, bool loop, bool active)
        {
            var animator = Add<SpriteAnimator>(name, parent, active);
            animator.AnimationImages = Enumerable.Range(0, pictures).Select(i => Node(name + "Picture" + i, animator.transform, i == 0)).ToArray();
            foreach (GameObject picture in animator.AnimationImages)
                picture.AddComponent<Image>().sprite = new Sprite(picture.name);
            animator.AnimationSpeed = speed;
            animator.InfiniteLoop = loop;
            animator.Running = loop;
            animator.CycleLoops = 1;
            return animator;
        }

        /// <summary>
        /// The reward is looked up by name in Assets, so it must be in a loaded file.
        /// </summary>
        private WatchAdBar AdBar(Transform parent, string name, string reward, int index)
        {
            var bar = Add<WatchAdBar>(name, parent);
            bar.AdReward = (RewardData)Assets[reward];
            bar.AdIndex = index;
            return bar;
        }

        /// <summary>
        /// A button carrying a rewarded video that grants the given reward type.
        /// </summary>
        private static void AdVideo(Transform parent, string name, AdRewardType reward)
        {
            Button(parent, name).gameObject.AddComponent<SimpleRewardedVideo>().RewardType = reward;
        }

        /// <summary>Makes the children that a component's unset fields name: texts, images, buttons, sounds and objects.</summary>
        private static void Fill(Component component, Transform parent = null)
        {
            // Children go under the component's own node unless a parent is given, as for the
            // locked work panels.
            parent = parent ?? component.transform;
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // ReferenceEquals tests for a real null reference, so any field already holding an
                // object is left untouched.
                if (!ReferenceEquals(field.GetValue(component), null))
                    continue;
                Type type = field.FieldType;
                // GameObject fields whose names end in Button or Arrow become pressable buttons;
                // other GameObject fields become plain nodes, and fields of any type not listed
                // here stay null.
                bool pressable = field.Name.EndsWith("Button") || field.Name.EndsWith("Arrow");
                if (type == typeof(GameObject))
                    field.SetValue(component, pressable ? Widget<Button>(parent, field.Name).gameObject : Node(field.Name, parent));
                else if (type == typeof(Transform))
                    field.SetValue(component, Node(field.Name, parent).transform);
                else if (type == typeof(Text) || type == typeof(Image) || type == typeof(Button) || type == typeof(AudioSource))
                    field.SetValue(component, Widget(type, parent, field.Name));
            }
        }

        #endregion
    }
}
