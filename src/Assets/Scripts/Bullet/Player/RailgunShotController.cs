using UnityEngine;

public class RailgunShotController : BulletController
{
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // The shot passes through targets; only an active laser wall removes it here.
        destroyOnCollision = false;
        m = GetComponent<Renderer>().material;
        // bulletColor has to be set right after Instantiate, before Start runs.
        m.color = bulletColor;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        rb.velocity = transform.forward * getBulletSpeed();
    }
}
