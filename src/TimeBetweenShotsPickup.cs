using UnityEngine;

/*
 * The bullet reload pickup that gets dropped upon the death of a bot.
 */ 
public class TimeBetweenShotsPickup : TemporaryPickupController
{
    float timeDecrease;
    float maxTimeDecrease;
    void Start()
    {
        // This is the decrease per pickup, and 0.75 is the cap.
        timeDecrease = 0.05f;
        maxTimeDecrease = 0.75f;

        // The parent fades alpha from 1 to 0 over these 5 seconds, then destroys the parent
        // object.
        lifeTime = 5f;
        currentLifetime = lifeTime;

        // The following two fields are unneceessary as it is handled in the parent pickup, but
        // there's no reason for us to not have these plugged in.
        m = GetComponent<Renderer>().material;
        originalColor = m.color;
    }

    public float getTimeDecrease()
    {
        return timeDecrease;
    }

    /*
    * The dropped decrease has a max decrease for safety sake. If the max (25% less time between shots)
    * is acheived, the pickup gets deleted.
    */
    public float getMaxTimeDecrease()
    {
        return maxTimeDecrease;
    }
}
