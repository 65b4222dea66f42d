using UnityEngine;

/*
 * A completely unnecessary script now that permenant pickups are general as hell.
 */ 
public class HealPickup : PermenantPickupController
{
    /*
     * See MaxHealthPickup for commonly used methods. Currently unused and all of it
     * uses the defaults.
     */
    public int healthRestore = 20;

    void Start()
    {
        // Starting at respawnTime means a new pickup begins faded and only becomes ready after the
        // full countdown.
        spawnTime = respawnTime;

        // The following two fields are unneceessary as it is handled in the parent pickup, but
        // there's no reason for us to not have these plugged in.
        m = GetComponent<Renderer>().material;
        // The parent's Update reads m, so every subclass must set it in Start.
        originalColor = m.color;

        // The bar's maximum matches the countdown, so it empties as the pickup becomes ready.
        boostBar.setMaxBoost(respawnTime);
    }
}
