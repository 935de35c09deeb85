/*
 * On waking, spawns its item at this position, then removes itself.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    public Items item;

    private void Awake()
    {
        itemControl.ItemWorld(transform.position, item);
        Destroy(gameObject);
    }
}
