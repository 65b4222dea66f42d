using UnityEngine;

/*
 * The bullet speed pickup that gets dropped upon the death of a bot.
 */ 
public class BulletSpeedPickup : TemporaryPickupController
{
    float speedIncrease;
    float maxSpeedIncrease;
    void Start()
    {
        // This is the increase per pickup, and 1.5 is the cap.
        speedIncrease = 0.1f;
        maxSpeedIncrease = 1.5f;

        // The parent fades alpha from 1 to 0 over these 5 seconds, then destroys the parent
        // object.
        lifeTime = 5f;
        currentLifetime = lifeTime;

        // The following two fields are unneceessary as it is handled in the parent pickup, but
        // there's no reason for us to not have these plugged in.
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    public float getSpeedIncrease()
    {
        return speedIncrease;
    }

    /*
    * The dropped increase has a max increase for safety sake. If the max (50% more speed) is acheived,
    * the pickup gets deleted.
    */
    public float getMaxSpeedIncrease()
    {
        return maxSpeedIncrease;
    }
}
