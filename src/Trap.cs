/*
 * Damages a player-tagged collider that is inside this trigger. It hits either once on entry or
 * repeatedly while the player stays. The trigger callbacks record whether the player is inside and
 * which collider it is. Update then applies the timed damage.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Trap : MonoBehaviour
{
    bool playerInTrap = false;
    public int damage;
    public bool willDamageOverTime;
    public float waitTime;
    float enterTime = 0;
    Collider2D playerCollider;

    private void Update()
    {
        // enterTime starts at zero, so the first timed hit lands right away. Entering at time 10
        // with a waitTime of 1 gives 10 − 0 > 1, so the player is damaged at once and the next hit
        // comes after 11.
        if (willDamageOverTime && playerInTrap && (Time.time - enterTime) > waitTime)
        {
            enterTime = Time.time;
            damagePlayer();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerInTrap = true;
            playerCollider = collision;
            if (!willDamageOverTime)
            {
                damagePlayer();
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Resetting to zero makes the next entry deal its first timed hit immediately again.
            enterTime = 0;
            playerInTrap = false;
        }
    }

    private void damagePlayer()
    {
        // Damage goes to the PlayerScr on the collider stored at entry.
        playerCollider.GetComponent<PlayerScr>().damagePlayer(damage);
    }
}
