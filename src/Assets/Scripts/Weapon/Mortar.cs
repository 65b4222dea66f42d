/*
 * Launches a cluster bomb on each cooldown while the trigger is held, with no ammo limit. The bomb
 * is spawned at the fire point, pitched -60 degrees from the weapon's facing, and given the
 * modified speed and the weapon colour; owner and damage are not passed.
 */
using UnityEngine;

public class Mortar : Weapon {

    private ClusterBombController clusterBomb;

    private float firingAngle;

    private static float timeBetweenShots = 2f;
    private static string weaponName = "Mortar";

    public Mortar() : base(timeBetweenShots, weaponName) {
        bulletSpeed = 10f;
        firingAngle = -60;
    }

    // Start is called before the first frame update
    void Start() {
        clusterBomb = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.clusterBomb;
    }

    // Update is called once per frame
    void Update() {
        if(isFiring && timeToFireNextShot <= 0) {
            timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;

            Quaternion adjustment = Quaternion.Euler(new Vector3(firingAngle, 0, 0));
            // Multiplying on the right applies the pitch in the weapon's own local frame, so the
            // arc follows wherever the weapon points.
            Quaternion recoilPosition = transform.rotation * adjustment;

            ClusterBombController bomb = Instantiate(clusterBomb, firePoint.position, recoilPosition);
            bomb.setBulletSpeed(bulletSpeed * bulletSpeedMod);
            bomb.setBulletColor(bulletColor);
        }

        if(timeToFireNextShot > 0) {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
