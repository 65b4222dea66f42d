using UnityEngine;
using UnityEngine.AI;

/*
 * Specific version of a gun controller with randomized weapons.
 * Fires a ray indicator which will show on screen when the bot is in focus.
 */ 

public class BotGunController : MonoBehaviour
{
    /// <summary>
    /// BotController sets this every frame from its shooting boundary. Null stops firing.
    /// </summary>
    public PlayerController targetPlayer;
    public Transform firePoint;
    private Weapon[] weapons;

    public Weapon activeWeapon;
    private Weapon machineGun;
    private Shotgun shotgun;
    private Railgun railgun;

    private bool isFiring;

    void Start()
    {
        targetPlayer = null;
        isFiring = false;

        // Each weapon is added as a component on this object, but only activeWeapon receives Fire
        // calls.
        machineGun = (MachineGun)gameObject.AddComponent(typeof(MachineGun));
        shotgun = (Shotgun)gameObject.AddComponent(typeof(Shotgun));
        railgun = (Railgun)gameObject.AddComponent(typeof(Railgun));

        weapons = new Weapon[] { machineGun, shotgun, railgun };
        /*
         * The bot spawns with a random weapon each time he respawns.
         */
        activeWeapon = weapons[Random.Range(0, weapons.Length)];
        activeWeapon.setBulletColor(new Color(1, 0, 0));
        // Bot shots do half damage and wait 1.25 times as long. A machine gun's 0.20 s becomes
        // 0.25 s.
        activeWeapon.setBulletDamageModifier(0.5f);
        activeWeapon.setTimeBetweenShotsModifier(1.25f);
        activeWeapon.setWeaponOwner("Bot");
    }

    void Update()
    {
        /*
         * Uses the ray length as an indicator whether a player is within
         * shooting range of the bot. Currently, we can change the weapons
         * so that there is a different speed/damage/shot speed depending
         * on which gun is being utilized.
         */
        if (targetPlayer != null)
        {
            Vector3 forward = transform.TransformDirection(Vector3.forward) * Vector3.Distance(firePoint.position, targetPlayer.transform.position);
            Debug.DrawRay(firePoint.position, forward, Color.red);
            // Aims 0.5 above the target's pivot.
            transform.LookAt(new Vector3(targetPlayer.transform.position.x,targetPlayer.transform.position.y + 0.5f, targetPlayer.transform.position.z));
            isFiring = true;
        }
        else
        {
            isFiring = false;
        }
        // Fire is called every frame. Passing false is what stops the weapon.
        activeWeapon.Fire(isFiring, firePoint, transform.rotation);

        // The ammo refills the moment it hits zero, so the bot never runs dry.
        if (activeWeapon.getCurrentAmmo() == 0)
        {
            activeWeapon.setCurrentAmmo(activeWeapon.getMaxAmmo());
        }
    }
}
