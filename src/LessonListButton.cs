/*
 * A list entry that shows a lesson file name. On click it passes that name to LessonListControl,
 * then calls MainMenu.switchNew, which toggles the new-game menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LessonListButton : MonoBehaviour
{
    [SerializeField]
    private Text myText;

    [SerializeField]
    private LessonListControl lessonControl;

    [SerializeField]
    private MainMenu menuControl;

    private string myTextString;

    public void SetText(string textString)
    {
        myTextString = textString;
        myText.text = textString;
    }

    public void OnClick()
    {
        Debug.Log("Lesson Button Clicked");
        lessonControl.ButtonClicked(myTextString);
        menuControl.switchNew();
    }
}
