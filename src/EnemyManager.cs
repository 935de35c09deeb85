/*
 * Takes the child count of enemyParent at Start as the enemies left; defeatEnemy lowers it, and
 * bossReady holds when exactly one remains.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{

    public GameObject enemyParent;

    private int enemyCount;

    public void defeatEnemy()
    {
        enemyCount--;
    }

    public bool bossReady() {
        
        if (enemyCount == 1) {return true;}
        else{return false;}
    }

    private void Start(){
        enemyCount = enemyParent.transform.childCount;
    }
}
