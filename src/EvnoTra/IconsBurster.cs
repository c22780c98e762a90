/*
 * Shows money earned as a value and a stack of icons for a moment.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class IconsBurster : MonoBehaviour
    {
        public Text ValueText;
        public GameObject[] Icons;
        public float ShowTime;

        public void BurstIcons(double value, int amount, string text)
        {
            gameObject.SetActive(true);
            ValueText.text = text + "+" + NumberFormater.Currency(value);
            for (int i = 0; i < Icons.Length; i++)
            {
                // The first amount icons show and the rest hide: 3 with five icons shows icons 0
                // to 2, and 0 hides them all.
                Icons[i].SetActive(i < amount);
            }
            // Stopping any earlier hide gives each burst the full ShowTime, so a quick second
            // burst is not cut short.
            StopAllCoroutines();
            StartCoroutine(Hide());
        }

        private IEnumerator Hide()
        {
            yield return new WaitForSeconds(ShowTime);
            gameObject.SetActive(false);
        }
    }
}
