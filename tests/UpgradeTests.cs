/*
 * Buys upgrades through the UIUpgradeTab found by its data name. Checks their effects on profit,
 * energy, shifts and training, their level cap, when tabs show, and automation bought from the
 * managers panel.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class UpgradeTests : GameTest
    {
        /// <summary>
        /// Inactive tabs are searched too, so hidden tabs are found; returns null when no tab has
        /// the name.
        /// </summary>
        private UIUpgradeTab Tab(string name)
        {
            foreach (UIUpgradeTab tab in Scene.Get<UIUpgradesPanel>().GetComponentsInChildren<UIUpgradeTab>(true))
            {
                if (tab.Data.name == name)
                    return tab;
            }
            return null;
        }

        [Fact]
        public void UpgradesRaiseEarningsEnergyShiftsAndTrainingUpToTheirMaximum()
        {
            // CurrentResourceA 3 makes every tab used here available, and the balance covers every
            // purchase.
            GameManager.CurrentBalance = 1000000;
            GameManager.CurrentResourceA = 3;
            OpenPanel("Upgrades");
            Tab("BetterPay").BuyUpgrade();
            // One BetterPay level adds 12.5%, so job 0's profit of 1 becomes 1.125. Below, Stamina
            // raises max energy from 20 to 30, LongerShifts makes job 9's shift 600 s, and Coach
            // turns a training reward of 100 into 112.5.
            Assert.Equal(1.125, Scene.Get<FactoriesManager>().CalculateFactoryProfit(Scene.Get<WorkManager>().WorkplacesData[0]), 3);
            Assert.Equal("+12.5%", Tab("BetterPay").UpgradeLVL.text);

            Tab("Stamina").BuyUpgrade();
            Assert.Equal(30, GameManager.MaxResourceB);
            Tab("LongerShifts").BuyUpgrade();
            Assert.Equal(600, Scene.Get<WorkManager>().WorkplacesData[9].CompletionWorkTimer);
            Assert.Equal("+5 MIN", Tab("LongerShifts").UpgradeLVL.text);
            Tab("Coach").BuyUpgrade();
            Assert.Equal(112.5, Scene.Get<UpgradesManager>().ApplyUpgrade(100, Upgrade.TrainingBonus), 3);

            // Two more buys reach level 3, the cap. There the max box replaces the upgrade box.
            for (int i = 0; i < 2; i++)
                Tab("LongerShifts").BuyUpgrade();
            Assert.Equal(3, Tab("LongerShifts").Data.Lvl);
            Assert.True(Tab("LongerShifts").MaxLvlBox.activeSelf);
            Assert.False(Tab("LongerShifts").UpgradeBox.activeSelf);
        }

        [Fact]
        public void UpgradeTabsShowFromTheirLevelAndNeedTheMoney()
        {
            OpenPanel("Upgrades");
            // At level 0 BetterPay shows but Stamina does not. Coach costs more than the 100
            // balance, so its button is disabled and buying leaves both its level and the balance
            // unchanged.
            Assert.True(Tab("BetterPay").gameObject.activeSelf);
            Assert.False(Tab("Stamina").gameObject.activeSelf);
            Assert.False(Tab("Coach").BuyButton.interactable);
            Tab("Coach").BuyUpgrade();
            Assert.Equal(0, Tab("Coach").Data.Lvl);
            Assert.Equal(100, GameManager.CurrentBalance);
        }

        [Fact]
        public void AutomationBoughtFromTheManagersPanelShows()
        {
            // Automating job 0 costs 200 of the 300, leaving 100. The row's text reads Automated
            // by the next update.
            GameManager.CurrentBalance = 300;
            Scene.Get<UIManager>().onClickManager();
            UIUpgrade row = Scene.Get<UIUpgrade>(0);
            Assert.Contains("Manager" + "Job0/AutomatedText: Automate for $200", Shown("ManagerJob0/"));
            row.AutomateFactory();
            Scene.Wait(0.2f);
            Assert.Contains("ManagerJob0/AutomatedText: Automated", Shown("ManagerJob0/"));
            Assert.Equal(100, GameManager.CurrentBalance);
        }
    }
}
