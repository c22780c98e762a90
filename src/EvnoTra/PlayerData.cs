/*
 * Serializable save containers. PlayerData holds the player's scalar totals, sound settings, and
 * arrays for stats, skills, chests, tutorial steps, items, upgrades and quests. FactoriesData
 * stores per-unit state as parallel arrays mirroring FactoryData's count, timers and running,
 * automated and unlocked flags.
 */
using System;

namespace EvnoTra
{
    [Serializable]
    public class PlayerData
    {

        public long LastSaveTime;
        public double Money;
        public double LifeTimeEarnings;
        public double Gems;
        public double ResourceA;
        public double ResourceB;
        public double MaxResourceB;
        public int ItemRollTier;
        public bool MusicOff;
        public bool SoundOff;

        public double[] StatValue;
        public int[] StatLvl;

        public double[] CurrResourcesSupp;
        public double[] MaxSkillsExp;
        public double[] CurrSkillsExp;
        public int[] CurrSkillLvl;

        public int[] Chests;
        public bool[] FinishedTutorialSteps;
        public int[] ItemsAmount;
        public int[] UpgradesLevels;
        public bool[] QuestsUnlockValues;
        public float[] QuestsTimers;
    }

    [Serializable]
    public class FactoriesData
    {
        /// <summary>
        /// Each field is its own array, so every array has to hold the same number of units for
        /// their entries to line up.
        /// </summary>
        public int[] Count;
        public float[] UpgradesMultiplayer;
        public float[] CurrentTimer;
        public float[] CompletionTimer;
        public float[] CurrentWorkTimer;
        public bool[] Running;
        public bool[] Automated;
        public bool[] Unlocked;

    }
}
