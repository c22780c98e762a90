/*
 * Shared enums for stats, upgrade kinds, menu panels, reward kinds and ad reward kinds.
 */
using UnityEngine;

namespace EvnoTra
{
    public enum StatType { Currency, ResourceA, ResourceB, MaxResourceB, Quests, Items, RareRolls, Experience, Upgrades, PerQuest }

    /// <summary>
    /// WorkClickMoney has no array in UpgradesManager's lookup.
    /// </summary>
    public enum Upgrade { ResourceAGain, ResourceBGain, CurrencyWorkGain, CurrencyFactoriesGain, ItemResourceGain, RareRollChance, MaxResourceB ,TrainingBonus, WorkLength, WorkClickMoney, WorkEnergyDrain}
    
    /// <summary>
    /// OpenPanelWithString parses these names from strings, so renaming one means changing the
    /// strings too. Main means no panel is open.
    /// </summary>
    public enum PanelType { Main, Quest, Work, Items, Shop, Upgrades, Factories, Options }

    public enum RewardType { Currency, CurrencyByLvl, DoubleIdle, CurrencyMultipler, Gems, Chest, WoodenChest, IronChest, GoldChest, Item, SkillExp, QuestTime, GymTime }
    
    public enum AdRewardType { DoubleIdle, DoubleTimer, SpeedUpgrade, ExtraCurrency, FactoryCompleted };
}
