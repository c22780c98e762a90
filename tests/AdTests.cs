/*
 * Drives the rewarded-ad paths and checks the gems, balance, multiplier and timers they change.
 * These are the WatchAdBar buttons in the shop and quest panels, and the SimpleRewardedVideo
 * components found by reward type. A bar's reward goes through UIReward and is paid only when
 * ResolveReward is called.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class AdTests : GameTest
    {
        /// <summary>
        /// Returns the first SimpleRewardedVideo in the scene whose RewardType matches, or null
        /// when none does.
        /// </summary>
        private SimpleRewardedVideo Video(AdRewardType type)
        {
            foreach (SimpleRewardedVideo video in Scene.Components(typeof(SimpleRewardedVideo)))
            {
                if (video.RewardType == type)
                    return video;
            }
            return null;
        }

        [Fact]
        public void AdBarGrantsItsRewardThroughTheRewardPanelThenCoolsDown()
        {
            OpenPanel("Shop");
            // Index 1 is the gems bar; index 0 is the quest-time bar used in the last test.
            WatchAdBar bar = Scene.Get<WatchAdBar>(1);
            Assert.Contains("GemsAdBar/TimerText: READY", Shown("GemsAdBar"));
            bar.WatchAd();
            Assert.Contains("RewardPanel/RewardAdmount: x5", Shown("RewardPanel"));
            Scene.Get<UIReward>().ResolveReward();
            Assert.Equal(5, GameManager.CurrentGems);
            // After paying, the bar cools down for an hour: 0.5 s later it reads 59:59. After 3475
            // s more (3475.5 in all), 124.5 s are left, shown as 2:04.
            Scene.Wait(0.5f);
            Assert.Contains("GemsAdBar/TimerText: 59:59", Shown("GemsAdBar"));
            Assert.False(bar.WatchAdButton.interactable);
            Scene.Wait(3475);
            Assert.Contains("GemsAdBar/TimerText: 2:04", Shown("GemsAdBar"));
        }

        [Fact]
        public void MultiplierAdDoublesEarningsThenCountsDownAndEnds()
        {
            // The double-timer ad sets ExtraEarningMultipler to 2, doubling job 0's profit from 1
            // to 2. It lasts ten minutes, so 09:59 shows after 1 s. By 601 s the multiplier is
            // back to 1 and the ad button shows again.
            Video(AdRewardType.DoubleTimer).ShowRewardedAd();
            Assert.Equal(2, GameManager.ExtraEarningMultipler);
            Assert.Equal(2, Scene.Get<FactoriesManager>().CalculateFactoryProfit(Scene.Get<WorkManager>().WorkplacesData[0]), 3);
            Scene.Wait(1);
            Assert.Contains("MultiplierPanel/TimerPanel/Timer: 09:59", Shown("TimerPanel"));
            Scene.Wait(600);
            Assert.Equal(1, GameManager.ExtraEarningMultipler);
            Assert.Contains("MultiplierAdButton", Shown("MultiplierPanel"));
        }

        [Fact]
        public void ExtraMoneyFixedSumAndIdleAdsPay()
        {
            OpenPanel("Work");
            // A job is running before these ads play. The expected balance is 1000 after the
            // extra-currency ad, then 50,000,000 more after the factory-completed ad.
            Scene.Get<UIWork>(0).StartWork();
            Video(AdRewardType.ExtraCurrency).ShowRewardedAd();
            Assert.Equal(1000, GameManager.CurrentBalance, 3);
            Video(AdRewardType.FactoryCompleted).ShowRewardedAd();
            Assert.Equal(50001000, GameManager.CurrentBalance, 3);
            // Setting Idleprofits to 20 makes the double-idle ad's payment visible: the balance
            // rises by exactly 20.
            GameManager.Idleprofits = 20;
            Video(AdRewardType.DoubleIdle).ShowRewardedAd();
            Assert.Equal(50001020, GameManager.CurrentBalance, 3);
        }

        [Fact]
        public void QuestTimeAdBarOnlyServesWhileAQuestRests()
        {
            OpenPanel("Quest");
            WatchAdBar bar = Scene.Get<WatchAdBar>(0);
            // With no quest resting, the quest-time bar cannot be used. After a quest is played
            // and closed it becomes interactable, and its reward brings quest 0's
            // QuestCurrentTimer to at least 900.
            Scene.Wait(0.2f);
            Assert.False(bar.WatchAdButton.interactable);
            StartQuest(0);
            PlayQuest(false);
            Scene.Get<UIQuest>().CloseQuest();
            Scene.Wait(0.2f);
            Assert.True(bar.WatchAdButton.interactable);
            bar.WatchAd();
            Scene.Get<UIReward>().ResolveReward();
            Assert.True(Scene.Get<QuestDataManager>().QuestDataObjects[0].QuestCurrentTimer >= 900);
        }
    }
}
