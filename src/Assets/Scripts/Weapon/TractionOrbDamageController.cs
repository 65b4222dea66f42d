/*
 * Takes 5 health from any collider tagged Player or Bot on every physics step it stays inside this
 * trigger, so the drain rate follows the fixed timestep.
 */
using UnityEngine;

public class TractionOrbDamageController : MonoBehaviour
{
    private void OnTriggerStay(Collider other) {

        if(other.CompareTag("Player")) {
            PlayerController player = other.GetComponent<PlayerController>();
            player.setCurrentHealth(player.getCurrentHealth() - 5);
        }

        if (other.CompareTag("Bot")) {
            BotController bot = other.GetComponent<BotController>();
            bot.setCurrentHealth(bot.getCurrentHealth() - 5);
        }
    }
}
