/*
 * Saves the player found on the object named "Player 1", then has SaveGame load the saved game to
 * leave the battle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ExitBattle : MonoBehaviour
{
    int currentSceneIndex;
    BattlePlayer battlePlayer;

    
    public void LoadSideScroller(){
       var player1 = GameObject.Find("Player 1");
       battlePlayer = player1.GetComponent<BattlePlayer>();
       battlePlayer.savePlayer();
       SaveGame.loadGame();
    }
}
