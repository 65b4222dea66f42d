using UnityEngine;

/*
 * Used rarely - includes both max health increase and health increase in an instance sort of way.
 * Refill with a cap, etc. Dropped upon bot destruction.
 */ 
public class ScrapHealthPickup : TemporaryPickupController
{
    public int maxHealthIncrease;
    public int healthIncrease;

    void Start()
    {
        // These values are set on every Start and replace inspector values.
        maxHealthIncrease = 100;
        healthIncrease = 10;

        // The parent fades alpha from 1 to 0 over these 5 seconds, then destroys the parent
        // object.
        lifeTime = 5f;
        currentLifetime = lifeTime;


        // The following two fields are unneceessary as it is handled in the parent pickup, but
        // there's no reason for us to not have these plugged in.
        m = GetComponent<Renderer>().material;
        // The parent's Update reads m, so every subclass must set it in Start.
        originalColor = m.color;
    }
}
