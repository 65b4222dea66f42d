using UnityEngine;

/// <summary>
/// Holds one public string field; both Unity callbacks are empty.
/// </summary>
public class upper : MonoBehaviour
{
    public string hello = "123";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
