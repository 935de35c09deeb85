/*
 * Shows a single inventory item as an icon, a name and a count.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro; 

public class InventorySlot : MonoBehaviour
{
    public Image icon;
    public TMP_Text tName;
    public TMP_Text count;
    private Items item;

    public void AddItem(Items newItem)
    {
        item = newItem;
        tName.text = newItem.itemName;
        // The slot keeps a reference to the item passed in, and reads its name, count and sprite
        // once here.
        count.SetText(item.count.ToString(), true);

        icon.sprite = item.GetSprite();
    }

    public void ClearSlot()
    {
        // Clearing resets only the reference and the count text; the name and icon keep their last
        // values.
        item = null;
        count.text = "0";
    }
}
