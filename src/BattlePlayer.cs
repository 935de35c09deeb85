/*
 * Holds the battle player's health, attack, experience, skill points and item inventory, restoring
 * them from the SaveGame keys "playerInventory" and "playerStats" in Awake and again on every
 * SaveGame.LoadInitiated. UseItem applies an item, removes it from the inventory and raises events
 * that Main listens to for its potion bonuses. savePlayer writes the same fields back under the
 * same keys.
 */
using UnityEngine;
public class BattlePlayer : MonoBehaviour
{
    private bool ultReady;

    public event System.EventHandler OnHealthChanged;

    private int health = 100;

    private int attStat;
    public bool isAlive = true;
    public event System.EventHandler HealthPotUsed;
    public event System.EventHandler AttackPotUsed;
    private int currDmg;
    
    
    public Animator animator;
    private int lvl;
    private int exp;
    private int skillPoints;
    private string charName;

    BuildItems inventory;

    [SerializeField] private Inventory uiInventory;
    public int getExp(){
        return exp;
    }

    public int getSkillPoints(){
        return skillPoints;
    }
    
    private void Awake()
    {
        // Subscribing first lets every later load refresh this same object, not just the first
        // one.
        SaveGame.LoadInitiated += Load;
        Load();

        Debug.Log(getHealth());
    }

    // The event is static, so a destroyed player must leave it.
    private void OnDestroy()
    {
        SaveGame.LoadInitiated -= Load;
    }

    public void UseItem(Items item)
    {
        BattleSoundManager.playSound("use_item");
        animator.SetTrigger("item");
        switch (item.itemType)
        {
            case Items.ItemType.AttackBuff:
                // The boost replaces attStat rather than adding to it.
                attStat = item.statBoost;
                inventory.RemoveItem(item);
                AttackPotUsed?.Invoke(this, System.EventArgs.Empty);
                break;
            case Items.ItemType.Health:
                // Health is capped at 100: at 95 a boost of 20 gives 100, at 60 it gives 80.
                if ((health + item.statBoost) >= 100) { health = 100; } else { health += item.statBoost; }
                OnHealthChanged?.Invoke(this, System.EventArgs.Empty);
                HealthPotUsed?.Invoke(this, System.EventArgs.Empty);
                inventory.RemoveItem(item);
                break;
            case Items.ItemType.Coin:
                inventory.RemoveItem(item);
                break;
        }

    }
    public void addExp(int expr){
        exp += expr;
        // Each call grants at most one skill point: exp 90 plus 30 gives 120, so one point and exp
        // 20.
        if(exp == 100){
            skillPoints++;
            exp = 0;
        }
        else if(exp > 100){
            skillPoints++;
            exp -= 100;
        }
    }
    public void takeDmg(int dmg)
    {
        if ((health - dmg) <= 0)
        {
            Debug.Log("You have died");
            isAlive = false; 
        }
        else
        {
            health -= dmg; 
        }
    }

    public int getHealth()
    {
        return health;
    }

 
    public int getAttack()
    {
        return attStat;
    }





    public void useUlt()
    {
        // The extra 10 sits in currDmg until Main.SubmitAttack adds it to the typed points and
        // resets it to 0.
        setCurrDmg(getCurrDmg() + 10);
        animator.SetBool("usingUlt", true);
        ultReady = false;
    }

 

    public int getCurrDmg()
    {
        return currDmg;
    }

    public void setCurrDmg(int dmg)
    {
        currDmg = dmg;
    }
    
    public void savePlayer(){
        // The tuple order must match the Item1 to Item7 reads in Load.
        var playerStats = (exp, skillPoints, ultReady, health, attStat, charName, lvl);
        SaveGame.Save<BuildItems>(inventory, "playerInventory");
        SaveGame.Save<(int, int, bool, int, int, string, int)>(playerStats, "playerStats");
        }

    private void Load(){
        if(SaveGame.doesSaveExist("playerInventory")){
            inventory = SaveGame.Load<BuildItems>("playerInventory");
        }
        else{
            inventory = new BuildItems();
        }
        // The UI inventory is pointed at the object just loaded or created, so it shows the
        // current inventory after each load.
        uiInventory.SetInventory(inventory);

        // Without saved stats the fields keep their initial values, such as health 100.
        if(SaveGame.doesSaveExist("playerStats")){
            var data = SaveGame.Load<(int, int, bool, int, int, string, int)>("playerStats");
            exp = data.Item1;
            skillPoints = data.Item2;
            ultReady = data.Item3;
            health = data.Item4;
            attStat = data.Item5;
            charName = data.Item6;
            lvl = data.Item7;
        }
    }
}
