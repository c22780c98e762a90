using Xunit;

namespace EvnoTra.Tests
{
    public class NewGameTests : GameTest
    {
        [Fact]
        public void NewGameShowsStartingHudCutsceneAndFirstTutorialStep()
        {
            Assert.Equal("Balance $100.0 | Gems 0 | Level 0 | Energy 20/20", Scene.Hud());
            Assert.Contains("Cutscene/Picture0/Caption: PICTURE 1 OF 3", Shown("Cutscene"));
            Assert.Contains("ConsentPanel/AcceptButton", Shown("ConsentPanel"));
            Assert.Contains("Menu/QuestButton", Shown("Menu"));
            Assert.DoesNotContain("Menu/WorkButton", Shown("Menu"));
            Assert.Contains("Tap TRAIN", Shown("TutorialPanel"));
        }
    }
}
