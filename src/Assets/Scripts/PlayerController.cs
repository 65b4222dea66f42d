using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem; // New input system
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Player movement, boost, weapon input, respawn invincibility and HUD text.
/// </summary>
public class PlayerController : ActiveObject
{
    private PlayerControls controls; // New input system
    private Rigidbody rigidBody;

    private bool godMode;

    // Player Stats
    private int defaultMaxSpeed;
    private int updatedMaxSpeed; // This is the speed the player can currently capable of moving. It may be faster than the default if a speed boost has been collected.

    private int currentSpeed; // Current speed of the player at a given moment, this may be lower than the max speed if the player is not fully boosted, if the player is slowed by an enemy, et cetera
    private float totalBoost;
    private float currentBoost;
    private float boostUsageMod; // Determines how long boost lasts by multiplying it by deltaTime in useBoost()
    private float boostRechargeMod; // Determines how quickly boost recharges by multiplying it by deltaTime in rechargeBoost()
    private int boostSpeedMod; // Determines how fast speed is boosted

    private bool tryingToBoost; // Determines if the player is attempting to activate a boost HINT: SHIFT
    private bool boostAvailable; // Determines when boost is available for use for the player

    // Currnetly equipped gun and its stat modifiers
    public WeaponController gunController;
    
    public float bulletDamageMod;
    public float bulletSpeedMod;
    public float timeBetweenShotsMod;

    private float repsawnActionDelayTimer;
    private float defaultMoveDelay;
    private float totalInvincibilityFrameDuration;

    private bool respawnMoveDelay;
    private bool hasJustSpawned;

    private bool canBeDamaged;

    // GameManager Timer
    public GameManagerTimer timer;

    //UI Variables
    public TextMeshProUGUI textCurrentSpeed;
    public TextMeshProUGUI textCurrentWeapon;
    public TextMeshProUGUI textWeaponCharge;
    public TextMeshProUGUI textWeaponAmmo;
    public TextMeshProUGUI textPickupStats;
    public TextMeshProUGUI textHealthBar;

    private bool enableDebugText = true;

    Camera mainCamera;

    private Vector2 move; // This is temporary, used to store the 2D vector from the X/Y inputs

    Vector3 previousPosition;
    Vector3 trackedVelocity;

    public HealthBar healthBar;
    public BoostBar boostBar;
    public BoostBar timeBetweenShotsBar; // I reused the BoostBar class for this, might be better in the future to create a seperate class and edit the intensity graph to match.

    private GameController gameController;

    private void Awake()
    {
        // Built in Awake because OnEnable, which runs right after Awake, enables these actions.
        controls = new PlayerControls(); // Create new object for PlayerControls "asset"

        // performed fires only when the value changes, so move holds the last input until canceled
        // clears it.
        controls.Player.Move.performed += ctx => // Assign move function as performed which happens if the player is interacting with input while we perform a bit of a custom action
        {
            move = ctx.ReadValue<Vector2>();
        };

        controls.Player.Move.canceled += ctx => // Assign move function as canceled which happens if the player was interacting with input and then stop interacting
        {
            move = Vector2.zero;
        };
        // These handlers dereference gunController, which must be assigned in the inspector.
        controls.Player.Shoot.performed += ctx => // If the player is holding the correct input, shoot the current gun
        {
            gunController.setIsFiring(true);
        };
        controls.Player.Shoot.canceled += ctx => // If no input, don't attempt to shoot
        {
            gunController.setIsFiring(false);
        };
        controls.Player.ChangeWeapon.performed += ctx => // If the player is trying to change weapon, call changeWeapon
        {
            changeWeapon();
        };
        controls.Player.Boost.performed += ctx => // Indicate wanting to boost when performed
        {
            tryingToBoost = true;
        };
        controls.Player.Boost.canceled += ctx => // Indicate no longer wanting to boost when input is released
        {
            tryingToBoost = false;
        };
        controls.Player.GodMode.performed += ctx => // Activate/Inactivate debug god mode
        {
            godMode = !godMode;
        };
        controls.Player.ChangeLevel.performed += ctx => // Change between the level/scenes
        {
            changeLevel();
        };
        controls.Player.EnableDebugText.performed += ctx => // Enable/Disable debug text
        {
            enableDebugText = !enableDebugText;
        };
    }

    void changeWeapon()
    {
        if (gunController.getIsFiring() == false) // Do not allow weapon switching while shooting
        {
            gunController.changeWeapon();
        }
    }

    // Enabling the Player controls
    private void OnEnable()
    {
        controls.Player.Enable();
    }

    private void OnDisable()
    {
        // Also runs when the player is deactivated for respawn, so input is ignored while dead.
        controls.Player.Disable();
    }

    void changeLevel()
    {
        SceneManager.LoadScene(gameController.sceneIndex);
    }

    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        timer = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().gameManagerTimer; // Find reference to the current GameManagerof the scene
        timer.currentlyActive = true;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        rigidBody = GetComponent<Rigidbody>();
        godMode = false;

        // Set stats
        defaultMaxSpeed = 6;
        updatedMaxSpeed = defaultMaxSpeed;
        currentSpeed = updatedMaxSpeed;

        totalBoost = 75f;
        currentBoost = totalBoost;

        boostUsageMod = 20f;
        boostRechargeMod = 25f;
        boostSpeedMod = 2;

        tryingToBoost = false;
        boostAvailable = true;

        // 0.05 s movement lock after spawning. Invincibility is 0.5 s in total and is measured
        // from the same timer.
        defaultMoveDelay = 0.05f;
        repsawnActionDelayTimer = defaultMoveDelay;

        totalInvincibilityFrameDuration = 0.5f;

        // The first spawn also goes through the movement lock and invincibility; canBeDamaged only
        // becomes true at the end.
        respawnMoveDelay = true;
        hasJustSpawned = false;

        canBeDamaged = false;

        respawnTime = 5;

        defaultMaxHealh = 100;
        currentMaxHealth = defaultMaxHealh;
        currentHealth = currentMaxHealth;

        // Only seeds previousPosition; FixedUpdate computes the first real velocity.
        trackedVelocity = transform.position;
        previousPosition = trackedVelocity;

        bulletDamageMod = 1;
        bulletSpeedMod = 1;
        timeBetweenShotsMod = 1;

        boostBar.setMaxBoost(totalBoost);
    }

    // Fixed update is called once per physics change (unlike update which is called once per...?). This means if your updating sometime that flows within FixedUpdate, it happens every physics tick.
    // For that reason we include the player input/movement in FixedUpdate.
    private void FixedUpdate()
    {
        if (respawnMoveDelay == false) // Don't let movement happen in the same framework as a respawn as the player shouldn't be able to continue moving if killed mid-tick and we haven't implemented an on death script YET
        {
            Vector3 m = new Vector3(move.x, 0, move.y); // Convert 2D movement into 3D Vector

            // The zero check avoids LookRotation on a zero vector. At a 0.02 s step, Slerp turns
            // 20% of the remaining angle per step.
            if(m.sqrMagnitude > 0) // No need to change the rotation and accounts for x/y axis inputs, if any, rotation
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(m), Time.deltaTime * 10);
                
                if (gameController.useVelocity == true)
                {
                    rigidBody.velocity = m * currentSpeed; // Change the velocity based on the input
                }
                else
                {
                    // At speed 6 and a 0.02 s step, the player moves 0.12 units per step.
                    rigidBody.MovePosition(transform.position + m * Time.fixedDeltaTime * currentSpeed); // Move the position based on the input
                }
            }

            // Distance divided by step time: 0.12 units in 0.02 s gives 6 units per second.
            trackedVelocity = (rigidBody.position - previousPosition) * (1 / Time.fixedDeltaTime); // Used to get speed for UI
            previousPosition = rigidBody.position;
        }
    }

    private void LateUpdate()
    {
        updateCamera();
    }

    // Update is called once per frame
    void Update()
    {
        // Update boost, timeBetweenShot, and health bar UI
        timeBetweenShotsBar.setMaxBoost(gunController.currentWeapon.getTimeBetweenShots());
        timeBetweenShotsBar.setBoost(gunController.currentWeapon.getTimeToNextShot());
        healthBar.setMaxHealth(currentMaxHealth);
        healthBar.setHealth(currentHealth);
        boostBar.setBoost(currentBoost);

        Boost();
        if (godMode == false)
        {
            // God mode skips death only; damage is still applied.
            if(currentHealth <= 0)
            {
                // The timer is stopped before the player is deactivated, because Update stops
                // after that.
                timer.currentlyActive = false; // Stop the timer as player is (temporarily) dead
                timer.recordTime = true;
                killAndRespawnPlayer();
            }
        }

        updateUI();

        // If the player has just respawned, there is a delay on movement for better visual cues to the player
        if (respawnMoveDelay == true)
        {
            if (repsawnActionDelayTimer > 0)
            {
                repsawnActionDelayTimer -= Time.deltaTime;
            }
            else
            {
                respawnMoveDelay = false;
                repsawnActionDelayTimer = defaultMoveDelay;
                hasJustSpawned = true;
            }
        }
        else if (hasJustSpawned == true)
        {
            // Starting from 0.05, the timer counts down to -(0.5 - 0.05) = -0.45, so damage stays
            // off for 0.5 s after the movement lock ends.
            if (repsawnActionDelayTimer > 0 - (totalInvincibilityFrameDuration - defaultMoveDelay))
            {
                canBeDamaged = false;
                repsawnActionDelayTimer -= Time.deltaTime;
            }
            else
            {
                hasJustSpawned = false;
                canBeDamaged = true;
                // Reset so the next spawn starts the lock from 0.05 again.
                repsawnActionDelayTimer = defaultMoveDelay;
            }
        }
    }

    /// <summary>
    /// Once boost is drained, holding the key only recharges it. Boosting is possible again only
    /// after the bar is full.
    /// </summary>
    void Boost()
    {
        if (tryingToBoost == true) // If we're trying to boost and we have more boost (to be expanded in the future)
        {
            if (boostAvailable == true)
            {
                useBoost(); // Deplete boost
            }
            else
            {
                rechargeBoost(); // Recharge boost
            }
        }
        else // If we're not trying to boost refill the bar
        {
            rechargeBoost();
        }
    }

    /// <summary>
    /// boostAvailable stays false while the bar is below full. From empty, 75 boost at 25 per
    /// second refills in 3 s.
    /// </summary>
    private void rechargeBoost()
    {
        currentSpeed = updatedMaxSpeed;
        if (currentBoost < totalBoost)
        {
            boostAvailable = false; // Disable boost so a player doesn't have 1 milisecond of boost to stutter as it recharges (Still being tested)
            currentBoost += (Time.deltaTime) * boostRechargeMod; // Add to the boost bar
        }
        else
        {
            currentBoost = totalBoost;
            boostAvailable = true; // Enable boost
        }
    }

    private void useBoost()
    {
        // Drains at 20 per second, so a full bar lasts 3.75 s. The value can dip slightly below 0,
        // and recharging starts from there.
        if (currentBoost > 0) // If boost isn't empty
        {
            currentBoost -= (Time.deltaTime) * boostUsageMod;
            // Doubles the speed: 6 becomes 12.
            currentSpeed = updatedMaxSpeed * boostSpeedMod;
        }
        else
        {
            boostAvailable = false; // If boost runs out disable boost before recharge starts (Still being tested)
            currentSpeed = updatedMaxSpeed;
        }
    }

    public void killAndRespawnPlayer()
    {
        // Explodes at the death position before deactivation. The respawn rotation faces world
        // forward.
        explodeOnDeath();
        setInactiveAndBeginRespawnTimer(selectRespawnPoint(), Quaternion.Euler(0, 0, 0)); // ActiveObject class function that does what it says
    }

    // Getters and setters
    public bool canPlayerBeDamaged()
    {
        return this.canBeDamaged;
    }

    public void setUpdatedMaxSpeed(int speed)
    {
        this.updatedMaxSpeed = speed;
    }

    public int getUpdatedMaxSpeed()
    {
        return this.updatedMaxSpeed;
    }

    public void setCurrentSpeed(int speed)
    {
        this.currentSpeed = speed;
    }

    public int getCurrentSpeed()
    {
        return this.currentSpeed;
    }

    public int getDefaultMaxSpeed()
    {
        return this.defaultMaxSpeed;
    }

    public void setDefaultMaxSpeed(int speed)
    {
        this.defaultMaxSpeed = speed;
    }

    public void setTryingToBoost(bool boost)
    {
        this.tryingToBoost = boost;
    }

    public Rigidbody getRigidBody()
    {
        return this.rigidBody;
    }

    // Other methods
    public int getTrackedVelocity()
    {
        // Rounded magnitude, for example 5.6 becomes 6.
        return (int)Mathf.Round(trackedVelocity.magnitude);
    }

    private void updateUI()
    {
        if (enableDebugText)
        {
            textCurrentWeapon.text = "Weapon: " + gunController.getCurrentWeapon().getWeaponName();
            // Unlimited ammo is decided by the exact weapon names "Machine Gun" and "Shield";
            // renaming a weapon changes its label.
            textWeaponAmmo.text = gunController.getCurrentWeapon().getWeaponName().Equals("Machine Gun") || gunController.getCurrentWeapon().getWeaponName().Equals("Shield") ? "Ammo: Unlimited" : "Ammo: " + gunController.getCurrentWeapon().getCurrentAmmo().ToString() + " / " + gunController.getCurrentWeapon().getMaxAmmo().ToString();
            textCurrentSpeed.text = "Speed: " + currentSpeed.ToString();
            // Modifiers are shown as percentages, so 1.25 shows as 125%. Only time between shots
            // is rounded.
            textPickupStats.text = "Bullet Damage: " + (gunController.getBulletDamageModifier() * 100) + "%" + "\nBullet Speed: " + (gunController.getBulletSpeedModifier() * 100) + "%" + "\nTime Between Shots: " + Mathf.Round(gunController.getTimeBetweenShotsModifier() * 100) + "%" + "\n";
        }
        // The health text updates even when debug text is off.
        textHealthBar.text = this.currentHealth.ToString() + "/" + this.currentMaxHealth.ToString();
    }
    
    private void updateCamera() // Mainly just changes the Z axis so it appears as if it works like an over the shoulder camera like in Split Second.
    {
        // Fixed world offset with no rotation; it runs in LateUpdate so it follows this frame's
        // movement.
        mainCamera.transform.position = transform.position + new Vector3(0, 20, -10);
    }
}
