/*
 * Asset for one factory upgrade: display data, unlock threshold, multiplier, current and max
 * level, a Costs array, its type, and a base cost with UpgradeMultipler.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu()]
public class UpgradesData : ScriptableObject
{
    #region FactoryFields

    public int          ID;
    public string       Name;
    public Sprite       Image;
    public string       Description;
    public int          ValueToUnlock;
    public float        Multiplayer;
    public bool         Unlocked;

    public int          Lvl;
    public int          MaxLvl;
    public double[]     Costs;
    public Upgrade      UpgradeType;
    public double       BaseCost;
    public double       UpgradeMultipler;
    public int          UpgradesCount; 

    #endregion
}
