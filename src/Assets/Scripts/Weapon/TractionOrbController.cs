/*
 * On each physics step, pulls the player and the bot that the linked boundary currently targets
 * toward this orb on the horizontal plane. The pull is an instant velocity change proportional to
 * the flat offset: 0.05 of it for a player and 0.1 for a bot. A target 10 units away therefore
 * gains 0.5 or 1 unit per second of speed per step.
 */
using UnityEngine;

public class TractionOrbController : MonoBehaviour
{
    public TurretBoundaryController tractionBoundary;

    private PlayerController player;
    private BotController bot;

    
    void Start()
    {

    }

    private void FixedUpdate() {

        player = tractionBoundary.getTargetedPlayer();
        bot = tractionBoundary.getTargetedBot();

        if (player != null) {
            Rigidbody playerRig = player.GetComponent<Rigidbody>();  

            Vector2 orbPos = new Vector2(player.transform.position.x, player.transform.position.z);
            Vector2 turretPos = new Vector2(transform.position.x, transform.position.z);

            // Y is zeroed in both points, so height differences never lift or sink the target.
            playerRig.AddForce((new Vector3(turretPos.x, 0, turretPos.y) - new Vector3(orbPos.x, 0, orbPos.y)) * 0.05f, ForceMode.VelocityChange);
        }

        if (bot != null) {
            Rigidbody botRig = bot.GetComponent<Rigidbody>();

            Vector2 botPos = new Vector2(bot.transform.position.x, bot.transform.position.z);
            Vector2 turretPos = new Vector2(transform.position.x, transform.position.z);

            botRig.AddForce((new Vector3(turretPos.x, 0, turretPos.y) - new Vector3(botPos.x, 0, botPos.y)) * 0.1f, ForceMode.VelocityChange);
        }
    }
}
