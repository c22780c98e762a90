/*
 * Shows a rewarded video through Unity Ads and, only when the viewer watches it to the end, grants
 * the bonus chosen by RewardType: idle profits added again, the earnings multiplier started,
 * fifteen minutes' worth of earnings, or a fixed sum. Skipped or failed ads only write a log
 * message and grant nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace EvnoTra
{
    public class SimpleRewardedVideo : MonoBehaviour
    {
        private FactoryData factoryData;
        public AdRewardType RewardType;

        public void SetAd(FactoryData data)
        {
            factoryData = data;
        }

        public void ShowRewardedAd()
        {

            // If the placement isn't ready, nothing is shown and no callback fires, so no reward
            // can be granted from this call.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    switch (RewardType)
                    {
                        case AdRewardType.DoubleIdle:
                            // Adds the current Idleprofits amount to the balance once more.
                            GameManager.AddToBalance(GameManager.Idleprofits);
                            break;
                        case AdRewardType.DoubleTimer:
                            Singleton<MoneyMultiplierManager>.Instance.MultiplierStarted();
                            break;
                        case AdRewardType.ExtraCurrency:
                            // 15 * 60 passes 900 to GetEarningsForTime, and whatever that returns
                            // is credited.
                            GameManager.AddToBalance(GameManager.GetEarningsForTime(15 * 60));
                            break;
                        case AdRewardType.FactoryCompleted:
                            GameManager.AddToBalance(50000000);
                            break;
                    }

                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }
    }
}
