/*
 * Runs the timed tap screen for one training session. QuestManager calls in to set or hide each
 * button, show round feedback and score, and finally open the result panel, while player taps go
 * back through ButtonClicked. SetNewSprite spawns a per-quest SpriteAnimator under
 * AnimationAnchor, and it must exist before any result display starts it. Round text fades and
 * scales through a DOTween sequence made for each fade. Skill result bars are looped by the length
 * of GameManager.MaxSkillExp, so QuestResultBars needs at least that many entries.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace EvnoTra
{
    public class UIQuest : MonoBehaviour
    {
        #region Fields

        public QuestManager         Manager;
        public SpriteAnimator[]     ButtonAnimators;
        public Button[]             Buttons;
        public Sprite[]             ButtonImages;
        public Sprite[]             PressedButtonImages;
        public Color[]              ButtonColors;

        public GameObject           QuestResultPanel;
        public Button[]             ExtraRewardButtons;
        public UIQuestResultBar[]   QuestResultBars;

        public GameObject           ButtonsPanel;
        public GameObject           ButtonsPanel2;

        public Text                 RoundText;
        public Text                 RoundLeftText;
        public Text                 QuestResultText;
        public Image                QuestScoreSlider;
        public Transform            AnimationAnchor;
        public UIPopup              MoreDiamondsPopup;

        SpriteAnimator              spriteAnimation;
        
        Sequence                    textFadeIn;
        Sequence                    textFadeOut;
        #endregion

        #region Methods
        private void Start()
        {
            textFadeIn = DOTween.Sequence();
            textFadeOut = DOTween.Sequence();
        }
        /// <summary>
        /// The button is disabled before the click is forwarded, so a panel registers at most one
        /// tap until SetButton enables it again.
        /// </summary>
        public void ButtonClicked(int index)
        {
            Buttons[index].interactable = false;
            Manager.GetButtonClick(index);
        }
        /// <summary>
        /// iconType indexes ButtonImages and PressedButtonImages in parallel. The pressed and
        /// disabled sprites both use the pressed image, so a tapped button keeps its pressed look.
        /// ButtonColors[0] is the shown tint and ButtonColors[1] the hidden one.
        /// </summary>
        public void SetButton(int buttonIndex, int iconType, bool visible=true)
        {
            SpriteState        newState = new SpriteState();
            if (visible)
            {
                Buttons[buttonIndex].interactable = true;
                Buttons[buttonIndex].image.sprite = ButtonImages[iconType];
                newState.disabledSprite           = PressedButtonImages[iconType];
                newState.pressedSprite            = PressedButtonImages[iconType];
                Buttons[buttonIndex].spriteState  = newState;
                Buttons[buttonIndex].image.color  = ButtonColors[0];                            
            }
            else
            {
                Buttons[buttonIndex].interactable = false;
                Buttons[buttonIndex].image.color  = ButtonColors[1];
            }
        }
        public void CloseQuest()
        {
            FadeOutText();
            gameObject.SetActive(false);
            QuestResultPanel.SetActive(false);
        }
        public void UpdateScoreSlider(float fill, int rounds)
        {
            QuestScoreSlider.fillAmount = fill;
            RoundLeftText.text          = rounds.ToString() + " ROUNDS LEFT";
        }
        /// <summary>
        /// The percent is truncated, not rounded, so 0.987 shows "98% PERFECT!" and 0.979 shows
        /// "97%". restartButtons decides whether the paid bonus can still be bought on this result.
        /// </summary>
        public void ShowQuestResult(bool newLvl, bool restartButtons,float questResult)
        {
            foreach(Button a in ExtraRewardButtons)
            {
                a.interactable = restartButtons;
            }
            QuestResultPanel.SetActive(true);
            if (questResult >= 0.98f)
            {
                QuestResultText.text = ((int)(questResult * 100)).ToString() + "% PERFECT!";
            }
            else
            {
                QuestResultText.text = ((int)(questResult * 100)).ToString() + "%";
            }

            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++)
            {
                // On a new level the bar is emptied first, so the reward fills from zero.
                if (newLvl)
                    QuestResultBars[i].EmptyBar();
                QuestResultBars[i].ShowReward(i);
            }
        }
        public void SetQuestBars()
        {
            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++)
            {
                QuestResultBars[i].SetBar(i);
            }
        }
        public void SetButtonsVisibilty(bool value)
        {
            ButtonsPanel.SetActive(value);
            ButtonsPanel2.SetActive(value);
            // Showing or hiding the buttons always starts a fade-out of the round text as well.
            NextRound();
        }
        public void DisplayGoodResult()
        {
            RoundText.text = "GOOD";
            FadeInText();
            StartAnimation(0.6f);
        }
        public void DisplayBadResult()
        {
            RoundText.text = "SLOW";
            FadeInText();
            StartAnimation(1.5f);
        }
        public void DisplayStart()
        {
            RoundText.text = "READY";
            FadeInText();
        }
        public void DisplayNormalResult()
        {
            StartAnimation(1.0f);
        }
        public void NextRound()
        {
            FadeOutText();
        }
        /// <summary>
        /// Each fade helper starts a sequence of its own, and the scale tween is inserted at the
        /// one-second mark of that sequence rather than after the fade.
        /// </summary>
        void FadeInText()
        {
            textFadeIn = DOTween.Sequence();
            textFadeIn.Append(RoundText.DOFade(1, 1.0f));
            textFadeIn.Insert(1.0f ,RoundText.gameObject.transform.DOScale(new Vector3(2,2,2), 1.0f));
        }
        void FadeOutText()
        {
            textFadeOut = DOTween.Sequence();
            textFadeOut.Append(RoundText.DOFade(0, 0.8f));
            textFadeOut.Insert(1.0f, RoundText.gameObject.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1.0f));
        }
        /// <summary>
        /// SetNewSprite must have run first. Callers pass 0.6 for good, 1.0 for normal and 1.5 for
        /// slow results, and every start sets three cycle loops.
        /// </summary>
        void StartAnimation(float speed)
        {
            spriteAnimation.Running         = true;
            spriteAnimation.CycleLoops      = 3;
            spriteAnimation.TimerMultiplier = speed;
        }
        /// <summary>
        /// Destroys the previous quest's animator before spawning the new one, so only one stays
        /// under the anchor.
        /// </summary>
        public void SetNewSprite(QuestData data)
        {
            if (spriteAnimation != null)
                Destroy(spriteAnimation.gameObject);
            spriteAnimation = Instantiate(data.QuestAnimation, AnimationAnchor);
        }
        /// <summary>
        /// Costs 2 gems. On success every extra-reward button is disabled, so the bonus can be
        /// bought only once per result. Otherwise the more-diamonds popup opens and nothing is
        /// spent.
        /// </summary>
        public void AddScoreBonus()
        {
            if (GameManager.CurrentGems >= 2)
            {
                GameManager.CurrentGems -= 2;
                Singleton<QuestManager>.Instance.AddBonusScore();
                foreach (Button a in ExtraRewardButtons)
                {
                    a.interactable = false;
                }
            }
            else
            {
                MoreDiamondsPopup.ShowPopup();
            }
            
        }
        #endregion
    }
}
