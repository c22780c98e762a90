/*
 * Draws a skill's experience as two fill bars, the current bar and a reward bar tweened ahead of
 * it, with a value/max label. Every ratio is current experience over maximum experience for the
 * given skill index.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIQuestResultBar : MonoBehaviour
    {
        public Image CurrRewardBar;
        public Image MaxRewardBar;
        public Text RewardSkillValue;

        public void SetBar(int index)
        {
            CurrRewardBar.fillAmount = (float)(GameManager.CurrSkillExp[index] / GameManager.MaxSkillExp[index]);
            MaxRewardBar.fillAmount = (float)(GameManager.CurrSkillExp[index] / GameManager.MaxSkillExp[index]);
        }

        public void EmptyBar()
        {
            CurrRewardBar.fillAmount = 0;
            MaxRewardBar.fillAmount = 0;
        }

        public void ShowReward(int index)
        {
            MaxRewardBar.DOFillAmount((float)(GameManager.CurrSkillExp[index] / GameManager.MaxSkillExp[index]), 1);
            RewardSkillValue.text = Mathf.Floor((float)(GameManager.CurrSkillExp[index]))
                .ToString() + "/" + (GameManager.MaxSkillExp[index]).ToString("0");
        }

        public void FillChestRewardBar(int index, double rewardAmount)
        {
            SetBar(index);
            // Previews experience after a chest as current plus the reward fraction of the maximum
            // plus 2. For example, current 30, maximum 100 and reward 0.25 give 57, a 0.57 fill
            // and the label 57/100.
            MaxRewardBar.DOFillAmount((float)((GameManager.CurrSkillExp[index] + (rewardAmount * GameManager.MaxSkillExp[index] + 2))
                / GameManager.MaxSkillExp[index]), 1);
            RewardSkillValue.text = Mathf.Floor((float)(rewardAmount*GameManager.MaxSkillExp[index]+2+ GameManager.CurrSkillExp[index]))
                .ToString() + "/" + (GameManager.MaxSkillExp[index]).ToString("0");
        }
    }
}
