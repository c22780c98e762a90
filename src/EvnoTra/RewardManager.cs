/*
 * Grants a reward after a rewarded ad. WatchRewardedAd stores the reward and its slot, then passes
 * DisplayReward to the ad manager as the callback. That callback shows the reward UI and adds 3600
 * to GameManager.RewardTimers at that slot. SetReward changes only the reward, so a later callback
 * reuses the last slot index.
 */
using UnityEngine;

namespace EvnoTra
{
    public class RewardManager : Singleton<RewardManager>
    {
        #region Fields

        public UIReward     RewardUI;
        private RewardData  currentReward;
        private int         currentRewardIndex;

        #endregion

        #region Methods

        public void SetReward(RewardData data)
        {
            currentReward = data;
        }
        public void WatchRewardedAd(RewardData data, int rewardIndex)
        {
            currentReward      = data;
            currentRewardIndex = rewardIndex;
            Singleton<AdsDisplyManager>.Instance.ShowNewAd(DisplayReward);
        }
        void DisplayReward()
        {
            RewardUI.SetReward(currentReward);
            GameManager.RewardTimers[currentRewardIndex]  += 3600;
        }
        #endregion
    }
}
