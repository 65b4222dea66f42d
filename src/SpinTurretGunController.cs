/*
 * Gives a turret a machine gun that fires without pause along the object's rotation, refilling
 * whenever its ammo reaches zero.
 */
using UnityEngine;

public class SpinTurretGunController : MonoBehaviour
{
    private Weapon machineGun;
    public Transform firePoint;

    // At the moment is always running
    void Start()
    {
        machineGun = (MachineGun)gameObject.AddComponent(typeof(MachineGun));
        machineGun.setBulletColor(new Color(1, 0, 0));
        // Stretches the 0.20-second interval to 0.30 seconds.
        machineGun.setTimeBetweenShotsModifier(1.5f);
        machineGun.setWeaponOwner("Turret");
    }

    void Update()
    {
        machineGun.Fire(true, firePoint.transform, transform.rotation);

        if(machineGun.getCurrentAmmo() == 0)
        {
            machineGun.setCurrentAmmo(machineGun.getMaxAmmo());
        }
    }
}
