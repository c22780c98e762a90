/*
 * Shows rewarded videos and calls back when one was watched to the end; it keeps every ad bar
 * told whether an ad is ready.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace EvnoTra
{
    public class AdsDisplyManager : Singleton<AdsDisplyManager>
    {
        private const string Placement = "rewardedVideo";

        public WatchAdBar[] AdBars;

        public void ShowNewAd(Action onFinished)
        {
            if (Advertisement.IsReady(Placement))
            {
                Advertisement.Show(Placement, new ShowOptions
                {
                    resultCallback = result =>
                    {
                        if (result == ShowResult.Finished)
                        {
                            onFinished();
                        }
                    }
                });
            }
        }

        private void Update()
        {
            foreach (WatchAdBar bar in AdBars)
            {
                bar.UpdateAd(Advertisement.IsReady(Placement));
            }
        }
    }
}
