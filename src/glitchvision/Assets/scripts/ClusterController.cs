/*
 * Makes a cluster shell that gets an instant forward velocity at its bullet speed plus a downward
 * push of 4, and is destroyed on collision.
 */
using UnityEngine;

public class ClusterController : BulletController
{
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.AddForce(transform.forward * getBulletSpeed(), ForceMode.VelocityChange);
        rb.AddForce(Vector3.down * 4, ForceMode.VelocityChange);
        destroyOnCollision = true;

        // Ensures the bullet starts out focused
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }
}
