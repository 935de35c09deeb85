/*
 * Checks the inventory's stacking and removal, the speed band chosen for each difficulty, and
 * where player saves and autosaves are written.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the inventory's stacking, the speed bands and the save folders.</summary>
public class RulesTests : Play
{
    [Fact]
    public void InventoryStacksCoinsByAmountOthersByOneAndDropsAnEntryAtZero()
    {
        // Coins merge by adding counts, so 50 + 100 gives 150. A second Health item adds one to
        // the existing entry whatever its own count, so potion reaches 2.
        var items = new BuildItems();
        items.AddItem(new Items { itemType = Items.ItemType.Coin, count = 50 });
        items.AddItem(new Items { itemType = Items.ItemType.Coin, count = 100 });
        var potion = new Items { itemType = Items.ItemType.Health, count = 1 };
        items.AddItem(potion);
        items.AddItem(new Items { itemType = Items.ItemType.Health, count = 5 });
        Assert.Equal(2, items.getItemList().Count);
        Assert.Equal(150, items.getItemList()[0].count);
        Assert.Equal(2, potion.count);

        // Each removal takes one off the count, and the entry leaves the list at zero.
        items.RemoveItem(potion);
        Assert.Equal(1, potion.count);
        items.RemoveItem(potion);
        Assert.DoesNotContain(potion, items.getItemList());
    }

    [Fact]
    public void SpeedBandsWidenWithDifficulty()
    {
        var speed = new GameObject("Speed").AddComponent<SpeedModifier>();
        // Each row expects 3 at the low bound, 2 at the high bound and 1 just above it. The bounds
        // are 2/3, 2/5 and 3/7, and lowercase "easy" also matches.
        Assert.Equal(new[] { 3, 2, 1 }, new[] { speed.getSpeedModifier("EASY", 2), speed.getSpeedModifier("easy", 3), speed.getSpeedModifier("EASY", 3.1f) });
        Assert.Equal(new[] { 3, 2, 1 }, new[] { speed.getSpeedModifier("MEDIUM", 2), speed.getSpeedModifier("MEDIUM", 5), speed.getSpeedModifier("MEDIUM", 5.1f) });
        Assert.Equal(new[] { 3, 2, 1 }, new[] { speed.getSpeedModifier("HARD", 3), speed.getSpeedModifier("HARD", 7), speed.getSpeedModifier("HARD", 7.1f) });
    }

    [Fact]
    public void SaveLoadAndDeleteKeepEachPlayersFolderWithAutosavesInside()
    {
        SaveGame.setPlayerName("Bea");
        SaveGame.saveWithName("Bea");
        SaveGame.Save(42, "score");
        // Saves made after autoSave land in a subfolder named for it, so 7 leaves the earlier 42
        // untouched.
        SaveGame.autoSave("battle");
        SaveGame.Save(7, "score");
        Assert.True(File.Exists(Path.Combine(data, "saves", "Bea", "battle", "score.goobles")));

        SaveGame.saveWithName("Bea");
        Assert.Equal(42, SaveGame.Load<int>("score"));
        Assert.Equal("MainMenu", SaveGame.Load<string>("currentLevel"));
        // After the purge "score" is no longer found, and deleting keeps the player's folder.
        SaveGame.autoSavePurge("battle");
        Assert.False(SaveGame.doesSaveExist("score"));

        SaveGame.deleteWithName("Bea");
        Assert.False(SaveGame.doesSaveExist("score"));
        Assert.True(Directory.Exists(Path.Combine(data, "saves", "Bea")));
    }
}
