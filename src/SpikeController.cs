using UnityEngine;

/*
 * A script for spike traps.
 */ 
public class SpikeController : MonoBehaviour
{
    /*
     * Player collision code to see if the spike has actually hit the player (and not a bot
     * or wall or whatever is not the player).
     */
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerController player = collision.gameObject.GetComponent<PlayerController>();
            // Boosting is cancelled before damage and knockback are applied.
            player.setTryingToBoost(false);
            // Damage grows with speed. A tracked velocity of 5 costs 20 health.
            player.setCurrentHealth(player.getCurrentHealth() - (15 + player.getTrackedVelocity()));
            // The push goes opposite the player's facing and is clamped to -10..0. A velocity of 3
            // gives -6, 5 or more gives -10, and a negative velocity gives no push.
            player.getRigidBody().AddForce(player.transform.forward * Mathf.Clamp(-(2 * player.getTrackedVelocity()), -10, 0), ForceMode.Impulse);
        }
    }
}
