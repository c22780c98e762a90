/*
 * Opens and closes each panel by name through UIPanelsManager. Checks the menu buttons and
 * tutorial text that follow, and the text of the items list.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class PanelTests : GameTest
    {
        [Fact]
        public void EachPanelOpensAndClosesByNameAndClosingMovesTheTutorialOn()
        {
            // Each name must match a PanelType member, because it is compared with the active
            // type's ToString. After closing, the active type is Main. Once all seven have been
            // visited, Upgrades, Shop and Factories show in the menu but Items does not, and the
            // tutorial is at its chest step.
            foreach (string name in new[] { "Quest", "Work", "Items", "Shop", "Upgrades", "Factories", "Options" })
            {
                OpenPanel(name);
                Assert.Equal(name, Scene.Get<UIPanelsManager>().GetActivePanelType().ToString());
                ClosePanels();
                Assert.Equal(PanelType.Main, Scene.Get<UIPanelsManager>().GetActivePanelType());
            }
            string menu = Shown("Menu");
            Assert.Contains("UpgradesButton", menu);
            Assert.Contains("ShopButton", menu);
            Assert.Contains("FactoriesButton", menu);
            Assert.DoesNotContain("ItemsButton", menu);
            Assert.Contains("Buy chests", Shown("TutorialPanel"));
        }

        [Fact]
        public void ItemsPanelListsTheItems()
        {
            Scene.Get<ItemsManager>().ItemsData[1].Amount = 2;
            OpenPanel("Items");
            Assert.Contains("ItemsPanel/Item1: Running Shoes x2", Shown("ItemsPanel"));
            Assert.Contains("ItemsPanel/Item0: Protein Shake x0", Shown("ItemsPanel"));
        }

        [Fact]
        public void ClosingTheQuestPanelAfterTrainingStaminaShowsItemsThenWork()
        {
            // A perfect first training shows the Items button. Work shows only once
            // CurrentResourceA is 1 and the quest panel has been opened and closed again.
            TrainAndClose(0, true);
            Assert.Contains("ItemsButton", Shown("Menu"));
            Assert.DoesNotContain("WorkButton", Shown("Menu"));
            GameManager.CurrentResourceA = 1;
            OpenPanel("Quest");
            ClosePanels();
            Assert.Contains("WorkButton", Shown("Menu"));
        }
    }
}
