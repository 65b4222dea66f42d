using UnityEngine;

/*
 * A script attached to a proximity mine object, i.e. a mine that explodes upon being close
 * to a player. It will explode by projecting set amounts of bullets similar to the machine
 * gun in twenty five different axises away from it.
 */
public class ProximityMineController : MonoBehaviour
{
    //How long the mine must wait before actually exploding (basic use case is to not have it explode on construction.
    private float armTime;

    //The machine gun shell associated as "weapon" the types of bullets the mine uses to attack surround objects.
    public MachineGunShotController cluster;

    /*
     * The mine's attributes.
     */
    private float clusterSpeed;
    /// <summary>
    /// clusterDamage is stored as an int and passed to every shell.
    /// </summary>
    private int clusterDamage;

    //Sets the cluster attributes and a long wait before detonating on its own.
    void Start()
    {
        clusterSpeed = 10f;
        clusterDamage = 25;
        // Ticking at 0.02 per second, 100000 takes 5,000,000 seconds, so in practice only the
        // trigger detonates the mine.
        armTime = 100000f;
    }

    //ignores collision with players - shouldnt be necessary atm
    void OnCollisionEnter(Collision collision)
    {
        // Stops players and bots from being physically blocked by the collider on this object.
        if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Bot"))
        {
            Physics.IgnoreCollision(collision.collider, gameObject.GetComponent<Collider>());
        }
    }

    /*
     * Player detection code to see if the player is within the immediate boundary of the trigger mine
     * object attached to the prefabricated proximity mine.
     */
    void OnTriggerEnter(Collider other)
    {
        // when a player enters the mines radius, it will begin exploding after its short wait time
        if (other.CompareTag("Player") || other.CompareTag("Bot"))
        {
            // Zero makes the next Update detonate.
            armTime = 0;
        }
    }

    //When the trigger is activated, detonate after reaching time zero.
    void Update()
    {
        if (armTime > 0)
        {
            armTime -= Time.deltaTime * 0.02f;
        }
        else
        {
            // Shells are created before Destroy, and Destroy takes effect at the end of the frame.
            createSetOfClusters();
            Destroy(gameObject);
        }
    }

    //Debug method that sets the arm time in sync with the different cluster and firing lists.
    public void setArmTime(float armTime)
    {
        // The value counts down at 0.02 per second, so setArmTime(1) lasts 50 seconds.
        this.armTime = armTime;
    }
    /*
     * The following methods function virtually all in the same way - they
     * create a shell object that will function in much the same way that any
     * weapon created shells, except for the addition of a vector that will determine
     * the vector path of how the bullet moves. One way to think of it is that we rotated
     * each shell object on the x and y axis in a circular way, then created them, then 
     * set them clockwise in "clock like order" starting from the top. Addtionally, each
     * row of it forms a horizontal line, much like you would see holding a softball in
     * the palm of your hand, then turning it over.
     */
    void createClusterShell(float x, float y)
    {
        Transform t = gameObject.transform;
        // x pitches and y turns, relative to the mine's own rotation.
        Quaternion q = Quaternion.Euler(new Vector3(x, y, 0));
        Quaternion rot = t.rotation * q;
        // Shells spawn 0.5 above the mine's pivot.
        Vector3 pos = new Vector3(t.position.x, t.position.y + 0.5f, t.position.z);

        MachineGunShotController cluster1 = Instantiate(cluster,
                                        pos,
                                        rot);
        cluster1.setBulletColor(new Color(1, 0, 0));
        cluster1.setBulletSpeed(clusterSpeed);
        cluster1.setBulletDamage(clusterDamage);
    }

    void createSetOfClusters()
    {
        // 25 shells in total: a flat ring of 12 at 30-degree steps, then 12 more pitched 45
        // degrees upward (negative x tilts forward up), then one straight up.
        createClusterShell(0f, 0f);
        createClusterShell(0f, 30f);
        createClusterShell(0f, 60f);
        createClusterShell(0f, 90f);
        createClusterShell(0f, 120f);
        createClusterShell(0f, 150f);
        createClusterShell(0f, 180f);
        createClusterShell(0f, -150f);
        createClusterShell(0f, -120f);
        createClusterShell(0f, -90f);
        createClusterShell(0f, -60f);
        createClusterShell(0f, -30f);

        createClusterShell(-45f, 0f);
        createClusterShell(-45f, 30f);
        createClusterShell(-45f, 60f);
        createClusterShell(-45f, 90f);
        createClusterShell(-45f, 120f);
        createClusterShell(-45f, 150f);
        createClusterShell(-45f, 180f);
        createClusterShell(-45f, -150f);
        createClusterShell(-45f, -120f);
        createClusterShell(-45f, -90f);
        createClusterShell(-45f, -60f);
        createClusterShell(-45f, -30f);

        createClusterShell(-90f, 0f);
    }
}
