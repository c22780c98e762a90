/*
 * Upgrades panel driven by UIPanelsManager. When initialised it builds one hidden tab for each
 * entry in UpgradesManager.AllUpgrades. Each time it opens it reveals the tabs whose unlock value
 * ResourceA has reached, and it refreshes every tab on each update tick from the manager.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace EvnoTra
{
    public class UIUpgradesPanel : MonoBehaviour, IUIPanel
    {
        public UIUpgradeTab UpgradeTab;
        public Transform ParentTransform;
        public GameObject NewUpgradesTab;

        private List<UIUpgradeTab> upgradeTabs;

        public PanelType UIPanelType;
        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            upgradeTabs = new List<UIUpgradeTab>();
            foreach (var UD in UpgradesManager.Instance.AllUpgrades)
            {
                UIUpgradeTab tmp = Instantiate(UpgradeTab, ParentTransform, false);
                tmp.InitializeUI(UD);
                tmp.gameObject.SetActive(false);
                upgradeTabs.Add(tmp);
            }
            // Keeps the NewUpgradesTab object after all the created tabs among ParentTransform's
            // children.
            NewUpgradesTab.transform.SetAsLastSibling();
            ShowTabs();
        }

        private void ShowTabs()
        {
            foreach (UIUpgradeTab upgradeTab in upgradeTabs)
            {
                // Tabs are only ever switched on here, never off, so a tab stays visible once it
                // is unlocked.
                if(upgradeTab.Data.ValueToUnlock <= GameManager.CurrentResourceA)
                {
                    upgradeTab.gameObject.SetActive(true);
                }
            }
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);
            ShowTabs();
            UpdatePanel();
        }

        /// <summary>
        /// Refreshes every tab, hidden or visible.
        /// </summary>
        public void UpdatePanel()
        {
            foreach (UIUpgradeTab UT in upgradeTabs)
            {
                UT.UpdateUI();
            }
        }
    }
}
