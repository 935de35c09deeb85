/*
 * Drives the first level from a new game, which the constructor starts afresh for every fact. The
 * facts cover movement with the camera and background in tow, the lever's door, chests and
 * pickups, the inventory, shop and skill tree, pausing, the trap, enemies and the debug save keys.
 * Most move the player with Place, act by scripted steps and read Stats, ScoreManager, the
 * inventory list or on-screen text; many save with F5 and load with F9 to check that state
 * survives a load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 6 to 16: the level, from a new game.</summary>
public class LevelTests : Play
{
    public LevelTests() => NewGame();

    /// <summary>
    /// Gives null when no item of the type is held, which is how a used-up or spent item is
    /// checked.
    /// </summary>
    static Items Held(Items.ItemType type) => PlayerScr.inventory.getItemList().FirstOrDefault(i => i.itemType == type);
    static string Tmp(string name) => Get<TMP_Text>(name).text;
    static float Y(string name) => GameObject.Find(name).transform.position.y;

    [Fact]
    public void PlayerWalksJumpsCrouchesAndTheWorldMovesAlong()
    {
        Do("hold RightArrow 0.5", "wait 0.5");
        Assert.Equal(5, Player.transform.position.x, 1);
        Assert.Equal(5, GameObject.Find("Main Camera").transform.position.x, 0);
        // Half a second of walking takes the player to x 5; the camera follows to 5 and the
        // background to 2.5, half as far.
        Assert.Equal(2.5, GameObject.Find("Background").transform.position.x, 0);

        Do("press W", "wait 0.2");
        Assert.True(Y("Player") > 3);
        Do("wait 1.5");
        Assert.Equal(1.28, Y("Player"), 1);

        BoxCollider2D body = Player.GetComponent<BoxCollider2D>();
        Input.Press(KeyCode.S);
        Do("wait 0.2");
        // Crouching shrinks the collider from 0.9746 to 0.5737 high, and letting go restores it,
        // with the player at y 1.28 throughout.
        Assert.Equal(0.5737, body.size.y, 3);
        Assert.Equal(1.28, Y("Player"), 2);
        Input.Release(KeyCode.S);
        Do("wait 1");
        Assert.Equal(0.9746, body.size.y, 3);
        Assert.Equal(1.28, Y("Player"), 2);

        Place(14);
        Do("press Z", "wait 1");
        Place(16);
        Input.Press(KeyCode.S);
        Do("wait 0.2");
        Input.Release(KeyCode.S);
        Do("wait 0.2");
        Assert.Equal(0.9746, body.size.y, 3);

        Assert.NotEqual(0, GameObject.Find("Platform").GetComponent<Rigidbody2D>().velocity.x);
        Assert.InRange(GameObject.Find("Platform").transform.position.x, 48.9f, 55.1f);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("Gear").transform.rotation);
    }

    [Fact]
    public void InteractingMovesTheDoorOpensChestsAndIsRemembered()
    {
        Place(14);
        Assert.NotNull(GameObject.Find("InteractIcon(Clone)"));
        Do("press Z", "wait 1");
        // Each Z at x 14 toggles the door, up to y 6 and then down to 2.
        Assert.Equal(6, Y("Door"), 1);
        Do("press Z", "wait 1");
        Assert.Equal(2, Y("Door"), 1);
        Do("press Z", "press Escape", "wait 1");
        // Escape right after Z pauses the game, so the door has not risen past 3; the next Escape
        // resumes.
        Assert.True(Y("Door") < 3);
        Do("press Escape", "wait 1");

        Place(10);
        Do("press Z");
        Place(6);
        Do("press Z");
        Assert.Equal(100, ScoreManager.getScore());
        Place(0);
        Do("wait 3.5");
        Assert.Equal(3, Object.FindObjectsOfType<itemControl>().Count(i => i.name.StartsWith("Item")));

        Do("press F5", "press F9", "wait 2");
        // The third Z sent the door up, so it is still at 6 after the F5 save and F9 load, and the
        // chests load open.
        Assert.Equal(6, Y("Door"), 1);
        Assert.True(Get<ItemChestPrefab>("AnimatedChest").isOpen);
        ItemChestSprite chest = Get<ItemChestSprite>("Chest");
        Assert.False(chest.isInteractable);
        Assert.Same(chest.open, chest.GetComponent<SpriteRenderer>().sprite);

        Get<moveObject>("Lever").interactableIcon = null;
        Printed();
        Place(14);
        Assert.DoesNotContain("Exception", Printed());
    }

    [Fact]
    public void WalkingIntoAPickupKeepsItAndItStaysGoneAfterALoad()
    {
        Place(19);
        Assert.Equal(1, Held(Items.ItemType.Health).count);
        Do("press F5", "press F9", "wait 2");
        Assert.Equal(1, Held(Items.ItemType.Health).count);
        // The held count stays 1 after the load, and the pickup at x 20 does not come back.
        Assert.DoesNotContain(Object.FindObjectsOfType<itemControl>(), i => i.transform.position.x == 20);
    }

    [Fact]
    public void InventoryHealsUpToAHundredSetsAttackAndTakesTheCoinCode()
    {
        Place(19);
        Place(22.3f);
        Place(28);
        Place(31);
        // The stop at 28 is the trap, which takes 20 of the 100 health.
        Assert.Equal(80, Stats.health);
        Do("press I");
        Assert.True(Active("InventoryUI"));
        Assert.Equal("1", Tmp("SlotHCount"));
        Do("click SlotH");
        // Using the only health item caps health at 100 and removes the item from the list.
        Assert.Equal(100, Stats.health);
        Assert.Null(Held(Items.ItemType.Health));

        Stats.attStat = 40;
        Do("click SlotA");
        // The attack item sets attack to 15 rather than adding to it, so 40 drops to 15.
        Assert.Equal(15, Stats.attStat);

        Do("press Alpha7 Alpha5", "press Alpha7 Alpha5 Alpha1");
        Assert.Equal("100", Tmp("CoinCount"));
    }

    [Fact]
    public void ShopSellsOnlyWhatTheCoinsCover()
    {
        Do("press Alpha7 Alpha5 Alpha1", "press P");
        Assert.Equal("Coins: 100", Tmp("ShopCoins"));
        Do("click BuyButton2");
        // The health item behind BuyButton2 costs 40, so 100 coins become 60.
        Assert.Equal("Coins: 60", Tmp("ShopCoins"));
        Assert.Equal(1, Held(Items.ItemType.Health).count);
        Do("click BuyButton2");
        Assert.Equal(20, Held(Items.ItemType.Coin).count);
        // A second buy leaves 20, which covers neither item, so both buttons turn off and
        // BuyButton1 buys nothing.
        Assert.False(Get<Button>("BuyButton1").interactable || Get<Button>("BuyButton2").interactable);
        Do("click BuyButton1");
        Assert.Null(Held(Items.ItemType.AttackBuff));

        // Using both bought items and entering the code again gives 20 + 100 = 120 coins; three
        // buys at 40 then spend them all, and the coin item leaves the list at 0.
        Do("press P", "press I", "click SlotH", "click SlotH", "press I");
        Do("press Alpha7 Alpha5 Alpha1", "press P", "click BuyButton2");
        Assert.Equal(1, Held(Items.ItemType.Health).count);
        Do("click BuyButton2", "click BuyButton2");
        Assert.Null(Held(Items.ItemType.Coin));
        Assert.Equal("Coins: 0", Tmp("ShopCoins"));
        Do("press P", "press I");
        Assert.Equal("0", Tmp("CoinCount"));
    }

    [Fact]
    public void SkillTreeSpendsPointsAndRefusesWithoutPointsOrAtTheTop()
    {
        Do("press O", "click AttackButton1");
        Assert.Equal(0, Stats.attStat);
        Assert.Equal("Not enough skill points!", Tmp("TooltipDescription"));

        Do("press O");
        Stats.skillPoints = 5;
        // The 5 points are set before the F5 save, so the panel can only show 5 if they came back
        // from the load.
        Do("press F5", "press F9", "wait 2", "press O");
        Assert.Equal("Skill Points: 5", Tmp("SkillPtsRemaining"));
        Do("click AttackButton1", "click AttackButton2", "click AttackButton3", "click AttackButton4", "click EnduranceButton1");
        Assert.Equal((4, 1, 0), (Stats.attStat, Stats.endStat, Stats.skillPoints));
        Assert.False(Get<Button>("AttackButton4").interactable);
        // At the fourth attack level the button is off, and a direct upgradeAttack call changes
        // nothing either.
        One<SkillTree>().upgradeAttack();
        Assert.Equal(4, Stats.attStat);
        Do("press F5", "press F9", "wait 2");
        Assert.Equal(1, Stats.endStat);
    }

    [Fact]
    public void PauseStopsTimeShowsStatsAndOffersSavesAndTheMenu()
    {
        Do("press I", "press Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Active("InventoryUI") || Player.GetComponent<Movement>().enabled);
        Assert.Equal("100", Shown("Health"));
        Do("press Escape");
        Assert.Equal(1, Time.timeScale);

        string save = Path.Combine(data, "saves", "Ann", "currentLevel.goobles");
        Do("press Escape", "click SavesButton", "click SaveButton");
        Assert.True(File.Exists(save));
        Assert.Equal(1, Time.timeScale);
        Do("press Escape", "click DeleteButton");
        Assert.False(File.Exists(save));
        Do("click SavesButton", "click MainMenuButton");
        Assert.Equal("MainMenu", Scene);
        // Leaving for the main menu restores the time scale that pausing set to 0.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TrapHurtsOverTimeAndDeathHalvesTheScoreAndOffersTheSave()
    {
        Place(6);
        Do("press Z", "press F5");
        Place(28);
        Assert.Equal(80, Stats.health);
        Do("wait 0.5");
        // The trap hits for 20 at once, then nothing more within the next half second.
        Assert.Equal(80, Stats.health);
        // Waits in 0.1 s steps until health is gone, capped at 100 steps so the test cannot hang.
        for (int i = 0; i < 100 && Stats.health > 0; i++) Do("wait 0.1");
        Assert.Equal(50, ScoreManager.getScore());
        Place(31);
        Do("wait 5");
        Assert.True(Active("YesButton") && Active("NoButton"));
        Do("click YesButton", "wait 2");
        Assert.Equal(100, Stats.health);
        // Yes loads the F5 save, so health is back at 100, but the halved score of 50 is kept
        // rather than the saved 100.
        Assert.Equal(50, ScoreManager.getScore());

        Trap trap = Get<Trap>("Trap");
        trap.willDamageOverTime = false;
        Place(28);
        Do("wait 1.5");
        // With damage over time off only the first hit lands, so health stays at 80.
        Assert.Equal(80, Stats.health);
    }

    [Fact]
    public void TouchingAnEnemyAutosavesAndFightsItOnce()
    {
        Assert.NotNull(GameObject.Find("SpawnedEnemy(Clone)"));
        EnemyManager manager = One<EnemyManager>();
        Assert.False(manager.bossReady());
        manager.defeatEnemy();
        manager.defeatEnemy();
        Assert.True(manager.bossReady());

        Place(33.2f);
        Do("wait 1.5");
        Assert.Equal("BattleScene", Scene);
        Assert.True(File.Exists(Path.Combine(data, "saves", "Ann", "battle", "enemies.goobles")));
        // Touching the enemy at 33.2 writes the battle autosave before the battle scene opens, and
        // the fight is against Bug.
        Assert.Equal("Bug", GameObject.FindWithTag("EnemyMngr").GetComponent<EnemyTransition>().getCurrEnemy());

        SaveGame.autoLoad("battle");
        Do("wait 1.5");
        Assert.Equal("testlevel", Scene);
        // Loading that autosave returns to the level with Bug's collider off, so walking to 34
        // starts no second fight.
        Assert.False(GameObject.Find("Bug").GetComponent<BoxCollider2D>().enabled);
        Place(34);
        Do("wait 1.5");
        Assert.Equal("testlevel", Scene);

        Place(70);
        Assert.Equal("MainMenu", Scene);

        Do("click ContinueButton", "wait 2");
        Object.Destroy(One<EnemySet>());
        Do("wait 0.02");
        // With EnemySet destroyed, a copy of Bot placed at x 43 must still start a battle when
        // touched.
        Object.Instantiate(GameObject.Find("Bot"), new Vector3(43, 1, 0), Quaternion.identity);
        Do("wait 0.1");
        Place(43);
        Do("wait 1.5");
        Assert.Equal("BattleScene", Scene);
    }

    [Fact]
    public void DebugKeysSaveLoadDeleteAndKeepAutosaves()
    {
        Place(19);
        Place(10);
        Do("press F5");
        Place(30);
        Do("press Alpha7 Alpha5 Alpha1", "press F9", "wait 2");
        Assert.Equal(10, Player.transform.position.x, 1);
        // F9 restores the F5 save from x 10: the coins gained after it are gone, and the health
        // item picked up before it stays.
        Assert.Null(Held(Items.ItemType.Coin));
        Assert.NotNull(Held(Items.ItemType.Health));

        Place(30);
        SaveGame.onLoadInitiated();
        Assert.Equal(10, Player.transform.position.x, 1);

        string folder = Path.Combine(data, "saves", "Ann");
        // F12 deletes the current save; F2, F3 and F4 write, load and delete a separate copy in
        // the debug folder.
        Do("press F12");
        Assert.False(File.Exists(Path.Combine(folder, "currentLevel.goobles")));
        Do("press F2");
        Assert.True(File.Exists(Path.Combine(folder, "debug", "currentLevel.goobles")));
        Place(15);
        Do("press F3", "wait 2");
        Assert.Equal(10, Player.transform.position.x, 1);
        Do("press F4");
        Assert.False(File.Exists(Path.Combine(folder, "debug", "currentLevel.goobles")));
    }

    [Fact]
    public void EachNamedSoundPlaysItsClip()
    {
        Printed();
        string[] names = { "jump", "upgrade_success", "upgrade_fail", "crouch", "use_item", "buy", "collect", "game_over", "interact", "open_menu" };
        foreach (string name in names) LevelSoundManager.playSound(name);
        typeof(WalkSound).GetMethod("footstepSound", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(Player.GetComponent<WalkSound>(), null);
        string printed = Printed();
        Assert.Equal(11, printed.Split('\n').Where(l => l.StartsWith("sound: ")).Distinct().Count());
        Assert.DoesNotContain("Error:", printed);
    }
}
