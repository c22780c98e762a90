/*
 * Covers gyms, which sit in FactoriesManager.FDs so that gym n is FDs[10 + n]. Gyms are bought
 * through UIFactory, fill up, and are collected and restarted. UIManager's buy multiplier buys
 * several at once at rising prices.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class GymTests : GameTest
    {
        private FactoryData Gym(int index)
        {
            return Scene.Get<FactoriesManager>().FDs[10 + index];
        }

        [Fact]
        public void GymFillsToCapacityIsCollectedAndRestartedByATap()
        {
            OpenPanel("Factories");
            // One gym costs 50 of the starting 100. Within 11.5 s it holds 2 and stops until it is
            // tapped.
            Scene.Get<UIFactory>(0).BuyStoreOnClick();
            Assert.Equal(50, GameManager.CurrentBalance, 3);
            Scene.Wait(0.5f);
            Assert.Contains("Gym0/FactoryCountText: x1", Shown("Gym0/"));
            Assert.False(Scene.Get<UIFactory>(1).gameObject.activeSelf);
            Scene.Wait(11);
            Assert.Equal(2, Gym(0).CurrentCurrency);
            Assert.False(Gym(0).Running);
            Scene.Get<UIFactory>(0).OnTimerClick();
            Assert.True(Gym(0).Running);

            // Automation is paid out of 1050 and leaves 50; collecting the full 60 then gives the
            // 110 checked below.
            GameManager.CurrentBalance = 1050;
            Scene.Get<UIUpgrade>(10).AutomateFactory();
            // Once automated, the gym fills to its cap of 60 within 320 s and stops there.
            // Collecting pays the 60 and starts it again.
            Scene.Wait(320);
            Assert.Equal(60, Gym(0).CurrentCurrency);
            Assert.False(Gym(0).Running);
            Assert.Contains("CurrencyCollectedText: $60\\$60", Shown("CurrencyCollectedText"));

            Scene.Get<UIFactoriesPanel>().CollectCurrency();
            Assert.Equal(110, GameManager.CurrentBalance, 3);
            Assert.True(Gym(0).Running);
        }

        [Fact]
        public void BuyMultiplierBuysManyOrAsManyAsTheBalanceAllowsAndSellingPaysThemBack()
        {
            GameManager.CurrentBalance = 1000;
            OpenPanel("Factories");
            UIManager ui = Scene.Get<UIManager>();
            ui.OnClickMultiplierButton();
            Assert.Equal("X 5", ui.MultiplierText.text);
            Scene.Get<UIFactory>(0).BuyStoreOnClick();
            Assert.Equal(5, Gym(0).FactoryCount);
            // At X 5 the price rises 15% per gym from 50, so the five cost 50·(1.15⁵ − 1)/0.15 ≈
            // 337.1, leaving about 662.9.
            Assert.Equal(1000 - 50 * (1.15 * 1.15 * 1.15 * 1.15 * 1.15 - 1) / 0.15, GameManager.CurrentBalance, 3);

            // Selling pays the full price back (balance 1000 again) and leaves LifeTimeEarnings at
            // 0, so the refund is not counted as earnings.
            Scene.Get<FactoriesManager>().SellFactories(Gym(0));
            Assert.Equal(0, Gym(0).FactoryCount);
            Assert.Equal(1000, GameManager.CurrentBalance, 3);
            Assert.Equal(0, GameManager.LifeTimeEarnings);

            // Five more presses reach MAX, which buys as many as the 1000 allows. Nine cost about
            // 839.3, leaving about 160.7, which is less than the tenth price of 50·1.15⁹ ≈ 175.9.
            for (int i = 0; i < 5; i++)
                ui.OnClickMultiplierButton();
            Assert.Equal("MAX", ui.MultiplierText.text);
            Scene.Get<UIFactory>(0).BuyStoreOnClick();
            Assert.Equal(9, Gym(0).FactoryCount);
            Assert.InRange(GameManager.CurrentBalance, 0, 50 * System.Math.Pow(1.15, 9));
        }
    }
}
