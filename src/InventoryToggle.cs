using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Handles keyboard toggling of the inventory, shop and skill tree, with only one open at a time.
/// </summary>
public class InventoryToggle : MonoBehaviour
{
    public GameObject InventoryUi;
    private bool is_InventoryOpen;
    public PlayerScr player;//need for a player freeze
    public GameObject ShopUi;
    public bool is_ShopOpen;
    public GameObject SkillTreeUi;
    public bool is_SkillTreeOpen;
    public GameObject[] buttonsArray;

    void Start()
    {
        InventoryUi.SetActive(false);
        is_InventoryOpen = false;

        ShopUi.SetActive(false);
        is_ShopOpen = false;

        SkillTreeUi.SetActive(false);
        is_SkillTreeOpen = false;
    }

    void Update()
    {
        //KEYBIND FOR SHOP IS P
        //KEYBIND FOR INVENTORY IS I
        //KEYBIND FOR SKILLTREE IS O

        if (Input.GetKeyDown(KeyCode.I))
        {
            // A menu opens only if no other menu is open, and freezes movement while shown.
            if (!is_InventoryOpen)
            {
                if (!is_AnythingOpen())
                {
                    OpenInventory();
                    LevelSoundManager.playSound("open_menu");
                    player.GetComponent<Movement>().enabled = false; //need for a player freeze
                }
            }
            else
            {
                CloseInventory();
                player.GetComponent<Movement>().enabled = true;//need for a player freeze
            }
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            if (!is_ShopOpen)
            {
                if (!is_AnythingOpen()) {
                    OpenShop();
                    LevelSoundManager.playSound("open_menu");
                    player.GetComponent<Movement>().enabled = false; //need for a player freeze
                }
            }
            else
            {
                CloseShop();
                player.GetComponent<Movement>().enabled = true; //need for a player freeze
            }
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            if (!is_SkillTreeOpen)
            {
                if (!is_AnythingOpen()) {
                    OpenSkillTree();
                    LevelSoundManager.playSound("open_menu");
                    player.GetComponent<Movement>().enabled = false; //need for a player freeze
                }
            }
            else
            {
                CloseSkillTree();
                player.GetComponent<Movement>().enabled = true; //need for a player freeze
            }
        }
    }

    public void OpenInventory()
    {
        InventoryUi.SetActive(true);
        is_InventoryOpen = true;

        // Selection is cleared before setting it, so the EventSystem highlights the new target
        // even if it was already selected.
        GameObject aslot = GameObject.Find("SlotA");
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(aslot);
    }

    public void CloseInventory()
    {
        InventoryUi.SetActive(false);
        is_InventoryOpen = false;
    }


    public void OpenShop()
    {
        ShopUi.SetActive(true);
        is_ShopOpen = true;

        // Found by name, so the shop's first buy button must be called "BuyButton1" and be active
        // after SetActive.
        GameObject shop1 = GameObject.Find("BuyButton1");
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(shop1);
    }

    public void CloseShop()
    {
        ShopUi.SetActive(false);
        is_ShopOpen = false;
    }


    public void OpenSkillTree()
    {
        SkillTreeUi.SetActive(true);
        is_SkillTreeOpen = true;
        EventSystem.current.SetSelectedGameObject(null);
        // Focuses the first interactable skill button so keyboard navigation starts on something
        // usable.
        EventSystem.current.SetSelectedGameObject(buttonsArray[findLowestEnabledButton()]);
    }

    public void CloseSkillTree()
    {
        SkillTreeUi.SetActive(false);
        is_SkillTreeOpen = false;
    }

    //finds which button is enabled and selects the lowest one
    //goes through buttonsArray in order checking if the button is enabled or not
    //buttonsArray has all buttons on it
    //all buttons start enabled, not turned off
    private int findLowestEnabledButton()
    {
        bool foundButton = false;
        int i = 0;

        while (!foundButton && i < buttonsArray.Length)
        {
            if(buttonsArray[i].GetComponent<Button>().interactable)
            {
                foundButton = true;
            }
            else
            {
                i++;
            }
        }

        return foundButton ? i : 0;
    }

    //check for all 3 objects is yes so the player is unable to freeze themselves
    private bool is_AnythingOpen()
    {
        if (is_InventoryOpen || is_ShopOpen || is_SkillTreeOpen)
        {
            return true;
        }

        return false;
    }
}
