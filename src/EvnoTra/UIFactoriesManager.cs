/*
 * Bursts currency icons for a profit value and plays the coin sound only while the Work panel is
 * the active one.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EvnoTra
{
    public class UIFactoriesManager : Singleton<UIFactoriesManager>
    {
        public IconsBurster CurrencyBurster;



        public void DisplayProfitsByIconsBurst(double value, int amount)
        {

            CurrencyBurster.BurstIcons(value, amount, string.Empty);
            if (UIPanelsManager.Instance.GetActivePanelType() == PanelType.Work)
                AudioManager.Instance.PlayCoin();
        }



    }
}
