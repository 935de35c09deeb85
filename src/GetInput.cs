/*
 * Copies inputField's Text into input and returns it; ":(" is returned only when that text is
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetInput : MonoBehaviour
{
    public string input;

    public GameObject inputField;
    public string getText()
    {
        if (inputField.GetComponent<Text>().text != null){
            input = inputField.GetComponent<Text>().text;
            return input;
        }
        return ":(";
    }
}
