/*
 * Shows one achievement card for a StatData and pays out its gem reward when the player accepts
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIAchivement : MonoBehaviour
    {
        public Text Description;
        public Text GemsBonus;
        public Image AchivementImage;

        private StatData currentData;

        public void NewAchivment(StatData data)
        {
            currentData = data;
            // Title and reward are both read at the StatData's current AchivementLevel. For
            // example, level 2 shows AchivmentTitle[2] and "+" followed by AchivmentReward[2].
            Description.text = data.AchivmentTitle[data.AchivementLevel];
            GemsBonus.text = "+" + data.AchivmentReward[data.AchivementLevel];
            AchivementImage.sprite = data.AchivementImage;
            this.gameObject.SetActive(true);
        }

        public void AcceptAchivement()
        {
            // Gems are added for the level still shown on the card, read before the acceptance is
            // passed to AchivementUIManager.
            GameManager.CurrentGems = GameManager.CurrentGems + currentData.AchivmentReward[currentData.AchivementLevel];
            AchivementUIManager.Instance.AchivementAccepted(currentData);

            this.gameObject.SetActive(false);
        }
    }
}
