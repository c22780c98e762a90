/*
 * Shows one reward card built from a RewardData and later hands that data back for payout.
 * SetReward activates the card, fills in the image and description, keeps the data and formats the
 * amount by reward type. ResolveReward hides the card and lets the stored data resolve itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIReward : MonoBehaviour
    {
        public Image RewardImage;
        public Text RewardDescription;
        public Text RewardAdmount;

        private RewardData RewardData;

        public void SetReward(RewardData Data)
        {
            gameObject.SetActive(true);
            RewardImage.sprite = Data.RewardImage;
            RewardDescription.text = Data.RewardDescription;
            RewardData = Data;
            // Most types print x followed by the stored amount. CurrencyByLvl scales the amount by
            // ResourceA, so 50 with ResourceA 3 shows x150. DoubleIdle shows the idle profit
            // instead, SkillExp shows the skill name at Data.Index, and QuestTime shows a fixed
            // minus fifteen minutes.
            switch (Data.Reward)
            {
                case (RewardType.Currency):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.CurrencyByLvl):
                    RewardAdmount.text = "x" + Data.Amount * GameManager.CurrentResourceA;
                    break;
                case (RewardType.DoubleIdle):
                    RewardAdmount.text = "x" + GameManager.Idleprofits;
                    break;
                case (RewardType.CurrencyMultipler):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.Gems):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.WoodenChest):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.IronChest):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.GoldChest):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.Item):
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
                case (RewardType.SkillExp):
                    RewardAdmount.text = "+" + QuestDataManager.Instance.SkillNames[Data.Index];
                    break;
                case (RewardType.QuestTime):
                    RewardAdmount.text = "-15 MIN";
                    break;
                default:
                    RewardAdmount.text = "x" + Data.Amount;
                    break;
            }
        }

        /// <summary>
        /// Only valid after SetReward, because the stored data is null before the first call.
        /// </summary>
        public void ResolveReward()
        {
            gameObject.SetActive(false);
            RewardData.ResolveReward();
        }
    }
}
