using Xunit;

namespace EvnoTra.Tests
{
    public class CutsceneTests : GameTest
    {
        [Fact]
        public void CutscenePlaysThenStepsBackAndForthAndNextStopsAtTheLastPicture()
        {
            CutsceneManager cutscene = Scene.Get<CutsceneManager>();
            Scene.Wait(10);
            Assert.Contains("FinishPanel/ReplayButton", Shown("Cutscene"));
            Assert.Contains("PICTURE 3 OF 3", Shown("Cutscene"));
            Assert.False(cutscene.NextArrow.activeSelf);

            cutscene.PrevoiusPanel();
            Assert.Contains("PICTURE 2 OF 3", Shown("Cutscene"));
            Assert.True(cutscene.NextArrow.activeSelf);
            Assert.True(cutscene.PreviousArrow.activeSelf);

            cutscene.NextPanel();
            Assert.Contains("PICTURE 3 OF 3", Shown("Cutscene"));
            Assert.False(cutscene.NextArrow.activeSelf);

            cutscene.Replay();
            Assert.Contains("PICTURE 1 OF 3", Shown("Cutscene"));
            Assert.DoesNotContain("ReplayButton", Shown("Cutscene"));

            cutscene.HideCutscene();
            Assert.DoesNotContain("PICTURE", Shown("Cutscene"));
        }
    }
}
