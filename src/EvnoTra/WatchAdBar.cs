/*
 * Drives one rewarded-ad button. A caller reports through UpdateAd whether an ad is available. The
 * bar then sets its label and button from that flag, from the cooldown in GameManager.RewardTimers
 * at AdIndex and, optionally, from the quest timers. Tapping the button passes the configured
 * reward and index to RewardManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class WatchAdBar : MonoBehaviour {

        public RewardData AdReward;
        public Text TimerText;
        public Button WatchAdButton;
        public bool InfiniteWatch = false;
        public bool DependentOnQuestTimers = false;
        public int AdIndex =0;

        private bool AdAvalible = false;
        private bool questRecharging = false;

        public void WatchAd ()
        {
            RewardManager.Instance.WatchRewardedAd (AdReward, AdIndex);
        }

        public void UpdateAd (bool value)
        {
            AdAvalible = value;
            CheckIfCanDisplayAd ();
        }

        private void CheckIfCanDisplayAd ()
        {
            // Infinite bars ignore the cooldown and depend only on ad availability.
            if(InfiniteWatch)
            {
                if (AdAvalible )
                {
                    TimerText.text = "READY";
                    WatchAdButton.interactable = true;
                }
                else
                {
                    TimerText.text = "NO ADS";
                    WatchAdButton.interactable = false;
                }
            }
            else
            if (AdAvalible && GameManager.RewardTimers[AdIndex] <= 0)
            {
                TimerText.text = "READY";
                WatchAdButton.interactable = true;
            }
            else
            {
                // Shows the remaining cooldown as minutes and seconds, so 125 gives 2:05.
                TimerText.text = Mathf.Floor(GameManager.RewardTimers[AdIndex] / 60).ToString()
                    + ":" + Mathf.Floor(GameManager.RewardTimers[AdIndex] % 60).ToString("00");
                WatchAdButton.interactable = false;
            }

            // Runs after the checks above and can only disable the button, which stays usable only
            // while some unlocked quest is still recharging.
            if (DependentOnQuestTimers)
            {
                questRecharging = false;
                foreach (QuestData QD in QuestDataManager.Instance.QuestDataObjects)
                {
                    if(QD.Unlocked && QD.QuestCurrentTimer < QD.QuestRefreshTimer)
                    {
                        questRecharging = true;
                    }
                }
                if (!questRecharging)
                {
                    WatchAdButton.interactable = false;
                }
            }
        }
    }
}
