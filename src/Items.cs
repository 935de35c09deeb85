/*
 * Serializable item record with type, stats, price and stack count; GetSprite maps the type to a
 * sprite held by ItemAssets.
 */
using UnityEngine;

[System.Serializable]
public class Items 
{
    public int id;
    public ItemType itemType;
    public string itemName;
    public string description;
    public int statBoost;
    public int price;
    public int count;

    public enum ItemType
    {
        AttackBuff,
        Health,
        Coin,
    }


    public Sprite GetSprite()
    {
        switch(itemType)
        {
            // Any type value not listed falls through to the attack buff sprite.
            default:
            case ItemType.AttackBuff: return ItemAssets.Instance.attackBuff;
            case ItemType.Health: return ItemAssets.Instance.health;
            case ItemType.Coin: return ItemAssets.Instance.coin;
        }
    }
}
