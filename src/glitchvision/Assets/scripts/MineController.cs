/*
 * Makes a mine that waits for its arm time, then fires twelve bullets in a flat ring 30 degrees
 * apart and destroys itself. Each bullet copies the mine's speed, colour and owner and takes the
 * cluster damage. The player can pass through the mine.
 */
using UnityEngine;

public class MineController : BulletController
{
    private float armTime;
    private MachineGunShotController cluster;
    private float clusterDamage;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // The bullet prefab comes from the GameController's loader, so the ring can only be fired
        // after Start has run.
        cluster = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.bullet;
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Only this player collider stops colliding with the mine; other objects still collide
            // with it.
            Physics.IgnoreCollision(collision.collider, gameObject.GetComponent<Collider>());
        }
    }

    void Update()
    {
        // If setArmTime is never called before the first Update, armTime is still 0 and the mine
        // bursts on its first frame.
        if (armTime > 0)
        {
            armTime -= Time.deltaTime;
        }
        else{
            createSetOfClusters();
            Destroy(gameObject);
        }
    }

    //Arming Time
    public void setArmTime(float armTime)
    {
        this.armTime = armTime;
    }

    void createClusterShell(float y)
    {
        Transform parentTransform = gameObject.transform;

        Quaternion childRotation = Quaternion.Euler(new Vector3(0, y, 0));

        Quaternion newEulerAngles = parentTransform.rotation * childRotation;

        // Bullets spawn half a unit above the mine's centre.
        Vector3 newPosition = new Vector3(parentTransform.position.x, parentTransform.position.y + .5f, parentTransform.position.z);

        MachineGunShotController bullet = Instantiate(cluster, newPosition, newEulerAngles);
        bullet.setBulletSpeed(getBulletSpeed());
        bullet.setBulletDamage(this.clusterDamage);
        bullet.setBulletColor(bulletColor);
        bullet.setBulletOwner(this.bulletOwner);
    }

    void createSetOfClusters()
    {
        createClusterShell(0);
        createClusterShell(30);
        createClusterShell(60);
        createClusterShell(90);
        createClusterShell(120);
        createClusterShell(150);
        createClusterShell(180);
        createClusterShell(-150);
        createClusterShell(-120);
        createClusterShell(-90);
        createClusterShell(-60);
        createClusterShell(-30);
    }

    public void setClusterDamage(float damage)
    {
        clusterDamage = damage;
    }
}
