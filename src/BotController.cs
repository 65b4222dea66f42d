using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Follows the player on the same floor, walks to a teleporter when the player is on another floor,
/// and regroups when no player exists. On death it drops a pickup chosen by its weapon.
/// </summary>
public class BotController : ActiveObject
{
    public NavMeshAgent agent;
    public int stoppingDistance = 3;

    PlayerController player;
    GameObject playerObj;
    public BotGunController gunController;
    public TurretBoundaryController selectionBoundary;
    public TurretBoundaryController shootingBoundary;

    public int maxSpeed;
    public bool seekingTeleporter;
    public Vector3 teleporterPosition;

    public HealthBar healthBar;

    public BulletDamage bulletDamage;
    public BulletSpeed bulletSpeed;
    public TimeBetweenShots timeBetweenShots;
    GameController gameController;

    /*
     * Loads the drop prefabs and sets the bot's speed, health and respawn time.
     */
    void Start()
    {
        // Needs an active object tagged "GameController". The drop prefabs are cached here so they
        // are not looked up again at death.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent <GameController>();
        bulletDamage = gameController.loader.bulletDamage;
        bulletSpeed = gameController.loader.bulletSpeed;
        timeBetweenShots = gameController.loader.timeBetweenShots;
        
        // These Start values replace whatever was set in the inspector for speed, health and
        // respawn time.
        maxSpeed = 7;
        defaultMaxHealh = 80;
        currentHealth = defaultMaxHealh;
        respawnTime = 3.0f;
        healthBar.setMaxHealth(currentMaxHealth);
        seekingTeleporter = false;
    }

    // Update is called once per frame
    void Update()
    {
        //Update health bar based on current status
        healthBar.setMaxHealth(defaultMaxHealh);
        healthBar.setHealth(currentHealth);

        // The lookup runs every frame. When no active object carries the tag, the bot takes the
        // regroup branch below.
        playerObj = GameObject.FindGameObjectWithTag("Player");

        /*
         * If there is a player to follow, ever the trusty bot will do its duty and
         * follow it around .
         * 
         * If the player is on a different level, (defined as a Y value more than two points
         * greater or less than the bot) he will search for a teleporter to take him to that 
         * level. We will look for the closest teleporter of that level and set its location
         * as the bot's destination. This is not enough to get him onto that floor though; we
         * need to also tell him to reset his navmesh agent to get him to the new level. That
         * is done the following way: When the bot gets really close to a teleporter, the 
         * teleporter will teleport the bot with it. Thus, he will reset his path some distance
         * away from the teleporter.
         */
        if (playerObj != null)
        {
            player = playerObj.GetComponent<PlayerController>();

        // Floors are compared on rounded heights. A bot at 0.6 (rounds to 1) and a player at 3.4
        // (rounds to 3) differ by 2 and count as the same floor. A player at 3.6 rounds to 4 and
        // does not.
        if(Mathf.Round(Mathf.Abs(Mathf.Round(transform.position.y) - Mathf.Round(player.transform.position.y))) <= 2)
        {
            seekingTeleporter = false;
            agent.enabled = true;
            agent.stoppingDistance = stoppingDistance;
            agent.SetDestination(player.transform.position);
        }
        else if (Mathf.Round(player.transform.position.y) > Mathf.Round(transform.position.y) && Mathf.Round(player.transform.position.y) > 4)
        {
            // The player is higher and above rounded height 4. If neither teleporter branch
            // matches, the agent keeps its previous destination.
            seekingTeleporter = true;
            agent.enabled = true;
            // A zero stopping distance makes the agent walk onto the teleporter instead of halting
            // short of it.
            agent.stoppingDistance = 0;
            teleporterPosition = getClosestObjectAtLevel("BottomTeleporter");
            agent.SetDestination(teleporterPosition);
        }
        else if (Mathf.Round(player.transform.position.y) < Mathf.Round(transform.position.y) && Mathf.Round(transform.position.y) > 4)
        {
            seekingTeleporter = true;
            agent.enabled = true;
            agent.stoppingDistance = 0;
            teleporterPosition = getClosestObjectAtLevel("TopTeleporter");
            agent.SetDestination(teleporterPosition);
        }
        }

        else//if player is dead, then it will go back to the top
        {
            agent.enabled = true;
            // With no player, a bot above rounded height 4 heads for the closest TopTeleporter on
            // its floor. Otherwise it goes to the regroup point.
            if (Mathf.Round(transform.position.y) > 4)
            {
                seekingTeleporter = true;
                agent.stoppingDistance = 0;
                teleporterPosition = getClosestObjectAtLevel("TopTeleporter");
                agent.SetDestination(teleporterPosition);
            }
            else
            {
                seekingTeleporter = false;
                agent.SetDestination(gameController.botRegroupPoint);
            }
        }

        /*
         * Finds player within boundry sphere and attempts to shoot him.
         */
        gunController.targetPlayer = shootingBoundary.getTargetedPlayer();


        /*
         * Kill and respawn the bot if its health is zero.
         */
        if (currentHealth <= 0)
        {
            // These names must match the weaponName strings the weapons pass to their base class.
            // Machine Gun drops fire rate, Shotgun drops damage, and Railgun drops bullet speed.
            if (gunController.activeWeapon.getWeaponName() == "Machine Gun")
            {
                Instantiate(timeBetweenShots, transform.position, Quaternion.identity);
            }
            if (gunController.activeWeapon.getWeaponName() == "Shotgun")
            {
                Instantiate(bulletDamage, transform.position, Quaternion.identity);
            }
            if (gunController.activeWeapon.getWeaponName() == "Railgun")
            {
                Instantiate(bulletSpeed, transform.position, Quaternion.identity);
            }
            // The drop is spawned first, so it appears where the bot died.
            killAndRespawnBot();
        }
    }

    //finds the closest object with the given tag on the bot's floor
    private Vector3 getClosestObjectAtLevel(string tagToLookFor)
    {
        // If no object with the tag is on the bot's floor, or none is nearer than 10000, the
        // result is Vector3.zero and becomes the destination.
        float shorterDistance = 10000f;
        Vector3 closestPortalPosition = Vector3.zero;
        GameObject[] portal = GameObject.FindGameObjectsWithTag(tagToLookFor);
        foreach (GameObject port in portal)
        {
            Vector3 diff = port.transform.position;
            // The 0.1 offset moves the rounding boundary. A bot at 1.55 gives round(1.45) = 1 and
            // matches a teleporter at 1.2, where round(1.55) alone would give 2.
            if (Mathf.Round(transform.position.y - 0.1f) == Mathf.Round(diff.y))
            {
                Vector2 portPos = new Vector2(diff.x, diff.z);
                // Only X and Z are measured, so height has no effect on which one is closest.
                float curtDistance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), portPos);
                if (curtDistance < shorterDistance)
                {
                    shorterDistance = curtDistance;
                    closestPortalPosition = diff;
                }
            }
        }
        return closestPortalPosition;
    }

    public void killAndRespawnBot()
    {
        Vector3 respawnPostion = selectRespawnPoint();
        explodeOnDeath();
        setInactiveAndBeginRespawnTimer(respawnPostion, Quaternion.identity);
    }

    public float getCurrentSpeed()
    {
        return agent.speed;
    }

    /*
     * Sets the speed for the bot.
     */
    public void setCurrentSpeed(float speed)
    {
        // This writes the agent's speed directly. maxSpeed is not applied here.
        agent.speed = speed;
    }
}
