/*
 * Asset for one grantable reward. ResolveReward applies it to the game state by its type, reading
 * Amount and, for some types, Index.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu()]
public class RewardData : ScriptableObject
{
    #region Properties

    public Sprite   RewardImage;
    public string   RewardDescription;
    
    public RewardType Reward;
    public double   Amount;
    /// <summary>
    /// Selects the chest slot, item slot or skill, depending on the reward type; other types ignore
    /// it.
    /// </summary>
    public int      Index;

    #endregion

    #region Methods

    public void ResolveReward()
    {
        switch (Reward)
        {
            case RewardType.Currency:
                GameManager.AddToBalance(Amount);
                break;
            case RewardType.CurrencyByLvl:
                GameManager.AddToBalance(Amount*GameManager.CurrentResourceA);
                break;
            case RewardType.DoubleIdle:
                GameManager.AddToBalance(GameManager.Idleprofits);
                break;
            case RewardType.Gems:
                GameManager.CurrentGems += Amount;
                break;
            case RewardType.Chest:
                // Amount is cast to int here, so any fraction is dropped.
                GameManager.CurrentChests[Index] += (int)Amount;
                break;
            case RewardType.Item:
                Singleton<ItemsManager>.Instance.ItemsData[Index].Amount += (int)Amount;
                break;
            case RewardType.SkillExp:
                // Adds Amount as a fraction of the skill's max experience, plus 2. For example,
                // Amount 0.1 with a max of 50 gives 7.
                GameManager.AddSkillExp(Amount* GameManager.MaxSkillExp[Index]+2, Index);
                break;
            case RewardType.QuestTime:
                Singleton<QuestDataManager>.Instance.AddTime((float)Amount);
                break;
            case RewardType.GymTime:
                // Always adds 3600 seconds; Amount is not read.
                Singleton<FactoriesManager>.Instance.AddTimeToGyms(3600);
                break;
        }
    }
    #endregion
}
