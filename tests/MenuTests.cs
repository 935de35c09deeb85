/*
 * Checks the main menu from its first screen: creating a named game, continuing, the saves list,
 * the lesson list that feeds battle prompts, and moving between panels by buttons, arrow keys and
 * Escape. Selection is read from EventSystem.current, which in the stub is the last EventSystem
 * attached.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 5: the main menu.</summary>
public class MenuTests : Play
{
    static GameObject Selected => EventSystem.current.currentSelectedGameObject;

    /// <summary>
    /// Collects the label texts under every object with the given name, sorted so the order in
    /// which objects are found does not matter.
    /// </summary>
    static string[] Labels(string button) =>
        UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent?.name == button).Select(t => t.text).OrderBy(t => t).ToArray();

    [Fact]
    public void NewGameEmptiesThatNamesSaveAndRefusesAnEmptyName()
    {
        // A stale score file is planted in that name's save folder, and the new game under the
        // same name must delete it.
        string old = Path.Combine(data, "saves", "Ann", "score.goobles");
        Directory.CreateDirectory(Path.GetDirectoryName(old));
        File.WriteAllText(old, "stale");

        // An empty name is refused: the field stays enabled and selected, while a real name moves
        // the selection to Lessons.
        Do("click NewGameButton", "type ");
        Assert.True(Get<InputField>("InputField (Legacy)").enabled);
        Assert.Equal("InputField (Legacy)", Selected.name);

        Do("type Ann");
        Assert.Equal("Lessons", Selected.name);
        Do("click StartButton", "wait 2");
        Assert.Equal("testlevel", Scene);
        Assert.False(File.Exists(old));
    }

    [Fact]
    public void ContinueLoadsTheSavedLevelOrStartsTheFirst()
    {
        // With no save, Continue still opens the first level.
        Do("click ContinueButton", "wait 2");
        Assert.Equal("testlevel", Scene);

        Do("hold RightArrow 0.4", "press F5", "press Escape", "click MainMenuButton");
        Assert.Equal("MainMenu", Scene);
        Do("click ContinueButton", "wait 2");
        Assert.Equal("testlevel", Scene);
        // The F5 save after 0.4 s of walking brings the player back at x 4.
        Assert.Equal(4, Player.transform.position.x, 1);
    }

    [Fact]
    public void LoadListOffersEverySaveAndLoadsTheChosenOne()
    {
        foreach (string name in new[] { "Ann", "Bob" })
        {
            SaveGame.deleteWithName(name);
            SaveGame.Save("testlevel", "currentLevel");
        }
        Do("click LoadButton");
        // Each pass writes a currentLevel save under that name, so the list must show both.
        Assert.Equal(new[] { "Ann", "Bob" }, Labels("LoadListButton(Clone)"));
        Do("click Bob", "wait 2");
        Assert.Equal("testlevel", Scene);
        Assert.Equal("Bob", SaveGame.getPlayerName());
    }

    [Fact]
    public void ChosenLessonFeedsTheBattlePromptAndItsFolderOpens()
    {
        string lessons = Path.Combine(data, "Lessons");
        Directory.CreateDirectory(lessons);
        // Every line ends in \r\n, so each prompt word is 'keyboard\r'.
        string words = string.Concat(Enumerable.Repeat("keyboard\r\n", 116));
        File.WriteAllText(Path.Combine(lessons, "keys.txt"), "keyboard\r\nkeyboard\r\n");
        File.WriteAllText(Path.Combine(lessons, "other.txt"), words);
        Do("click NewGameButton", "click Lessons");
        Assert.Equal(new[] { "keys.txt", "other.txt" }, Labels("LessonListButton(Clone)"));

        string stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs"));
        // The stubs folder is put first on PATH, with the Unix ':' separator, so any command run
        // to open the folder is found there first.
        Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        Do("click OpenLessonsFolder");
        Assert.DoesNotContain("Exception", Printed());

        Do("click keys.txt");
        Assert.True(Active("MainUI") && !Active("LessonMenu") && !Active("NewMenu"));
        Do("click NewGameButton", "click Lessons");
        Assert.True(Active("LessonMenu") && !Active("NewMenu"));
        Do("click ReturnButton (1)", "click ReturnButton");
        EnterBattle();
        // 'keyboard\r' has length 9, and a fast perfect attack scores 9 times 3 = 27.
        Assert.Equal(27, Attack());
        TypePrompt prompt = UnityEngine.Object.FindObjectOfType<TypePrompt>();
        Assert.All(Enumerable.Range(0, 50).Select(i => prompt.GetWord()), word => Assert.Equal("keyboard\r", word));
    }

    [Fact]
    public void PanelsOpenAndCloseByButtonsAndKeys()
    {
        Do("click HowToButton");
        Assert.True(Active("HowTo") && !Active("MainUI"));
        Do("click ReturnButton");
        Assert.True(Active("MainUI") && !Active("HowTo"));

        Do("click NewGameButton", "press DownArrow");
        Assert.Equal("Lessons", Selected.name);
        EventSystem.current.SetSelectedGameObject(GameObject.Find("InputField (Legacy)"));
        Do("press UpArrow");
        // Up from the name field selects ReturnButton, and Escape then closes the new-game panel.
        Assert.Equal("ReturnButton", Selected.name);
        Do("press Escape");
        Assert.True(Active("MainUI") && !Active("NewMenu"));

        SaveGame.deleteWithName("Ann");
        SaveGame.Save("testlevel", "currentLevel");
        Do("click LoadButton");
        Assert.True(Active("LoadMenu"));
        Transform content = GameObject.Find("Content").transform;
        EventSystem.current.SetSelectedGameObject(GameObject.Find("Scrollbar Vertical"));
        Do("wait 0.02");
        EventSystem.current.SetSelectedGameObject(GameObject.Find("LoadListButton(Clone)"));
        Do("wait 0.02");
        // Selecting the list entry after the scrollbar scrolls the content up past y 300.
        Assert.True(content.position.y > 300);
        Do("click Return");
        Assert.True(Active("MainUI") && !Active("LoadMenu"));

        Do("click QuitButton");
        Assert.True(Engine.quitRequested);
    }
}
