/*
 * Exercises the battle scene through the shared Play base, from the first turn to the scene that
 * follows a win, a loss or an exit. BattleTests enters a battle, or walks a new game to an enemy,
 * drives it with scripted steps and checks the health bars, ultimate charge, score report and
 * saved files. BattleRulesTests enters a battle in its constructor, which xUnit runs for every
 * fact, then checks the rules behind those numbers: the point count, the speed multiplier, the
 * sound names and how experience turns into skill points.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 17 to 23: the battle, entered from the level.</summary>
public class BattleTests : Play
{
    /// <summary>
    /// The prompt keeps the trailing '\r' of its lesson line; callers trim it before typing but
    /// still count it in the damage.
    /// </summary>
    string Prompted() => Get<Text>("Prompt").text;

    [Fact]
    public void BattleSetsUpTheChosenEnemyAndThePlayersTurn()
    {
        EnterBattle();
        Assert.Equal("EnemyLoc", GameObject.Find("BugEnemy(Clone)").transform.parent.name);
        Assert.True(Get<Text>("PlayerTurn").enabled);
        Assert.True(Active("EnemyBanner") && !Active("BossBanner"));
        Assert.NotNull(GameObject.FindWithTag("EnemyMngr").GetComponent<AudioSource>());
    }

    [Fact]
    public void TypedWordHitsByAccuracyTimesSpeedAndTheEnemyHitsBack()
    {
        EnterBattle();
        Do("click AttackButton");
        string word = Prompted();
        Do("type " + word.TrimEnd('\r'));
        Assert.True(Get<Text>("Perfect").enabled);
        Do("wait 4.6");
        // Fast, perfect typing deals the prompt's length times 3: a prompt 'word\r' of length 5
        // deals 15, leaving 85 of the enemy's 100.
        Assert.Equal(100 - word.Length * 3, EnemyHP);
        Assert.Equal(EnemyHP, Bar("EnemyHP"));
        Assert.Equal(70, Bar("PlayerHP"));
    }

    [Fact]
    public void UltimateChargesOverFourAttacksAndAddsTenOnce()
    {
        EnterBattle();
        // Four attacks, even with the wrong word zz, fill the charge to 100, and the ultimate
        // click empties it.
        for (int i = 0; i < 4; i++) Attack("zz");
        Assert.Equal(100, Bar("UltCharge"));
        Do("click UltButton");
        Assert.Equal(0, Bar("UltCharge"));
        int before = EnemyHP;
        string word = Prompted();
        Do("type " + word.TrimEnd('\r'), "wait 4.6");
        // The ultimate adds 10 before the multiplier of 3, so 'word\r' gives (5 + 10) times 3 =
        // 45; the attack after it is back to length times 3, so the 10 is spent once.
        Assert.Equal((word.Length + 10) * 3, before - EnemyHP);
        Do("click AttackButton");
        word = Prompted();
        before = EnemyHP;
        Do("type " + word.TrimEnd('\r'), "wait 4.6");
        Assert.Equal(word.Length * 3, before - EnemyHP);
    }

    [Fact]
    public void PotionsWorkInBattleAndForfeitTheirBonuses()
    {
        EnterBattle();
        Do("click ItemsButton");
        Assert.True(Active("InventoryUI"));
        Do("click SlotH", "click SlotA", "click ItemsButton");
        Assert.Equal(100, Bar("PlayerHP"));
        Assert.Equal(15, One<BattlePlayer>().getAttack());
        WinBattle();
        // Using potions forfeits the health and attack bonuses while accuracy and speed are still
        // paid.
        Assert.True(Active("NoHealthBonus") && Active("NoAttackBonus"));
        Assert.False(Active("NoAccuracyBonus") || Active("NoSpeedBonus"));
    }

    [Fact]
    public void WinningReportsTheScoreAndReturnsToTheLevelWithTheEnemyBeaten()
    {
        EnterBattle();
        WinBattle();
        int performance = int.Parse(Shown("Performance"));
        Assert.Equal(new[] { "1000", "1000", "200", "200" }, new[] { Shown("AccuracyBonus"), Shown("SpeedBonus"), Shown("HealthBonus"), Shown("AttackBonus") });
        // The four bonuses sum to 1000 + 1000 + 200 + 200 = 2400, added to the performance score.
        Assert.Equal(performance + 2400, int.Parse(Shown("TotalScore")));
        Do("wait 6");
        Assert.Equal("testlevel", Scene);
        Assert.Equal(performance + 2400, ScoreManager.getScore());
        Assert.False(GameObject.Find("Bug").GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, Stats.skillPoints);
        Do("press O");
        Assert.Equal("Skill Points: 1", Get<TMPro.TMP_Text>("SkillPtsRemaining").text);
    }

    [Fact]
    public void BeatingTheBossShowsTheGameWonScreenAndBeginningStartsOver()
    {
        NewGame();
        Place(6);
        Do("press Z", "press F5");
        Place(45.2f);
        Do("wait 1.5");
        Assert.Equal("BossLoc", GameObject.Find("BossEnemy(Clone)").transform.parent.name);
        Assert.True(Active("BossBanner") && !Active("EnemyBanner"));
        WinBattle();
        Do("wait 8");
        Assert.Equal("Fantastic job, Ann!", Shown("GameWonText"));
        Assert.Equal("Score: " + ScoreManager.getScore(), Shown("ScoreText"));
        Assert.True(Active("RestartButton"));
        Do("click BeginningButton", "wait 2");
        Assert.Equal("testlevel", Scene);
        // Starting from the beginning resets the score and the player's x to 0 and shows the Chest
        // closed, though an F5 save was made before the boss.
        Assert.Equal(0, ScoreManager.getScore());
        Assert.Equal(0, Player.transform.position.x, 1);
        Assert.False(Get<ItemChestSprite>("Chest").GetComponent<SpriteRenderer>().sprite == Get<ItemChestSprite>("Chest").open);
    }

    [Fact]
    public void LosingHalvesTheScoreAndEndGoesToTheMainMenu()
    {
        NewGame();
        Place(6);
        Do("press Z");
        Place(28);
        // Waits in 0.1 s steps until the trap leaves 20 health or less, capped at 50 steps so the
        // test cannot hang.
        for (int i = 0; i < 50 && Stats.health > 20; i++) Do("wait 0.1");
        Place(33.2f);
        Do("wait 1.5");
        Assert.Equal("BattleScene", Scene);
        Attack("zz");
        Attack("zz", 9);
        // The second attack ends in a loss, halving the 100 points from the press of Z at x 6 to
        // 50.
        Assert.Equal(50, ScoreManager.getScore());
        Assert.True(Active("ContinueButton") && Active("EndButton"));
        Do("click EndButton", "wait 1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ContinueAfterALossLoadsTheSave()
    {
        NewGame();
        Place(28);
        for (int i = 0; i < 50 && Stats.health > 20; i++) Do("wait 0.1");
        Place(31);
        Do("press F5");
        Place(33.2f);
        Do("wait 1.5");
        Attack("zz");
        Attack("zz", 9);
        Do("click ContinueButton", "wait 2");
        Assert.Equal("testlevel", Scene);
        Assert.Equal(31, Player.transform.position.x, 1);
    }

    [Fact]
    public void ExitSavesThePlayerAndLoadsTheSave()
    {
        NewGame();
        Place(31);
        Do("press F5");
        Place(33.2f);
        Do("wait 1.5");
        Attack("zz");
        Do("click ExitButton", "wait 1.5");
        Assert.Equal("testlevel", Scene);
        Assert.Equal(31, Player.transform.position.x, 1);
        // Item4 is matched as raw XML text, so a change in how the stats are serialized fails this
        // check even when the value is right.
        Assert.Contains("<Item4>90</Item4>", File.ReadAllText(Path.Combine(data, "saves", "Ann", "battle", "playerStats.goobles")));
    }
}

/// <summary>The rules the battle jobs rest on.</summary>
public class BattleRulesTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so every fact below starts in a fresh battle.
    /// </summary>
    public BattleRulesTests() => EnterBattle();

    [Fact]
    public void PointsCountTheLongestRunOfTheWordLessItsLineEnd()
    {
        Main main = One<Main>();
        // A perfect 'word' scores 5, the full length of 'word\r'; 'words' scores only 3, 'wo' 2,
        // and no overlap or a null input 0.
        Assert.Equal(5, main.calcPoints("word\r", "word"));
        Assert.Equal(3, main.calcPoints("word\r", "words"));
        Assert.Equal(2, main.calcPoints("word\r", "wo"));
        Assert.Equal(0, main.calcPoints("word\r", "xyz"));
        Assert.Equal(0, main.calcPoints("word\r", null));
    }

    [Fact]
    public void SlowTypingMultipliesByOne()
    {
        // Waiting 5.2 s before typing makes the attack slow, multiplier 1: a prompt of length 5
        // leaves the enemy at 95, not 85.
        Do("click AttackButton", "wait 5.2");
        string word = Get<Text>("Prompt").text;
        Do("type " + word.TrimEnd('\r'), "wait 4.6");
        Assert.Equal(100 - word.Length, EnemyHP);
    }

    [Fact]
    public void EachBattleSoundPlaysItsClip()
    {
        Printed();
        var play = typeof(NybbleSounds).GetMethod("playSound", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        foreach (string name in new[] { "laser1", "laser2", "charge", "explosion", "victory1", "victory2", "hurt", "death1", "death2", "death3", "ult1", "ult2" })
            play.Invoke(One<NybbleSounds>(), new object[] { name });
        BattleSoundManager.playSound("menu");
        BattleSoundManager.playSound("use_item");
        string printed = Printed();
        // Distinct lines are counted, so 14 means each of the 12 NybbleSounds names plus menu and
        // use_item printed a line of its own.
        Assert.Equal(14, printed.Split('\n').Where(l => l.StartsWith("sound: ")).Distinct().Count());
        Assert.DoesNotContain("Error:", printed);
    }

    [Fact]
    public void ExperienceGivesAtMostOneSkillPointACall()
    {
        BattlePlayer player = One<BattlePlayer>();
        player.addExp(90);
        Assert.Equal(0, player.getSkillPoints());
        player.addExp(130);
        // 90 + 130 = 220 would cover two points at 100 each, yet one call grants only one and
        // keeps 120.
        Assert.Equal((1, 120), (player.getSkillPoints(), player.getExp()));
    }
}
