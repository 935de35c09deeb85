/*
 * Shows one save folder name and hands it to LoadListControl when clicked, which makes it the
 * player name and loads that save.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadListButton : MonoBehaviour
{
    [SerializeField]
    private Text myText;

    [SerializeField]
    private LoadListControl loadControl;

    private string myTextString;

    public void SetText(string textString)
    {
        myTextString = textString;
        myText.text = textString;
    }

    public void OnClick()
    {
        loadControl.ButtonClicked(myTextString);
    }
}
