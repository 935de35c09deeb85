using UnityEngine;

public class EnemyTransition : MonoBehaviour
{
    // We have two classes: EnemyTransition and EnemyManager
    // Enemy transition only exists to pass on which enemy we are going to be
    // fighting into the battle scene as thats where this EnemyTransition 
    // objects main function lies.
    // EnemySet isn't coupled with this class, but it is the complimentary to 
    // this class
    private string currEnemy; 
    public GameObject botPrefab;
    public GameObject bugPrefab;
    public GameObject bossPrefab;

    /// <summary>
    /// Accepts only Bug, Bot and Boss, case-sensitively; anything else keeps the previous enemy.
    /// These strings must match Main.setEnemyPrefab and LoadBattleScene.
    /// </summary>
    public void setCurrEnemy(string name)
    {
        switch (name)
        {
            case "Bug":
                currEnemy = "Bug";
                break;
            case "Bot":
                currEnemy = "Bot";
                break;
            case "Boss":
                currEnemy = "Boss";
                break;
            default:
                Debug.Log("Incorrect enemy type");
                break;
        }
    }

    /// <summary>
    /// Null until a valid name is set.
    /// </summary>
    public string getCurrEnemy(){
        return currEnemy;
    }

}
