using UnityEngine;

/*
 * Unimprovable starter default weapon. Low damage, fast speed, and balanced in many other respects.
 */ 
public class MachineGun : Weapon
{
    /// <summary>
    /// These are static so they can be passed to the base constructor before instance fields exist.
    /// </summary>
    private static float timeBetweenShots = 0.20f; 
    private static string weaponName = "Machine Gun";
    private MachineGunShotController bullet;
    private float bulletDamage;

    /*
     * Sets the time between shots and weapon name during construction.
     * Else, acts like every weapon.
     */
    public MachineGun() : base(timeBetweenShots, weaponName)
    {
        bulletSpeed = 10.0f;
        bulletDamage = 10.0f;
        // Update never spends ammo, so this count never limits firing.
        defaultAmmoCount = 1;
        currentAmmoCount = defaultAmmoCount;
    }

    void Start()
    {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
    }

    void Update()
    {
        if (isFiring == true && timeToFireNextShot <= 0)
        {
            // The cooldown is 0.20 s times the modifier. A modifier of 1.5 gives 0.30 s.
            timeToFireNextShot = (getTimeBetweenShots() * timeBetweenShotsMod);
            MachineGunShotController newProjectile = Instantiate(bullet,
                firePoint.position, 
                transform.rotation);

            newProjectile.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            newProjectile.setBulletDamage(bulletDamage * bulletDamageMod);
            newProjectile.setBulletColor(bulletColor);
            newProjectile.setBulletOwner(weaponOwner);

        }
        // The cooldown only counts down while positive. A shot fires on the first frame at zero or
        // below.
        if(timeToFireNextShot > 0)
        {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
