using UnityEngine;

/*
 * Simply does damage to players but does not affect bots.
 */
public class UnbreakableWallDamageBoundary : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay runs once per physics step. At the default 0.02 s step this costs 50
        // health a second.
        if (other.CompareTag("Player"))
        {
            PlayerController player = other.GetComponent<PlayerController>();
            // Damage over time
            player.setCurrentHealth(player.getCurrentHealth() - 1);
        }
    }
}
