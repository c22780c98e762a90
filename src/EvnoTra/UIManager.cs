/*
 * Drives the main HUD: balance, earnings per second, gems, the two resources, the energy bar and
 * the buy multiplier. It also switches between the main, manager and load-game panels. Start
 * initialises DOTween and calls LoadUI, which resets the UI state and shows idle profits when
 * there are any. LoadUI then initialises every IUIInitializable under the manager list and raises
 * OnLoadUIComplete. While this object is enabled, UpdateUI is subscribed both to that event and to
 * GameManager.OnUpdateBalance, so each balance change refreshes every label and the manager
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace EvnoTra
{
    public class UIManager : Singleton<UIManager>
    {
        public delegate void LoadUIComplete();
        /// <summary>
        /// The event is static, so it outlives any one UIManager; OnDisable removes the handler
        /// that this instance added.
        /// </summary>
        public static event LoadUIComplete OnLoadUIComplete;

        private const string EPSLabelStr = "EPS: ";
        private const string MaxMultipleStr = "MAX";
        private const string MultipleSuffixStr = "X ";
        private const string UpgradeButtonStr = "Upgrade ";
        private const string TiredStr = "TIRED, EARNINGS DECREASED";

        public Text CurrentBalanceText;
        public Text CurrentGemsText;
        public Text CurrentResourceAText;
        public Text CurrentResourceBText;

        public enum State { Main, Managers, Upgrades, LoadGame }
        public static State CurrentState;

        public GameObject ManagerPanel, CharacterInHome, LoadGamePanel;
        public GameObject ManagerListPanel;
        public UIIdleProfits IdleProfitsPanel;
        public UILevelUpPopup LevelUpPopup;

        public Text MultiplierText;
        /// <summary>
        /// Buy amounts that the multiplier button cycles through; index -1 stands for the MAX
        /// setting.
        /// </summary>
        static int[] BuyMultipliers = { 1, 5, 10, 25, 50, 100 };
        static int CurrentBuyMultiplierIndex = 0;

        public Text EPSText;
        public Text ActiveShareholdersText;
        public Text AvailableShareholdersText;
        public Text ShareHolderBonusText;

        public Image EnergySlider;
        public Text EnergyText;

        public GameObject GymButton;


        /// <summary>
        /// Each click moves one step. From index 0 (1x) the label becomes "X 5". After 100, the
        /// next click gives "MAX", with int.MaxValue as the multiplier and index -1, so the click
        /// after that wraps to index 0 and "X 1".
        /// </summary>
        public void OnClickMultiplierButton()
        {
            CurrentBuyMultiplierIndex += 1;
            string multiplierAmountStr = string.Empty;
            if (CurrentBuyMultiplierIndex >= BuyMultipliers.Length)
            {
                multiplierAmountStr = MaxMultipleStr;
                CurrentBuyMultiplierIndex = -1;
                GameManager.CurrentBuyMultiplier = int.MaxValue;
            }
            else
            {
                multiplierAmountStr = MultipleSuffixStr + BuyMultipliers[CurrentBuyMultiplierIndex].ToString();
                GameManager.CurrentBuyMultiplier = BuyMultipliers[CurrentBuyMultiplierIndex];
            }
            MultiplierText.text = multiplierAmountStr;
        }


        void OnEnable()
        {
            GameManager.OnUpdateBalance += UpdateUI;
            OnLoadUIComplete += UpdateUI;
        }
        void OnDisable()
        {
            GameManager.OnUpdateBalance -= UpdateUI;
            OnLoadUIComplete -= UpdateUI;
        }

        private void Start()
        {
            DOTween.Init();
            LoadUI();
           

        }

        public void LoadUI()
        {
            CurrentState = State.Main;
            // Resets the cycle index to the 1x entry.
            CurrentBuyMultiplierIndex = 0;
            if (GameManager.Idleprofits > 0)
            {
                IdleProfitsPanel.Init();
            }
            // Passing true includes inactive children, so hidden manager entries are initialised
            // too.
            foreach (IUIInitializable item in ManagerListPanel.GetComponentsInChildren<IUIInitializable>(true))
                item.InitializeUI();
            // The listeners include this object's own UpdateUI, so the labels are filled as soon
            // as loading finishes.
            if (OnLoadUIComplete != null)
            {
                OnLoadUIComplete();
            }
        }

        private void onShowManagers()
        {
            CurrentState = State.Managers;
            ManagerPanel.SetActive(true);
        }

        public void onLoadGame()
        {
            CurrentState = State.LoadGame;
            LoadGamePanel.SetActive(true);
        }

        private void onShowMain()
        {
            CurrentState = State.Main;
            ManagerPanel.SetActive(false);
            LoadGamePanel.SetActive(false);
        }

        public void onClickManager()
        {
            if (CurrentState == State.Main)
            {
                onShowManagers();
            }
            else
            {
                onShowMain();
            }
        }

        public void onClickReset()
        {
            GameManager.ResetGame();
        }

        public void UpdateUI()
        {
            CurrentBalanceText.text = NumberFormater.Currency(GameManager.GetCurrentBalance(), 1);

            double EPS = GameManager.EarningsPerSecond;
            EPSText.text = EPSLabelStr + GameManager.FormatNumber(EPS);

            CurrentGemsText.text = GameManager.CurrentGems.ToString();
            CurrentResourceAText.text = GameManager.CurrentResourceA.ToString();
            CurrentResourceBText.text = GameManager.CurrentResourceB.ToString();
            // Fraction of energy left; 30 of 100 gives 0.3.
            EnergySlider.fillAmount = (float)(GameManager.CurrentResourceB / GameManager.MaxResourceB);

            // At zero or below, the count is followed by the tired warning, for example "0/100
            // TIRED, EARNINGS DECREASED".
            if (GameManager.CurrentResourceB > 0)
            {
                EnergyText.text = GameManager.CurrentResourceB.ToString("0") + "/" + GameManager.MaxResourceB.ToString("0");

            }
            else
            {
                EnergyText.text = GameManager.CurrentResourceB.ToString("0") + "/" + GameManager.MaxResourceB.ToString("0") + " " + TiredStr;
            }

            UpdateGymButton();
            foreach (IUIInitializable item in ManagerListPanel.GetComponentsInChildren<IUIInitializable>(true))
                item.UpdateUI();
        }

        private void UpdateGymButton()
        {
            // The gym button is offered only while CurrentResourceA is below 15.
            if(GameManager.CurrentResourceA >= 15)
            {
                GymButton.SetActive(false);
            }
            else
            {
                GymButton.SetActive(true);
            }
        }

        public void ShowLevelUpPopup()
        {
            LevelUpPopup.ShowLevelUp();
        }

    }


}
