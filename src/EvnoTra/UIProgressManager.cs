/*
 * Turns ResourceA into a progress level by comparing it against ascending thresholds, and calls
 * the subscribers for each level reached.
 */
using UnityEngine;

namespace EvnoTra
{
    public class UIProgressManager : Singleton<UIProgressManager>
    {
        public delegate void OnProgressGained(int level);
        public OnProgressGained progressGainedDelegate;

        public double[] ProgressValues;

        private int currentLevel;

        // Start is called before the first frame update
        void Start()
        {
            CalculateCurrentLevel();
        }

        public void ProgressGained()
        {
            CalculateCurrentLevel();
        }

        public int GetCurrentLevel()
        {
            return currentLevel;
        }

        private void CalculateCurrentLevel()
        {
            // Scans upward from the current level, so the level never drops and ProgressValues
            // needs five entries. With thresholds 0, 10, 100, 1000 and 10000, resource 150 and
            // level 0, the delegate fires for 0, 1 and 2 and the level ends at 2.
            for (int i = currentLevel; i < 5; i++)
            {
                if(GameManager.CurrentResourceA >= ProgressValues[i])
                {
                    currentLevel = i;

                    if(progressGainedDelegate != null)
                    {
                        progressGainedDelegate(i);
                    }
                }
            }
        }
    }
}
