using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Sits on the "Fade" object: fades its image out when the scene starts, and in (to opaque) before
/// loading another scene.
/// </summary>
public class SceneFader : MonoBehaviour
{
    public Image fadeOutUIImage;
    public float fadeSpeed = 0.8f;

    public enum FadeDirection
    {
        In,
        Out
    }

    void Start()
    {
        StartCoroutine(Fade(FadeDirection.Out));
    }

    private IEnumerator Fade(FadeDirection fadeDirection)
    {
        fadeOutUIImage.CrossFadeAlpha(fadeDirection == FadeDirection.In ? 1 : 0, fadeSpeed, true);
        yield return new WaitForSeconds(fadeSpeed);
    }

    public IEnumerator FadeAndLoadScene(FadeDirection fadeDirection, string sceneToLoad)
    {
        yield return Fade(fadeDirection);
        SceneManager.LoadScene(sceneToLoad);
    }
}
