/*
 * Fires one fast, high-damage shot per cooldown while the trigger is held and ammo remains, aimed
 * straight along the weapon's facing. The shot prefab comes from the GameController's loader at
 * Start. Each shot gets the modified speed and damage, collision turned on, the weapon colour and
 * the owner name.
 */
using UnityEngine;

public class Railgun : Weapon {

    private static float timeBetweenShots = 1.5f;
    private static string weaponName = "Railgun";

    private RailgunShotController bullet;

    private int bulletDamage;

    public Railgun() : base(timeBetweenShots, weaponName) {
        bulletSpeed = 35;
        bulletDamage = 25;

        defaultAmmoCount = 5;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start() {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.railgunShot;
    }

    // Update is called once per frame
    void Update() {
        if(isFiring && timeToFireNextShot <= 0 && currentAmmoCount > 0) {
            // The base 1.5 seconds is scaled by the rate modifier, so a mod of 2 allows one shot
            // every 3 seconds.
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;

            RailgunShotController shot = Instantiate(bullet, firePoint.position, transform.rotation);
            shot.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            // Base damage 25 with a damage mod of 1.2 becomes 30.
            shot.setBulletDamage(bulletDamage * bulletDamageMod);
            shot.setBulletCollision(true);
            shot.setBulletColor(bulletColor);
            shot.setBulletOwner(weaponOwner);

            currentAmmoCount--;
        }

        if (timeToFireNextShot > 0) {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
