/*
 * Keeps one enemy's hit points and alive flag; a hit reaching zero or below clears isAlive but
 * leaves currHP unchanged.
 */
using UnityEngine;

public class BattleEnemy : MonoBehaviour
{
    public int xpDrop;
    public bool isAlive = true;
    public int currHP;

    public Animator animator;

    public void enemyDmg(int dmg)
    {
        if ((currHP - dmg) <= 0)
        {
            Debug.Log("Enemy has died");
            isAlive = false; 
        }
        else
        { currHP -= dmg; }

    }
}
