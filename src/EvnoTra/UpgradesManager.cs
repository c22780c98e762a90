/*
 * Holds every upgrade asset and turns their levels into bonuses. Each Upgrade type maps to its own
 * array, and those arrays are built into a lookup on the first query. A type's value is the sum of
 * level times multiplier over its array, and ApplyUpgrade scales a base value by that sum. Two
 * types instead push their per-level step into game state when bought.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvnoTra
{
    public class UpgradesManager : Singleton<UpgradesManager>
    {
        public UpgradesData [] AllUpgrades;

        public UpgradesData [] CurrencyWorkGainUpgrades;
        public UpgradesData [] CurrencyFactoriesGain;
        public UpgradesData [] ResourceBGainUpgrades;
        public UpgradesData [] ResourceAGainUpgrades;
        public UpgradesData [] RareRollChance;
        public UpgradesData [] ItemResourceGain;
        public UpgradesData [] MaxResourceB;
        public UpgradesData [] TrainingBonus;
        public UpgradesData [] WorkLength;
        public UpgradesData [] WorkEnergyDrain;


        private double dUpgradeValue = 0;

        private bool initialized = false;
        /// <summary>
        /// Built lazily by Initialize on the first UpgradeValue call. WorkClickMoney has no entry,
        /// so asking for it throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Upgrade, UpgradesData[]> upgradesDictionary;

        private void Initialize()
        {
            upgradesDictionary = new Dictionary<Upgrade, UpgradesData[]>();
            upgradesDictionary.Add(Upgrade.CurrencyWorkGain, CurrencyWorkGainUpgrades);
            upgradesDictionary.Add(Upgrade.CurrencyFactoriesGain, CurrencyFactoriesGain);
            upgradesDictionary.Add(Upgrade.ResourceAGain, ResourceAGainUpgrades);
            upgradesDictionary.Add(Upgrade.ResourceBGain, ResourceBGainUpgrades);
            upgradesDictionary.Add(Upgrade.ItemResourceGain, ItemResourceGain);
            upgradesDictionary.Add(Upgrade.RareRollChance, RareRollChance);
            upgradesDictionary.Add(Upgrade.MaxResourceB, MaxResourceB);
            upgradesDictionary.Add(Upgrade.TrainingBonus, TrainingBonus);
            upgradesDictionary.Add(Upgrade.WorkLength, WorkLength);
            upgradesDictionary.Add(Upgrade.WorkEnergyDrain, WorkEnergyDrain);
            initialized = true;
        }

        public double UpgradeValue(Upgrade upgradeType)
        {
            if (!initialized)
            {
                Initialize();
            }
            dUpgradeValue = 0;
            // Levels 2 and 1 with multipliers 0.1 and 0.05 give 0.25, and an array with all levels
            // at zero gives 0.
            foreach (UpgradesData upgrade in upgradesDictionary[upgradeType])
            {
                dUpgradeValue += upgrade.Lvl * upgrade.Multiplayer;
            }
            return dUpgradeValue;
        }

        public void AddMaxResourceB (UpgradesData data)
        {
            GameManager.MaxResourceB += data.Multiplayer;
        }

        public void AddMaxWorkTIme(UpgradesData data)
        {
            // Adds the step to the completion timer of every workplace at once.
            foreach (FactoryData FD in WorkManager.Instance.WorkplacesData)
            {
                FD.CompletionWorkTimer += data.Multiplayer;
            }
        }


        public double ApplyUpgrade(double baseValue, Upgrade upgradeType)
        {
            //Increases rare roll chance upgrade
            if (upgradeType == Upgrade.RareRollChance)
            {
                // For rare roll chance the sum is the factor itself, so base 0.1 with a sum of 2
                // gives 0.2.
                return baseValue * (1 * UpgradeValue(upgradeType));
            }
            //Other upgrades multipliers are added to 100%
            else
            {
                // Other types add the sum to 1, so base 100 with a sum of 0.25 gives 125.
                return baseValue * (1 + UpgradeValue(upgradeType));
            }
        }
    }
}
