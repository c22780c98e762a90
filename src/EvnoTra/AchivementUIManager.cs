/*
 * Queues the achievements reached and shows them one at a time in the popup.
 */
using System.Collections.Generic;

namespace EvnoTra
{
    /// <summary>
    /// Most game state is static, so other managers read and change it through GameManager without
    /// holding an instance. The static methods reach the inspector fields, such as MainData and
    /// SkillExpGrowth, through Instance.
    /// </summary>
    public class AchivementUIManager : Singleton<AchivementUIManager>
    {
        public UIAchivement AchivementPopup;

        /// <summary>
        /// Achievements waiting for the popup, oldest first, so several reached together are shown
        /// in turn.
        /// </summary>
        private readonly Queue<StatData> waiting = new Queue<StatData>();

        public void DisplayNewAchivement(StatData data)
        {
            waiting.Enqueue(data);
        }

        public void AchivementAccepted(StatData data)
        {
            Singleton<StatsManager>.Instance.AchivementAccepted(data);
        }

        private void Update()
        {
            // Dequeues only while the popup is switched off, so one achievement shows at a time
            // and the rest wait for it to close.
            if (waiting.Count > 0 && !AchivementPopup.gameObject.activeSelf)
            {
                AchivementPopup.NewAchivment(waiting.Dequeue());
            }
        }
    }
}
