/*
 * Fills the reward card shown after a chest is opened and passes the player's resolve click back
 * to ShopChest. SetReward pops the card in and sets its image and description. It then uses the
 * RewardType to choose the amount label and whether an animator or the plain image is shown. The
 * Animators array is indexed both by skill index for skill rewards and by the fixed slot 5 for
 * currency rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace EvnoTra
{
    public class UIShopChestReward : MonoBehaviour
    {
        public Image RewardImage;
        public Text RewardDescription;
        public Text RewardAdmount;
        public UIQuestResultBar SkillBar;

        public GameObject[] Animators;

        private RewardData RewardData;

        private RectTransform rectTransform;

        void Start()
        {
            // Cached once for the scale tweens in SetReward.
            rectTransform = this.GetComponent<RectTransform>();
        }

        public void SetReward(RewardData Data)
        {
            // Snaps each new card to 80% scale, then grows it to full size over half a second.
            rectTransform.DOScale(.8f, 0f);
            rectTransform.DOScale(1f, .5f);
            // The skill bar and the description start hidden; only SkillExp and Item rewards show
            // them again.
            SkillBar.gameObject.SetActive(false);
            RewardDescription.gameObject.SetActive(false);
            RewardImage.sprite = Data.RewardImage;
            RewardDescription.text = Data.RewardDescription;
            RewardData = Data;

            switch (Data.Reward)
            {
                case RewardType.Currency:
                    RewardAdmount.text = "+" + Data.Amount;
                    SetAnimator(5);
                    break;

                case RewardType.CurrencyByLvl:
                    // Scales with the current level: an Amount of 100 at level 3 shows "+300".
                    RewardAdmount.text = "+" + (Data.Amount * GameManager.CurrentResourceA);
                    SetAnimator(5);
                    break;

                case RewardType.DoubleIdle:
                    // Shows "x" followed by the current idle profits value.
                    RewardAdmount.text = "x" + GameManager.Idleprofits;
                    SetImage(Data);
                    break;

                case RewardType.CurrencyMultipler:
                    RewardAdmount.text = "x" + Data.Amount;
                    SetImage(Data);
                    break;

                case RewardType.Gems:
                    RewardAdmount.text = "+" + Data.Amount;
                    SetImage(Data);
                    break;

                case RewardType.WoodenChest:
                    RewardAdmount.text = "x" + Data.Amount;
                    SetImage(Data);
                    break;

                case RewardType.IronChest:
                    RewardAdmount.text = "x" + Data.Amount;
                    SetImage(Data);
                    break;

                case RewardType.GoldChest:
                    RewardAdmount.text = "x" + Data.Amount;
                    SetImage(Data);
                    break;

                case RewardType.Item:
                    RewardAdmount.text = "+" + Data.Amount;
                    SetImage(Data);
                    RewardDescription.gameObject.SetActive(true);
                    break;

                case RewardType.SkillExp:
                    SkillBar.gameObject.SetActive(true);
                    // Amount is a fraction of the skill's MaxSkillExp, plus 2, rounded to a whole
                    // number; 0.5 of 20 gives "+12".
                    RewardAdmount.text = "+" + (Data.Amount * GameManager.MaxSkillExp[Data.Index] + 2).ToString("0");
                    SkillBar.FillChestRewardBar(Data.Index, Data.Amount);
                    SetAnimator(Data.Index);
                    break;

                case RewardType.QuestTime:
                    // The label is fixed text, and Amount is not shown.
                    RewardAdmount.text = "-15 MIN";
                    SetImage(Data);
                    break;

                // Any other type shows "x" followed by Amount, with the plain image.
                default:
                    RewardAdmount.text = "x" + Data.Amount;
                    SetImage(Data);
                    break;
            }
        }

        public void ResolveReward()
        {
            // ShopChest applies the reward at its own current index, then shows the next card or
            // closes the popup.
            ShopChest.Instance.ResolveReward(RewardData);
        }

        /// <summary>
        /// Turns off every animator and the plain image, then shows only the animator at index,
        /// which must be a valid index into Animators.
        /// </summary>
        public void SetAnimator(int index)
        {
            foreach (GameObject item in Animators)
            {
                item.SetActive(false);
            }
            RewardImage.gameObject.SetActive(false);
            Animators[index].SetActive(true);
        }

        /// <summary>
        /// Shows the plain image in place of any animator.
        /// </summary>
        public void SetImage(RewardData Data)
        {
            foreach (GameObject item in Animators)
            {
                item.SetActive(false);
            }
            RewardImage.gameObject.SetActive(true);
            RewardImage.sprite = Data.RewardImage;
        }

    }
}
