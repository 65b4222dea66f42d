/*
 * Teleports the player, or a bot that is seeking a teleporter, to the paired bottom pad, two units
 * along the object's own forward direction. Both pads are then blocked. This pad's cooldown counts
 * down, with a red tint, only while bottomBoundary reports no player and no bot. When it ends, the
 * original colour returns at full opacity and the pad is usable again.
 */
using UnityEngine;

public class TopTeleportController : MonoBehaviour {
    public BottomTeleportController bottom;
    public TurretBoundaryController bottomBoundary;
    float cooldown;
    public float currentCooldown;
    public bool used;
    Material m;
    Color originalColor;
    void Start() {
        cooldown = 1;
        currentCooldown = cooldown;
        used = false;
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    void Update() {
        if (!bottomBoundary.getTargetedPlayer() && !bottomBoundary.getTargetedBot() && used) {
            if (currentCooldown > 0) {
                m.color = new Color(0.9f, 0f, 0.1f, 0.8f);
                currentCooldown -= Time.deltaTime;
            } else {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 1f);
                currentCooldown = cooldown;
                used = false;
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        moveObjects(other);
    }

    /// <summary>
    /// Also runs on stay, so anything left standing on the pad is moved once the pad becomes
    /// unused.
    /// </summary>
    void OnTriggerStay(Collider other) {
        moveObjects(other);
    }

    void moveObjects(Collider other) {
        if (!used) {
            if (other.CompareTag("Player")) {
                PlayerController player = other.GetComponent<PlayerController>();
                player.transform.position = bottom.transform.position + player.transform.forward * 2f;
                used = true;
                currentCooldown = cooldown;
                bottom.used = true;
                // The bottom pad gets a 3 s cooldown against this pad's 1 s; its own Update counts
                // it down.
                bottom.currentCooldown = 3f;
            } else if (other.CompareTag("Bot")) {
                BotController bot = other.GetComponent<BotController>();
                if (bot.seekingTeleporter) {
                    bot.agent.enabled = false;
                    bot.transform.position = bottom.transform.position + bot.transform.forward * 2f;
                    used = true;
                    currentCooldown = cooldown;
                    bottom.used = true;
                    bottom.currentCooldown = 3f;
                }
            }
        }
    }
}
