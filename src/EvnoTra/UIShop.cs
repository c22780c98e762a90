/*
 * Shop panel that sells chests for gems, opens owned chests through ShopChest and grants fixed gem
 * packs. UpdatePanel refreshes the owned counts and sets each tier's open and buy buttons from
 * GameManager.CurrentChests and CurrentGems. BuyChest and OpenChest call it after changing those
 * values, so the buttons stay in step. Prices come from this panel's own ChestsCosts array, not
 * from ShopChest's.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIShop : MonoBehaviour, IUIPanel
    {
        public Text[] GemsCostsTexts;
        public Text[] ChestAmountText;
        /// <summary>
        /// Gem price for each chest tier; the index matches the chest level passed to BuyChest.
        /// </summary>
        public float[] ChestsCosts;
        /// <summary>
        /// Prices shown for the gem packs, paired by index with GemsCostsTexts.
        /// </summary>
        public float[] GemsCosts;
        public Button[] ChestButton;
        public Button[] BuyChestButtons;


        public PanelType UIPanelType;

        public void InitializePanel()
        {
            for (int i = 0; i < GemsCostsTexts.Length; i++)
            {
                GemsCostsTexts[i].text = "$" + GemsCosts[i].ToString();
            }
        }

        public void UpdatePanel()
        {
            // Always handles tiers 0 to 2, so each array used here needs at least three entries.
            for (int i = 0; i < 3; i++)
            {
                ChestAmountText[i].text = "x" + GameManager.CurrentChests[i];
                ChestButton[i].interactable = HaveChest(i);
                BuyChestButtons[i].interactable = CanBuyChest(i);
            }
        }

        private bool HaveChest(int index)
        {
            return GameManager.CurrentChests[index] > 0;
        }

        public void BuyChest(int chestLevel)
        {
            if (CanBuyChest(chestLevel))
            {
                // With 50 gems and a price of 30, the tier's count rises by one and 20 gems
                // remain. With 25 gems, CanBuyChest fails and nothing changes.
                GameManager.CurrentChests[chestLevel] = GameManager.CurrentChests[chestLevel] + 1;
                GameManager.CurrentGems = GameManager.CurrentGems - ChestsCosts[chestLevel];
                AudioManager.Instance.PlayBuy();

                UpdatePanel();
            }

        }

        private bool CanBuyChest(int chestLevel)
        {
            return GameManager.CurrentGems >= ChestsCosts[chestLevel];
        }

        public void OpenChest(int chestLevel)
        {
            // ShopChest.OpenChest removes the chest, so the UpdatePanel call after it shows the
            // lower count and disables the open button once the count reaches zero.
            if (GameManager.CurrentChests[chestLevel] > 0)
            {
                ShopChest.Instance.OpenChest(chestLevel);
                UpdatePanel();
                AudioManager.Instance.PlayOpenChest();
            }
        }

        public void BuyGems1()
        {
            // Adds 20 gems; BuyGems2 to BuyGems5 add 120, 420, 200 and 560 gems.
            GameManager.CurrentGems = GameManager.CurrentGems + 20;
            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems2()
        {
            GameManager.CurrentGems = GameManager.CurrentGems + 120;
            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems3()
        {
            GameManager.CurrentGems = GameManager.CurrentGems + 420;
            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems4()
        {
            GameManager.CurrentGems = GameManager.CurrentGems + 200;
            AudioManager.Instance.PlayBuy();
        }

        public void BuyGems5()
        {
            GameManager.CurrentGems = GameManager.CurrentGems + 560;
            AudioManager.Instance.PlayBuy();
        }

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void OpenPanel()
        {
            this.gameObject.SetActive(true);
            UpdatePanel();
        }

        public void ClosePanel()
        {
            this.gameObject.SetActive(false);
        }
    }
}
