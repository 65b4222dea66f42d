/*
 * Gives a spawn point the boundary check that ObjectSpawner reads for occupancy.
 */
using UnityEngine;

public class RespawnContainer : MonoBehaviour {
    public TurretBoundaryController respawnCheck;
}
