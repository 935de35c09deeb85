/*
 * Keeps a set of strings that persists through SaveGame under the key "moveableObjects". It joins
 * the static save and load events in Awake and loads at once, reading from the save folder already
 * chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveableObjectSet : MonoBehaviour
{
    public HashSet<string> moveableObjects { get; private set; } = new HashSet<string>();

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
        SaveGame.Save(moveableObjects, "moveableObjects");
    }

    private void Load() {
        if (SaveGame.doesSaveExist("moveableObjects")) {
            // Replaces the set object rather than filling it, and only when the key's file exists,
            // so a missing file leaves the current set untouched.
            moveableObjects = SaveGame.Load<HashSet<string>>("moveableObjects");
        }
    }
}
