using UnityEngine;

// Passive objects are objects that are always moving and that the scene/map is populated with i.e. enemies or dodgeballs
// Active objects are items that player can pickup i.e. power ups or weapons
public class ActiveObject : MonoBehaviour // Base class for active spawned objects
{
    /// <summary>
    /// Far-off position where respawn spawners are created, so they sit outside the play area.
    /// </summary>
    public static Vector3 spawnerDefaultPosition = new Vector3(0.0f, 1000, 0.0f);

    protected float respawnTime;
    private int explosionParticleSpeed = 25;

    public ActiveObjectSpawner activityRespawner;

    protected int currentHealth;
    protected int currentMaxHealth;
    protected int defaultMaxHealh;
    protected bool isAlive;
    public GenericParticle deathParticle;

    string lastDamagedBy;

    /// <summary>
    /// Deactivation comes first so the object leaves the scene this frame. Its own Update stops
    /// while inactive, so the wait is handed to a separately spawned ActiveObjectSpawner.
    /// </summary>
    public void setInactiveAndBeginRespawnTimer(Vector3 position, Quaternion rotation) // This one only uses the ActiveSpawner
    {
        gameObject.SetActive(false); // Make us inactive
        ActiveObjectSpawner IOS = Instantiate(activityRespawner, spawnerDefaultPosition, Quaternion.identity); // Spawn the spawner at the far off away location
        IOS.respawnObject(gameObject, respawnTime, position, rotation); // Call respawn function to start timer and change position and state after timer is up
    }

    public Vector3 selectRespawnPoint()
    {
        // Throws if no object tagged SpawnManager exists or it has no ObjectSpawner.
        ObjectSpawner OS = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<ObjectSpawner>(); // Find respawn manager to get to it's functions so we can randomly select a spawn point for our respawning player
        GameObject[] respawnPointsArray = GameObject.FindGameObjectsWithTag("RespawnPoint"); // Find every GameObject that has the RespawnPoint tag and store them in an array
        return OS.getRespawnPointPosition(respawnPointsArray);
    }

    /// <summary>
    /// Spawns 75 particles. The int overload of Random.Range excludes its upper bound, so yaw is a
    /// whole number from 0 to 359.
    /// </summary>
    public void explodeOnDeath()
    {
        for(int i = 0; i < 75; i++)
        {
            createDeathParticle(new Vector2(Random.Range(-10, -90), Random.Range(0, 360 )));
        }
    }

    /// <summary>
    /// angle.x is pitch and angle.y is yaw. Each particle starts 0.5 units above the pivot, moves
    /// at 25 and lives for 10 seconds.
    /// </summary>
    void createDeathParticle(Vector2 angle)
    {
        Transform parent = gameObject.transform;

        Quaternion particleRotation = Quaternion.Euler(new Vector3(angle.x, angle.y, 0));
        // The object's rotation is applied first, so the random angle is taken relative to the
        // object's facing.
        Quaternion q = parent.rotation * particleRotation; // Stupid math thingy to do Quaternion multiplication
        Vector3 position = new Vector3(parent.position.x, parent.position.y + 0.5f, parent.position.z);
        GenericParticle gp = Instantiate(deathParticle, position, q);
        gp.setSpeed(explosionParticleSpeed);
        gp.setLifetime(10);
    }

    // Getters and setters
    public void setCurrentHealth(int health)
    {
        this.currentHealth = health;
    }

    public int getCurrentHealth()
    {
        return this.currentHealth;
    }

    public int getDefaultMaxHealth()
    {
        return this.defaultMaxHealh;
    }

    public int getCurrentMaxHealth()
    {
        return this.currentMaxHealth;
    }

    public void setCurrentMaxHealth(int health)
    {
        this.currentMaxHealth = health;
    }

    public string getLastDamagedBy()
    {
        return lastDamagedBy;
    }

    public void setLastDamagedBy(string by)
    {
        lastDamagedBy = by;
    }
}
