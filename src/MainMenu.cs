/*
 * Drives the title screen: toggles for the how-to, load, new-game and lesson panels, keyboard
 * focus moved by selecting named objects through the EventSystem, and new or continued games
 * started through SaveGame's static player name. While the load menu is open, Update keeps the
 * selected entry on screen by shifting the Content object's world y whenever the selection leaves
 * a band. The band size comes from constants chosen in Start by exact screen width, and any other
 * width turns scrolling off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{

    public SaveGame saves;

    public string newGameScene;

    public GameObject mainUI;
    public GameObject howTo;
    public GameObject loadMenu;
    public GameObject newMenu;
    public GameObject lessonMenu;
    public GameObject fade;

    /// <summary>
    /// The selection Update saw last while the load menu is open; it is compared with the
    /// EventSystem selection every frame.
    /// </summary>
    private GameObject currentButton;
    /// <summary>
    /// Whatever was selected right after switchNew ran. On opening the new-game menu this is the
    /// name field, and Update's key checks compare against it.
    /// </summary>
    private GameObject nameButton;
    private GameObject scroll;

    public InputField playername;
    /// <summary>
    /// Static, so the last name given to newGame is kept at class level and not on this instance.
    /// </summary>
    public static string playernamestr;

    /// <summary>
    /// Each of these bools is true while its panel is open. The switch methods read it before
    /// flipping it, so a false value there means the panel is being opened.
    /// </summary>
    private bool switchUI = false;
    private bool loadgameUI = false;
    private bool newgameUI = false;
    private bool lessonUI = false;
    /// <summary>
    /// Set once the band has been taken from the first selected entry, or left at the Start values.
    /// Nothing in this class sets it back to false, so reopening the load menu keeps the earlier
    /// band.
    /// </summary>
    private bool firstSave = false;
    private bool disableScroll = false;
    /// <summary>
    /// upperBound and lowerBound are the world y range the selected entry may occupy before Content
    /// is moved; difference is the band height and marginDiff the padding added to it.
    /// </summary>
    private double upperBound;
    private double lowerBound;
    private double difference;
    private double marginDiff;

    // Start is called before the first frame update
    void Start()
    {
        // Only the main panel starts visible; every other panel waits for its switch method.
        mainUI.SetActive(true);
        howTo.SetActive(false);
        loadMenu.SetActive(false);
        newMenu.SetActive(false);
        lessonMenu.SetActive(false);
        fade.SetActive(true);
        
        Debug.Log("This is current resolution: " + Screen.width);
        // Matches exact pixel widths only. The same aspect ratio at another size falls to default
        // and disables scrolling for the life of this object.
        switch (Screen.width) 
        {
            case 1920:
                Debug.Log("Resolution is 1920 x 1080");
                difference = 470.67458;
                marginDiff = 5;
                upperBound = 570.3037;
                lowerBound = 89.62912;
                break;
            case 1366:
                Debug.Log("Resolution is 1366 x 768");
                difference = 320.15622;
                marginDiff = 3;
                upperBound = 397.0025;
                lowerBound = 62.13718;
                break;
            case 2560:
                Debug.Log("Resolution is 2560 x 1440");
                difference = 627.5662;
                marginDiff = 3;
                upperBound = 758.7383;
                lowerBound = 121.1721;
                break;
            case 3840:
                Debug.Log("Resolution is 3840 x 2160");
                difference = 941.3488;
                marginDiff = 3;
                upperBound = 1135.607;
                lowerBound = 184.2582;
                break;
            default:
                Debug.Log("Resolution is custom or Aspect, scrolling is disable");
                disableScroll = true;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The keys below act only while the name field holds the selection. Enter, Tab or Down
        // then move focus to the Lessons button, and Up moves it to ReturnButton.
        if(newgameUI)
        {
            if((Input.GetKeyDown("enter") || Input.GetKeyDown("return")))
            {
                //Check if textbox is selected and pressing enter
                if(EventSystem.current.currentSelectedGameObject == nameButton)
                {
                    switchNav("Lessons");
                }
            }

            if(Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if(EventSystem.current.currentSelectedGameObject == nameButton)
                {
                   switchNav("Lessons");
                }
            }

            if(Input.GetKeyDown(KeyCode.UpArrow))
            {
                if(EventSystem.current.currentSelectedGameObject == nameButton)
                {
                   switchNav("ReturnButton");
                }
            }

            //exit the newgame menu
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                // newgameUI is true here, so switchNew closes the menu, clears the name and also
                // hides the lesson list.
                switchNew();
            }
        }

        //scrolling works only if its loadgame menu
        if(loadgameUI && !disableScroll)
        {
            //Preselected current game so the first current button does not change after opening menu
            if(currentButton != null && !(currentButton.name == "Return") && !(currentButton.name == "Scrollbar Vertical") && !firstSave)
            {
                // This runs only on the first real entry selected after opening, and the band is
                // centred on that entry's y. For example, at 1920 wide with the entry at y 600,
                // lower becomes 600 − (470.67458 + 5) = 124.32542 and upper becomes 605.
                upperBound = currentButton.transform.position.y;
                lowerBound = upperBound - (difference + marginDiff);
                upperBound = upperBound + System.Math.Abs(marginDiff);
                firstSave = true;
                Debug.Log("Set Bounds");
                Debug.Log("Upper Bound is: " + upperBound);
                Debug.Log("Lower Bound is: " + lowerBound);
            }
            
            // Found by name every frame; GameObject.Find returns only an active object with that
            // name.
            scroll = GameObject.Find("Content");

            if(EventSystem.current.currentSelectedGameObject != currentButton)
            {
                // This is updated after the band setup above, so the setup always works from the
                // selection of the previous frame.
                currentButton = EventSystem.current.currentSelectedGameObject;
            }

            // If nothing or the scrollbar is selected first, the Start constants stay as the band,
            // and later selections cannot replace them.
            if((currentButton == null || currentButton.name == "Scrollbar Vertical") )
            {
                if(!firstSave)
                {
                    Debug.Log("Set Bounds - using default bounds");
                    firstSave = true;
                }
            }

            //Only lets the current button from going to Return (Last element in this menu)
            //This also assumes that scroll will always be set to a default value so that def position is 10
            if(currentButton != null && !(currentButton.name == "Return") && !(currentButton.name == "Scrollbar Vertical") && scroll.transform.position.y >= 10 && firstSave)
            { 
                //Transform to hold scroll world position
                Vector3 scrollWorld = scroll.transform.position;

                //Check if below the Lower Bound
                if(currentButton.transform.position.y < lowerBound)
                {
                    Debug.Log("move down");
                    //Modifying just y
                    scrollWorld.y = scrollWorld.y + (float)((difference/7) + 5);
                    scroll.transform.position = scrollWorld;
                }
                //Check if above the Upper Bound
                else if(currentButton.transform.position.y > upperBound)
                {
                    Debug.Log("move up");
                    // Same step in the opposite direction when the entry sits above the band.
                    scrollWorld.y = scrollWorld.y - (float)((difference/7) + 5);
                    scroll.transform.position = scrollWorld;
                }
                Debug.Log("Current Button " + currentButton.name + " Pos Y is " + currentButton.transform.position.y);
            }
        }
    }

    /// <summary>
    /// Deletes any save under the typed name before loading, so reusing a name starts over.
    /// loadGame then finds no currentLevel and fades to the fixed first scene.
    /// </summary>
    public void newGame()
    {
        playernamestr = playername.text;
        SaveGame.deleteWithName(playernamestr);
        SaveGame.setPlayerName(playernamestr);
        SaveGame.loadGame();
    }

    public void continueGame()
    {
        // Uses SaveGame's current player name, which is "Player" until setPlayerName is called.
        SaveGame.loadGame();
    }

    public void switchMenu()
    {
        mainUI.SetActive(switchUI);
        howTo.SetActive(!switchUI);
        if(switchUI)
        {
            // Closing returns focus to NewGameButton on the main panel; opening gives focus to the
            // how-to panel's ReturnButton.
            switchNav("NewGameButton");
        }
        else
        {
            switchNav("ReturnButton");
        }
        switchUI = !switchUI;
    }

    public void switchLoad()
    {
        mainUI.SetActive(loadgameUI);
        loadMenu.SetActive(!loadgameUI);
        if(loadgameUI)
        {
            switchNav("NewGameButton");
        }
        else
        {
            // Opening selects Return. Update begins its scroll handling only after loadgameUI
            // becomes true at the end of this method.
            switchNav("Return");
        }
        loadgameUI = !loadgameUI;
    }

    public void switchNew()
    {
        mainUI.SetActive(newgameUI);
        newMenu.SetActive(!newgameUI);
        // The lesson list is hidden and the name field re-enabled in both directions, since
        // disableTextBox may have locked the field.
        lessonMenu.SetActive(false);
        lessonUI = false;
        playername.enabled = true;
        
        if(newgameUI)
        {
            switchNav("NewGameButton");
            // Clearing only on close means the menu always reopens with an empty name.
            playername.text = "";
            Debug.Log("Clear Name");
        }
        else
        {
            switchNav("InputField (Legacy)");
        }

        // Read after switchNav, so on opening this holds the name field if the lookup found it,
        // and on closing it holds NewGameButton.
        nameButton = EventSystem.current.currentSelectedGameObject;

        newgameUI = !newgameUI;
    }

    public void quitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so every caller here activates the panel first; a
    /// name that is not found leaves nothing selected. Clearing first means that selecting the same
    /// object again still sends select events.
    /// </summary>
    public void switchNav(string button)
    {
        GameObject newHighlight = GameObject.Find(button);
        EventSystem.current.SetSelectedGameObject(null);

        EventSystem.current.SetSelectedGameObject(newHighlight);
    }

    public void switchLessons()
    {
        // Swaps the new-game panel and the lesson list. Focus goes back to Lessons when the list
        // closes and to the list's return button when it opens.
        if(lessonUI)
        {
            lessonMenu.SetActive(false);
            newMenu.SetActive(true);
            switchNav("Lessons");
        }
        else
        {
            lessonMenu.SetActive(true);
            newMenu.SetActive(false);
            switchNav("ReturnButton (1)");
        }
        lessonUI = !lessonUI;
    }

    //Method call for Input Name when EndEdit Method is empty but uses Submit
    public void disableTextBox()
    {
        // An empty name keeps the field editable. Otherwise the field is locked and focus moves to
        // Lessons until switchNew re-enables it.
        if(playername.text != "")
        {
            playername.DeactivateInputField();
            playername.enabled = false;
            switchNav("Lessons");
        }

    }

    public static void openLessonFolder() {
        // UseShellExecute lets the operating system open the folder path with its default handler
        // instead of treating it as a program to run.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Application.persistentDataPath + "/Lessons/") { UseShellExecute = true });
    }
}
