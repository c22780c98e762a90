/*
 * Asset for an inventory item: how many the player holds and the currency, resource A and resource
 * B bonuses it gives.
 */
using UnityEngine;

[CreateAssetMenu()]
public class ItemData : ScriptableObject
{
    #region Properties

    public string           Name;
    public Sprite           Image;
    public int              Amount;
    public double           CurrencyBonus;
    public double           ResourceABonus;
    public double           ResourceBBonus;
    #endregion

}
