using UnityEngine;

//Dead code at the moment.
public class ScrapSpeedPickup : TemporaryPickupController
{
    public int maxSpeedIncrease;
    public int currentSpeedIncrease;

    // Start is called before the first frame update
    void Start()
    {
        maxSpeedIncrease = 2;
        currentSpeedIncrease = 1;

        lifeTime = 5f;
        // Set after lifeTime so it starts at the full 5 seconds.
        currentLifetime = lifeTime;
    }
}
