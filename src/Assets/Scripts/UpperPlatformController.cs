/*
 * Looks up the player by tag until one exists. Each frame after that, the platform is drawn at
 * alpha 0.1 while the player is below its height, and in its original colour otherwise.
 */
using UnityEngine;

public class UpperPlatformController : MonoBehaviour {
    PlayerController player;
    Material m;
    Color originalColor;

    void Start() {
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    void Update() {
        if (player == null) {
            GameObject found = GameObject.FindGameObjectWithTag("Player");
            if (found == null) {
                return;
            }
            player = found.GetComponent<PlayerController>();
        }
        if (player.transform.position.y < transform.position.y) {
            m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.1f);
        } else {
            m.color = originalColor;
        }
    }
}
