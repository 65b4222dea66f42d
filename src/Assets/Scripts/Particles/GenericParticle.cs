using UnityEngine;

public class GenericParticle : MonoBehaviour
{
    private Rigidbody rb;
    private float speed;
    private float lifetime;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Velocity is overwritten every physics step, so the particle keeps a constant speed along
        // its facing.
        rb.velocity = transform.forward * speed;
    }

    private void Update()
    {
        // Lifetime starts at 0, so setLifetime must be called in the same frame as Instantiate, or
        // the particle is destroyed on its first Update.
        if (lifetime > 0)
        {
            lifetime -= Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void setSpeed(float speed)
    {
        this.speed = speed;
    }

    public void setLifetime(float time)
    {
        this.lifetime = time;
    }
}
