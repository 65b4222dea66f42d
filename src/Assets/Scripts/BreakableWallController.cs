using UnityEngine;

public class BreakableWallController : ActiveObject
{
    // Start is called before the first frame update
    void Start()
    {
        defaultMaxHealh = 100;
        currentHealth = defaultMaxHealh;
        respawnTime = 6;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs once per death, because the wall is deactivated in this same frame and its Update
        // stops.
        if (currentHealth <= 0)
        {
            this.explodeOnDeath();
            this.setInactiveAndBeginRespawnTimer(transform.position, transform.rotation); // Turn the wall inactive i.e. not in the scene
        }
    }

    public void setHealth(int health)
    {
        this.currentHealth = health;
    }

    public int getHealth()
    {
        return this.currentHealth;
    }
}
