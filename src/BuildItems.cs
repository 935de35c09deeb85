using System.Collections.Generic;
using System;
using UnityEngine;


/// <summary>
/// Inventory with one entry per item type; duplicates raise that entry's count instead of being
/// added again.
/// </summary>
public class BuildItems {
  public List<Items> items;

  public event EventHandler OnItemListChanged;

  public BuildItems(){
    items = new List<Items>();
    }

  public void AddItem(Items item){
    bool itemFound = false;
    foreach (Items inventoryItem in items) 
    {
        if (inventoryItem.itemType == item.itemType)
        {
          // Coins stack by the incoming amount, for example 50 plus 100 gives 150; other types go
          // up by one no matter what count the new item has.
          if(inventoryItem.itemType == Items.ItemType.Coin){
            inventoryItem.count += item.count;
          }
           else {
            // if item is a duplictae, create 'count' to hold amount of that type of item instead of creating one for each same item
            inventoryItem.count++;
          }
          itemFound = true;
        }
    }

    if(itemFound == false){
      items.Add(item);
    }
    OnItemListChanged?.Invoke(this, EventArgs.Empty);

}

  public void RemoveItem(Items item){
   Items selectItem = null;
    foreach (Items inventoryItem in items)
    {
        if (inventoryItem.itemType == item.itemType)
        {
            // Lowers the count of the entry matching the type; that entry is removed at zero, even
            // when the argument is another instance of the same type.
            inventoryItem.count -= 1;
            selectItem = inventoryItem;
        }
    }
    if(selectItem != null && selectItem.count <= 0){
      items.Remove(selectItem);
    }
    OnItemListChanged?.Invoke(this, EventArgs.Empty);
  }

  public List<Items> getItemList(){

    return items;
  }

  public Items getItem(int id){
    // Returns null when no item has that id.
    return items.Find(item => item.id == id);
  }

 }
