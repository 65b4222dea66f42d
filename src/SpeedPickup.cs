using UnityEngine;

/*
 * One of the core pickups, increases the player's speed permanently at the price of agility. Utilized in Level Two.
 */
public class SpeedPickup : PermenantPickupController
{
    //Fields from the base class adjusted for this pickup's purpose.
    public int maxSpeedIncrease = 2;
    public int currentSpeedIncrease = 1;

    void Start()
    {
        // The pickup begins faded and becomes ready after respawnTime seconds.
        spawnTime = respawnTime;

        // The following two fields are unneceessary as it is handled in the parent pickup, but
        // there's no reason for us to not have these plugged in.
        m = GetComponent<Renderer>().material;
        originalColor = m.color;

        // The bar's maximum matches the countdown length.
        boostBar.setMaxBoost(respawnTime);
    }
}
