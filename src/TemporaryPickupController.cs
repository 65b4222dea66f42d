using UnityEngine;

/*
 * The parent class for the temporary pickups utilized by the bot player (they do not have a duration for
 * themselves).
 */
public class TemporaryPickupController : MonoBehaviour
{
    //Material of the object
    public Material m;

    /*
    * The pickup's default color.
    */
    public Color originalColor;

    /*
     * The pickup has a lifetime.
     */
    protected float lifeTime;

    //Current life of the object (since it can spawn mid game).
    protected float currentLifetime;

    //The update method animates the object and counts down its lifetime.
    void Update()
    {
        // Rotates each of its three axis periodically
        transform.Rotate(new Vector3(-15, -30, -45) * Time.deltaTime);

        // Fades out while lifetime remains, then destroys itself
        if (currentLifetime > 0)
        {
            currentLifetime -= Time.deltaTime;
            // Alpha is the remaining fraction of lifetime. At 2.5 of 5 s the alpha is 0.5.
            m.color = new Color(originalColor.r, originalColor.g, originalColor.b, currentLifetime / lifeTime);
        }
        else
        {
            destroyObject();
        }
    }
    public void destroyObject()
    {
        // Deactivating first stops this object from updating or rendering before the deferred
        // destroy.
        gameObject.SetActive(false);
        // Requires a parent transform, and the whole parent is destroyed with it.
        Destroy(gameObject.transform.parent.gameObject);
    }
}
