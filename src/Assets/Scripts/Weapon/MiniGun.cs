/*
 * Fires spread shots whose rate ramps up while the trigger is held and cools down after release.
 * Each shot is turned by a random yaw within plus or minus 20 degrees of the weapon's facing. The
 * interval starts at 0.45 seconds, shrinks toward 0.15 while firing and drifts back toward 0.45
 * when idle. timeBetweenShotsMod is not applied to this interval.
 */
using UnityEngine;

public class MiniGun : Weapon {
    private static string weaponName = "Mini Gun";
    private static float maxTimeBetweenShots = 0.45f;
    private static float minimumTimeBetweenShots = 0.15f;

    private float currentTimeBetweenShots;
    private int bulletDamage;

    private float xAxisPositive;
    private float xAxisNegative;

    private MachineGunShotController bullet;

    private float fireRateIncreaseMod = 2.75f;
    private float fireRateDecreaseMod = 0.5f;

    public MiniGun() : base(maxTimeBetweenShots, weaponName) {

    }

    // Start is called before the first frame update
    void Start() {
        currentTimeBetweenShots = maxTimeBetweenShots;
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
        bulletDamage = 10;
        bulletSpeed = 8;

        defaultAmmoCount = 50;
        currentAmmoCount = defaultAmmoCount;

        // spread angle range for each shot
        xAxisPositive = 20;
        xAxisNegative = -20;
    }

    // Update is called once per frame
    void Update() {
        if(isFiring) {
            if (timeToFireNextShot <= 0 && currentAmmoCount > 0) {
                Quaternion spread = Quaternion.Euler(new Vector3(0, Random.Range(xAxisNegative, xAxisPositive), 0));
                Quaternion recoilPosition = transform.rotation * spread;

                MachineGunShotController shot = Instantiate(bullet, firePoint.position, recoilPosition);
                shot.setBulletSpeed(bulletSpeed * bulletSpeedMod);
                shot.setBulletDamage(bulletDamage * bulletDamageMod);
                shot.setBulletColor(bulletColor);
                shot.setBulletOwner(weaponOwner);

                // The interval shrinks only on frames that fire, by 2.75 times that frame's
                // deltaTime. At 60 fps that is about 0.046 s per shot, so seven shots take it from
                // 0.45 to about 0.13, just under the floor, and the next shot clamps it to 0.15.
                if(currentTimeBetweenShots > minimumTimeBetweenShots) {
                    currentTimeBetweenShots -= fireRateIncreaseMod * Time.deltaTime;
                }
                else {
                    currentTimeBetweenShots = minimumTimeBetweenShots;
                }

                timeToFireNextShot = currentTimeBetweenShots;
                currentAmmoCount--;
            }
        }
        else {
            // Recovery runs at 0.5 per second while idle, so going from 0.15 back to 0.45 takes
            // about 0.6 seconds; the last frame's step can carry it slightly past 0.45.
            if(currentTimeBetweenShots < getTimeBetweenShots()) {
                currentTimeBetweenShots += fireRateDecreaseMod * Time.deltaTime;
            }
        }



        if(timeToFireNextShot > 0) {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
