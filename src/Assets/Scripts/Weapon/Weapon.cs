/*
 * Holds the state that every weapon behaviour shares: the trigger flag and fire point set through
 * Fire, the cooldown countdown, ammo counts, charge values and the damage, speed and rate
 * multipliers. Subclasses read these fields in their own frame updates to decide when and how to
 * spawn shots. Other code adjusts the weapon through the getters and setters.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
    protected bool isFiring;
    protected Transform firePoint;
    protected Quaternion firePointRotation;

    private float timeBetweenShots;
    private string weaponName;

    protected bool isMaxCharge;

    protected float chargeLevel;
    protected float maxChargeLevel;

    protected float bulletSpeed;
    protected Color bulletColor;

    /// <summary>
    /// Seconds until the next shot is allowed. Subclasses reset it when they fire and count it down
    /// by frame time, so zero or below means ready.
    /// </summary>
    protected float timeToFireNextShot;

    protected float bulletDamageMod;
    protected float bulletSpeedMod;
    protected float timeBetweenShotsMod;

    protected int defaultAmmoCount;
    protected int currentAmmoCount;

    public string weaponOwner;

    /// <summary>
    /// The base interval and name are fixed here and have no setters. Every multiplier starts at 1
    /// so that unmodified weapons use their base stats.
    /// </summary>
    public Weapon(float _timeBetweenShots, string _weaponName) {
        timeBetweenShots = _timeBetweenShots;
        weaponName = _weaponName;

        //base weapon damage, speed and firerate modifiers start at 100%
        bulletDamageMod  = 1f;
        bulletSpeedMod = 1f;
        timeBetweenShotsMod = 1f;
    }

    /// <summary>
    /// Presses or releases the trigger. Subclasses act on isFiring in their next Update, so firing
    /// continues every ready frame until Fire is called again with false.
    /// </summary>
    public void Fire(bool firing, Transform firePoint, Quaternion rotation) {
        isFiring = firing;
        this.firePoint = firePoint;
        firePointRotation = rotation;
    }

    public string getWeaponName() {
        return weaponName;
    }

    public float getTimeBetweenShots() {
        return timeBetweenShots;
    }

    //only used on weapons with charges
    public bool getMaxCharge() {
        return isMaxCharge;
    }

    public float getChargeLevel() {
        return chargeLevel;
    }

    public float getMaxChargeLevel() {
        return maxChargeLevel;
    }

    public float getTimeToNextShot() {
        return timeToFireNextShot;
    }

    public float getBulletSpeed() {
        return bulletSpeed;
    }

    public void setBulletSpeed(float speed) {
        bulletSpeed = speed;
    }

    public void setBulletColor(Color color) {
        bulletColor = color;
    }

    public void setBulletSpeedModifier(float speed) {
        bulletSpeedMod = speed;
    }

    public void setBulletDamageModifier(float damage) {
        bulletDamageMod = damage;
    }

    public void setTimeBetweenShotsModifier(float time) {
        timeBetweenShotsMod = time;
    }

    public float getBulletSpeedModifier() {
        return bulletSpeedMod;
    }

    public float getBulletDamageModifier() {
        return bulletDamageMod;
    }

    public float getTimeBetweenShotsModifier() {
        return timeBetweenShotsMod;
    }

    public int getCurrentAmmo() {
        return currentAmmoCount;
    }

    public int getMaxAmmo() {
        return defaultAmmoCount;
    }

    /// <summary>
    /// The value is not clamped, so it can exceed getMaxAmmo. Subclasses that check ammo fire only
    /// while it is above zero.
    /// </summary>
    public void setCurrentAmmo(int ammo) {
        currentAmmoCount = ammo;
    }

    //used for preventing damage on weapons fired by the owner
    public void setWeaponOwner(string owner) {
        weaponOwner = owner;
    }
}
