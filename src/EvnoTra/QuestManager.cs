/*
 * Runs a timed button-tapping quest. StartNewQuest resets state and sets questRunning. Each
 * QuestSpeed interval, Update either spawns a panel of buttons, closes the round after
 * PanelsPerRound panels, or finishes the quest after Rounds rounds. Taps raise or lower the
 * round's points. Each closed round is rated against the quest's thresholds, and its share feeds
 * questScoreResult, which scales the skill experience granted at the end.
 */
using UnityEngine;

namespace EvnoTra
{
    public class QuestManager : Singleton<QuestManager>
    {
        public UIQuest QuestUI;
        public GameObject QuestPanel;

        /// <summary>
        /// 1 marks a button to tap and 0 a button to avoid; indexes match QuestUI button indexes,
        /// and all eight are used only by eightButtons quests.
        /// </summary>
        private int[] buttonsValues = new int[8];

        private QuestData questData;
        /// <summary>
        /// Net taps for the current round: wrong taps subtract, so it can go below zero.
        /// </summary>
        private int roundPoints;
        /// <summary>
        /// Counts target buttons over every panel of the round, not just the current one.
        /// </summary>
        private int roundMaxPoints;
        /// <summary>
        /// buttonsToClick and buttonsClicked are per panel and reset by Update before each spawn.
        /// </summary>
        private int buttonsToClick;
        private int buttonsClicked;

        private int panelCounter;
        private int finishedRounds;

        /// <summary>
        /// Sum of round scores divided by Rounds, so it tops out at 1 when every round is good.
        /// </summary>
        private float questScoreResult;

        private bool questRunning;
        private bool startDisplayed;
        /// <summary>
        /// Seconds since the last step; Update acts each time it reaches QuestSpeed.
        /// </summary>
        private float currentTimer;

        #region Public

        public void StartNewQuest(QuestData _questData)
        {
            QuestPanel.SetActive(true);
            questData = _questData;
            panelCounter = 0;
            finishedRounds = 0;
            roundMaxPoints = 0;
            roundPoints = 0;
            buttonsClicked = 0;
            questScoreResult = 0;

            QuestUI.UpdateScoreSlider(0, questData.Rounds);

            QuestUI.SetNewSprite(questData);
            // Starting at 0 makes the first panel appear only after a full QuestSpeed interval.
            currentTimer = 0;
            questRunning = true;

            Singleton<AudioManager>.Instance.ChangeMusic(1);
        }

        /// <summary>
        /// index must be 0 to 7. A target tap adds a point and counts toward finishing the panel;
        /// any other tap costs a point.
        /// </summary>
        public void GetButtonClick(int index)
        {
            if (buttonsValues[index] == 1)
            {
                roundPoints++;
                buttonsClicked++;
                Singleton<AudioManager>.Instance.PlayUnlockWork();
            }
            else
            {
                roundPoints--;
                Singleton<AudioManager>.Instance.PlayBad();
            }

            //Next round
            if (buttonsClicked >= buttonsToClick)
            {
                // Pushes the timer past QuestSpeed (when QuestSpeed is under 100), so the next
                // Update step runs at once instead of waiting out the interval.
                currentTimer += 100f;
            }
        }

        public void AddBonusScore()
        {
            bool skillUnlocked = false;

            // SkillsRewards must have at least as many entries as MaxSkillExp.
            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++)
            {
                // Half reward: for a reward of 200 and a score of 0.9, 90 is passed to
                // ApplyUpgrade before being added as experience.
                if (GameManager.AddSkillExp(Singleton<UpgradesManager>.Instance.ApplyUpgrade(questData.SkillsRewards[i] * questScoreResult * 0.5, Upgrade.TrainingBonus), i))
                    skillUnlocked = true;
            }
            Singleton<AudioManager>.Instance.PlayGem();
            QuestUI.ShowQuestResult(skillUnlocked, false, questScoreResult);
        }
        #endregion

        #region Private
        private void QuestCompleted()
        {
            // Clearing questRunning stops Update from calling this again, and resetting
            // startDisplayed lets the next quest show its start again.
            questRunning = false;
            startDisplayed = false;
            bool skillUnlocked = false;

            QuestUI.SetQuestBars();
            Singleton<AudioManager>.Instance.ChangeMusic(0);
            for (int i = 0; i < GameManager.MaxSkillExp.Length; i++)
            {
                // Full reward: 200 * 0.9 = 180 before the training upgrade.
                if (GameManager.AddSkillExp(Singleton<UpgradesManager>.Instance.ApplyUpgrade(questData.SkillsRewards[i] * questScoreResult, Upgrade.TrainingBonus), i))
                    skillUnlocked = true;
            }

            QuestUI.ShowQuestResult(skillUnlocked, true, questScoreResult);
            Singleton<StatsManager>.Instance.AddValue(StatType.Quests, 1);
            // 0.99 rather than 1 allows for float rounding; three good rounds adding 1/3 each may
            // sum to just under 1.
            if (questScoreResult >= 0.99)
            {
                Singleton<StatsManager>.Instance.AddValue(StatType.PerQuest, 1);
            }
            Singleton<TutorialManager>.Instance.ActivateStep("questAd");
        }

        private void GoodRound()
        {
            QuestUI.DisplayGoodResult();

            AddQuestScore(1f);
        }

        private void NormalRound()
        {
            QuestUI.DisplayNormalResult();
            AddQuestScore(0.8f);
        }

        private void BadRound()
        {
            QuestUI.DisplayBadResult();
            AddQuestScore(0.5f);
        }

        private void AddQuestScore(float score)
        {
            // With Rounds = 4, good, normal and bad rounds add 0.25, 0.2 and 0.125. finishedRounds
            // is still unincremented here, hence the + 1 when counting remaining rounds.
            questScoreResult += score / questData.Rounds;
            QuestUI.UpdateScoreSlider(questScoreResult, questData.Rounds - (finishedRounds + 1));
        }

        private void CalculateRoundResult()
        {
            // For example, 5 points over 6 targets gives about 0.83. Each spawned panel adds at
            // least one target to roundMaxPoints.
            float roundResult = (float)roundPoints / roundMaxPoints;

            // The great threshold is tested first, so it wins if the two levels overlap.
            if (roundResult >= questData.GreatResultLevel)
            {
                GoodRound();
            }
            else if (roundResult <= questData.BadResultLevel)
            {
                BadRound();
            }
            else
            {
                NormalRound();
            }
            // Takes one Rounds-th of the quest's resource requirement each round, spreading the
            // cost across the quest.
            GameManager.CurrentResourceB -= questData.QuestResourceBReq / questData.Rounds;
        }

        private void SetNewButtons(int panel)
        {
            int value = 0;

            if (questData.Type == QuestType.fourButtons)
            {
                for (int i = 0; i < 4; i++)
                {
                    // The int overload excludes the upper bound, so each button is 0 or 1.
                    value = Random.Range(0, 2);
                    buttonsValues[i] = value;
                    QuestUI.SetButton(i, buttonsValues[i], true);

                    if (value == 1)
                    {
                        roundMaxPoints++;
                        buttonsToClick++;
                    }
                }

                for (int i = 4; i < 8; i++)
                {
                    QuestUI.SetButton(i, 0, false);
                }
            }
            else if (questData.Type == QuestType.twoButtons)
            {
                for (int i = 0; i < 4; i++)
                {
                    buttonsValues[i] = 0;
                }
                // Exactly one target per panel, alternating between button 0 on even panels and
                // button 3 on odd ones; buttons 1 and 2 stay hidden.
                if (panel % 2 == 0)
                {
                    buttonsValues[0] = 1;
                    QuestUI.SetButton(0, buttonsValues[0], true);
                    QuestUI.SetButton(1, buttonsValues[1], false);
                    QuestUI.SetButton(2, buttonsValues[2], false);
                    QuestUI.SetButton(3, buttonsValues[3], true);
                }
                else
                {
                    buttonsValues[3] = 1;
                    QuestUI.SetButton(0, buttonsValues[0], true);
                    QuestUI.SetButton(1, buttonsValues[1], false);
                    QuestUI.SetButton(2, buttonsValues[2], false);
                    QuestUI.SetButton(3, buttonsValues[3], true);
                }
                for (int i = 4; i < 8; i++)
                {
                    QuestUI.SetButton(i, 0, false);
                }
                roundMaxPoints++;
                buttonsToClick++;
            }
            else if(questData.Type == QuestType.eightButtons)
            {
                for (int i = 0; i < 8; i++)
                {
                    value = Random.Range(0, 2);
                    buttonsValues[i] = value;
                    QuestUI.SetButton(i, buttonsValues[i], true);

                    if (value == 1)
                    {
                        roundMaxPoints++;
                        buttonsToClick++;
                    }
                }
            }
            
            // Rerolls until at least one target exists, since a round with no targets could not
            // advance and would skew the ratio. The failed roll added nothing to the counters, so
            // nothing needs undoing.
            if (buttonsToClick == 0)
            {
                SetNewButtons(panel);
            }
        }
        #endregion

        void Update()
        {
            if (questRunning)
            {
                // Round start
                if (!startDisplayed)
                {
                    startDisplayed = true;
                    QuestUI.DisplayStart();
                }

                // Time accumulates until the interval elapses, then one step runs and the timer
                // restarts.
                if (currentTimer < questData.QuestSpeed)
                {
                    currentTimer += Time.deltaTime;
                }
                else
                {
                    currentTimer = 0;

                    if (finishedRounds < questData.Rounds)
                    {
                        // Each round spends PanelsPerRound intervals spawning panels plus one more
                        // to close it. Taps for a panel are counted until the next spawn
                        // overwrites the buttons.
                        if (panelCounter < questData.PanelsPerRound)
                        {
                            // Panel spawn
                            QuestUI.SetButtonsVisibilty(true);
                            buttonsClicked = 0;
                            buttonsToClick = 0;

                            SetNewButtons(panelCounter);

                            panelCounter++;
                        }
                        else
                        {
                            // Panel end
                            QuestUI.SetButtonsVisibilty(false);
                            // Scored before the counters reset, because it reads roundPoints and
                            // roundMaxPoints. finishedRounds is incremented afterwards to match
                            // AddQuestScore's remaining-rounds arithmetic.
                            CalculateRoundResult();
                            roundMaxPoints = 0;
                            roundPoints = 0;
                            panelCounter = 0;
                            finishedRounds++;
                        }
                    }
                    else
                    {
                        // Runs on the interval after the last round; it clears questRunning, so it
                        // fires once per quest.
                        QuestCompleted();
                    }
                }
            }
        }
    }
}
