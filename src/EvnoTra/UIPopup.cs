/*
 * Shows a popup by activating it and tweening its scale from 0.8 to 1 over half a second; closing
 * only deactivates it.
 */
using UnityEngine;
using DG.Tweening;

namespace EvnoTra
{
    public class UIPopup : MonoBehaviour
    {
        public void ShowPopup()
        {
            gameObject.SetActive(true);
            transform.DOScale(0.8f, 0);
            transform.DOScale(1, 0.5f);
        }
        public void ClosePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
