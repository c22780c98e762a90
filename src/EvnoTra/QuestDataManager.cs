/*
 * Advances the refresh timers stored on the quest data assets. Idle catch-up adds the elapsed
 * seconds to every quest, locked or not, while AddTime adds time to unlocked quests only.
 */
using UnityEngine;

namespace EvnoTra
{
    public class QuestDataManager : Singleton<QuestDataManager>
    {
        #region Fields

        public QuestData[] QuestDataObjects;
        public string[] SkillNames;
        #endregion

        #region Methods

        public void CalculateIdleTimeGain(float SecondsIdle)
        {
            foreach(QuestData a in QuestDataObjects)
            {
                a.QuestCurrentTimer += SecondsIdle;
            }
        }
        public void AddTime(float time)
        {
            foreach(QuestData a in QuestDataObjects)
            {
                if (a.Unlocked)
                {
                    a.QuestCurrentTimer += time;
                }
            }
        }
        #endregion
    }
}
