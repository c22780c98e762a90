/*
 * Keeps an Image's sprite in step with the progress level by subscribing to UIProgressManager's
 * callback, drawing the current level at start and unsubscribing on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIProgressElement : MonoBehaviour
    {
        public Sprite[] ProgressImages;

        private int progressLevel;

        void Start()
        {
            if(UIProgressManager.Instance != null)
            {
                UIProgressManager.Instance.progressGainedDelegate += new UIProgressManager.OnProgressGained(UpdateUI);
            }
            UpdateUI(UIProgressManager.Instance.GetCurrentLevel());
        }

        private void OnDestroy()
        {
            if (UIProgressManager.Instance != null)
            {
                UIProgressManager.Instance.progressGainedDelegate -= new UIProgressManager.OnProgressGained(UpdateUI);
            }
        }

        private void UpdateUI (int level)
        {
            // The level indexes ProgressImages directly, so the array needs one sprite for each
            // level from 0 to 4.
            GetComponent<Image>().sprite = ProgressImages[level];
        }
    }
}
