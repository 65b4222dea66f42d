/*
 * Wraps a BulletDamagePickup reference; BotController spawns this when a Shotgun bot dies.
 */
using UnityEngine;

public class BulletDamage : MonoBehaviour
{
    public BulletDamagePickup bulletDamage;
}
