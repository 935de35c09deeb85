using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class TypePrompt : MonoBehaviour
{
    public string word;
    
    public TextAsset TextFile;

    private List<string> wordArr = new List<string>();

    public Text prompt;

    private string difficulty;
    public static string lessonFile;
    public static bool customLesson;

    /// <summary>
    /// Entries are appended to wordArr on every call. The index ranges below expect easy, medium
    /// and hard words in that order in the first 116 lines; a shorter lesson wraps around its words.
    /// </summary>
    public string GetWord()
    {
        var fileToSplit = TextFile.text;
        // Splits on '\n' only, so a file with CRLF line endings leaves '\r' at the end of each
        // word.
        var split = fileToSplit.Split('\n'); 
        if (customLesson)
        {
            // A custom lesson is read one word per line from Lessons under persistentDataPath; an
            // empty piece, such as the one after the last line break, is no word.
            foreach (string line in File.ReadAllText(Application.persistentDataPath + "/Lessons/" + lessonFile).Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                wordArr.Add(line);
            }
        }
        else
        {
            foreach (string line in split)
            {
                wordArr.Add(line);
            }

        }
        if (difficulty == "EASY")
        {
            // An integer Random.Range excludes its max, so this picks index 1 to 34.
            word = wordArr[UnityEngine.Random.Range(1, 35) % wordArr.Count];

        }
        if (difficulty == "MEDIUM")
        {

            // Picks index 36 to 80.
            word = wordArr[UnityEngine.Random.Range(36, 81) % wordArr.Count];
        }
        if (difficulty == "HARD")
        {
            // Picks index 82 to 115; the index wraps around a list of fewer than 116 entries.
            word = wordArr[UnityEngine.Random.Range(82, 116) % wordArr.Count];
        }
        return word;
    }
    public void SetPrompt(string wordToType)
    {
        prompt.text = wordToType;
    }

    public void removePrompt()
    {
        prompt.text = "";
    }

    public string getDifficulty()
    {
        return difficulty;
    }

    /// <summary>
    /// Case-insensitive. Any other value throws and leaves the previous difficulty.
    /// </summary>
    public void setDifficulty(string diff)
    {
        switch (diff.ToUpper())
        {
            case "EASY":
                difficulty = "EASY";
                break;
            case "MEDIUM":
                difficulty = "MEDIUM";
                break;
            case "HARD":
                difficulty = "HARD";
                break;
            default:
                throw new Exception();
        }

    }

    /// <summary>
    /// An unset difficulty scores as 1.
    /// </summary>
    public int getDifficultyNum()
    {
        int result;
        switch (difficulty)
        {
            case "EASY":
                result = 1;
                break;
            case "MEDIUM":
                result = 2;
                break;
            case "HARD":
                result = 3;
                break;
            default:
                Debug.Log("Uh oh hotdog.");
                result = 1;
                break;
        }
        return result;
    }

    /// <summary>
    /// Static, so the choice holds across scenes and for every TypePrompt.
    /// </summary>
    public static void setWordBank(string lessonName)
    {
        lessonFile = lessonName;
        customLesson = true;
    }

}
