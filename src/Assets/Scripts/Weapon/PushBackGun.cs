/*
 * Spawns the loader's shield object at the fire point and weapon facing every five seconds while
 * the trigger is held, with no ammo limit. The cooldown ignores timeBetweenShotsMod, and no speed,
 * colour or owner is passed to the spawned object.
 */
using UnityEngine;

public class PushBackGun : Weapon {

    private PushBackShotController bullet;

    private static float timeBetweenShots = 5.0f;
    private static string weaponName = "Shield";


    public PushBackGun() : base(timeBetweenShots, weaponName) {
        
    }

    // Start is called before the first frame update
    void Start() {
        bullet = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.shield;
    }

    // Update is called once per frame
    void Update() {
        if(isFiring && timeToFireNextShot <= 0) {
            timeToFireNextShot = getTimeBetweenShots();
            Instantiate(bullet, firePoint.position, transform.rotation);
        }

        if(timeToFireNextShot > 0) {
            timeToFireNextShot -= Time.deltaTime;
        }
    }
}
