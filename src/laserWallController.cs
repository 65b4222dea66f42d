using UnityEngine;

/*
 * A script attached to a laser wall prefab.
 */ 
public class laserWallController : MonoBehaviour
{
    // On and off timers set in start.
    float offTimer;
    /// <summary>
    /// With 4 s on and 8 s off, the full cycle is 12 s.
    /// </summary>
    float onTimer;

    //Laser wall timer tracker.
    float currentTimer;

    //Is the laser on or off?
    public bool isOn;

    //Material of the lazer wall - changing the opacity of it shows "on" or "off"
    Material m;

    Color originalColor;

    //Can we do damange right now?
    bool canDamagePlayer;

    void Start()
    {
        // amount of time the wall stays off
        offTimer = 8f; 
        // amount of time the wall stays on
        onTimer = 4f; 
        //start the cycle with the wall continuing being on
        currentTimer = onTimer; 
        //the wall should be on initially
        isOn = true;                     

        m = GetComponent<Renderer>().material;
        originalColor = m.color;
        // Damage follows isOn and is enabled and disabled only at the phase switches.
        canDamagePlayer = true;
    }

    //Include a small window with the wall opaque before it is about to turn "off" to give them a warning to get away.
    void Update()
    {
        if(isOn == true)
        {
            if (currentTimer > 0)
            {
                // The wall is fully opaque throughout the on phase.
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 1);
                currentTimer -= Time.deltaTime;

            }
            else
            {
                // The off phase starts here, and damage stops at the same moment.
                currentTimer = offTimer;
                isOn = false;
                canDamagePlayer = false;
            }
        }
        else
        {
            if (currentTimer > 0)
            {
                m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0);
                // During the last 2 s of the off phase the wall shows at 0.2 alpha as a warning.
                if (currentTimer < 2 && currentTimer > 0)
                {
                    m.color = new Color(originalColor.r, originalColor.g, originalColor.b, 0.2f);
                }
                currentTimer -= Time.deltaTime;

            }
            else
            {
                currentTimer = onTimer;
                isOn = true;
                canDamagePlayer = true;
            }
        }
    }

    /*
     * Trigger code that is activated by a player touching the boundary of the wall.
     */ 
    void OnTriggerStay(Collider other)
    {
        // Costs 2 health per physics step while the wall is on. At the default 0.02 s step that is
        // 100 a second.
        if (other.CompareTag("Player") && canDamagePlayer == true)
        {
            PlayerController player = other.GetComponent<PlayerController>();
          
            // Damage over time
            player.setCurrentHealth(player.getCurrentHealth() - 2);
        }

    }
}
