/*
 * One row in the factory list. Once InitializeUI binds a FactoryData, UpdateUI shows the next
 * purchase price, owned count and per-cycle profit. The buy button is enabled only when that price
 * is affordable. While enabled, the row listens for balance and UI-load events so it refreshes
 * itself, and its button handlers forward to FactoriesManager.
 */
using UnityEngine;
using UnityEngine.UI;
namespace EvnoTra
{
    public class UIFactory : MonoBehaviour
    {
        public Text BuyButtonText;
        public Text FactoryProfitText;
        public Text FactoryCountText;
        public Image FactoryImage;
        public Button BuyButton;
        private FactoryData factoryData;

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable stops hidden rows from refreshing
            // and avoids duplicate handlers after re-enabling.
            GameManager.OnUpdateBalance += UpdateUI;
            UIManager.OnLoadUIComplete += UpdateUI;
        }

        private void OnDisable()
        {
            GameManager.OnUpdateBalance -= UpdateUI;
            UIManager.OnLoadUIComplete -= UpdateUI;
        }

        public void InitializeUI(FactoryData data)
        {
            factoryData = data;
            FactoryImage.sprite = data.FactoryImage;
            UpdateUI();

        }
        public void UpdateUI()
        {
            // Events can arrive before InitializeUI sets the data, so an unbound row does nothing.
            if (factoryData != null)
            {


                // The price comes from GetNextFactoryCost, so it follows the current buy
                // multiplier, including max mode.
                if (GameManager.CanBuy(FactoriesManager.Instance.GetNextFactoryCost(factoryData)))
                    BuyButton.interactable = true;
                else
                    BuyButton.interactable = false;

                BuyButtonText.text = GameManager.FormatNumber(FactoriesManager.Instance.GetNextFactoryCost(factoryData));
                FactoryCountText.text = "x" + factoryData.FactoryCount.ToString();
                FactoryProfitText.text = "+" + NumberFormater.Currency(FactoriesManager.Instance.CalculateFactoryProfit(factoryData), 0);
            }
        }


        public void BuyStoreOnClick()
        {
            FactoriesManager.Instance.BuyFactories(factoryData);
        }
        public void OnTimerClick()
        {

            FactoriesManager.Instance.OnStartTimer(factoryData);
            UIManager.Instance.UpdateUI();

        }
    }
}
