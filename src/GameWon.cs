/*
 * Fades in a victory screen in stages and offers two exits. Start hides the screen's five visual
 * parts and both buttons. showUI, run as a coroutine, writes the saved player name and the current
 * score into the texts, then fades each element in. The buttons are shown last. restartGame
 * returns to the main menu scene, and goToBegining hands off to SaveGame.restartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GameWon : MonoBehaviour
{
    public Image gameWonScreen;
    public Text gameWonText;
    public Text continueText;
    public Button yesContinue;
    public Button noContinue;
    public Text flavorText;
    public Text scoreText;

    // Start is called before the first frame update
    void Start()
    {
        gameWonScreen.canvasRenderer.SetAlpha(0);
        gameWonText.canvasRenderer.SetAlpha(0);
        continueText.canvasRenderer.SetAlpha(0);
        flavorText.canvasRenderer.SetAlpha(0);
        scoreText.canvasRenderer.SetAlpha(0);
        yesContinue.gameObject.SetActive(false);
        noContinue.gameObject.SetActive(false);
    }

    public IEnumerator showUI()
    {
        Debug.Log("the player's name is " + SaveGame.getPlayerName());
        // The texts are filled in before any fade starts, so they never show stale values.
        gameWonText.text = "Fantastic job, " + SaveGame.getPlayerName() + "!";
        scoreText.text = "Score: " + ScoreManager.getScore();

        // The backdrop fades over two seconds, and the next texts start after one second, so they
        // overlap the fade.
        gameWonScreen.CrossFadeAlpha(1, 2, true);
        yield return new WaitForSeconds(1);
        gameWonText.CrossFadeAlpha(1, 1, true);
        yield return new WaitForSeconds(.5f);
        flavorText.CrossFadeAlpha(1, 1, true);
        yield return new WaitForSeconds(.5f);

        scoreText.CrossFadeAlpha(1, 1, true);
        yield return new WaitForSeconds(.5f);

        continueText.CrossFadeAlpha(1, 1, true);
        yield return new WaitForSeconds(.5f);
        // The buttons appear once the scaled waits reach three seconds (1 + 0.5 × 4), with Yes
        // selected for keyboard use.
        yesContinue.gameObject.SetActive(true);
        noContinue.gameObject.SetActive(true);
        yesContinue.Select();
    }

    public void restartGame()
    {
        // Loads the scene by name; the scene must be in the build settings.
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// The player's save is deleted before loading, so the game starts over at the first level.
    /// </summary>
    public void goToBegining()
    {
        SaveGame.restartGame();
    }
}
