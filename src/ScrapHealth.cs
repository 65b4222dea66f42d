using UnityEngine;

/*
 * Redundant bastard script.
 */ 
public class ScrapHealth : MonoBehaviour
{
    /// <summary>
    /// Prefab holder for the scrap drop that EnemyTurretController spawns when destroyed.
    /// </summary>
    public ScrapHealthPickup scrapHealthPickup;
}
