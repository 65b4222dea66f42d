using UnityEngine;

/*
 * A script attached to a boundary object (a trigger collider) that is attached to
 * the prefab turret.
 */
public class TurretBoundaryController : MonoBehaviour
{
    PlayerController player;
    BotController bot;

    /*
     * Clears any current players (there should be none).
     */
    void Start()
    {
        player = null;
        bot = null;
    }

    /*
     * Player trigger code to determine if the object with the trigger collider (this object)
     * Is interacting/near a player. Once it detects it, it will sort of lock onto it until
     * it leaves the trigger field. Note that this does not cause the targeting script on the
     * gun controller to make it fire at the player - the gun controller will used this as
     * a trigger to also activate the gun alongside some sort of target tracking (in this case,
     * a player.
     */
    void OnTriggerStay(Collider other)
    {
        // Locks onto player, set the player to be the return player. This returns null by default.
        if (other.CompareTag("Player") && player == null)
        {
            // Only the first player seen is kept. Others inside are ignored until this one is
            // cleared.
            player = other.GetComponent<PlayerController>();
        }

        if (other.CompareTag("Bot") && bot == null)
        {
            // Only the first bot seen is kept, in the same way.
            bot = other.GetComponent<BotController>();
        }
    }

    /*
     * Player trigger code to determine if the object has left its target. This should
     * only happen when the player leaves its trigger object.
     */
    void OnTriggerExit(Collider other)
    {
        // Loses the player, nullifies it. Will cause the gun controller to stop firing.
        if (other.CompareTag("Player") && other.GetComponent<PlayerController>() == player)
        {
            // Clears the target only when the collider leaving is the one being tracked.
            if (player != null)
            {
                player = null;
            }
        }

        if (other.CompareTag("Bot") && other.GetComponent<BotController>() == bot)
        {
            if (bot != null)
            {
                bot = null;
            }
        }
    }

    /*
     * Sends the player to the gun controller (this object). Null is used if it returns
     * noone.
     */
    public PlayerController getTargetedPlayer()
    {
        if (player == null)
        {
            return null;
        }
        return player;
    }

    public BotController getTargetedBot()
    {
        if (bot == null)
        {
            return null;
        }
        return bot;
    }

    /*
     * Another emergency check to see that if the game object the boundary is tracking
     * (generally, the player), is still on (meaning game is active). Resets tracking variable
     * if player is inactive.
     */
    void Update()
    {
        // Drops targets that were deactivated while still inside, such as a dead player or a
        // respawning bot, so they stop being targeted.
        if (player != null && !player.gameObject.activeSelf) player = null;
        if (bot != null && !bot.gameObject.activeSelf) bot = null;
    }
}
