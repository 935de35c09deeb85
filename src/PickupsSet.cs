/*
 * Keeps a set of strings that persists through SaveGame under the singular key "pickup". It joins
 * the static save and load events in Awake and loads at once from the current save folder.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickupsSet : MonoBehaviour
{
    public HashSet<string> pickups { get; private set; } = new HashSet<string>();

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
        SaveGame.Save(pickups, "pickup");
    }

    private void Load() {
        // Both calls use "pickup" and not the field name, so any rename must change both together.
        if (SaveGame.doesSaveExist("pickup")) {
            pickups = SaveGame.Load<HashSet<string>>("pickup");
        }
    }
}
