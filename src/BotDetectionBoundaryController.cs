using UnityEngine;

/*
 * Used for detecting players around the size of the navagation detection radius.
 * At the moment this is an unnused script that is attached to a boundary object.
 */ 

public class BotDetectionBoundaryController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
