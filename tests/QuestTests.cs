/*
 * Plays quests with GameTest's helpers and checks the result text, skill experience, levelling up,
 * the gem bonus, the energy cost and the rest timer.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class QuestTests : GameTest
    {
        [Fact]
        public void PerfectQuestShowsResultSkillBarsAndRests()
        {
            OpenPanel("Quest");
            StartQuest(0);
            // READY fades in for a second before it grows.
            Scene.Wait(0.5f);
            Assert.Equal(1, Scene.Get<UIQuest>().RoundText.transform.localScale.x);
            PlayQuest(true);
            // A perfect first quest gives skill 0 30 of its 50 and costs 4 energy (20 to 16).
            // Balance and gems are unchanged.
            Assert.Contains("QuestResultText: 100% PERFECT!", Shown("QuestResult"));
            Assert.Contains("ResultBar0/RewardSkillValue: 30/50", Shown("ResultBar0"));
            Assert.Equal("Balance $100.0 | Gems 0 | Level 0 | Energy 16/20", Scene.Hud());
            Scene.Get<UIQuest>().CloseQuest();
            Scene.Wait(0.5f);
            // After closing, quest 0 reads RESTING and its skill bar keeps the 30/50.
            Assert.Contains("StartButtonText: RESTING", Shown("QuestItem/StartPanel"));
            Assert.Contains("SkillProgress0: 30/50", Shown("SkillProgress0"));
        }
    
        [Fact]
        public void ExperienceStopsAtEachSkillsMaximum()
        {
            // Skill 0 starts at 45, so the 30 gained is capped at its maximum of 50. Skill 2 gains
            // 15 from the same quest, and CurrentResourceA stays 0.
            GameManager.CurrSkillExp[0] = 45;
            OpenPanel("Quest");
            StartQuest(0);
            PlayQuest(true);
            Assert.Equal(50, GameManager.CurrSkillExp[0]);
            Assert.Equal(15, GameManager.CurrSkillExp[2]);
            Assert.Equal(0, GameManager.CurrentResourceA);
        }

        [Fact]
        public void FillingTheLastSkillLevelsUpWithPopupAndProgressImage()
        {
            // Four skills are full and the fifth is at 40 of 50, so this quest fills the last one.
            // Level becomes 1, every skill level 1, every maximum 75, and the fifth skill's
            // experience goes back to 0.
            GameManager.CurrSkillExp = new double[] { 50, 50, 50, 50, 40 };
            OpenPanel("Quest");
            StartQuest(0);
            PlayQuest(true);
            Assert.Equal("Balance $100.0 | Gems 0 | Level 1 | Energy 16/20", Scene.Hud());
            Assert.Contains("YOU REACHED LEVEL 1!", Shown("LevelUpPopup"));
            Assert.Equal("Progress1", Scene.Get<UIProgressElement>().GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal(new double[] { 75, 75, 75, 75, 75 }, GameManager.MaxSkillExp);
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, GameManager.CurrentSkillsLvl);
            Assert.Equal(0, GameManager.CurrSkillExp[4]);
        }

        [Fact]
        public void BonusCostsTwoGemsOnceOrOpensMoreDiamonds()
        {
            OpenPanel("Quest");
            StartQuest(1);
            PlayQuest(false);
            Assert.Contains("QuestResultText: 50%", Shown("QuestResult"));
            UIQuest quest = Scene.Get<UIQuest>();
            quest.AddScoreBonus();
            Assert.True(Scene.Get<UIPopup>(0).gameObject.activeSelf);

            GameManager.CurrentGems = 3;
            quest.AddScoreBonus();
            Assert.Equal(1, GameManager.CurrentGems);
            Assert.Equal(22.5, GameManager.CurrSkillExp[1]);
            Assert.False(quest.ExtraRewardButtons[0].interactable);
        }

        [Fact]
        public void QuestNeedsEnergyAndRestsBeforeItIsReadyAgain()
        {
            OpenPanel("Quest");
            UIQuestListItem item = Scene.Get<UIQuestListItem>(2);
            item.UnlockQuest();
            // At 3 energy, quest 2 reads NO ENERGY and cannot start; at 20 it can.
            GameManager.CurrentResourceB = 3;
            Scene.Wait(0.5f);
            Assert.Contains("StartButtonText: NO ENERGY", Shown("StartPanel/StartButtonText"));
            Assert.False(item.StartQuestButton.interactable);

            GameManager.CurrentResourceB = 20;
            item.StartQuest();
            PlayQuest(false);
            Scene.Get<UIQuest>().CloseQuest();
            // The rest lasts about a minute: after 30 s the timer reads 00:xx, and by 60 s the
            // quest reads TRAIN NOW!.
            Scene.Wait(30);
            Assert.Contains("TimeText: 00:", Shown("StartPanel/TimeText"));
            Scene.Wait(30);
            Assert.Contains("StartButtonText: TRAIN NOW!", Shown("StartPanel/StartButtonText"));
        }
    }
}
