/*
 * Pops up the level-up panel with the text and image for the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace EvnoTra
{
    public class UILevelUpPopup : MonoBehaviour
    {
        public string[] Descriptions;
        public Sprite[] LevelUpSprites;
        public Text DescriptionText;
        public Image LevelUpImage;

        public void ShowLevelUp()
        {
            this.gameObject.SetActive(true);
            // Snaps to 80% scale, then tweens to full size over half a second.
            transform.DOScale(.8f, 0f);
            transform.DOScale(1f, .5f);
            // CurrentResourceA is cast to int and used as the index, so a value of 3 picks element
            // 3. Both arrays need an entry for every level that can be reached.
            DescriptionText.text = Descriptions[(int)GameManager.CurrentResourceA];
            LevelUpImage.sprite = LevelUpSprites[(int)GameManager.CurrentResourceA];
        }

        public void ClosePanel()
        {
            this.gameObject.SetActive(false);
        }

    }
}
