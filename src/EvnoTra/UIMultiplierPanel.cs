/*
 * Switches the earnings-multiplier UI between a "watch ad" panel and a countdown panel, and writes
 * the remaining multiplier time. Start picks the panel from GameManager.ExtraEarningsTimer,
 * AdWatched and TimerEnded flip it, and UpdateTimer refreshes the text only while the multiplier
 * is active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIMultiplierPanel : Singleton<UIMultiplierPanel>
    {
        public Text Timer;
        public GameObject WatchAdPanel;
        public GameObject TimerPanel;

        void Start()
        {
            // Activate timer panel if timer not 0
            if (GameManager.ExtraEarningsTimer > 0)
            {
                WatchAdPanel.SetActive(false);
                TimerPanel.SetActive(true); 
            }
            else
            {
                WatchAdPanel.SetActive(true);
                TimerPanel.SetActive(false);
            }
        }

        public void AdWatched()
        {
            WatchAdPanel.SetActive(false);
            TimerPanel.SetActive(true);
        }

        public void TimerEnded()
        {
            WatchAdPanel.SetActive(true);
            TimerPanel.SetActive(false);
        }

        public void UpdateTimer()
        {
            if (Singleton<MoneyMultiplierManager>.Instance.MultiplierActive)
            {
                // The "END" argument is handed to the formatter together with the remaining time.
                Timer.text = NumberFormater.Time(GameManager.ExtraEarningsTimer, "END");
            }
        }
    }
}
