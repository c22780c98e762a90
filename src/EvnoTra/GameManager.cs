/*
 * Starts the game: it loads the save, counting the time away, or begins a new game, and saves on
 * pause and quit. It holds the player's state, the balance and the skills, and runs the ad
 * cooldowns, energy regeneration and quest refresh timers.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using EvnoTra.SMS;

namespace EvnoTra
{
    public class GameManager : Singleton<GameManager>
    {
        #region Fields

        /// <summary>
        /// Raised by AddToBalance after every change, whether a gain or a spend, so balance
        /// displays can refresh. With no subscribers the call is skipped.
        /// </summary>
        public delegate void UpdateBalance();
        public static event UpdateBalance OnUpdateBalance;

        /// <summary>
        /// Loading while Awake restores or builds the game, Running once it is done.
        /// </summary>
        public static State CurrentState;
        public static double CurrentBalance;
        public static double LifeTimeEarnings;
        public static double CurrentGems;
        public static double CurrentResourceA;
        public static double CurrentResourceB;
        public static double MaxResourceB;
        public static double Idleprofits;
        /// <summary>
        /// Stays at 1 while no ad multiplier runs. MoneyMultiplierManager sets it and puts it back
        /// to 1 when ExtraEarningsTimer runs out.
        /// </summary>
        public static double ExtraEarningMultipler = 1;
        public static int CurrentBuyMultiplier = 1;
        public static int[] CurrentChests;
        /// <summary>
        /// Parallel per-skill arrays, indexed by skill: the experience that fills a skill, the
        /// current experience and the level. NewGame sizes all three from StartingMaxSkillExp.
        /// </summary>
        public static double[] MaxSkillExp;
        public static double[] CurrSkillExp;
        public static int[] CurrentSkillsLvl;
        /// <summary>
        /// Per-ad-slot cooldowns in seconds, counted down to zero each frame. Awake sizes them by
        /// AdSlots and they are not saved, so they start at zero on each launch.
        /// </summary>
        public static float[] RewardTimers;
        public static float ExtraEarningsTimer;
        public static bool SoundOff;
        public static bool MusicOff;

        public MainGameData MainData;
        public double StartingResourceB;
        public double[] StartingMaxSkillExp;
        /// <summary>
        /// Factor applied to each skill's maximum experience at every level-up, e.g. 100 with
        /// growth 1.5 becomes 150, then 225.
        /// </summary>
        public double SkillExpGrowth;
        /// <summary>
        /// Seconds per energy point before the ResourceBGain upgrade divides it.
        /// </summary>
        public float EnergyRegenSeconds;
        public int AdSlots;

        /// <summary>
        /// Idle seconds carried over between frames that have not yet made a whole energy point.
        /// </summary>
        private float energyTimer;

        #endregion

        #region Unity

        private void Awake()
        {
            CurrentState = State.Loading;
            Idleprofits = 0;
            ExtraEarningMultipler = 1;
            ExtraEarningsTimer = 0;
            CurrentBuyMultiplier = 1;
            RewardTimers = new float[AdSlots];
            // Set up before the save is read, so ContinueGame restores its stat values into a
            // database that is already initialised.
            Singleton<StatsManager>.Instance.InitializeDatabase();
            // ContinueGame returns false when either save file is missing, and only then is a
            // fresh game built.
            if (!ContinueGame())
            {
                NewGame();
            }
            CurrentState = State.Running;
            // Checked once after loading, so restored values and earnings from the time away can
            // complete achievements.
            Singleton<StatsManager>.Instance.CheckAllAchivements();
        }

        private void Update()
        {
            for (int i = 0; i < RewardTimers.Length; i++)
            {
                // Clamped at zero, e.g. 0.01 s left with a 0.016 s frame gives 0, not a negative
                // value.
                RewardTimers[i] = Math.Max(0, RewardTimers[i] - Time.deltaTime);
            }
            // While any job runs, energy does not regenerate and partial regeneration time is
            // dropped. A point therefore needs a whole step of idle time.
            if (Array.Exists(Singleton<WorkManager>.Instance.WorkplacesData, job => job.Running))
            {
                energyTimer = 0;
            }
            else
            {
                RegainResourceB(Time.deltaTime);
            }
            Singleton<QuestDataManager>.Instance.CalculateIdleTimeGain(Time.deltaTime);
        }

        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                // Saving on pause as well as on quit covers the app being closed while it is in
                // the background.
                SaveGame();
            }
        }

        private void OnApplicationQuit()
        {
            SaveGame();
        }

        #endregion

        #region Balance

        public static void AddToBalance(double amount)
        {
            CurrentBalance += amount;
            // A negative amount lowers the balance without touching lifetime earnings or the
            // Currency stat. A spend of 50 lowers CurrentBalance by 50 and leaves LifeTimeEarnings
            // unchanged.
            if (amount > 0)
            {
                LifeTimeEarnings += amount;
                Singleton<StatsManager>.Instance.AddValue(StatType.Currency, amount);
            }
            if (OnUpdateBalance != null)
            {
                OnUpdateBalance();
            }
        }

        public static double GetCurrentBalance()
        {
            return CurrentBalance;
        }

        public static bool CanBuy(double cost)
        {
            // A cost equal to the balance counts as affordable.
            return CurrentBalance >= cost;
        }

        public static string FormatNumber(double value)
        {
            return NumberFormater.Currency(value);
        }

        public static double EarningsPerSecond
        {
            get
            {
                // Recomputed on each read as the sum of every factory's per-second profit in
                // FactoriesManager.FDs.
                double earnings = 0;
                foreach (FactoryData data in Singleton<FactoriesManager>.Instance.FDs)
                {
                    earnings += Singleton<FactoriesManager>.Instance.CalculateProfitPerSecond(data);
                }
                return earnings;
            }
        }

        public static double GetEarningsForTime(float seconds)
        {
            // A linear estimate at the current rate, e.g. 12.5 per second over 60 s gives 750.
            return EarningsPerSecond * seconds;
        }

        public static double CalculateShareHolderBonus(double profit)
        {
            return profit * Instance.MainData.PrestigeMultipler;
        }

        #endregion

        #region Skills

        /// <summary>
        /// Experience stops at the skill's maximum. Once every skill is full the player levels up,
        /// and it returns true.
        /// </summary>
        public static bool AddSkillExp(double amount, int index)
        {
            // Clamped at the skill's maximum: with 90 of 100 and 25 added, the skill holds 100,
            // while the stat below still records the full 25.
            CurrSkillExp[index] = Math.Min(CurrSkillExp[index] + amount, MaxSkillExp[index]);
            Singleton<StatsManager>.Instance.AddValue(StatType.Experience, amount);
            // The first skill still below its maximum ends the call with false.
            for (int i = 0; i < MaxSkillExp.Length; i++)
            {
                if (CurrSkillExp[i] < MaxSkillExp[i])
                {
                    return false;
                }
            }
            // Each level-up adds exactly one ResourceA.
            CurrentResourceA++;
            Singleton<StatsManager>.Instance.AddValue(StatType.ResourceA, 1);
            // Every skill advances a level together, restarts at zero and needs SkillExpGrowth
            // times more. With growth 2, a maximum of 100 becomes 200. No excess carries over,
            // since the clamp already discarded it.
            for (int i = 0; i < MaxSkillExp.Length; i++)
            {
                CurrentSkillsLvl[i]++;
                CurrSkillExp[i] = 0;
                MaxSkillExp[i] *= Instance.SkillExpGrowth;
            }
            Singleton<UIProgressManager>.Instance.ProgressGained();
            Singleton<UIManager>.Instance.ShowLevelUpPopup();
            Singleton<AudioManager>.Instance.PlayLevelUp();
            return true;
        }

        /// <summary>
        /// One point of energy for each whole regeneration step, up to the maximum.
        /// </summary>
        private void RegainResourceB(float seconds)
        {
            energyTimer += seconds;
            // Seconds per point: EnergyRegenSeconds divided by what the ResourceBGain upgrade
            // makes of 1, e.g. 60 s with a factor of 1.5 gives 40 s.
            double step = EnergyRegenSeconds / Singleton<UpgradesManager>.Instance.ApplyUpgrade(1, Upgrade.ResourceBGain);
            // Whole points are taken out and the remainder is kept: 100 s at a 40 s step gives 2
            // points and leaves 20 s.
            double points = Math.Floor(energyTimer / step);
            energyTimer -= (float)(points * step);
            // The gain is capped, e.g. 9 of 10 plus 3 points gives 10. At or above the maximum the
            // timer is cleared, so time spent full does not bank points for later.
            if (CurrentResourceB < MaxResourceB)
            {
                CurrentResourceB = Math.Min(MaxResourceB, CurrentResourceB + points);
            }
            else
            {
                energyTimer = 0;
            }
        }

        #endregion

        #region Game

        public static void ResetGame()
        {
            // With both save files gone, the reload below makes ContinueGame return false, and
            // Awake then builds a new game.
            SaveManager.Delete();
            foreach (StatData stat in Singleton<StatsManager>.Instance.StatsData)
            {
                stat.CurrentGameValue = 0;
                stat.AchivementLevel = 0;
            }
            foreach (UpgradesData upgrade in Singleton<UpgradesManager>.Instance.AllUpgrades)
            {
                upgrade.Lvl = 0;
            }
            foreach (QuestData quest in Singleton<QuestDataManager>.Instance.QuestDataObjects)
            {
                quest.Unlocked = false;
                // Quests go back to locked, with a full refresh timer.
                quest.QuestCurrentTimer = quest.QuestRefreshTimer;
            }
            foreach (TutorialStep step in Singleton<TutorialDataManager>.Instance.TutorialSteps)
            {
                step.Finished = false;
            }
            foreach (ItemData item in Singleton<ItemsManager>.Instance.ItemsData)
            {
                item.Amount = 0;
            }
            // Reloading the active scene runs Awake again from the Loading state.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        private void NewGame()
        {
            FactoriesManager factories = Singleton<FactoriesManager>.Instance;
            for (int i = 0; i < factories.FDs.Length; i++)
            {
                // A JSON round trip copies each new-game template's values into the matching FDs
                // object by index. FDs keeps its own objects, and later changes never reach the
                // templates.
                JsonUtility.FromJsonOverwrite(JsonUtility.ToJson(factories.NewGameFactoriesData[i]), factories.FDs[i]);
            }
            factories.FDs[0].FactoryCount = MainData.FirstFactoryCount;

            CurrentBalance = MainData.StartingBalance;
            LifeTimeEarnings = 0;
            CurrentGems = 0;
            CurrentResourceA = 0;
            CurrentResourceB = StartingResourceB;
            MaxResourceB = StartingResourceB;
            Idleprofits = 0;
            CurrentChests = new int[3];
            // Cloned because level-ups multiply MaxSkillExp in place; without the copy, the
            // inspector's starting values would change.
            MaxSkillExp = (double[])StartingMaxSkillExp.Clone();
            CurrSkillExp = new double[MaxSkillExp.Length];
            CurrentSkillsLvl = new int[MaxSkillExp.Length];
        }

        private bool ContinueGame()
        {
            PlayerData player = SaveManager.LoadPlayer();
            FactoriesData saved = SaveManager.LoadFactories();
            // Both files must load; a save with only one of them is treated as no save.
            if (player == null || saved == null)
            {
                return false;
            }

            CurrentBalance = player.Money;
            LifeTimeEarnings = player.LifeTimeEarnings;
            CurrentGems = player.Gems;
            CurrentResourceA = player.ResourceA;
            CurrentResourceB = player.ResourceB;
            MaxResourceB = player.MaxResourceB;
            MusicOff = player.MusicOff;
            SoundOff = player.SoundOff;
            // The arrays from the save become the live skill arrays directly.
            MaxSkillExp = player.MaxSkillsExp;
            CurrSkillExp = player.CurrSkillsExp;
            CurrentSkillsLvl = player.CurrSkillLvl;
            CurrentChests = player.Chests;

            StatData[] stats = Singleton<StatsManager>.Instance.StatsData;
            // Saved arrays are read by position. The order and length of StatsData, TutorialSteps,
            // ItemsData, AllUpgrades, QuestDataObjects and FDs must match those at save time.
            for (int i = 0; i < stats.Length; i++)
            {
                stats[i].CurrentGameValue = player.StatValue[i];
                stats[i].AchivementLevel = player.StatLvl[i];
            }
            TutorialStep[] steps = Singleton<TutorialDataManager>.Instance.TutorialSteps;
            for (int i = 0; i < steps.Length; i++)
            {
                steps[i].Finished = player.FinishedTutorialSteps[i];
            }
            ItemData[] items = Singleton<ItemsManager>.Instance.ItemsData;
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Amount = player.ItemsAmount[i];
            }
            UpgradesData[] upgrades = Singleton<UpgradesManager>.Instance.AllUpgrades;
            for (int i = 0; i < upgrades.Length; i++)
            {
                upgrades[i].Lvl = player.UpgradesLevels[i];
            }
            QuestData[] quests = Singleton<QuestDataManager>.Instance.QuestDataObjects;
            for (int i = 0; i < quests.Length; i++)
            {
                quests[i].Unlocked = player.QuestsUnlockValues[i];
                quests[i].QuestCurrentTimer = player.QuestsTimers[i];
            }

            FactoryData[] factories = Singleton<FactoriesManager>.Instance.FDs;
            for (int i = 0; i < factories.Length; i++)
            {
                factories[i].FactoryCount = saved.Count[i];
                factories[i].FactoryUpgradesMultiplier = saved.UpgradesMultiplayer[i];
                factories[i].CurrentTimer = saved.CurrentTimer[i];
                factories[i].CompletionTimer = saved.CompletionTimer[i];
                factories[i].CurrentWorkTimer = saved.CurrentWorkTimer[i];
                factories[i].Running = saved.Running[i];
                factories[i].Automated = saved.Automated[i];
                factories[i].Unlocked = saved.Unlocked[i];
            }
            // The save does not hold the shift length that the WorkLength upgrades added.
            foreach (FactoryData workplace in Singleton<WorkManager>.Instance.WorkplacesData)
            {
                workplace.CompletionWorkTimer += (float)Singleton<UpgradesManager>.Instance.UpgradeValue(Upgrade.WorkLength);
            }

            // Whole seconds since the Unix time stored at save, e.g. saved at 1000 and loaded at
            // 4600 gives 3600 s.
            float secondsAway = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - player.LastSaveTime;
            foreach (FactoryData data in factories)
            {
                // Each factory earns its idle profit for the time away, starting from its saved
                // CurrentTimer.
                Singleton<FactoriesManager>.Instance.CalculateIdleProfit(secondsAway, data.CurrentTimer, data);
            }
            Singleton<QuestDataManager>.Instance.CalculateIdleTimeGain(secondsAway);
            // Time away goes through the same accumulator as frame-by-frame regeneration: 3600 s
            // at a 40 s step restores 90 points, capped at MaxResourceB.
            RegainResourceB(secondsAway);
            return true;
        }

        private void SaveGame()
        {
            StatData[] stats = Singleton<StatsManager>.Instance.StatsData;
            QuestData[] quests = Singleton<QuestDataManager>.Instance.QuestDataObjects;
            // A snapshot of everything ContinueGame restores. Per-object values are flattened into
            // arrays in the objects' current order, and ContinueGame reads them back by the same
            // index.
            var player = new PlayerData
            {
                LastSaveTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                Money = CurrentBalance,
                LifeTimeEarnings = LifeTimeEarnings,
                Gems = CurrentGems,
                ResourceA = CurrentResourceA,
                ResourceB = CurrentResourceB,
                MaxResourceB = MaxResourceB,
                MusicOff = MusicOff,
                SoundOff = SoundOff,
                StatValue = Array.ConvertAll(stats, stat => stat.CurrentGameValue),
                StatLvl = Array.ConvertAll(stats, stat => stat.AchivementLevel),
                MaxSkillsExp = MaxSkillExp,
                CurrSkillsExp = CurrSkillExp,
                CurrSkillLvl = CurrentSkillsLvl,
                Chests = CurrentChests,
                FinishedTutorialSteps = Array.ConvertAll(Singleton<TutorialDataManager>.Instance.TutorialSteps, step => step.Finished),
                ItemsAmount = Array.ConvertAll(Singleton<ItemsManager>.Instance.ItemsData, item => item.Amount),
                UpgradesLevels = Array.ConvertAll(Singleton<UpgradesManager>.Instance.AllUpgrades, upgrade => upgrade.Lvl),
                QuestsUnlockValues = Array.ConvertAll(quests, quest => quest.Unlocked),
                QuestsTimers = Array.ConvertAll(quests, quest => quest.QuestCurrentTimer),
            };
            FactoryData[] factories = Singleton<FactoriesManager>.Instance.FDs;
            // Factory state goes to its own file, one array entry per FDs element.
            var saved = new FactoriesData
            {
                Count = Array.ConvertAll(factories, data => data.FactoryCount),
                UpgradesMultiplayer = Array.ConvertAll(factories, data => data.FactoryUpgradesMultiplier),
                CurrentTimer = Array.ConvertAll(factories, data => data.CurrentTimer),
                CompletionTimer = Array.ConvertAll(factories, data => data.CompletionTimer),
                CurrentWorkTimer = Array.ConvertAll(factories, data => data.CurrentWorkTimer),
                Running = Array.ConvertAll(factories, data => data.Running),
                Automated = Array.ConvertAll(factories, data => data.Automated),
                Unlocked = Array.ConvertAll(factories, data => data.Unlocked),
            };
            // Both files are written on every save, so player and factory data come from the same
            // moment.
            SaveManager.Save(player, saved);
        }

        #endregion
    }
}
