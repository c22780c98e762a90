/*
 * Asset describing one business type: its look, base profit, cost and capacity, work-cycle timers,
 * how many are owned, automation and unlock state, and the upgrades that apply to it.
 */
using UnityEngine;

/**
 * All factories of this type will copy value of this object
 */
[CreateAssetMenu()]
public class FactoryData: ScriptableObject
{
    public Sprite               FactoryImage;
    public string               FactoryName;

    /// <summary>
    /// These base values sit beside fields such as CurrentTimer, FactoryCount and Running that
    /// change during play, so the asset holds both configuration and live state.
    /// </summary>
    public float                BaseFactoryProfit;
    public float                BaseFactoryCost;
    public double               BaseFactoryCapacity;

    public double               CurrentCurrency;
    public float                BaseCompletionTimer;
    public float                CompletionTimer;
    public float                CurrentTimer;
    public float                CurrentWorkTimer;
    public float                CompletionWorkTimer;
    public float                FactoryCostMultipler;
    public float                FactoryUpgradesMultiplier;
    public int                  FactoryTimerDivision;
    public int                  FactoryCount;

    public int                  ID;
    public float                AutomateCost;
    public string               AutomateDescription;
    public bool                 Automated;
    public bool                 Unlocked;
    public bool                 Running;
    public bool                 BurstIcons; //Indicates whether money earned from given factory should be shows as stack of icons
    public bool                 CollectibleCurrency;

    public UpgradesData[]    Upgrades;
}
