/*
 * Builds the quest list once from QuestDataManager's assets, then refreshes the list and the skill
 * summary bars each time the panel opens. InitializePanel must run before OpenPanel or
 * UpdatePanel, because both read the item list it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIQuestPanel : Singleton<UIQuestPanel>, IUIPanel
    {
        #region Fields

        public UIQuestListItem      ItemPrefab;

        public Transform            ItemsParent;      
        public Image[]              SkillValuesBars;
        public Text[]               SkillLvlsTexts;
        public Text[]               SkillProgressTexts;

        public PanelType            UIPanelType;

        private List<UIQuestListItem>  questListItems;
        #endregion

        #region Methods

        public void InitializePanel()
        {
            questListItems = new List<UIQuestListItem>();
            foreach (QuestData a in Singleton<QuestDataManager>.Instance.QuestDataObjects)
            {
                UIQuestListItem item = Instantiate(ItemPrefab, ItemsParent, false);
                item.InitializeQuest(a);
                questListItems.Add(item);
                item.UpdateQuest();
                // Quests whose resource A requirement is above the current amount start hidden.
                if (!IsQuestVisible(a))
                    item.gameObject.SetActive(false);
            }
        }
        public bool IsQuestVisible(QuestData data)
        {
            if (data.QuestResourceAReq <= GameManager.CurrentResourceA)
                return true;
            return false;
        }

        #region IUIPanel

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }
        public void OpenPanel()
        {
            gameObject.SetActive(true);
            UpdatePanel();
        }
        public void UpdatePanel()
        {
            foreach (UIQuestListItem item in questListItems)
            {
                // Items are only ever revealed here and never hidden again, so a quest stays
                // listed once its requirement has been met.
                if (!item.gameObject.activeSelf)
                    if (IsQuestVisible(item.QuestData))
                        item.gameObject.SetActive(true);

                item.UpdateQuest();
            }
            // SkillValuesBars, SkillProgressTexts and SkillLvlsTexts each need at least as many
            // entries as GameManager.MaxSkillExp.
            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++)
            {
                // Fill is current over max experience, so 30 of 120 gives 0.25 and the text
                // "30/120". The current value is floored and the max is rounded by the "0" format.
                SkillValuesBars[i].fillAmount = (float)(GameManager.CurrSkillExp[i] / GameManager.MaxSkillExp[i]);
                SkillProgressTexts[i].text    = Mathf.Floor((float)GameManager.CurrSkillExp[i]).ToString()+"/"+GameManager.MaxSkillExp[i].ToString("0");
                SkillLvlsTexts[i].text        = "LVL "+GameManager.CurrentSkillsLvl[i].ToString();
            }
        }
        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
        #endregion


        #endregion
    }
}
