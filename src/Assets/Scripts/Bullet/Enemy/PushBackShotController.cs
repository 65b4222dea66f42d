/*
 * Drives a widened shot that moves forward, stops, then disappears, removing any
 * "CollisionBullet"-tagged bullet it touches. Update runs a two-phase timer: 0.5 s moving, then 2
 * s standing still, then Destroy.
 */
using UnityEngine;

public class PushBackShotController : MonoBehaviour
{
    public Rigidbody rb;

    private float aliveTimer;
    private float timeToWaitFor;
    private bool stopMoving;

    // Start is called before the first frame update
    void Start()
    {
        timeToWaitFor = 2f;
        stopMoving = false;
        rb = GetComponent<Rigidbody>();
        aliveTimer = 0.5f;
        transform.localScale += new Vector3(5f, 3f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (aliveTimer > 0)
        {
            aliveTimer -= Time.deltaTime;
        }
        else
        {
            if (!stopMoving)
            {
                stopMoving = true;
                aliveTimer = timeToWaitFor;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void FixedUpdate()
    {
        if (!stopMoving)
        {
            // Speed follows the draining timer, falling from 2*0.5+5 = 6 to 5 before the shot
            // stops.
            rb.velocity = transform.forward * ((2 * aliveTimer) + 5);
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("CollisionBullet"))
        {
            Destroy(other.GetComponent<BulletController>().gameObject);
        }
    }
}
