/*
 * Keeps one static score for the whole game and saves it to disk. It also turns bonus modifiers
 * into points, scaled by difficulty. Static state means every instance and scene shares the score.
 * Each instance hooks Save and Load into SaveGame's events, and on Start it reloads the score from
 * the save, or zero if none exists. The bonus getters multiply a modifier by difficulty: with
 * difficulty 3, the speed bonus is 500 × 3 = 1500. Only the score is written; difficulty goes back
 * to 1 on a fresh launch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    private static int score = 0, difficulty = 1;
    public static int speedScoreModifier = 500, accuracyScoreModifier = 500, healthPotModifier = 100, attackPotModifier = 100;
    // Start is called before the first frame update
    void Start()
    {
        // Subscribes to the save events on every Start; OnDestroy takes the handler off again.
        SaveGame.SaveInitiated += Save;
        SaveGame.LoadInitiated += Load;
        // Loading on Start replaces any score held in memory with the saved value, or with zero if
        // no save exists.
        Load();
    }

    void OnDestroy()
    {
        SaveGame.SaveInitiated -= Save;
        SaveGame.LoadInitiated -= Load;
    }

    public static void addPoints(int num) {
        score += num;
    }

    public static void subPoints(int num) {
        score -= num;
    }

    public static void forceSave() {
        // Lets callers write the score at once, without waiting for SaveGame to raise its save
        // event.
        Save();
    }

    public static int getScore() {
        return score;
    }
    public static int getSpeedScore() {
        return speedScoreModifier * difficulty;
    }
    public static int getAccuracyScore() {
        return accuracyScoreModifier * difficulty;
    }
    public static int getHealthPotScore() {
        return healthPotModifier * difficulty;
    }
    public static int getAttackPotScore() {
        return attackPotModifier * difficulty;
    }
    public static void setDifficulty(int diff) {
        difficulty = diff;
    }


    // saving and loading for score system
    static void Save() {
        SaveGame.Save<int>(score, "score");
    }

    static void Load() {
        if (SaveGame.doesSaveExist("score")) {
            score = SaveGame.Load<int>("score");
        } else {
            score = 0;
        }
    }
}
