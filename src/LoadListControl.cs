using UnityEngine;
using System.IO;

/// <summary>
/// Builds one button per folder in saves. Each folder name is a player name.
/// </summary>
public class LoadListControl : MonoBehaviour
{
    [SerializeField]
    private GameObject buttonTemplate;

    // Start is called before the first frame update
    void Start()
    {

        //Instantiate
        // Made if missing, as on a first run before any save, so that listing it cannot fail.
        var Info = Directory.CreateDirectory(Application.persistentDataPath + "/saves/");
        // Only top-level folders are listed, so nested auto saves get no button.
        var folders = Info.GetDirectories();
        foreach (var folder in folders)
        {
            GameObject newButton = Instantiate(buttonTemplate);
            newButton.SetActive(true);
            newButton.GetComponent<LoadListButton>().SetText(folder.Name);
            newButton.transform.SetParent(buttonTemplate.transform.parent, false);
        }
    }
    public void ButtonClicked(string loadName)
    {
        SaveGame.setPlayerName(loadName);
        SaveGame.loadGame();
    }
}
