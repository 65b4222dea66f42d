/*
 * Holds a deactivated pickup for a delay given through respawnObject, then spawns an active copy
 * at the stored pose and destroys both the held object and itself.
 */
using UnityEngine;

public class ActiveObjectSpawner : MonoBehaviour
{
    bool isObjectDead;
    GameObject objectToRespawn;
    float respawnTime;
    Vector3 position;
    Quaternion rotation;
    void Start() {
        isObjectDead = true;
    }
    void Update() {
        if (isObjectDead) {
            if (respawnTime > 0) {
                respawnTime -= Time.deltaTime;
            } else {
                // The held object is activated first so that the copy made next starts active.
                objectToRespawn.SetActive(true);
                Instantiate(objectToRespawn, position, rotation);
                Destroy(objectToRespawn);
                Destroy(gameObject);
            }
        }
    }

    public void respawnObject(GameObject objectToRespawn, float respawnTime, Vector3 p, 
        Quaternion r) {
        isObjectDead = true;
        this.objectToRespawn = objectToRespawn;
        this.respawnTime = respawnTime;
        position = p;
        rotation = r;
    }
}
