using UnityEngine;

/*
 * A spinning turret controller.
 */ 
public class SpinTurretController : ActiveObject
{
    public bool clockwise = true;
    public float rotationSpeed = 0.75f;
    public float heightValue = 1.0f;
    public HealthBar healthBar;

    /*
     * Sets the max health of this object and begins spinning - it is currently not attached
     * to a player trigger controller.
     */
    void Start()
    {
        defaultMaxHealh = 100;
        currentHealth = defaultMaxHealh;
        respawnTime = 5.0f;
        healthBar.setMaxHealth(defaultMaxHealh);
        // The turret starts rising and neither spins nor checks health until it reaches
        // heightValue.
        respawning = true;

    }

    /*
     * Rotates and destroys the object on zero health. Nothing terribly hard.
     */
    int rotationMod;
    bool respawning;
    void Update()
    {
        if (respawning)
        {
            if (transform.position.y < heightValue)
            {
                // Rises 2 units a second.
                transform.Translate(new Vector3(0, 2, 0) * Time.deltaTime);
            }
            else
            {
                respawning = false;
            }
        }
        else
        {
            rotationMod = clockwise == true ? 1 : -1;

            // The rotation is applied per frame, not scaled by Time.deltaTime. At 60 frames a
            // second, 0.75 gives 45 degrees a second.
            transform.Rotate(new Vector3(0, rotationSpeed * rotationMod, 0));
            healthBar.setHealth(currentHealth);

            if (currentHealth <= 0)
            {
                explodeOnDeath();
                // Respawns at y -2.
                setInactiveAndBeginRespawnTimer(new Vector3(transform.position.x, -2, transform.position.z), transform.rotation);
            }
        }


    }
}
