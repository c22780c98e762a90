/*
 * Shows the loading panel for a set time.
 */
using System.Collections;
using UnityEngine;

namespace EvnoTra
{
    public class LoadingPanel : Singleton<LoadingPanel>
    {
        public GameObject Panel;
        public float ShowTime;

        public void ShowLoading()
        {
            Panel.SetActive(true);
            // Hides the panel after ShowTime seconds, measured in scaled game time as
            // WaitForSeconds counts it.
            StartCoroutine(HideLoading());
        }

        private IEnumerator HideLoading()
        {
            yield return new WaitForSeconds(ShowTime);
            Panel.SetActive(false);
        }
    }
}
