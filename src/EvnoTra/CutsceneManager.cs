/*
 * Plays a cutscene made of SpriteAnimator panels, one at a time. StartCutscene hooks each
 * animator's completion callback to PanelFinished, which advances the shared cutsceneIndex and
 * shows the next panel. When the last panel ends, FinishPanel is shown instead. NextPanel and
 * PrevoiusPanel move the same index by hand, and Replay restarts from the first panel.
 * StartCutscene has to run before panels can chain on their own.
 */
using UnityEngine;

namespace EvnoTra
{
    public class CutsceneManager : Singleton<CutsceneManager>
    {
        public SpriteAnimator[] SpriteAnimators;
        public GameObject FinishPanel;
        public GameObject NextArrow;
        public GameObject PreviousArrow;

        int cutsceneIndex;

        void ShowPanel(int index)
        {
            HidePanels();
            // Every panel's object is deactivated before the chosen animator plays once.
            SpriteAnimators[index].PlayOnce();
        }
        void PanelFinished()
        {

            // With three panels, finishing panel 0 or 1 moves on to the next one, while finishing
            // panel 2 shows FinishPanel.
            if (cutsceneIndex < SpriteAnimators.Length - 1)
            {
                cutsceneIndex++;
                ShowPanel(cutsceneIndex);
                SetButtons();
            }
            else
            {
                CutsceneFinished();
            }

        }
        void CutsceneFinished()
        {
            FinishPanel.SetActive(true);
        }
        void HidePanels()
        {
            foreach (SpriteAnimator anim in SpriteAnimators)
            {
                anim.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// The first panel shows only Next, the last shows only Previous, and any middle panel
        /// shows both. With a single panel, index 0 matches the first branch, so Next stays
        /// visible.
        /// </summary>
        void SetButtons()
        {
            if (cutsceneIndex == 0)
            {
                NextArrow.SetActive(true);
                PreviousArrow.SetActive(false);
            }
            else if (cutsceneIndex == SpriteAnimators.Length - 1)
            {
                NextArrow.SetActive(false);
                PreviousArrow.SetActive(true);
            }
            else
            {
                NextArrow.SetActive(true);
                PreviousArrow.SetActive(true);
            }
        }

        public void HideCutscene()
        {
            HidePanels();
            FinishPanel.SetActive(false);
        }
        public void PrevoiusPanel()
        {

            cutsceneIndex--;

            ShowPanel(cutsceneIndex);
            SetButtons();
        }
        public void NextPanel()
        {
            cutsceneIndex++;
            ShowPanel(cutsceneIndex);
            SetButtons();
        }
        public void Replay()
        {
            FinishPanel.SetActive(false);
            cutsceneIndex = 0;
            ShowPanel(cutsceneIndex);
            SetButtons();
        }
        public void StartCutscene()
        {
            foreach (SpriteAnimator so in SpriteAnimators)
            {
                // Assigning the delegate rather than adding to it replaces any earlier handler, so
                // calling StartCutscene again does not register PanelFinished twice.
                so.OnCompletionDelegate = PanelFinished;
            }

            // Uses the current index: 0 on the first start, otherwise wherever the cutscene was
            // left.
            ShowPanel(cutsceneIndex);
        }
    }
}
