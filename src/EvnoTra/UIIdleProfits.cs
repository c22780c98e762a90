/*
 * Shows the idle earnings popup with the value of GameManager.Idleprofits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIIdleProfits : MonoBehaviour
    {
        public Text ProfitsText;

        public void Init()
        {
            // Uses two decimals, so 12.5 shows as 12.50.
            ProfitsText.text = GameManager.Idleprofits.ToString("0.00");
            this.gameObject.SetActive(true);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
        }
    }
}
