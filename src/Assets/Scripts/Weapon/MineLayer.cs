/*
 * Drops mines while the trigger is held, at most one per cooldown and only while ammo remains,
 * using the mine prefab taken from the GameController's loader at Start. Each mine is spawned
 * unrotated at the fire point, deals no direct hit damage and carries the modified damage as its
 * cluster damage instead.
 */
using UnityEngine;

public class MineLayer : Weapon {

    private MineController mine;

    private float bulletDamage;
    private float armTime;

    private static float timeBetweenShots = 3f;
    private static string weaponName = "Mine Layer";

    public MineLayer() : base(timeBetweenShots, weaponName) {    
        bulletDamage = 10f;
        bulletSpeed = 10f;
        armTime = 1f;

        defaultAmmoCount = 5;
        currentAmmoCount = defaultAmmoCount;
    }

    void Start() {
        mine = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.mine;
    }

    void Update() {
        if(isFiring && timeToFireNextShot <= 0 && currentAmmoCount > 0) {
            // The base 3 seconds is scaled by timeBetweenShotsMod, so a mod of 0.5 gives one mine
            // every 1.5 seconds.
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
            MineController bullet = Instantiate(mine, firePoint.position, Quaternion.identity);
            bullet.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            bullet.setArmTime(armTime);
            bullet.setBulletDamage(0);
            bullet.setBulletColor(bulletColor);
            bullet.setBulletCollision(false);
            bullet.setClusterDamage(bulletDamage * bulletDamageMod);
            bullet.setBulletOwner(weaponOwner);
            currentAmmoCount--;
        }

        if(timeToFireNextShot > 0) {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
