/*
 * Represents an item lying in the world: ItemWorld spawns the ItemAssets prefab and gives it an
 * item and sprite. Picked-up objects record their UniqueID in PickupsSet as they are destroyed,
 * and on Start an ID already there makes the object remove itself at once.
 */
using UnityEngine;

public class itemControl : MonoBehaviour
{
    public Items item;
    private SpriteRenderer spriteRenderer;
    private PickupsSet pickupsSet;
    private UniqueID uniqueID;

    public bool shouldSpawn;

    public static itemControl ItemWorld(Vector3 position, Items item)
    {
        Transform transform = Instantiate(ItemAssets.Instance.pfItemWorld, position, Quaternion.identity);

        itemControl itemWorld = transform.GetComponent<itemControl>();
        itemWorld.SetItem(item);

        return itemWorld;
    }

    private void Awake()
    {
        // Cached in Awake, which Instantiate runs before returning, so SetItem called from
        // ItemWorld can use it.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Start() 
    {
        uniqueID = GetComponent<UniqueID>();
        pickupsSet = FindObjectOfType<PickupsSet>();

        if(pickupsSet.pickups.Contains(uniqueID.ID))
        {
            shouldSpawn = false;
        }
        else
        {
            shouldSpawn = true;
        }

        if(shouldSpawn == false)
        {
            DestroySelf();
        }
    }

    public void SetItem(Items item)
    {
        this.item = item;
        spriteRenderer.sprite = item.GetSprite();
    }

    public Items GetItem()
    {
        return item;
    }

    public void DestroySelf()
    {
        pickupsSet.pickups.Add(GetComponent<UniqueID>().ID);
        Destroy(gameObject);
    }
}
