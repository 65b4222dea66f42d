/*
 * Wraps a BulletSpeedPickup reference; BotController spawns this when a Railgun bot dies.
 */
using UnityEngine;

public class BulletSpeed : MonoBehaviour
{
    public BulletSpeedPickup bulletSpeed;
}
