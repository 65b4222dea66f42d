/*
 * Handles objects leaving the play area's trigger. A player stops its timer and respawns, a bot
 * respawns, and anything else is destroyed unless it is tagged PlayerComponent.
 */
using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController playerController = other.GetComponent<PlayerController>();
            // The timer is stopped and flagged to record before the respawn, and the return keeps
            // the player's object from being destroyed.
            playerController.timer.currentlyActive = false;
            playerController.timer.recordTime = true;
            playerController.killAndRespawnPlayer();
            return;
        }
        if (other.CompareTag("Bot"))
        {
            other.GetComponent<BotController>().killAndRespawnBot();
            return;
        }
        if(!other.CompareTag("PlayerComponent"))
        {
            Destroy(other.gameObject);
        }
    }
}
