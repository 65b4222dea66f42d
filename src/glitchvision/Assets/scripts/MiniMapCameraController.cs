/*
 * Keeps a top-down minimap camera over the player.
 */
using UnityEngine;

public class MiniMapCameraController : MonoBehaviour
{
    Transform player;

    // Update is called once per frame
    void Update()
    {
        // It searches for the Player tag each frame until a player is found, so a player spawned
        // later is still picked up.
        if (player == null)
        {
            GameObject found = GameObject.FindGameObjectWithTag("Player");
            if (found != null)
            {
                player = found.transform;
            }
        }
    }

    /// <summary>
    /// LateUpdate runs after the player has moved this frame. The camera keeps its own height and
    /// always looks straight down.
    /// </summary>
    void LateUpdate() 
    {
        if (player != null)
        {
            // Make the camera follow the player
            Vector3 newPosition = player.position;
            newPosition.y = transform.position.y;
            transform.position = newPosition;
            transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        }
    }
}
