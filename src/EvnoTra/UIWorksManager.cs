/*
 * The Work panel: one page per job, of which one is shown; the arrows or a swipe move between
 * them. It keeps each page's Start, Change and Stop buttons in step with the running job.
 */
using UnityEngine;

namespace EvnoTra
{
    public class UIWorksManager : Singleton<UIWorksManager>, IUIPanel
    {
        #region Fields

        public UIWork[] Works;
        public UILockedWork[] LockedWorks;
        public GameObject[] WorkAnimations;
        public PanelType UIPanelType;

        /// <summary>
        /// Index of the page shown. It starts at 0, so InitializePanel opens the first job.
        /// </summary>
        private int currentWork;

        #endregion

        #region Methods

        public void MoveLeft()
        {
            // ShowWork ignores out-of-range moves, so Left on the first page or Right on the last
            // does nothing.
            ShowWork(currentWork - 1);
        }

        public void MoveRight()
        {
            ShowWork(currentWork + 1);
        }

        /// <summary>
        /// Every page loses its Start and Stop buttons; only the given page gets Stop back, and its
        /// Change button is hidden too.
        /// </summary>
        public void SetStopWorkButton(UIWork work)
        {
            foreach (UIWork item in Works)
            {
                item.SetWorkingButton(false);
                item.SetStopWorkingButton(false);
            }
            work.ChangeWorkButton.SetActive(false);
            work.SetStopWorkingButton(true);
        }

        /// <summary>
        /// Called by WorkManager when the running job ends; it returns every page to its Start
        /// button and hides Stop.
        /// </summary>
        public void SetStartWorkingButtons()
        {
            foreach (UIWork item in Works)
            {
                item.SetWorkingButton(true);
                item.SetStopWorkingButton(false);
            }
        }

        private void ShowWork(int index)
        {
            if (index < 0 || index >= Works.Length)
            {
                return;
            }
            // The old page is closed before the index moves, so one page stays open.
            Works[currentWork].CloseWork();
            currentWork = index;
            Works[currentWork].OpenWork();
            UpdatePanel();
            Singleton<AudioManager>.Instance.PlayNextWork();
        }

        #endregion

        #region IUIPanel

        public PanelType GetPanelType()
        {
            return UIPanelType;
        }

        public void InitializePanel()
        {
            // Every page starts with Start buttons. A job already running, for example one
            // restored from the save, then switches its page to Stop.
            SetStartWorkingButtons();
            for (int i = 0; i < Works.Length; i++)
            {
                // Works, LockedWorks, WorkAnimations and WorkplacesData are matched by index and
                // need the same length.
                Works[i].SetWorkUI(Singleton<WorkManager>.Instance.WorkplacesData[i], WorkAnimations[i]);
                LockedWorks[i].Initialize(Singleton<WorkManager>.Instance.WorkplacesData[i]);
                if (Works[i].JobData.Running)
                {
                    SetStopWorkButton(Works[i]);
                }
                if (i == currentWork)
                {
                    Works[i].OpenWork();
                }
                else
                {
                    Works[i].CloseWork();
                }
            }
        }

        public void OpenPanel()
        {
            gameObject.SetActive(true);
            UpdatePanel();
        }

        public void UpdatePanel()
        {
            // Only the shown page's idle timer and locked panel are refreshed.
            Works[currentWork].UpdateIdleTimer();
            LockedWorks[currentWork].UpdateLockedPanel();
        }

        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }

        #endregion
    }
}
