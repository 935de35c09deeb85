/*
 * Keeps a set of strings that persists through SaveGame under the key "itemChests". It joins the
 * static save and load events in Awake and loads at once, so it reads from the save folder already
 * chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemChestSet : MonoBehaviour
{
    public HashSet<string> itemChests { get; private set; } = new HashSet<string>();

    private void Awake() {
        SaveGame.SaveInitiated += Save;
        SaveGame.LoadInitiated += Load;
        Load();
    }

    // The events are static, so a destroyed set must leave them.
    private void OnDestroy() {
        SaveGame.SaveInitiated -= Save;
        SaveGame.LoadInitiated -= Load;
    }

    private void Save() {
        SaveGame.Save(itemChests, "itemChests");
    }

    private void Load() {
        // With no file for this key the set stays as it was, which is empty on a fresh object.
        if (SaveGame.doesSaveExist("itemChests")) {
            itemChests = SaveGame.Load<HashSet<string>>("itemChests");
        }
    }
}
