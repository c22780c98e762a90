/*
 * Draws one factory's upgrade row: the factory name, its automation state and the next upgrade to
 * buy. The next upgrade is recomputed on every refresh as the first still-locked entry in the
 * factory's Upgrades list, so list order sets the buying order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIUpgrade : MonoBehaviour, IUIInitializable
    {
        public FactoryData FD;

        public Text FactoryNameText;
        public Text AutomatedText;
        public Text UpgradeText;
        public Button UpgradeButton;
        public Button AutomateButton;

        private UpgradesData currentUpgrade;

        public void InitializeUI() 
        {
            currentUpgrade = GetCurrentUpgrade();
            FactoryNameText.text = FD.FactoryName;
            SetAutomate();
            SetUpgrade();
        }

        public void UpdateUI()
        {
            currentUpgrade = GetCurrentUpgrade();

            SetUpgrade();
            SetAutomate();
        }

        public void AutomateFactory()
        {
            // FactoriesManager performs the automation, and this row only shows the result on its
            // next refresh.
            FactoriesManager.Instance.Automate(FD);
        }

        private void SetAutomate()
        {
            if (FD.Automated)
            {
                AutomatedText.text = "Automated";
            }
            else
            {
                AutomatedText.text = FD.AutomateDescription;
            }
        }

        private void SetUpgrade()
        {
            // A null upgrade means every entry is unlocked, so the row shows Max Level and the
            // button is disabled.
            if (currentUpgrade != null)
            {
                UpgradeText.text = currentUpgrade.Description;
                UpgradeButton.interactable = true;
            }
            else
            {
                UpgradeText.text = "Max Level";
                UpgradeButton.interactable = false;
            }
        }

        //Returns first valid element
        private UpgradesData GetCurrentUpgrade()
        {
            foreach (UpgradesData upgrade in FD.Upgrades)
            {
                if (!upgrade.Unlocked)
                {
                    return upgrade;
                }
            }

            return null;
        }
    }
}
