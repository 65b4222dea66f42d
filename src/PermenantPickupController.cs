using UnityEngine;

/*
 * Parent class to all permenant pickups. Currently: Health, max health, and speeds. 
 */ 
public class PermenantPickupController : MonoBehaviour
{
    public Material m;

    /*
     * The pickup's default color, which is also usually overridden by a parent
     * pickup controller.
     */
    public Color originalColor;

    /*
     * The pickup has a respawn time in the general case. Time the pickup has to be inactive.
     */
    public float respawnTime;

    //tracks the initial spawntime.
    protected float spawnTime;

    /*
     * Default spawner position, placed at a height of 1000 where no tile or navigation
     * is expected to be.
     */
    public static Vector3 spawnerDefaultPosition = new Vector3(0, 1000, 0);

    public ActiveObjectSpawner activityRespawner;

    public BoostBar boostBar;

    /*
     * Whether the pickup is ready to pick up - is either "faded out" (aka, no longer active/cool down)
     * or on full alpha (meaning it is active to pick up).
     */
    private bool readyForPickup;

    /*
     * We can attach further update methods on the child scripts, such as the boost pickup
     * needing to track time, hence the abstraction and separation of logic.
     */
    void Update()
    {
        // Spin rates are in degrees per second.
        transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);

        checkForRespawn();
    }

    /*
     * Sets the pickup to fade out automatically, which will gradually restore it to its opaque
     * original state (denoting readiness for pickup).
     */
    public void setPickupInactiveAndRespawn()
    {
        // Restarts the full countdown. The next checkForRespawn call fades the pickup.
        readyForPickup = false;
        spawnTime = respawnTime;
    }

    /*
     * Alpha transparency code to indicate whether the pickup is ready or not.
     */
    public void checkForRespawn()
    {
        // The bar shows the remaining seconds and reads 0 while the pickup is ready.
        boostBar.setBoost(spawnTime);

        // readyForPickup starts false, so every pickup begins on cooldown from whatever spawnTime
        // its subclass set. A spawnTime of 0 makes it ready on the first frame.
        if(readyForPickup == false)
        {
            if (spawnTime > 0)
            {
                // Stays at 0.1 alpha for the whole countdown, with no gradual fade.
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.1f);
                readyForPickup = false;
                spawnTime -= Time.deltaTime;

            }
            else
            {
                m.color = originalColor;
                readyForPickup = true;
                // Clamped to 0 so the bar never shows a negative time.
                spawnTime = 0f;
            }
        }
       }

    public bool isReadyForPickup()
    {
        return readyForPickup;
    }
}
