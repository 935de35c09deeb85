using UnityEngine;


[RequireComponent(typeof(SpriteRenderer))]
public class ItemChestPrefab : Interactable
{

    private Animator anim;
    private ItemChestSet itemChestSet;
    private UniqueID uniqueID;
    public bool isOpen;


    // Start is called before the first frame update
    void Start()
    {
        uniqueID = GetComponent<UniqueID>();             
        itemChestSet = FindObjectOfType<ItemChestSet>();

        // If this ID is in the saved set, the chest was opened before and starts open.
        if(itemChestSet.itemChests.Contains(uniqueID.ID)) //load save data
        {
            isOpen = true;
        }

        anim = GetComponent<Animator>();

        if(isOpen == false)
        {
            isInteractable = true;
        }
        else
        {
            // A normalized time of 1.0 jumps straight to the last frame of the open animation.
            anim.Play("ChesAnim", 0, 1.0f); //play animation but at the last frame
        }
    }

    public override void Interact(){
        anim.Play("ChesAnim");
        isOpen = true;
        isInteractable = false;
        // The ID is recorded so the chest loads as open later.
        itemChestSet.itemChests.Add(GetComponent<UniqueID>().ID); //save spriteConstant
    }
}
