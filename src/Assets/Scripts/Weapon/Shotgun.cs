/*
 * Fires a five-pellet fan on each cooldown and spends one ammo per volley, not per pellet. Each
 * pellet is spawned at the fire point with the weapon's rotation turned by a fixed yaw. It carries
 * the modified speed and damage, the colour, the owner and the inherited chargeLevel.
 */
using UnityEngine;

public class Shotgun : Weapon {

    private static float timeBetweenShots = 0.8f;
    private static string weaponName = "Shotgun";

    private ShotgunShotController shot;

    private int bulletDamage;

    public Shotgun() : base(timeBetweenShots, weaponName) {
        bulletSpeed = 12;
        bulletDamage = 10;

        defaultAmmoCount = 10;
        currentAmmoCount = defaultAmmoCount;
    }

    // Start is called before the first frame update
    void Start() {
        shot = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.shotgunShot;
    }

    // Update is called once per frame
    void Update() {
        if(isFiring && timeToFireNextShot <= 0 && currentAmmoCount > 0) {
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
            createManyBullets();
            currentAmmoCount--;
        }

        if (timeToFireNextShot > 0) {
            timeToFireNextShot -= Time.deltaTime;
        }
    }

    private void createBullet(float angle) {
        Quaternion adjustment = Quaternion.Euler(new Vector3(0, angle, 0));
        Quaternion recoilPosition = transform.rotation * adjustment;

        ShotgunShotController bullet = Instantiate(shot, firePoint.position, recoilPosition);
        bullet.setBulletSpeed(bulletSpeed * bulletSpeedMod);
        // Shotgun itself never assigns chargeLevel, so this passes the inherited field exactly as
        // it stands.
        bullet.setChargeSpeed(chargeLevel);
        bullet.setBulletDamage(bulletDamage * bulletDamageMod);
        bullet.setBulletColor(bulletColor);
        bullet.setBulletOwner(weaponOwner);
    }

    /// <summary>
    /// The offsets 20, 10, 0, -10 and -20 degrees make an even 40-degree fan centred on the aim
    /// direction.
    /// </summary>
    private void createManyBullets() {
        createBullet(20);
        createBullet(10);
        createBullet(0);
        createBullet(-10);
        createBullet(-20);
    }
}
