/*
 * Makes a charged shell that arcs forward and upward, then after 1.5 seconds breaks into two rings
 * of eight cluster shells and removes itself. Each ring spreads its shells 45 degrees apart, and
 * the second ring moves twice as fast as the first. Every shell takes clusterDamage and this
 * bomb's colour.
 */
using UnityEngine;

public class ClusterBombController : ChargeBulletController
{
    private float splitTime;
    public bool ableToCluster;
    private ClusterController miniCluster;
    private float clusterSpeed;
    private int clusterDamage;
    
    public ClusterBombController()
    {
        splitTime = 1.5f;
        clusterSpeed = 1;
        clusterDamage = 10;
    }

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        Vector3 velocity = transform.forward + new Vector3(0, .6f, 0);
        // The launch force grows with both the base bullet speed and the charge speed, and the 0.6
        // upward tilt makes the path arc.
        rb.AddForce(velocity * 40 * (getBulletSpeed() + getChargeSpeed()));

        miniCluster = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.cluster;
        destroyOnCollision = true;

        // Ensures the bullet starts out focused
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void Update()
    {
        // splitTime counts down every frame, and the split happens on the first frame after it
        // drops below zero.
        if (splitTime >= 0)
        {
            splitTime -= Time.deltaTime;
        }
        else
        {
            // With the rotation reset to identity, the quaternion's x, y and z are all 0, so
            // createClusterShell's child rotation becomes Euler(0, y, 0) and each shell heads y
            // degrees around world up.
            gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // This ring uses speed 1 and the next uses speed 2, which gives an inner and an outer
            // spread.
            createSetOfClusters(clusterSpeed);
            createSetOfClusters(clusterSpeed * 2);
            Destroy(gameObject);
        }
    }

    void createClusterShell(float y, float speed)
    {
        Transform parentTransform = gameObject.transform;

        Quaternion childRotation = Quaternion.Euler(new Vector3(parentTransform.rotation.x, parentTransform.rotation.y + y, parentTransform.rotation.z));

        Quaternion newEulerAngles = parentTransform.rotation * childRotation;

        ClusterController cluster = Instantiate(miniCluster, parentTransform.position, newEulerAngles);
        cluster.setBulletSpeed(speed);
        cluster.setBulletDamage(this.clusterDamage);
        cluster.setBulletColor(bulletColor);
    }

    void createSetOfClusters(float speed)
    {
        createClusterShell(180, speed);
        createClusterShell(135, speed);
        createClusterShell(90, speed);
        createClusterShell(45, speed);
        createClusterShell(0, speed);
        createClusterShell(-45, speed);
        createClusterShell(-90, speed);
        createClusterShell(-135, speed);
    }
}
