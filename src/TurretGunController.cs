/*
 * Arms a turret with one weapon picked at random from four and fires it while a target player is
 * set. EnemyTurretController assigns the target every frame from its boundary, so this class only
 * reads it. Update aims when the turret sits above the player, passes the firing flag to the
 * weapon, and refills an empty magazine.
 */
using UnityEngine;

public class TurretGunController : MonoBehaviour
{
    public PlayerController targetPlayer;
    public Transform firePoint;
    private bool isFiring;
    private MachineGun machineGun;
    private Shotgun shotgun;
    private Railgun railgun;
    private MiniGun minigun;

    public Weapon weapon;

    private Weapon[] weapons;

    void Start()
    {
        targetPlayer = null;
        isFiring = false;

        machineGun = (MachineGun)gameObject.AddComponent(typeof(MachineGun));
        railgun = (Railgun)gameObject.AddComponent(typeof(Railgun));
        minigun = (MiniGun)gameObject.AddComponent(typeof(MiniGun));
        shotgun = (Shotgun)gameObject.AddComponent(typeof(Shotgun));

        weapons = new Weapon[] { machineGun, shotgun, railgun, minigun };

        // Random.Range with int bounds excludes the upper bound, so indices 0 through 3 can each
        // be chosen.
        weapon = weapons[Random.Range(0, weapons.Length)];
        weapon.setBulletColor(new Color(1, 0, 0));
        weapon.setWeaponOwner("Turret");
    }

    void Update()
    {
        /*
         * Uses the ray length as an indicator whether a player is within
         * shooting range of the turret.
         */
        if (targetPlayer != null)
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward) * Vector3.Distance(firePoint.position, targetPlayer.transform.position);
            Debug.DrawRay(firePoint.position, forward, Color.red);
            print("player minis turret " + (targetPlayer.transform.position.y - transform.position.y));
            print("turret minus player " + (transform.position.y - targetPlayer.transform.position.y));
            // Turns toward the player only when the turret is higher; otherwise it keeps its
            // current facing but still fires.
            if (transform.position.y - targetPlayer.transform.position.y > 0)
            {
                transform.LookAt(targetPlayer.transform.position);
            }
            isFiring = true;
        }
        else
        {
            isFiring = false;
        }

        weapon.Fire(isFiring, firePoint, transform.rotation);

        // Refilling at zero keeps the weapon firing with no end.
        if (weapon.getCurrentAmmo() == 0)
        {
            weapon.setCurrentAmmo(weapon.getMaxAmmo());
        }
    }
}
