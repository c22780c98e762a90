/*
 * Asset for one training session, holding its timing, unlock costs, round setup, skill rewards,
 * live refresh timer and unlock flag.
 */
using UnityEngine;
using EvnoTra;

[CreateAssetMenu()]
public class QuestData : ScriptableObject
{
    #region Field

    public string           QuestID;
    public QuestType        Type;
    public SpriteAnimator   QuestAnimation;
    public float            QuestRefreshTimer;
    /// <summary>
    /// Counts up toward QuestRefreshTimer. The quest is ready once the count reaches it, and
    /// starting the quest resets it to 0.
    /// </summary>
    public float            QuestCurrentTimer;
    public bool             Unlocked;
    public double           QuestResourceAReq;
    public double           QuestResourceBReq;
    public string           QuestTitle;
    public float            QuestSpeed;
    public int              PanelsPerRound;
    public int              Rounds;
    public float            GreatResultLevel;
    public float            BadResultLevel;
    /// <summary>
    /// Read at indices 0 to 4, one per skill; a value above 0 marks the quest as rewarding that
    /// skill.
    /// </summary>
    public double[]         SkillsRewards;
    #endregion
}
