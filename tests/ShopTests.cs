/*
 * Buys gems and chests in the shop, then opens a chest and steps through its rewards with
 * UIShopChestReward.
 */
using Xunit;

namespace EvnoTra.Tests
{
    public class ShopTests : GameTest
    {
        [Fact]
        public void ChestBoughtWithGemsOpensAndGivesEachRewardInTurn()
        {
            OpenPanel("Shop");
            UIShop shop = Scene.Get<UIShop>();
            // BuyGems1 gives 20 gems and chest 0 costs 10 of them. Opening takes the one chest in
            // hand to 0. After 1.5 s its three rewards show one after another, each resolved in
            // turn, and then the popup closes.
            shop.BuyGems1();
            Assert.Equal(20, GameManager.CurrentGems);
            shop.BuyChest(0);
            Assert.Equal(10, GameManager.CurrentGems);
            Scene.Wait(0.5f);
            Assert.Contains("ChestAmount0: x1", Shown("ChestAmount0"));

            shop.OpenChest(0);
            Assert.Equal(0, GameManager.CurrentChests[0]);
            Scene.Wait(1.5f);
            UIShopChestReward reward = Scene.Get<UIShopChestReward>();
            for (int i = 0; i < 3; i++)
            {
                Assert.True(reward.gameObject.activeInHierarchy);
                Assert.Contains("ChestReward/RewardAdmount: ", Shown("ChestReward/RewardAdmount"));
                reward.ResolveReward();
            }
            Assert.False(Scene.Get<ShopChest>().ChestRewardsPopup.activeSelf);
        }

        [Fact]
        public void ChestsNeedGemsToBuyAndOneInHandToOpen()
        {
            OpenPanel("Shop");
            UIShop shop = Scene.Get<UIShop>();
            // With no gems, chest 2 is not bought. Opening it with none in hand shows no popup,
            // and its buy button is disabled.
            shop.BuyChest(2);
            shop.OpenChest(2);
            Assert.Equal(0, GameManager.CurrentChests[2]);
            Assert.False(Scene.Get<ShopChest>().ChestRewardsPopup.activeSelf);
            Assert.False(shop.BuyChestButtons[2].interactable);
        }
    }
}
