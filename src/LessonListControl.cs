/*
 * Builds one button per file in the Lessons folder under persistentDataPath by cloning a template
 * and placing it beside that template. When a button is chosen, its file name goes to Main and
 * TypePrompt as their word bank.
 */
using UnityEngine;
using System.IO;

public class LessonListControl : MonoBehaviour
{
    [SerializeField]
    private GameObject buttonTemplate;

    // Start is called before the first frame update
    void Start()
    {
        //create directory if it does not exist
        if (!Directory.Exists(Application.persistentDataPath + "/Lessons/")) {
            // Created first so that GetFiles below has a folder to list on a first run.
            Directory.CreateDirectory(Application.persistentDataPath + "/Lessons/");
        }
        //Instantiate
        var Info = new DirectoryInfo(Application.persistentDataPath + "/Lessons/");
        var fileInfo = Info.GetFiles();
        foreach(var file in fileInfo)
        {
            GameObject newButton = Instantiate(buttonTemplate);
            newButton.SetActive(true);
            newButton.GetComponent<LessonListButton>().SetText(file.Name);
            // Passing false keeps the clone's local values instead of its world position, so the
            // shared parent's layout places it next to the template.
            newButton.transform.SetParent(buttonTemplate.transform.parent, false);
        }
    }

    public void ButtonClicked(string lessonName)
    {
        Main.setWordBank(lessonName);
        TypePrompt.setWordBank(lessonName);
    }
}
