/*
 * Asset with game-wide settings: starting balance, game name, first factory count and prestige
 * multiplier.
 */
using UnityEngine;

[CreateAssetMenu()]
public class MainGameData : ScriptableObject
{

    #region Fields

    public double   StartingBalance;
    public string   GameName;
    public int      FirstFactoryCount;
    public float    PrestigeMultipler;

    #endregion

}
