/*
 * Card for a locked job. Initialize fills the title, pay and level requirement from a FactoryData.
 * UpdateLockedPanel shows the lock overlay until the job is unlocked and enables the unlock button
 * once CurrentResourceA reaches the requirement. Unlock marks the job unlocked, starts it and
 * advances the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UILockedWork : MonoBehaviour
    {

        public Button UnlockButton;
        public GameObject LockedPanel;
        public Text JobTitle;
        public Text JobPayment;
        public Text LVLRequirement;
        private FactoryData JobData;


        public void Initialize(FactoryData data)
        {

            JobData = data;
            JobTitle.text = JobData.FactoryName;
            JobPayment.text = "+$" + JobData.BaseFactoryProfit.ToString() + "/s";
            // BaseFactoryCost serves as the required level here, the same value compared against
            // CurrentResourceA in UpdateLockedPanel.
            LVLRequirement.text = "LEVEL NEEDED: " + JobData.BaseFactoryCost.ToString();
            UpdateLockedPanel();

        }
        public void Unlock()
        {
            FactoriesManager.Instance.Unlock(JobData);
            WorkManager.Instance.StarNewJob(JobData);
            TutorialManager.Instance.ActivateStep("workSystem");
            UpdateLockedPanel();
        }

        public void UpdateLockedPanel()
        {
            if (JobData.Unlocked == false)
            {

                LockedPanel.SetActive(true);
            }
            else
            {
                LockedPanel.SetActive(false);
            }

            // Equal values count as met, so level 5 against a requirement of 5 enables the button.
            if (JobData.BaseFactoryCost > GameManager.CurrentResourceA)
            {

                UnlockButton.interactable = false;
            }
            else
            {
                UnlockButton.interactable = true;

            }

        }



    }
}
