/*
 * Opens a shop chest of tier 0, 1 or 2 by drawing random rewards from three rarity pools, then
 * plays that tier's chest animation and shows the rewards one card at a time. OpenChest fills
 * currentRewards and takes one chest from GameManager.CurrentChests. When the animation completes,
 * its callback shows the first card, and each ResolveReward call applies the current reward and
 * moves to the next card. currentRewards and currentRewardIndex are the state these steps share;
 * OpenChest does not reset the index, so it only starts at 0 once the previous chest's last card
 * has been resolved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvnoTra
{
    public class ShopChest : Singleton<ShopChest>
    {
        /// <summary>
        /// Reward pools per rarity. Each draw indexes a pool with Random.Range(0, Length), so every
        /// pool needs at least one entry.
        /// </summary>
        public RewardData[] NormalRewards;
        public RewardData[] RareRewards;
        public RewardData[] EpicRewards;

        public GameObject ChestRewardsPopup;
        public UIShopChestReward RewardUI;
        public SpriteAnimator[] ChestAnimations;

        public float[] ChestsCosts;
        public string[] ChestDescriptions;


        /// <summary>
        /// Index of the card now on screen within currentRewards; it goes back to 0 only after the
        /// last card is resolved.
        /// </summary>
        private int currentRewardIndex;
        private List<RewardData> currentRewards;

        private int ChestAmount;

        public void OpenChest(int chestLevel)
        {
            // A fresh list is built for each opening. Tier 0 gives one rare and two normal
            // rewards, tier 1 one epic, two rare and one normal, and tier 2 three epic and two
            // rare.
            currentRewards = new List<RewardData>();

            // A branch draws rewards only when GameManager holds at least one chest of that tier,
            // and it then removes exactly one chest.
            if (chestLevel == 0 && GameManager.CurrentChests[chestLevel] > 0)
            {
                currentRewards.Add(AddRareReward());
                currentRewards.Add(AddNormalReward());
                currentRewards.Add(AddNormalReward());


                GameManager.CurrentChests[chestLevel] -= 1;
            }
            else if (chestLevel == 1 && GameManager.CurrentChests[chestLevel] > 0)
            {
                currentRewards.Add(AddEpicReward());
                currentRewards.Add(AddRareReward());
                currentRewards.Add(AddRareReward());
                currentRewards.Add(AddNormalReward());



                GameManager.CurrentChests[chestLevel] -= 1;
            }
            else if (chestLevel == 2 && GameManager.CurrentChests[chestLevel] > 0)
            {
                currentRewards.Add(AddEpicReward());
                currentRewards.Add(AddEpicReward());
                currentRewards.Add(AddEpicReward());
                currentRewards.Add(AddRareReward());
                currentRewards.Add(AddRareReward());



                GameManager.CurrentChests[chestLevel] -= 1;
            }

            // The animation runs whichever branch was taken; the first card appears only when the
            // animation completes and calls ShowFirstReward.
            SetChestAnimation(chestLevel);

            ChestRewardsPopup.SetActive(true);
        }

        private void ShowReward(int index)
        {
            ChestRewardsPopup.SetActive(true);
            RewardUI.SetReward(currentRewards[index]);
            RewardUI.gameObject.SetActive(true);
        }

        private void ShowFirstReward()
        {
            ChestRewardsPopup.SetActive(true);
            RewardUI.SetReward(currentRewards[0]);
            RewardUI.gameObject.SetActive(true);
        }

        private void SetChestAnimation(int chestLevel)
        {
            // Assigning the delegate replaces any earlier callback on that animator, so only this
            // opening's card follows the animation.
            ChestAnimations[chestLevel].OnCompletionDelegate = ShowFirstReward;
            ChestAnimations[chestLevel].gameObject.SetActive(true);
            ChestAnimations[chestLevel].Running = true;
        }

        public void ResolveReward(RewardData rewardData)
        {
            // Works on the card at currentRewardIndex. With four rewards, calls 1 to 3 move the
            // index to 1, 2 and 3 and show the next card; the fourth call closes the popup and
            // resets the index to 0.
            currentRewards[currentRewardIndex].ResolveReward();

            RewardUI.gameObject.SetActive(false);

            if (currentRewardIndex + 1 < currentRewards.Count)
            {
                currentRewardIndex++;
                ShowReward(currentRewardIndex);
            }
            else
            {
                ChestRewardsPopup.SetActive(false);
                currentRewardIndex = 0;
            }
        }

        private RewardData AddNormalReward()
        {
            // Random.Range with integer bounds excludes the maximum, so every index from 0 to
            // Length - 1 can come out. The same reward can be drawn more than once in one chest.
            return NormalRewards[UnityEngine.Random.Range(0, NormalRewards.Length)];
        }

        private RewardData AddRareReward()
        {
            return RareRewards[UnityEngine.Random.Range(0, RareRewards.Length)];
        }

        private RewardData AddEpicReward()
        {
            return EpicRewards[UnityEngine.Random.Range(0, EpicRewards.Length)];
        }

    }
}
