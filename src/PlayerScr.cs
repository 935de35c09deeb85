using UnityEngine;

/// <summary>
/// Player state holder: owns the static inventory, applies item effects and damage, and hooks its
/// own Save and Load into SaveGame's events.
/// </summary>
public class PlayerScr : MonoBehaviour
{
    private GameOver gameOver;
    public GameObject gameOverUI;
    public int health = 100;
    public int exp;
    public string charName = "MC";

    public int skillPoints;
    private bool ultReady;

    public int lvl = 1;
    public int attStat;
    public int endStat;
    public int ultStat;

    public Animator animator;

    public static BuildItems inventory;
    [SerializeField] private Inventory uiInventory;

    private BuildItems shop;
    [SerializeField] private ShopManager uiShop;

    public Vector3 playerPosition;
    public GameObject player;

    private void Awake()
    {
        // Subscribe Save/Load methods to delegate
        SaveGame.SaveInitiated += Save;
        SaveGame.LoadInitiated += Load;

        // Load game
        Load();

        // Get GameOver component from GameObject
        gameOver = gameOverUI.GetComponent<GameOver>();
    }

    // The events are static, so a destroyed player must leave them.
    private void OnDestroy()
    {
        SaveGame.SaveInitiated -= Save;
        SaveGame.LoadInitiated -= Load;
    }

    private void Update()
    {
        // All three GetKeyDown checks must be true in the same frame, so 7, 5 and 1 have to go
        // down together to add 100 coins.
        if (Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.Alpha7))
        {
            if (Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.Alpha5))
            {
                if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1))
                {
                    inventory.AddItem(new Items
                    {
                        itemType = Items.ItemType.Coin,
                        count = 100
                    });
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        itemControl itemControl = collider.GetComponent<itemControl>();
        if (itemControl != null)
        {
            LevelSoundManager.playSound("collect");
            inventory.AddItem(itemControl.GetItem());
            itemControl.DestroySelf();
        }
    }

    public void UseItem(Items item)
    {
        LevelSoundManager.playSound("use_item");
        animator.SetTrigger("item");
        switch (item.itemType)
        {
            case Items.ItemType.AttackBuff:
                // Replaces the attack stat with the item's boost instead of adding to it.
                attStat = item.statBoost;
                inventory.RemoveItem(item);
                break;
            case Items.ItemType.Health:
                // Health is capped at 100; for example, 80 plus a boost of 30 gives 100, not 110.
                if(health + item.statBoost >= 100)
                {
                    health = 100;
                }
                else
                {
                    health = health + item.statBoost;
                }
                inventory.RemoveItem(item);
                break;
            // Coins have no effect on use; using one only removes it.
            case Items.ItemType.Coin:
                inventory.RemoveItem(item);
                break;
        }
    }

    /// <summary>
    /// Lose health and determines if player is dead
    /// </summary>
    /// <param name="damage">Amount of damaged mitigated</param>
    public void damagePlayer(int damage)
    {
        // No lower clamp, so health can go negative before gameLost runs.
        health -= damage;
        if (health <= 0)
        {
            gameLost();
        }
    }

    /// <summary>
    /// Slows down time, triggers player death animation then shows GameOver UI
    /// </summary>
    public void gameLost()
    {
        // Deduct points
        ScoreManager.subPoints(ScoreManager.getScore() / 2);

        // Save before freezing time or using coroutines
        ScoreManager.forceSave();

        // Slows down time and plays death animation before full stop
        Time.timeScale = 0.5f;
        animator.SetTrigger("die");
        animator.SetBool("isDying", true);

        // Starts coroutine that shows the GameOver UI
        StartCoroutine(gameOver.showUI());
    }

    /// <summary>
    /// Saves inventory and important player stats
    /// </summary>
    private void Save()
    {
        (int, int, bool, int, int, string, int) playerStats = (exp, skillPoints, ultReady, health, attStat, charName, lvl);
        SaveGame.Save<BuildItems>(inventory, "playerInventory");
        SaveGame.Save<(int, int, bool, int, int, string, int)>(playerStats, "playerStats");
        // Kept apart from playerStats, which the battle saves in its own shape.
        SaveGame.Save<(int, int)>((endStat, ultStat), "playerSkills");
    }

    /// <summary>
    /// Loads inventory and important player stats
    /// </summary>
    private void Load()
    {
        // Check if save exists
        if (SaveGame.doesSaveExist("playerInventory"))
        {
            inventory = SaveGame.Load<BuildItems>("playerInventory");
        }
        else
        {
            inventory = new BuildItems();
        }
        uiInventory.SetInventory(inventory);
        if (SaveGame.doesSaveExist("playerStats"))
        {
            (int exp, int skillPoints, bool ultReady, int health, int attStat, string charName, int lvl) playerStats = SaveGame.Load<(int, int, bool, int, int, string, int)>("playerStats");
            exp = playerStats.exp;
            skillPoints = playerStats.skillPoints;
            ultReady = playerStats.ultReady;
            health = playerStats.health;
            attStat = playerStats.attStat;
            charName = playerStats.charName;
            lvl = playerStats.lvl;
        }
        if (SaveGame.doesSaveExist("playerSkills"))
        {
            (endStat, ultStat) = SaveGame.Load<(int, int)>("playerSkills");
        }
    }
}
