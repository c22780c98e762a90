/*
 * Panel for the collectible producing units. InitializePanel binds each UIFactory to the
 * FactoryData at the same index. OpenPanel shows only the entries whose unlock level
 * CurrentResourceA has reached, and UpdatePanel refreshes every entry plus the combined
 * stored-versus-capacity readout. CollectCurrency pays all stored currency to the balance and
 * restarts every unit.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EvnoTra
{
    public class UIFactoriesPanel : Singleton<UIFactoriesPanel>, IUIPanel
    {
        public FactoryData[] AllFactoriesData;
        public UIFactory[] UIFactories;
        public double[] UnlockFactoriesLevel;
        public Image CollectSlider;
        public Text CurrencyCollectedText;
        double MaxCurrencyToCollect;
        double AllCurrencyCollected;
        public PanelType UIPanelType;


        public PanelType GetPanelType() { return UIPanelType; }
        public void InitializePanel()
        {
            // UIFactories needs at least as many entries as AllFactoriesData.
            for (int i = 0; i < AllFactoriesData.Length; i++)
            {
                UIFactories[i].InitializeUI(AllFactoriesData[i]);
            }
        }
        public void OpenPanel()
        {
            gameObject.SetActive(true);


            // Only the first nine entries are gated by level, so both UnlockFactoriesLevel and
            // UIFactories need at least nine elements.
            for (int i = 0; i < 9; i++)
            {

                if (UnlockFactoriesLevel[i] > GameManager.CurrentResourceA)
                    UIFactories[i].gameObject.SetActive(false);
                else
                    UIFactories[i].gameObject.SetActive(true);

            }

            UpdatePanel();
        }
        public void UpdatePanel()
        {
            foreach (var item in UIFactories)
            {
                item.UpdateUI();
            }

            AllCurrencyCollected = 0;
            MaxCurrencyToCollect = 0;
            foreach (var item in AllFactoriesData)
            {
                AllCurrencyCollected += item.CurrentCurrency;

                // Capacity counts only owned units. For example, two owned units of capacity 100
                // holding 50 and 100 give 150/200, a 0.75 fill.
                if (item.FactoryCount > 0)
                    MaxCurrencyToCollect += item.BaseFactoryCapacity;
            }

            CurrencyCollectedText.text = NumberFormater.Currency(AllCurrencyCollected, 0) ;
            CurrencyCollectedText.text += "\\" +  NumberFormater.Currency(MaxCurrencyToCollect, 0);
            // Avoids dividing by zero when no unit is owned.
            CollectSlider.fillAmount = MaxCurrencyToCollect > 0 ? (float)(AllCurrencyCollected / MaxCurrencyToCollect) : 0;
        }
        public void ClosePanel()
        {

            gameObject.SetActive(false);
        }

        public void CollectCurrency()
        {

            foreach (var item in AllFactoriesData)
            {


                GameManager.AddToBalance(item.CurrentCurrency);
                item.CurrentCurrency = 0;
                // Unlike GatherFactoriesCurrency, this restarts every unit, including empty or
                // unowned ones.
                item.Running = true;
            }
            UpdatePanel();

        }

    }
}
