/*
 * Runs the jobs: one at a time, for a shift of CompletionWorkTimer seconds, draining a point of
 * energy every EnergyDrainSeconds while it runs. A tap pays the job's earnings for a second.
 */
using System;
using UnityEngine;

namespace EvnoTra
{
    public class WorkManager : Singleton<WorkManager>
    {
        #region Fields

        public FactoryData[] WorkplacesData;
        public float EnergyDrainSeconds;

        private float drainTimer;
        private bool jobRunning;

        #endregion

        #region Methods

        public void StarNewJob(FactoryData data)
        {
            foreach (FactoryData workplace in WorkplacesData)
            {
                workplace.Running = false;
            }
            data.CurrentWorkTimer = 0;
            data.Running = true;
        }

        public void StopJob(FactoryData data)
        {
            data.Running = false;
        }

        public void WorkTapped()
        {
            FactoryData job = RunningJob();
            if (job != null)
            {
                GameManager.AddToBalance(Singleton<FactoriesManager>.Instance.CalculateProfitPerSecond(job));
                Singleton<AudioManager>.Instance.PlayCoinTap();
            }
        }

        private FactoryData RunningJob()
        {
            return Array.Find(WorkplacesData, workplace => workplace.Running);
        }

        private void Update()
        {
            FactoryData job = RunningJob();
            if (job != null)
            {
                job.CurrentWorkTimer += Time.deltaTime;
                if (job.CurrentWorkTimer >= job.CompletionWorkTimer)
                {
                    job.Running = false;
                }

                drainTimer += Time.deltaTime;
                float drainStep = EnergyDrainSeconds * (float)Singleton<UpgradesManager>.Instance.ApplyUpgrade(1, Upgrade.WorkEnergyDrain);
                while (drainTimer >= drainStep)
                {
                    drainTimer -= drainStep;
                    GameManager.CurrentResourceB = Math.Max(0, GameManager.CurrentResourceB - 1);
                }
            }

            // A shift's end, or the end of a cycle of a job that is not automated, stops the job.
            bool running = job != null && job.Running;
            if (jobRunning && !running)
            {
                Singleton<UIWorksManager>.Instance.SetStartWorkingButtons();
            }
            jobRunning = running;
        }

        #endregion
    }
}
