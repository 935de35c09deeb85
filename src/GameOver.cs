/*
 * Fades in a game-over screen in stages. Start sets the backdrop and two texts fully transparent
 * and hides the two continue buttons. showUI, run as a coroutine, plays a sound and fades in the
 * backdrop, then the title, then the prompt. It then shows both buttons with Yes selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Image gameOverScreen;
    public Text gameOverText;
    public Text continueText;
    public Button yesContinue;
    public Button noContinue;

    // Start is called before the first frame update
    void Start()
    {
        gameOverScreen.canvasRenderer.SetAlpha(0);
        gameOverText.canvasRenderer.SetAlpha(0);
        continueText.canvasRenderer.SetAlpha(0);
        yesContinue.gameObject.SetActive(false);
        noContinue.gameObject.SetActive(false);
    }

    public IEnumerator showUI()
    {
        LevelSoundManager.playSound("game_over");
        // The true argument makes the fades use unscaled time, while the WaitForSeconds pauses
        // still use scaled time.
        gameOverScreen.CrossFadeAlpha(1, 2, true);
        yield return new WaitForSeconds(1);
        gameOverText.CrossFadeAlpha(1, 1, true);
        yield return new WaitForSeconds(.5f);
        continueText.CrossFadeAlpha(1, 1, true);
        yield return new WaitForSeconds(.5f);
        // The buttons appear after the scaled waits add up to two seconds.
        yesContinue.gameObject.SetActive(true);
        noContinue.gameObject.SetActive(true);
        yesContinue.Select();
    }
}
