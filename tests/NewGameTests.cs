/*
 * Checks a new game's first screen: the HUD, cutscene, consent panel, menu buttons and first
 * tutorial step. Also checks that activating a tutorial step fades its object in.
 */
using System;
using UnityEngine.UI;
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

            // A step's object and the icon inside it are clear until the step fades them in.
            TutorialManager tutorial = Scene.Get<TutorialManager>();
            // GetComponentsInChildren is called with true so inactive children are included too.
            // The icon's alpha goes from 0 to 1 within 1.1 s of activating the "shop" step.
            Image shopIcon = tutorial.Objects[Array.IndexOf(tutorial.ObjectsKeys, "shop")].GetComponentsInChildren<Image>(true)[1];
            Assert.Equal(0, shopIcon.color.a);
            tutorial.ActivateStep("shop");
            Scene.Wait(1.1f);
            Assert.Equal(1, shopIcon.color.a);
        }
    }
}
