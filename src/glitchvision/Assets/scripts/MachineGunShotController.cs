using JetBrains.Annotations;
using UnityEngine;

public class MachineGunShotController : BulletController
{
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        destroyOnCollision = true;

        // Ensures the bullet starts out focused
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    void FixedUpdate()
    {
        // Sets the velocity to the given val
        rb.velocity = transform.forward * getBulletSpeed();
    }
}
