/*
 * Shows and hides five on-screen battle texts by toggling each one's Text component. Start hides
 * them all, and each Display method turns one text on. Each coroutine waits a fixed number of
 * seconds and then turns its text off again, so a caller has to run it through StartCoroutine. The
 * damage versions first write the amount with a leading minus sign. The player-turn text is the
 * exception: it has no timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattlePopUps : MonoBehaviour
{
    public GameObject enemyTurnPU;
    public GameObject playerTurnPU;
    public GameObject perfectPU;
    public GameObject enemyDmgPU;
    public GameObject playerDmgPU;

    // Start is called before the first frame update
    void Start()
    {
        // Hidden at load so no pop-up shows before its Display call runs.
        playerTurnPU.GetComponent<Text>().enabled = false;
        enemyTurnPU.GetComponent<Text>().enabled = false;
        perfectPU.GetComponent<Text>().enabled = false;
        
        playerDmgPU.GetComponent<Text>().enabled = false;
        enemyDmgPU.GetComponent<Text>().enabled = false;
    }

    /// <summary>
    /// The player turn pop-up stays up until DisplayEnemyTurnPU hides it.
    /// </summary>
    public void DisplayPlayerTurnPU()
    {
        playerTurnPU.GetComponent<Text>().enabled = true;
    }

    public IEnumerator DisplayEnemyTurnPU()
    {
        // Hides the player-turn text first, since DisplayPlayerTurnPU never turns it off itself.
        playerTurnPU.GetComponent<Text>().enabled = false;
        enemyTurnPU.GetComponent<Text>().enabled = true;
        // The enemy-turn banner lasts half a second, half as long as the perfect and player-damage
        // pop-ups.
        yield return new WaitForSeconds(.5f);
        enemyTurnPU.GetComponent<Text>().enabled = false;
    }

    public IEnumerator DisplayPerfectPU()
    {
        perfectPU.GetComponent<Text>().enabled = true;
        yield return new WaitForSeconds(1.0f);
        perfectPU.GetComponent<Text>().enabled = false;
    }
    public IEnumerator DisplayPlayerDmgPU(int dmg)
    {
        // For example, dmg 12 shows "-12"; the text is set before enabling so the old number never
        // flashes.
        playerDmgPU.GetComponent<Text>().text = "-" + dmg.ToString();
        playerDmgPU.GetComponent<Text>().enabled = true;
        yield return new WaitForSeconds(1.0f);
        playerDmgPU.GetComponent<Text>().enabled = false;
    }
    public IEnumerator DisplayEnemyDmgPU(int dmg)
    {
        enemyDmgPU.GetComponent<Text>().text = "-" + dmg.ToString();
        enemyDmgPU.GetComponent<Text>().enabled = true;
        yield return new WaitForSeconds(.5f);
        enemyDmgPU.GetComponent<Text>().enabled = false;
    }
}
