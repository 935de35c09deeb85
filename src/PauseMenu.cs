using System.Collections;                       //Never modify this line
using UnityEngine;                              // Never modify this line
using UnityEngine.EventSystems;                 // Never modify this line
using UnityEngine.SceneManagement;              // Never modify this line
using UnityEngine.UI;

/// <summary>
/// Escape toggles pause by freezing time and disabling player movement, animation and the inventory
/// toggle. Stats are shown while paused.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    private Text healthUI, expUI, skillUI, attUI, endUI;
    [SerializeField]
    private Text scoreUI;

    public string menuScreen;

    private bool IsPaused;

    public GameObject paused;

    private BattlePlayer bPlayer;
    private PlayerScr pPlayer;

    public GameObject player;

    public GameObject saveMenu;
    public GameObject optionsMenu;
    public GameObject statsMenu;

    public GameObject turnOffMenu;

    public GameObject fade;
    public GameObject gameOver;

    private bool saveUI = false;

    void Awake()
    {
        // fade and gameOver are forced active in both Awake and Start, whatever state the scene
        // stored them in.
        fade.SetActive(true);
        gameOver.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        fade.SetActive(true);
        gameOver.SetActive(true);
        pPlayer = player.GetComponent<PlayerScr>();
        // The game always starts unpaused, which also restores time after a load from the pause
        // menu.
        resumeGame();
    }

    // Update is called once per frame
    void Update()
    {
        // Open inventory, shop or skill tree windows are closed on both pause and resume.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (IsPaused)
            {
                resumeGame();
            }
            else
            {
                pauseGame();
                LevelSoundManager.playSound("open_menu");
            }

            // Disable that invetory ***** should probably find a more graceful way of doing this
            // Make sure to enable player movments

            if (GameObject.Find("InventoryUI") != null && GameObject.Find("InventoryUI").activeInHierarchy)
            {
                Debug.Log("Oh the Inventory is still open. I shall close it :)");
                turnOffMenu.GetComponent<InventoryToggle>().CloseInventory();
            }

            if (GameObject.Find("ShopCanvas") != null && GameObject.Find("ShopCanvas").activeInHierarchy)
            {
                Debug.Log("Oh the Shop is still open. I shall close it :)");
                turnOffMenu.GetComponent<InventoryToggle>().CloseShop();
            }

            if (GameObject.Find("SkillTreeUI") != null && GameObject.Find("SkillTreeUI").activeInHierarchy)
            {
                Debug.Log("Oh the Skilltree is still open. I shall close it :)");
                turnOffMenu.GetComponent<InventoryToggle>().CloseSkillTree();
            }
        }
    }

    public void returnToMain()
    {
        // Time.timeScale is global, so it is reset to 1 before the menu scene loads.
        resumeGame();

        SceneManager.LoadScene(menuScreen); //Load a scene called "Name_Of_Scene"
    }

    public void quitGame()
    {
        Application.Quit();                    //Quits this application. Will not work in the Unity Editor, only in the built game/application
    }

    public void resumeGame()
    {
        IsPaused = false;
        paused.SetActive(false);
        Time.timeScale = 1;

        player.GetComponent<Movement>().enabled = true;
        player.GetComponent<Animator>().enabled = true;
        turnOffMenu.GetComponent<InventoryToggle>().enabled = true;
    }

    public void pauseGame()
    {
        IsPaused = true;
        paused.SetActive(true);
        // With timeScale at 0, Update still runs, so Escape keeps working while paused.
        Time.timeScale = 0;

        // Show stats on pause
        healthUI.text = pPlayer.health.ToString();
        // This reads pPlayer, which is set in Start, so pausing requires Start to have run.
        expUI.text = pPlayer.exp.ToString();
        skillUI.text = pPlayer.skillPoints.ToString();
        attUI.text = pPlayer.attStat.ToString();
        endUI.text = pPlayer.endStat.ToString();
        scoreUI.text = ScoreManager.getScore().ToString();

        // The selection is cleared first so the pause button fires its select event again.
        GameObject newHighlight = GameObject.Find("ResumeButton");
        EventSystem.current.SetSelectedGameObject(null);

        EventSystem.current.SetSelectedGameObject(newHighlight);
        
        player.GetComponent<Movement>().enabled = false;
        player.GetComponent<Animator>().enabled = false;
        turnOffMenu.GetComponent<InventoryToggle>().enabled = false;
    }

    public void deleteSave() {
        // handled in SaveGame; the player's save, not the last autosave named
        SaveGame.deleteWithName(SaveGame.getPlayerName());
    }

    public void save() {
        // handled in SaveGame
        SaveGame.saveGame();
        // Saving also closes the pause panel and unfreezes the game.
        resumeGame();
    }

    public void load() {
        // handled in SaveGame
        SaveGame.loadGame();
        // Restores normal time because resumeGame is not called on load.
        Time.timeScale = 1;
    }

    public void switchSaveMenu()
    {
        optionsMenu.SetActive(saveUI);
        saveMenu.SetActive(!saveUI);
        statsMenu.SetActive(saveUI);
        saveUI = !saveUI;
    }
}
