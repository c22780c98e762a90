/*
 * One buyable upgrade row. InitializeUI binds an UpgradesData and draws its fixed name, image and
 * text. UpdateUI redraws the level, bonus and price, and BuyUpgrade spends the next level's cost
 * and applies the effects that must be pushed into game state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIUpgradeTab : MonoBehaviour
    {
        [HideInInspector]
        public UpgradesData Data;

        public Image UpgradeImage;
        public Image ProgressBar;
        public Text NameText;
        public Text Description;
        public Text UpgradeLVL;
        public Text UpgradeCost;
        public Button BuyButton;
        public GameObject UpgradeBox;
        public GameObject MaxLvlBox;

        public void InitializeUI(UpgradesData data)
        {
            Data = data;
            UpgradeImage.sprite = Data.Image;
            NameText.text = Data.Name;
            Description.text = Data.Description;
            UpdateUI();
        }

        public void UpdateUI()
        {
            // Uses float division, so level 3 of 10 fills 0.3 of the bar.
            ProgressBar.fillAmount = (float)Data.Lvl / Data.MaxLvl;
            // Multipliers below 1 are shown as a percent, so level 3 at 0.05 gives +15%.
            // WorkLength values are seconds shown as minutes, so level 2 at 300 gives +10 MIN.
            if (Data.Multiplayer < 1)
            {
                UpgradeLVL.text = "+" + ((Data.Lvl * Data.Multiplayer)*100).ToString() + "%";
            }
            else if (Data.UpgradeType == Upgrade.WorkLength)
            {
                UpgradeLVL.text = "+" + (Data.Lvl * Data.Multiplayer/60).ToString() + " MIN";
            }
            else
            {
                UpgradeLVL.text = "+" + (Data.Lvl * Data.Multiplayer).ToString();
            }
            if (Data.Lvl < Data.MaxLvl)
            {
                // Costs is indexed by the current level, so it holds the price of the next level
                // and needs MaxLvl entries.
                UpgradeCost.text = NumberFormater.Currency(Data.Costs[Data.Lvl],1);
                BuyButton.interactable = CanAfford();
                UpgradeBox.SetActive(true);
                MaxLvlBox.SetActive(false);
            }
            else
            {
                UpgradeBox.SetActive(false);
                MaxLvlBox.SetActive(true);
            }
        }

        public void BuyUpgrade()
        {
            if (CanAfford())
            {
                GameManager.AddToBalance(-Data.Costs[Data.Lvl]);
                Data.Lvl++;
                StatsManager.Instance.AddValue(StatType.Upgrades,1);
                UpdateUI();
                // MaxResourceB and WorkLength add one Multiplayer step to game values on each
                // purchase, while the other types are summed from their levels whenever
                // UpgradesManager reads them.
                if (Data.UpgradeType == Upgrade.MaxResourceB)
                {
                    UpgradesManager.Instance.AddMaxResourceB(Data);
                }
                else if (Data.UpgradeType == Upgrade.WorkLength)
                {
                    UpgradesManager.Instance.AddMaxWorkTIme(Data);
                }
                AudioManager.Instance.PlayUpgrade();
            }
        }

        private bool CanAfford()
        {
            return GameManager.GetCurrentBalance() >= Data.Costs[Data.Lvl];
        }
    }
}
