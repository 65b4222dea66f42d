/*
 * A Weapon that fires CannonShotController projectiles from a small magazine. The constructor
 * passes the static fire interval and name to the base, Start fetches the projectile prefab from
 * the GameController's loader, and Update spawns one shot per interval while firing is on and ammo
 * remains, counting the interval down by frame time.
 */
using UnityEngine;

public class Cannon : Weapon
{
    /*
     * Sets the time between shots and weapon name during construction.
     * Else, acts like every weapon.
     */ 
    public Cannon() : base(timeBetweenShots, weaponName)
    {
        //Parent class override on instantiation.
        bulletSpeed = 35.0f;
        bulletDamage = 0.0f;
        defaultAmmoCount = 3;
        currentAmmoCount = defaultAmmoCount;
    }

    /// <summary>
    /// Static so the base constructor call can read them; their initializers run before any
    /// instance is built.
    /// </summary>
    private static float timeBetweenShots = 3.0f;
    private static string weaponName = "Cannon"; 
    private CannonShotController cannonShot;
    private float bulletDamage;

    void Start()
    {
        cannonShot = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.cannonShot;
    }

    void Update()
    {
        if (isFiring == true && timeToFireNextShot <= 0 && currentAmmoCount > 0)
        {
            // Example: with a 1.25 modifier the next shot waits 3.0 * 1.25 = 3.75 seconds.
            timeToFireNextShot = (getTimeBetweenShots() * timeBetweenShotsMod);
            CannonShotController newProjectile = Instantiate(cannonShot,
                firePoint.position,
                transform.rotation);

            newProjectile.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            newProjectile.setBulletDamage(bulletDamage * bulletDamageMod);
            newProjectile.setBulletColor(bulletColor);
            newProjectile.setBulletOwner(weaponOwner);
            // After three shots the count hits zero and the shot condition fails until something
            // sets the ammo again.
            currentAmmoCount -= 1;
        }
        if (timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
