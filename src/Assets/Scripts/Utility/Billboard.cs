using UnityEngine;

public class Billboard : MonoBehaviour
{
    Transform cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    // Later update is called once per frame and will call after normal update and fixed update
    void LateUpdate()
    {
        // Faces the same way as the camera rather than toward its position, so every billboard
        // stays parallel to the view.
        transform.LookAt(transform.position + cam.forward);
    }
}
