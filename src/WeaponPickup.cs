using UnityEngine;

//Deprecated script.
public class WeaponPickup : PermenantPickupController
{
    public int weaponIndex;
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
