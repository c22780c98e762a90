/*
 * Shows one quest in the list and keeps its buttons in step with the player's resources.
 * InitializeQuest binds the QuestData asset and picks the unlock or start panel. UpdateQuest runs
 * again on every panel refresh: it enables unlocking once the requirements are met, or, for an
 * unlocked quest, shows READY or the resting countdown and whether there is enough resource B to
 * start. Unlocking and starting write straight to the shared QuestData asset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIQuestListItem : MonoBehaviour
    {
        #region Fields

        public Text         QuestName;
        public Text         TimeText;
        public Text         ResourceBStartReq;
        public Text         ResourceAReq;
        public Text         ResourceBReq;
        public Text         StartButtonText;

        public QuestData    QuestData;

        public Button       StartQuestButton;
        public Button       UnlockQuestButton;

        public GameObject   UnlockPanel;
        public GameObject   StartPanel;
        public GameObject   ClockTimer;

        public GameObject[] MaxSkillsPanels;
        public Text[]       SkillNames;

        public Color        RequiredSkillColor;

        #endregion

        #region Methods

        public void InitializeQuest(QuestData questData)
        {
            QuestData               = questData;
            QuestName.text          = questData.QuestTitle;
            ResourceAReq.text       = questData.QuestResourceAReq.ToString();
            ResourceBReq.text       = questData.QuestResourceBReq.ToString();

            // Assumes five skills, so SkillsRewards, MaxSkillsPanels, SkillNames and the
            // GameManager skill arrays need at least five entries. Panels are only switched on
            // here, so a panel hidden in the prefab stays hidden when the quest gives no reward
            // for that skill.
            for(int i = 0; i < 5; i++)
            {
                if(questData.SkillsRewards[i] > 0)
                {
                    MaxSkillsPanels[i].SetActive(true);
                    if (GameManager.CurrSkillExp[i] < GameManager.MaxSkillExp[i])
                        SkillNames[i].color = RequiredSkillColor;
                    else
                        SkillNames[i].color = Color.white;
                }
            }

            if (questData.Unlocked)
                SetStartPanel();
            else
                SetUnlockPanel();

            UpdateQuest();
        }
        void SetStartPanel()
        {
            UnlockPanel.SetActive(false);
            StartPanel.SetActive(true);
        }
        void SetUnlockPanel()
        {
            UnlockPanel.SetActive(true);
            StartPanel.SetActive(false);
        }

        public void UpdateQuest()
        {
            if(!QuestData.Unlocked)
            {
                // Unlocking compares resource B with MaxResourceB, the cap, while starting later
                // checks CurrentResourceB.
                if(QuestData.QuestResourceAReq <= GameManager.CurrentResourceA && QuestData.QuestResourceBReq <= GameManager.MaxResourceB)                  
                    UnlockQuestButton.interactable = true;
                else
                    UnlockQuestButton.interactable = false;
            }
            else
            {
                ResourceBStartReq.text = QuestData.QuestResourceBReq.ToString();
                if (QuestData.QuestCurrentTimer >= QuestData.QuestRefreshTimer)
                {
                    TimeText.text  = "READY";
                    ClockTimer.SetActive(false);
                    if (QuestData.QuestResourceBReq <= GameManager.CurrentResourceB)
                    {
                        StartQuestButton.interactable = true;
                        StartButtonText.text          = "TRAIN NOW!";
                    }
                    else
                    {
                        StartButtonText.text = "NO ENERGY";
                        StartQuestButton.interactable = false;
                    }
                }
                else
                {
                    ClockTimer.SetActive(true);
                    StartQuestButton.interactable = false;
                    StartButtonText.text          = "RESTING";
                    TimeText.text                 = ShowRemainingTime(QuestData.QuestRefreshTimer, QuestData.QuestCurrentTimer);
                }
            }
            // A skill name is highlighted when this quest rewards that skill and the skill is not
            // yet at its maximum experience.
            for (int i = 0; i < 5; i++)
            {
                if (QuestData.SkillsRewards[i] > 0 && GameManager.CurrSkillExp[i] < GameManager.MaxSkillExp[i])
                    SkillNames[i].color = RequiredSkillColor;
                else
                    SkillNames[i].color = Color.white;
            }
        }
        /// <summary>
        /// Above 4000 seconds this shows hours to one decimal, so 7200 gives "2.0 H". Below that
        /// the minutes can exceed 59, so 3900 gives "65:00".
        /// </summary>
        private string ShowRemainingTime(float finishTime, float currentTime)
        {
            finishTime -= currentTime;
            if (finishTime <= 0)
                return "READY";
            if (finishTime > 4000)
                return (finishTime / 3600).ToString("0.0") + " H";
            if (finishTime > 0)
                return Mathf.Floor(finishTime / 60).ToString("00") + ":" + Mathf.Floor(finishTime % 60).ToString("00");
            return finishTime.ToString("0");
        }

        /// <summary>
        /// Only flips the flag and swaps the panels; the start button state catches up on the next
        /// UpdateQuest.
        /// </summary>
        public void UnlockQuest()
        {
            QuestData.Unlocked = true;
            SetStartPanel();
        }
        /// <summary>
        /// Resetting the timer first puts the quest back into its resting countdown before
        /// QuestManager begins the session.
        /// </summary>
        public void StartQuest()
        {
            QuestData.QuestCurrentTimer = 0;
            Singleton<QuestManager>.Instance.StartNewQuest(QuestData);
        }
        #endregion
    }
}
