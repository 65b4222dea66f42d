using UnityEngine;

public class TractionOrbDamageController : MonoBehaviour
{
    private void OnTriggerStay(Collider other) {

        if(other.CompareTag("Player")) {
            PlayerController player = other.GetComponent<PlayerController>();
            player.setCurrentHealth((int)Mathf.Round(player.getCurrentHealth() - 5));
        }

        if (other.CompareTag("Bot")) {
            BotController bot = other.GetComponent<BotController>();
            bot.setCurrentHealth((int)Mathf.Round(bot.getCurrentHealth() - 5));
        }
    }
}
