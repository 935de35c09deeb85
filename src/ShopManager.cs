using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro; 

/// <summary>
/// The coin shop: lists items, mirrors the inventory's coin count, and enables buy buttons by
/// affordability.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public int coins; //key input for this is P
    public TMP_Text coinUI;
    public ShopTemplate[] panals;
    public Button[] buyButtons;

    public List<Items> Shop_items;
    public List<Items> Inv_items; 
    public Inventory inventory_ref;
    public PlayerScr player;

    public void Start()
    {
        //list of shops items
        Shop_items = new List<Items>();

        //Note: at the front is what will have to change to diffrent sprites, rest is just text and not important
        Shop_items.Add(new Items { itemType = Items.ItemType.AttackBuff, itemName = "Attack Buff", statBoost = 15, count = 1, price = 40 });
        Shop_items.Add(new Items { itemType = Items.ItemType.Health, itemName = "Health", statBoost = 15, count = 1, price = 40 });
        
        //gets the inventory from player transferes coin count to the Shop
        Inv_items = inventory_ref.inventory.getItemList();
        // Coins are taken from the Coin entry in the inventory list; if there is none, they stay
        // at the 0 that the inventory's refresh set.
        for (int i = 0; i < Inv_items.Count; i++)
        {
            if (Inv_items[i].itemType == Items.ItemType.Coin)
            {
                coins = inventory_ref.inventory.items[i].count;
            }
        }
        if(Inv_items.Count == 0)//if doesnt have a coin yet
        {
            coins = 0;
        }
        coinUI.text = "Coins: " + coins.ToString();

        fillPanals();//fills shop menu boxes with info about the items price
        CanBuy();//makes sure buy button is abled or not
    }

    
    public void setShop(int curr_coin) //used in inventory
    {
        coins = curr_coin;
        coinUI.text = "Coins: " + coins.ToString();
        CanBuy();
    }

    
    /// <summary>
    /// Panels are filled by index, so Shop_items must have at least as many entries as panals.
    /// </summary>
    public void fillPanals()
    {
        Items item = Shop_items[0];
        for(int i = 0; i < panals.Length; i++)
        {
            item = Shop_items[i];
            panals[i].itemname.text = item.itemType.ToString();//just for debug, its ugly text
            panals[i].itemcoins.text = item.price.ToString();
        }
    }

    public void BuyItem(int bttn)
    {
        // bttn indexes Shop_items directly, so each buy button must pass its own item's index.
        var item = Shop_items[bttn];
        int limit = item.price - 1;
        //if player can afford item in there inv.
        if (coins >= item.price)
        {
            CanBuy();//checks if player still needs to buy buttons
            //adds item to player inventory
            Inv_items = inventory_ref.inventory.getItemList();
            for (int i = 0; i < Inv_items.Count; i++)
            {
                if (Inv_items[i].itemType == Items.ItemType.Coin)
                {
                    // Coins are reduced by price - 1 here, and the Coin use that follows moves the
                    // coin count further.
                    inventory_ref.inventory.items[i].count -= limit;//we make it 1 less cause later down we add an item
                    coins = inventory_ref.inventory.items[i].count;
                }
            }
            coinUI.text = "Coins: " + coins.ToString();
            inventory_ref.inventory.AddItem(new Items { itemType = item.itemType, itemName = item.itemName, statBoost = item.statBoost, count = item.count });
            // The purchase goes through the player's UseItem with a Coin item costing the full
            // price.
            player.UseItem(new Items { itemType = Items.ItemType.Coin, count = item.price });
            LevelSoundManager.playSound("buy");
        }
    }
    //check if player can buy or not
    public void CanBuy()
    {
        int btn_id = 0;
        foreach(Items item in Shop_items)
        {
            //checks all buttons and sets interactable depending on if can afford it or not
            if (btn_id < panals.Length)
            {
                if (coins < item.price)
                {
                    buyButtons[btn_id].interactable = false;
                }
                else
                {
                    buyButtons[btn_id].interactable = true;
                }
                btn_id++;
            }
        }
    }
}
