/*
 * Runs the earnings multiplier that a watched ad starts, counting its time down to the end.
 */
using UnityEngine;

namespace EvnoTra
{
    public class MoneyMultiplierManager : Singleton<MoneyMultiplierManager>
    {
        public float Multiplier;
        public float Duration;
        public bool MultiplierActive;

        public void MultiplierStarted()
        {
            // Durations add up: watching again with 100 s left and a Duration of 300 gives 400 s.
            // The multiplier itself is set, not stacked.
            GameManager.ExtraEarningsTimer += Duration;
            GameManager.ExtraEarningMultipler = Multiplier;
            MultiplierActive = true;
            Singleton<UIMultiplierPanel>.Instance.AdWatched();
        }

        private void Update()
        {
            // Counts down only while active. At or below zero the timer is clamped to 0 and the
            // multiplier goes back to 1.
            if (!MultiplierActive)
            {
                return;
            }
            GameManager.ExtraEarningsTimer -= Time.deltaTime;
            Singleton<UIMultiplierPanel>.Instance.UpdateTimer();
            if (GameManager.ExtraEarningsTimer <= 0)
            {
                GameManager.ExtraEarningsTimer = 0;
                GameManager.ExtraEarningMultipler = 1;
                MultiplierActive = false;
                Singleton<UIMultiplierPanel>.Instance.TimerEnded();
            }
        }
    }
}
