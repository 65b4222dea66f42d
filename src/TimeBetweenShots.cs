/*
 * Wraps a TimeBetweenShotsPickup reference; a dying Machine Gun bot spawns this.
 */
using UnityEngine;

public class TimeBetweenShots : MonoBehaviour
{
    public TimeBetweenShotsPickup timeBetweenShots;
}
