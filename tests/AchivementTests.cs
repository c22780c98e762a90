/*
 * Checks that reaching achievement tiers opens UIAchivement's popup and that accepting it pays
 * gems and moves the stat to its next tier. Each test waits a fraction of a second after the
 * trigger so the popup is showing before its text is read.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class AchivementTests : GameTest
    {
        [Fact]
        public void ReachingATierShowsThePopupAndAcceptingPaysGemsAndMovesOn()
        {
            // Earning $1,000 reaches the first tier. The popup offers 5 gems, and accepting raises
            // the first stat's AchivementLevel from 0 to 1.
            GameManager.AddToBalance(1000);
            Scene.Wait(0.2f);
            Assert.Contains("AchivementPopup/Description: EARN $1K", Shown("AchivementPopup"));
            Assert.Contains("AchivementPopup/GemsBonus: +5", Shown("AchivementPopup"));
            Scene.Get<UIAchivement>().AcceptAchivement();
            Assert.Equal(5, GameManager.CurrentGems);
            Assert.Equal(1, Scene.Get<StatsManager>().StatsData[0].AchivementLevel);

            // The next tier the popup names is $100K, so 100000 more (101000 in all) must pass it.
            GameManager.AddToBalance(100000);
            Scene.Wait(0.2f);
            Assert.Contains("AchivementPopup/Description: EARN $100K", Shown("AchivementPopup"));
        }

        [Fact]
        public void AchivementsReachedTogetherAreShownOneAfterTheOther()
        {
            OpenPanel("Quest");
            StartQuest(0);
            PlayQuest(true);
            UIAchivement popup = Scene.Get<UIAchivement>();
            var titles = new System.Collections.Generic.List<string>();
            // One perfect quest reaches three achievements at once. Each pass reads the showing
            // description and accepts it, which lets the next one show. The three pay 11 gems
            // together.
            for (int i = 0; i < 3; i++)
            {
                Scene.Wait(0.2f);
                titles.Add(popup.Description.text);
                popup.AcceptAchivement();
            }
            Assert.Equal(new[] { "50 EXPERIENCE", "FIRST TRAINING", "FIRST PERFECT" }, titles);
            Assert.Equal(11, GameManager.CurrentGems);
        }
    }
}
