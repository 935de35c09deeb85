/*
 * Stores game state as XML, one file per key with the extension .goobles, inside a folder under
 * persistentDataPath/saves named by the static saveName. Each name-taking method sets saveName
 * first, and the bare Save, Load, doesSaveExist and deleteSave then work in that folder. Saving
 * writes the active scene name as currentLevel and then raises SaveInitiated, so subscribed
 * components write their keys beside it. Loading fades to the stored scene, and the set components
 * in that scene read their keys in Awake, using the saveName still in place.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveGame : MonoBehaviour
{

    /// <summary>
    /// When false, saveWithName still records the name but writes nothing and raises no event.
    /// </summary>
    public static bool canSave = true;

    public static System.Action SaveInitiated;
    public static System.Action LoadInitiated;

    /// <summary>
    /// The folder used by the current operation. It stays set between calls, so a bare Save or Load
    /// uses whichever name ran last.
    /// </summary>
    static string saveName;
    static string playerName = "Player";

    public static void onSaveInitiated() {
        SaveInitiated?.Invoke();
    }
    public static void onLoadInitiated() {
        LoadInitiated?.Invoke();
    }

    //Debug keys
    void Update() {
        if (Input.GetKeyDown(KeyCode.F5)) {
            saveGame();
        }
        if (Input.GetKeyDown(KeyCode.F9)) {
            loadGame();
        }
        if (Input.GetKeyDown(KeyCode.F12)) {
            // The delete is recursive, so this also removes any autosave folders nested under the
            // player's name.
            deleteWithName(playerName);
        }
        
        //History save states, load, and clear
        if (Input.GetKeyDown(KeyCode.F2)) {
            // F2 to F4 work on playerName/debug, which is a subfolder inside the player's own save
            // folder.
            autoSave("debug");
        }
        if (Input.GetKeyDown(KeyCode.F3)) {
            autoLoad("debug");
        }
        if (Input.GetKeyDown(KeyCode.F4)) {
            autoSavePurge("debug");
        }
    }

    public static void setPlayerName(string inputtedName) {
        playerName = inputtedName;
    }

    public static string getPlayerName() {
        return playerName;
    }

    public static void saveGame() {
        Debug.Log("Saving " + playerName);
        saveWithName(playerName);
    }
    public static void loadGame() {
        Debug.Log("Loading " + playerName);
        loadWithName(playerName);
    }

    public static void saveWithName(string inputtedName) {
        saveName = inputtedName;
        if (!canSave) {
            Debug.Log("Cannot save right now.");
            return;
        }
        SaveGame.Save(SceneManager.GetActiveScene().name, "currentLevel");
        SaveGame.onSaveInitiated();
    }

    public static void loadWithName(string inputtedName) {
        saveName = inputtedName;
        // Only currentLevel decides whether a save exists; a folder holding other keys but no
        // currentLevel counts as no save.
        if (doesSaveExist("currentLevel")) {
            FindObjectOfType<SceneFader>().StartCoroutine(FindObjectOfType<SceneFader>().FadeAndLoadScene(SceneFader.FadeDirection.In, Load<string>("currentLevel")));
            Debug.Log("Loading " + saveName + " successful.");
        } else {
            Debug.Log("Save not found. Loading first level.");
            // Clears any leftover folder under this name before the fresh start, so the set
            // components find no stale keys.
            deleteSave();
            FindObjectOfType<SceneFader>().StartCoroutine(FindObjectOfType<SceneFader>().FadeAndLoadScene(SceneFader.FadeDirection.In, "testlevel"));
        }
    }

    public static void restartGame() {
        Debug.Log("Restarting game");
        deleteWithName(playerName);
        // Loading right after the delete takes the no-save branch and starts the fixed first
        // level.
        loadGame();
    }

    public static void deleteWithName(string inputtedName) {
        saveName = inputtedName;
        deleteSave();
    }

    // Automatic saves
    public static void autoSave(string inputtedName) {
        // With the default player name, autoSave("debug") writes into saves/Player/debug/.
        saveWithName(playerName + "/" + inputtedName);
    }
    public static void autoLoad(string inputtedName) {
        loadWithName(playerName + "/" + inputtedName);
    }
    public static void autoSavePurge(string inputtedName) {
        deleteWithName(playerName + "/" + inputtedName);
    }


    // These methods are for Saving local Objects.

    // The Save(T objectToSave) method will serialize and save an object to a file on disk. 
    public static void Save<T>(T objectToSave, string key) {
        // The serializer is built for T, so the data can only be read back with Load using the
        // same T.
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        string path = Application.persistentDataPath + "/saves/" + saveName + "/";
        // CreateDirectory makes nested autosave folders in one call and does nothing when the
        // folder exists; FileMode.Create then overwrites any earlier file for the key.
        Directory.CreateDirectory(path);
        using FileStream stream = new FileStream(path + key + ".goobles", FileMode.Create);
        serializer.Serialize(stream, objectToSave);
        stream.Close();
    }
    public static T Load<T>(string key) {
        string path = Application.persistentDataPath + "/saves/" + saveName + "/";
        // Only the folder is checked here. Every caller in this code checks doesSaveExist first,
        // and with no folder the method logs an error and returns default, which is null for
        // reference types.
        if (Directory.Exists(path)) {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using FileStream stream = new FileStream(path + key + ".goobles", FileMode.Open);
            T result = (T)serializer.Deserialize(stream);
            stream.Close();
            return result;
        } else {
            Debug.LogError("Save file not found in " + path + key + ".goobles");
            return default;
        }
    }

    // And then there are utilities for deleting and checking file existence:
    public static void deleteSave() {
        string path = Application.persistentDataPath + "/saves/" + saveName + "/";
        if (Directory.Exists(path)) {
            // Deleted recursively and then recreated empty, so the folder exists afterwards with
            // no keys; nothing happens when it was absent.
            new DirectoryInfo(path).Delete(true);
            Directory.CreateDirectory(path);
        }
    }
    public static bool doesSaveExist(string key) {
        // Tests one key's file inside saveName's folder, so saveName must already be set.
        return File.Exists(Application.persistentDataPath + "/saves/" + saveName + "/" + key + ".goobles");
    }
}
