/*
 * Loads projectile, particle and pickup prefabs from Resources paths in Awake and exposes them as
 * public fields for other components to read. Awake runs before any Start, so the prefabs are
 * ready when scripts that reference this loader start. Any values set on these fields beforehand
 * are replaced.
 */
using UnityEngine;

public class PrefabLoader : MonoBehaviour
{
    public ClusterController cluster;
    public ClusterBombController clusterBomb;
    public MachineGunShotController bullet;
    public MineController mine;
    public PushBackShotController shield;
    public RailgunShotController railgunShot;
    public ShotgunShotController shotgunShot;
    public CannonShotController cannonShot;
    public GenericParticle deathParticle;
    public ScrapHealth scrapHealth;
    public BulletDamage bulletDamage;
    public BulletSpeed bulletSpeed;
    public TimeBetweenShots timeBetweenShots;

    void Awake() {
        // The first nine prefabs are loaded directly as their component type. Each load returns
        // the component on the prefab asset, not a scene instance.
        cluster = (ClusterController)Resources.Load("Prefabs/bullets/cluster", 
            typeof(ClusterController));
        bullet = (MachineGunShotController)Resources.Load("Prefabs/bullets/MachineGunShot", 
            typeof(MachineGunShotController));
        mine = (MineController)Resources.Load("Prefabs/bullets/Mine", 
            typeof(MineController));
        shield = (PushBackShotController)Resources.Load("Prefabs/bullets/PushBackShot",
            typeof(PushBackShotController));
        railgunShot = (RailgunShotController)Resources.Load("Prefabs/bullets/RailGunShot",
            typeof(RailgunShotController));
        shotgunShot = (ShotgunShotController)Resources.Load("Prefabs/bullets/ShotgunShot",
            typeof(ShotgunShotController));
        clusterBomb = (ClusterBombController)Resources.Load("Prefabs/bullets/cluster_bomb",
            typeof(ClusterBombController));
        cannonShot = (CannonShotController)Resources.Load("Prefabs/bullets/CannonShot", 
            typeof(CannonShotController));
        deathParticle = (GenericParticle)Resources.Load("Prefabs/bullets/GenericParticle",
            typeof(GenericParticle));
        // These four are loaded as GameObjects and their component is taken with GetComponent, so
        // the component must sit on the prefab's root object.
        scrapHealth = ((GameObject)Resources.Load("Prefabs/Pickups/ScrapPickups/ScrapHealth",
            typeof(GameObject))).GetComponent<ScrapHealth>();
        bulletDamage = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/BulletDamage",
            typeof(GameObject))).GetComponent<BulletDamage>();
        bulletSpeed = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/BulletSpeed",
            typeof(GameObject))).GetComponent<BulletSpeed>();
        timeBetweenShots = ((GameObject)Resources.Load("Prefabs/Pickups/StatModifiers/TimeBetweenShots",
            typeof(GameObject))).GetComponent<TimeBetweenShots>();
    }
}
