/*
 * Keeps game statistics and raises achievement popups when a statistic qualifies.
 * InitializeDatabase must run before AddValue, because AddValue looks values up by StatType in the
 * dictionary built there. After each change or acceptance a check runs, and it shows an
 * achievement only while the game is in the Running state.
 */
using System.Collections.Generic;
using UnityEngine;
using EvnoTra.SMS;

namespace EvnoTra
{
    public class StatsManager : Singleton<StatsManager>
    {
        public StatData[] StatsData;
        private Dictionary<StatType, StatData> dataDictionary;

        public void InitializeDatabase()
        {
            dataDictionary = new Dictionary<StatType, StatData>();

            foreach (StatData statData in StatsData)
            {
               // Dictionary.Add throws if two StatData entries share a Type, so each type may
               // appear only once.
               dataDictionary.Add(statData.Type, statData);
            }
        }

        public void CheckAllAchivements()
        {
            foreach (StatData statData in StatsData)
            {
                CheckIfAchivement(statData);
            }
        }

        public void AddValue(StatType statType, double amount)
        {
            // Throws KeyNotFoundException for a type that is missing from StatsData.
            dataDictionary[statType].CurrentGameValue = dataDictionary[statType].CurrentGameValue +amount;
            CheckIfAchivement(dataDictionary[statType]);
        }

        public void AchivementAccepted(StatData data)
        {
            // The level is raised and the displayed flag cleared before the re-check, so a further
            // level that is already earned shows straight away.
            data.AchivementLevel++;
            data.AchivementBeingDisplayed = false;
            CheckIfAchivement(data);
        }

        private void CheckIfAchivement(StatData data)
        {
            if(GameManager.CurrentState == State.Running)
            {
                if(data.DisplayAchivement())
                {
                    ShowGainedAchivement(data);
                }
            }
        }

        private void ShowGainedAchivement(StatData data)
        {
            // The flag is set before the popup is requested; AchivementAccepted clears it again.
            data.AchivementBeingDisplayed = true;
            AchivementUIManager.Instance.DisplayNewAchivement(data);
        }

    }
}
