using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, in a fresh GAME_DATA folder, and plays it with the
/// example's commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("game").FullName;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Console.SetOut(output);
        SaveGame.SaveInitiated = null;
        SaveGame.LoadInitiated = null;
        SaveGame.setPlayerName("Player");
        TypePrompt.customLesson = false;
        Host.Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    /// <summary>What the game printed so far (sounds, logs), and forgets it.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected void NewGame(string name = "Ann") => Do("click NewGameButton", "type " + name, "click StartButton", "wait 2");

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Player => GameObject.Find("Player");
    protected static PlayerScr Stats => Player.GetComponent<PlayerScr>();
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static T One<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static string Shown(string name) => Get<Text>(name).text;

    /// <summary>Moves the player to x on the ground, as if it had walked there unseen.</summary>
    protected void Place(float x)
    {
        Player.transform.position = new Vector3(x, 1.3f, 0);
        Do("wait 0.1");
    }

    /// <summary>New game, then walks right into the Bug and waits for the battle.</summary>
    protected void EnterBattle()
    {
        NewGame();
        Do("hold RightArrow 3.4", "wait 2");
        Assert.Equal("BattleScene", Scene);
    }

    protected static int EnemyHP => Object.FindObjectOfType<BattleUI>().enemyHealth;
    protected static int Bar(string name) => (int)Get<Slider>(name).value;

    /// <summary>One turn: Attack, type the prompted word (or the given text), then wait out both
    /// turns. Returns the damage dealt.</summary>
    protected int Attack(string typed = null, float wait = 4.6f)
    {
        int before = EnemyHP;
        Do("click AttackButton");
        string word = Get<Text>("Prompt").text.TrimEnd('\r');
        Do("type " + (typed ?? word), "wait " + wait);
        return before - EnemyHP;
    }

    protected static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>Perfect attacks until the enemy falls; the score report is up when it returns.</summary>
    protected void WinBattle()
    {
        for (int i = 0; i < 12 && Object.FindObjectOfType<BattleEnemy>().isAlive; i++) Attack();
        Assert.False(Object.FindObjectOfType<BattleEnemy>().isAlive);
    }
}
