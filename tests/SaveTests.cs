/*
 * Tests saving and loading through SaveManager. Quitting saves; the save may then be edited, and a
 * new scene is loaded from the same folder. Checks progress kept, time away counted, and what a
 * reset clears.
 */
using System.IO;
using EvnoTra.SMS;
using Xunit;

namespace EvnoTra.Tests
{
    public class SaveTests : GameTest
    {
        /// <summary>Quits, moves the save an hour back and starts again.</summary>
        private void ComeBackAfter(long seconds)
        {
            // Quitting writes the save first. Moving LastSaveTime back by seconds makes the next
            // load count that much time away. The factories save is read and written back
            // unchanged with the player.
            UnityEngine.Application.Quit();
            PlayerData player = SaveManager.LoadPlayer();
            player.LastSaveTime -= seconds;
            SaveManager.Save(player, SaveManager.LoadFactories());
            Scene = Example.Scene.Load(SaveFolder);
        }

        [Fact]
        public void ContinuingCountsTheTimeAway()
        {
            // Before an hour away: one non-perfect training, one gym bought and job 0 started.
            TrainAndClose(0, false);
            Scene.Get<UIFactory>(0).BuyStoreOnClick();
            Scene.Get<UIWork>(0).StartWork();
            ComeBackAfter(3600);

            // The expected balance is 100, less the 50 gym, plus the 1.10 idle profit shown: 51.1.
            // Energy is back to 20, and the gym holds 2.
            Assert.Equal("Balance $51.1 | Gems 0 | Level 0 | Energy 20/20", Scene.Hud());
            Assert.Contains("IdleProfitsPanel/ProfitsText: 1.10", Shown("IdleProfitsPanel"));
            Assert.Equal(2, Scene.Get<FactoriesManager>().FDs[10].CurrentCurrency);
            Assert.True(Scene.Get<QuestDataManager>().QuestDataObjects[0].Unlocked);
            Assert.True(Scene.Get<QuestDataManager>().QuestDataObjects[0].QuestCurrentTimer >= 3600);
            // A continued game shows the loading screen for about 2.5 s instead of the cutscene.
            Assert.Contains("LOADING", Shown("Loading"));
            Assert.DoesNotContain("PICTURE", Shown("Cutscene"));
            Scene.Wait(2.5f);
            Assert.DoesNotContain("LOADING", Shown("Loading"));

            // An automated job earns each cycle of the time away.
            GameManager.CurrentBalance = 300;
            // Automation costs 200 of the 300. Ten minutes away with job 0 automated earns about
            // 660, so the balance ends near 100 + 660 = 760.
            Scene.Get<UIUpgrade>(0).AutomateFactory();
            Scene.Get<UIWork>(0).StartWork();
            ComeBackAfter(600);
            Assert.InRange(GameManager.Idleprofits, 655, 665);
            Assert.InRange(GameManager.CurrentBalance, 755, 765);
        }

        [Fact]
        public void ContinuingKeepsLevelsSkillsChestsAndLongerShifts()
        {
            // CurrentResourceA is shown as the HUD level, so 2 appears as Level 2. After the shift
            // upgrades the 5000 reads as $4.0K, and job 3's shift is 600 s, both kept across the
            // restart.
            GameManager.CurrentBalance = 5000;
            GameManager.CurrentResourceA = 2;
            GameManager.CurrSkillExp[3] = 12;
            GameManager.CurrentChests[1] = 2;
            OpenPanel("Upgrades");
            // Buys each tab whose type is WorkLength. Tabs that are not active are searched too.
            foreach (UIUpgradeTab tab in Scene.Get<UIUpgradesPanel>().GetComponentsInChildren<UIUpgradeTab>(true))
            {
                if (tab.Data.UpgradeType == Upgrade.WorkLength)
                    tab.BuyUpgrade();
            }
            Restart();

            Assert.Equal("Balance $4.0K | Gems 0 | Level 2 | Energy 20/20", Scene.Hud());
            Assert.Equal(12, GameManager.CurrSkillExp[3]);
            Assert.Equal(2, GameManager.CurrentChests[1]);
            Assert.Equal(600, Scene.Get<WorkManager>().WorkplacesData[3].CompletionWorkTimer);
        }

        [Fact]
        public void ResetLoadsTheSceneAgainAsANewGameAndDeletesTheSave()
        {
            // Builds state for the reset to clear: a gym, a training, an ad and a changed buy
            // multiplier, with a restart in between so player.json exists.
            GameManager.CurrentBalance = 5000;
            Scene.Get<UIFactory>(0).BuyStoreOnClick();
            Restart();
            TrainAndClose(1, false);
            Scene.Get<SimpleRewardedVideo>(0).ShowRewardedAd();
            Scene.Get<UIManager>().OnClickMultiplierButton();
            Assert.True(File.Exists(Path.Combine(SaveFolder, "player.json")));

            // onClickReset loads the scene as a new game: the starting HUD, no gyms, no money
            // multiplier, buy multiplier 1, the cutscene, consent and first tutorial step, and no
            // player.json.
            Scene.Get<UIManager>().onClickReset();
            Assert.Equal("Balance $100.0 | Gems 0 | Level 0 | Energy 20/20", Scene.Hud());
            Assert.Equal(0, Scene.Get<FactoriesManager>().FDs[10].FactoryCount);
            Assert.False(Scene.Get<MoneyMultiplierManager>().MultiplierActive);
            Assert.Equal(1, GameManager.CurrentBuyMultiplier);
            Assert.Contains("PICTURE 1 OF 3", Shown("Cutscene"));
            Assert.Contains("AcceptButton", Shown("ConsentPanel"));
            Assert.Contains("first training", Shown("TutorialPanel"));
            Assert.DoesNotContain("ItemsButton", Shown("Menu"));
            Assert.False(File.Exists(Path.Combine(SaveFolder, "player.json")));

            // Quest 1 is locked again. Energy spent on a quest after the reset (20 to 16) is still
            // there after a restart, so saving works again.
            OpenPanel("Quest");
            Assert.True(Scene.Get<UIQuestListItem>(1).UnlockPanel.activeSelf);
            StartQuest(1);
            PlayQuest(false);
            Assert.True(Scene.Get<UIQuest>().QuestResultPanel.activeSelf);
            Restart();
            Assert.Equal("Balance $100.0 | Gems 0 | Level 0 | Energy 16/20", Scene.Hud());
        }
    }
}
