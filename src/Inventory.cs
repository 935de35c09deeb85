/*
 * Mirrors a BuildItems list on screen. There is one slot each for health and attack-buff items and
 * a coin counter, and the coin count is also pushed to an optional ShopManager. SetInventory
 * subscribes to the list's change event, so every change rebuilds the display through RefreshUI.
 * The slot buttons call the right UseItem: PlayerScr on the level map, or BattlePlayer when the
 * active scene is named BattleScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Inventory : MonoBehaviour
{
    public BuildItems inventory;
    public PlayerScr player;
    public BattlePlayer bplayer;
    public InventorySlot slotA;
    public InventorySlot slotH;
    public TMP_Text coinSlot;
    public int currentCoins;
    /// <summary>
    /// Set in SetInventory from the active scene name; OnUseButtonClick reads it to pick which
    /// player uses the item.
    /// </summary>
    private bool inBattle;
    public ShopManager shop_ref;

    public void SetInventory(BuildItems inventory)
    {
        this.inventory = inventory;
        // Subscribes before the first refresh, so later list changes also redraw the slots.
        inventory.OnItemListChanged += InventoryOnItemListChanged;
        RefreshUI();
        // check to see which version of useItem to call
        if (SceneManager.GetActiveScene().name == "BattleScene")
        {
            inBattle = true;
        } else
        {
            inBattle = false;
        }
    }

    private void InventoryOnItemListChanged(object sender, System.EventArgs e)
    {
        RefreshUI();
    }

    public void RefreshUI()
    {
        Button healthButton = slotH.gameObject.GetComponent<Button>();
        Button attackButton = slotA.gameObject.GetComponent<Button>();

        // Old listeners are removed first; without this each refresh would stack another click
        // handler.
        healthButton.onClick.RemoveAllListeners();
        attackButton.onClick.RemoveAllListeners();

        slotA.ClearSlot();
        slotH.ClearSlot();
        // With no coin entry left, the coin count and the shop show 0.
        coinSlot.SetText("0", true);
        if (shop_ref != null)
        {
            shop_ref.setShop(0);
        }
        

        foreach (Items item in inventory.getItemList())
        {
            if (item.itemType == Items.ItemType.Health)
            {
                slotH.AddItem(item);
                // Each iteration of the foreach gets a fresh item variable, so each listener uses
                // its own item. If several Health entries exist, the slot shows the last one.
                healthButton.onClick.AddListener(() => OnUseButtonClick(item));
            }
            else if(item.itemType == Items.ItemType.AttackBuff)
            {
                slotA.AddItem(item);
                attackButton.onClick.AddListener(() => OnUseButtonClick(item));
            }
            else
            {
                // Any entry that is neither Health nor AttackBuff is treated as the coin stack
                // here.
                coinSlot.SetText(item.count.ToString(), true);
                if (shop_ref != null)
                {
                    shop_ref.setShop(item.count);
                }
                setCoins();
            }
        }
    }

    public void OnUseButtonClick(Items item)
    {
        if (!inBattle)
        {
            LevelSoundManager.playSound("use_item");
            player.UseItem(item);
        }
        else
        {
            bplayer.UseItem(item);
        }
    }

    public void setCoins()
    {
        foreach(Items item in inventory.getItemList())
        {
            // If the list holds more than one Coin entry, currentCoins ends up as the last one's
            // count.
            if(item.itemType == Items.ItemType.Coin)
            {
                currentCoins = item.count;
            }
        }
    }
}
