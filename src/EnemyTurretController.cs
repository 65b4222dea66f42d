using UnityEngine;

/*
 * A static turret who fires randomly at a player. Self destructs upon reaching its health.
 */ 
public class EnemyTurretController : ActiveObject
{
    public TurretBoundaryController boundary;
    public TurretGunController gunController;
    ScrapHealth scrap;
    bool respawning;
    public HealthBar healthBar;

    // How high the turret must rise to be in its final position.
    public float positionToGoTo = 1.5f;

    /*
     * Sets the max health of this object using the current game controller's
     * default max for turrets and buildings. Its initial position is under the ground.
     * This assume a consistent ground height.
     */
    void Start()
    {
        // Needs an active object tagged "GameController" whose loader holds the scrap prefab.
        scrap = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.scrapHealth;
        defaultMaxHealh = 100;
        currentHealth = defaultMaxHealh;
        respawnTime = 10.0f;
        // The turret starts below ground and rises before it can target or take its death check.
        respawning = true;
        healthBar.setMaxHealth(defaultMaxHealh);
    }

    /*
     * Checks its target (to fire) and as long as it has health, it keeps firing. When
     * it's destroyed, oh well. It has a whole respawn timer for that reason.
     */
    void Update()
    {
        if (respawning)
        {
            if (transform.position.y < positionToGoTo)
            {
                // Rises 2.5 units a second. From y -2 to 1.5 takes about 1.4 s.
                transform.Translate(new Vector3(0, 2.5f, 0) * Time.deltaTime);
            }
            else
            {
                respawning = false;
            }
        }
        else
        {
            // Health, targeting and death are handled only once the turret has fully risen.
            healthBar.setHealth(currentHealth);
            gunController.targetPlayer = boundary.getTargetedPlayer();
            if (currentHealth <= 0)
            {
                explodeOnDeath();
                // Scrap is dropped 3 units in front of the turret.
                Instantiate(scrap, transform.position + transform.forward * 3, Quaternion.identity);
                // Respawns at y -2, below the ground height the rise code assumes.
                setInactiveAndBeginRespawnTimer(new Vector3(transform.position.x, -2, transform.position.z), transform.rotation);
            }
        }
    }
}
