/*
 * Runs the lower menu panels from one shared sliding parent. At start every panel object is
 * registered under the PanelType it reports and initialised, and the parent is pushed one screen
 * height down. Opening a panel by name tweens the parent up and marks that panel active, and a
 * polling coroutine then refreshes only the active panel. Closing tweens the parent back down.
 * Only when that tween finishes are all panels closed, a tutorial step picked from the panel that
 * was open, and the state reset to Main, which stands for no panel open.
 */
using DG.Tweening;
using EvnoTra;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    /// <summary>
    /// Class is managing all lower panels of the game.
    /// All new panels have to implement IUIPanel interface
    /// and they have to be assigned to panels array
    /// </summary>
    public class UIPanelsManager : Singleton<UIPanelsManager>
    {
        public GameObject[] Panels; //All panels handled by this manager
        public GameObject SlidingParent;
        private IDictionary<PanelType, IUIPanel> panels; //Dictionary of panels. In initialize, every panel is getting added to this collection

        private IUIPanel activePanel;   //Current open panel
        /// <summary>
        /// Main here means no panel is open, and SetPanels only opens a new panel while this is
        /// Main.
        /// </summary>
        private PanelType activePanelType;

        // Setting game objects to main panel, filling IDictionary of panels and initializing them
        void Start()
        {
            panels = new Dictionary<PanelType, IUIPanel>();
            foreach (var item in Panels)
            {
                // Dictionary.Add throws if two objects report the same type, so each PanelType may
                // appear only once in Panels.
                panels.Add(item.GetComponent<IUIPanel>().GetPanelType(), item.GetComponent<IUIPanel>());
            }
            foreach (var item in panels)
            {
                item.Value.InitializePanel();
            }
            // Starts the parent one screen height below its scene position, so the panels stay
            // hidden until the first open tweens it up.
            SlidingParent.transform.Translate(0, -Screen.height, 0);
            StartCoroutine(UpdateActivePanel());
        }

        private void UpdatePanels()
        {
            foreach (var panel in panels)
            {
                panel.Value.UpdatePanel();
            }
        }

        private void OpenPanel(PanelType panelType)
        {
            SetPanels(panels[panelType]);
        }

        public void ClosePanels()
        {
            // State is reset in the tween's completion callback rather than here, so
            // activePanelType still holds the closing panel when SetGameObject reads it one second
            // later.
            SlidingParent.transform.DOMoveY(-Screen.height/2, 1f).
                OnComplete(SetGameObject);
            AudioManager.Instance.PlayClick();
        }

        private void SetGameObject()
        {
            foreach (var panel in panels)
            {
                panel.Value.ClosePanel();
            }
            // Tutorial steps advance from the panel just closed: closing Work activates upgrades,
            // closing Upgrades activates shop and closing Shop activates engine.
            switch (activePanelType)
            {
                case (PanelType.Main):
                    break;
                case (PanelType.Quest):
                    // This is checked before the items activation below, so on one close the work
                    // step only follows an items step that was already done.
                    if (TutorialManager.Instance.StepDone("items"))
                    {
                        if (GameManager.CurrentResourceA > 0)
                        {
                            TutorialManager.Instance.ActivateStep("work");
                        }
                    }
                    if (GameManager.CurrSkillExp[2] > 0 || GameManager.CurrentSkillsLvl[2] > 0)
                    {
                            TutorialManager.Instance.ActivateStep("items");
                    }
                    break;
                case (PanelType.Work):
                    TutorialManager.Instance.ActivateStep("upgrades");
                    break;
                case (PanelType.Items):
                    if (GameManager.CurrentResourceA > 0)
                    {
                        TutorialManager.Instance.ActivateStep("work");
                    }
                    break;
                case (PanelType.Shop):
                    TutorialManager.Instance.ActivateStep("engine");
                    break;
                case (PanelType.Upgrades):
                    TutorialManager.Instance.ActivateStep("shop");
                    break;
                case (PanelType.Factories):
                    break;
                default:
                    break;
            }
            activePanel = null;
            activePanelType = PanelType.Main;
        }

        public PanelType GetActivePanelType()
        {
            return activePanelType;
        }


        //If passed panel type is the same as current panel's type, closes panel.
        //In other case, when no panel is open, it opens new panel and sets current
        //panel to passed panel
        private void SetPanels(IUIPanel panel)
        {
            // Tapping the open panel's own button closes it, while tapping another panel's button
            // while one is open only plays the click.
            if (activePanel != null && panel.GetPanelType() == activePanel.GetPanelType())
            {
                panel.ClosePanel();
                activePanel = null;
                activePanelType = PanelType.Main;
            }
            else if(activePanelType == PanelType.Main)
            {
                panel.OpenPanel();
                activePanel = panels[panel.GetPanelType()];
                activePanelType = panel.GetPanelType();
                SlidingParent.transform.DOMoveY(Screen.height / 2, 0.6f);
            }
            
            AudioManager.Instance.PlayClick();        
        }

        // Coroutine is only updating currently open panel.
        private IEnumerator UpdateActivePanel()
        {
            while (true)
            {
                if(activePanel != null)
                {
                    activePanel.UpdatePanel();
                }
                // Polls every 0.25 seconds rather than every frame, for the whole lifetime of the
                // manager.
                yield return new WaitForSeconds(0.25f);
            }
        }

        public void OpenPanelWithString(string myString)
        {
            // The string must match a PanelType name exactly, such as Quest or Upgrades;
            // Enum.Parse throws ArgumentException for any other text.
            PanelType myPanel = (PanelType)System.Enum.Parse(typeof(PanelType), myString);
            OpenPanel(myPanel);
        }
    }
}
