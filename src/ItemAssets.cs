/*
 * Exposes the item prefab and item sprites through a static Instance assigned in Awake.
 */
using UnityEngine;

public class ItemAssets : MonoBehaviour
{
    public static ItemAssets Instance {get; private set;}
    public Transform pfItemWorld;

    public Sprite attackBuff;
    public Sprite health;
    public Sprite coin;

    private void Awake() 
    {
        Instance = this;
    }
}
