using UnityEngine;

/*
 * Unused code, this is largely the baseline for what that pickup was.
  */
public class TemporarySpeedPickup : PermenantPickupController
{
    public int speedIncrease = 3;
    public int duration = 10;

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
