/*
 * Walks the intro cutscene's three pictures, both by its own timer and by the arrow methods.
 * Checks which arrows show on each picture, that Replay starts over with no arrows, and that
 * HideCutscene leaves nothing on the cutscene's screen.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class CutsceneTests : GameTest
    {
        [Fact]
        public void CutscenePlaysThroughAStepAndTheArrowsMatchThePictureAlsoAfterReplay()
        {
            CutsceneManager cutscene = Scene.Get<CutsceneManager>();
            // Pictures advance on their own: after 3.5 s the cutscene has moved from picture 1 to
            // picture 2.
            Scene.Wait(3.5f);
            Assert.Contains("PICTURE 2 OF 3", Shown("Cutscene"));
            cutscene.NextPanel();
            Assert.Contains("PICTURE 3 OF 3", Shown("Cutscene"));
            Scene.Wait(3.5f);
            Assert.Contains("FinishPanel/ReplayButton", Shown("Cutscene"));
            Assert.Contains("PreviousArrow", Shown("Cutscene"));
            Assert.DoesNotContain("NextArrow", Shown("Cutscene"));

            cutscene.PrevoiusPanel();
            Assert.Contains("PICTURE 2 OF 3", Shown("Cutscene"));
            Assert.Contains("NextArrow", Shown("Cutscene"));
            Scene.Wait(3.5f);
            Assert.Contains("PICTURE 3 OF 3", Shown("Cutscene"));
            Assert.DoesNotContain("NextArrow", Shown("Cutscene"));

            // Replay returns to picture 1 with neither arrow shown, and ten seconds of waiting
            // reaches picture 3 again.
            cutscene.Replay();
            Assert.Contains("PICTURE 1 OF 3", Shown("Cutscene"));
            Assert.DoesNotContain("Arrow", Shown("Cutscene"));
            Scene.Wait(10);
            Assert.Contains("PICTURE 3 OF 3", Shown("Cutscene"));
            // Two steps back from picture 3 land on the first picture, where the previous arrow is
            // hidden.
            cutscene.PrevoiusPanel();
            cutscene.PrevoiusPanel();
            Assert.Contains("PICTURE 1 OF 3", Shown("Cutscene"));
            Assert.DoesNotContain("PreviousArrow", Shown("Cutscene"));

            cutscene.HideCutscene();
            Assert.Empty(Scene.Screen("Cutscene"));
        }
    }
}
