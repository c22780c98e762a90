/*
 * Asset that tracks one statistic with a tiered achievement; the cap, reward, title and
 * description arrays are indexed together by AchivementLevel.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu()]
public class StatData : ScriptableObject
{
    #region Fields

    public StatType     Type;
    public string       Name;
    public string       Description;
    public Sprite       AchivementImage;
    public double       LifetimeValue;
    public double       CurrentGameValue;

    
    public bool         AchivementBeingDisplayed; //If it has been displayed then when it appears double check and dont display or assign reward
    public int          AchivementLevel;
    public double[]     AchivmentCap;
    public double[]     AchivmentReward;
    public string[]     AchivmentTitle;
    public string[]     AchivmentDescription;
    #endregion

    #region Methods

    /// <summary>
    /// Checks only CurrentGameValue. With caps {10, 100} at level 1, a value of 150 returns true.
    /// Past the last tier, or while the achievement is already displayed, it returns false.
    /// </summary>
    public bool DisplayAchivement()
    {
        if (AchivementBeingDisplayed || AchivementLevel >= AchivmentCap.Length)
            return false;
        if (CurrentGameValue >= AchivmentCap[AchivementLevel])
            return true;
        return false;
    }
    #endregion
}
