/*
 * View for one job. SetWorkUI binds a FactoryData and spawns its animation. The start, stop and
 * change handlers call WorkManager, have UIWorksManager reset or set the work buttons, and play a
 * click. UpdateIdleTimer shows how much work time is left, and taps are passed on to WorkManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIWork : MonoBehaviour
    {
        [HideInInspector]
        public FactoryData JobData;
        public Transform AnimationTransform;
        public GameObject StartWorkingButton;
        public GameObject StopWorkingButton;
        public GameObject ChangeWorkButton;
        public Text IdleTimerText;




        public void SetWorkUI(FactoryData data, GameObject animation)
        {
            JobData = data;
            // Each call adds a new animation instance under AnimationTransform without removing
            // earlier ones.
            Instantiate(animation, AnimationTransform);

        }

        public void OpenWork()
        {
            gameObject.SetActive(true);

        }
        public void CloseWork()
        {
            gameObject.SetActive(false);

        }

        public void StartWork()
        {
            WorkManager.Instance.StarNewJob(JobData);
            UIWorksManager.Instance.SetStopWorkButton(this);
            AudioManager.Instance.PlayClick();
        }

        public void StopWork()
        {
            WorkManager.Instance.StopJob(JobData);
            UIWorksManager.Instance.SetStartWorkingButtons();
            AudioManager.Instance.PlayClick();
        }

        public void ChangeWork()
        {
            // The buttons are reset before the new job starts, so this view can then be marked as
            // the one with the Stop button.
            UIWorksManager.Instance.SetStartWorkingButtons();
            WorkManager.Instance.StarNewJob(JobData);
            UIWorksManager.Instance.SetStopWorkButton(this);
            AudioManager.Instance.PlayClick();
        }

        /// <summary>
        /// Start and Change are mutually exclusive: true shows Start and false shows Change.
        /// </summary>
        public void SetWorkingButton(bool value)
        {
            StartWorkingButton.SetActive(value);
            ChangeWorkButton.SetActive(!value);
        }
        public void SetStopWorkingButton(bool value)
        {
            StopWorkingButton.SetActive(value);
        }

        public void UpdateIdleTimer()
        {
            // The remaining time is CompletionWorkTimer minus CurrentWorkTimer. For example, 60
            // and 45 give 15 seconds, formatted by NumberFormater.Time.
            IdleTimerText.text = NumberFormater.Time(JobData.CompletionWorkTimer - JobData.CurrentWorkTimer, string.Empty);
        }

        public void WorkTap()
        {
            WorkManager.Instance.WorkTapped();
        }
    }
}
