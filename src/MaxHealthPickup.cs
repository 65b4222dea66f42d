using UnityEngine;

/*
 * The main MAX HEALTH pickup, which is fixed and not dependent on pickups to provide temporary
 * max health during the game.
 */ 
public class MaxHealthPickup : PermenantPickupController
{
    //All of these fields aren't utilized in the game.
    public int maxHealthIncrease;
    public int healthIncrease;

    void Start()
    {
        // These values are set on every Start and replace inspector values.
        maxHealthIncrease = 50;
        healthIncrease = 25;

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
