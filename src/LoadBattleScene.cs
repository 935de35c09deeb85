using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadBattleScene : MonoBehaviour
{
    GameObject enemyManagerGO;
    EnemyTransition enemyTrans;
    EnemyManager enemyManager;
    EnemySet enemySet;
    UniqueID uniqueID;


    void Start(){
        // Start and OnTriggerEnter2D both tolerate a missing EnemySet.
        uniqueID = GetComponent<UniqueID>(); //Unique id script
        enemySet = FindObjectOfType<EnemySet>(); //Keeps track of which enemies have been defeated by keeping their id
        enemyManagerGO = GameObject.FindWithTag("EnemyMngr"); //Enemy manager game object tag
        enemyTrans = enemyManagerGO.GetComponent<EnemyTransition>();// Class that contains the three enemy prefabs
        enemyManager = enemyManagerGO.GetComponent<EnemyManager>();

        if(enemySet!=null)
        {
            if(enemySet.enemies.Contains(uniqueID.ID)){ //if defeated enemy is stored in enemySet, make them unrenderable and invisible
                // With its collider off, a defeated enemy cannot start another battle.
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Animator>().enabled = false;
                transform.rotation = new Quaternion(-180,0,0,0);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) //Enter battle scene
    {
        // The player collider must carry PlayerScr. A dead player never starts a battle.
        if (collision.CompareTag("Player") && collision.GetComponent<PlayerScr>().health>0) //check whether the player has died
        {
            GetEnemyFromScene(this.gameObject);
            // The id is recorded before the autosave so the saved state already marks this enemy
            // as defeated.
            if(enemySet!=null)
            {
                enemySet.enemies.Add(GetComponent<UniqueID>().ID);
            }
            SaveGame.autoSave("battle"); //Maintain current scene so you can go back
            FindObjectOfType<SceneFader>().StartCoroutine(FindObjectOfType<SceneFader>().FadeAndLoadScene(
            SceneFader.FadeDirection.In, "BattleScene")); ////Loading the battle scene
        }
    }

    /// <summary>
    /// Tells EnemyTransition which prefab the battle scene spawns. Any other tag leaves the
    /// previous choice.
    /// </summary>
    string GetEnemyFromScene(GameObject thisGO){
        if(thisGO.CompareTag("Bot")){
            enemyTrans.setCurrEnemy("Bot");
        }
        if(thisGO.CompareTag("Bug")){
            enemyTrans.setCurrEnemy("Bug");
        }
        if(thisGO.CompareTag("Boss")){
            enemyTrans.setCurrEnemy("Boss");
            return "Boss";
        }
        return "not a boss";
    }
}
