/*
 * Resolves what happens when a projectile's trigger touches something, branching on the other
 * collider's tag. Ground and walls may remove the bullet. Breakable walls, turrets, players and
 * bots lose getBulletDamage() health. An active laser wall always removes it. Speed, damage, color
 * and owner are stored through setters, and the owner string stops a bullet from hurting targets
 * of its own kind.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    private float bulletSpeed;
    private int bulletDamage;

    public bool destroyOnCollision;
    public Rigidbody rb;
    protected Vector3 rotation;

    protected Material m;
    protected Color bulletColor;

    /// <summary>
    /// Compared against "Turret", "Player" and "Bot" in OnTriggerEnter; any other value, including
    /// null, lets the bullet damage every target type.
    /// </summary>
    protected string bulletOwner; // Bot, Player, Turret

    public BulletController()
    {
        // Subclasses may overwrite this in their own Start, as the shotgun shot sets it true and
        // the railgun shot false.
        destroyOnCollision = false; // default value
    }

    void OnTriggerEnter(Collider other) // Put logic for collision in OnTriggerEnter as I think it works a little bit better in terms of collision than OnCollisionEnter
    {
        // Without destroyOnCollision the bullet keeps going through ground and unbreakable walls.
        if (other.CompareTag("Ground"))
        {
            if (destroyOnCollision)
            {
                Destroy(this.gameObject);
            }
        }
        else if (other.CompareTag("UnbreakableWall"))
        {
            if (destroyOnCollision)
            {
                Destroy(this.gameObject);
            }
        }
        else if (other.CompareTag("LaserWall"))
        {
            // Unlike the other branches, this ignores destroyOnCollision, so even piercing bullets
            // stop at a live laser.
            if (other.GetComponent<laserWallController>().isOn == true) // Only destroy the bullet if the laser is currently on
            {
                Destroy(this.gameObject);
            }
        }
        else if (other.CompareTag("BreakableWall"))
        {
            BreakableWallController bwc = other.GetComponent<BreakableWallController>(); // Get the controller so we can access and modify some variables
            // A wall at 100 health hit for 30 drops to 70; the wall's own Update reacts once it
            // reaches zero or below.
            bwc.setHealth(bwc.getHealth() - getBulletDamage()); // Deduct health from the breakable wall
            if (destroyOnCollision)
            {
                Destroy(this.gameObject);
            }
        }
        else if (other.CompareTag("Turret"))
        {
            // The same "Turret" owner check guards the SpinTurret branch too, so turret fire never
            // hurts either turret type.
            if (bulletOwner != "Turret")
            {
                EnemyTurretController etc = other.GetComponent<EnemyTurretController>();
                etc.setCurrentHealth(etc.getCurrentHealth() - getBulletDamage());
                if (destroyOnCollision)
                {
                    Destroy(this.gameObject);
                }
                // Unity's Destroy is deferred to the end of the frame, so this still runs after
                // the bullet is marked for removal.
                etc.setLastDamagedBy(bulletOwner);
                print(etc.getLastDamagedBy());
            }
        }
        else if (other.CompareTag("SpinTurret"))
        {
            if (bulletOwner != "Turret")
            {
                SpinTurretController etc = other.GetComponent<SpinTurretController>();
                etc.setCurrentHealth(etc.getCurrentHealth() - getBulletDamage());
                if (destroyOnCollision)
                {
                    Destroy(this.gameObject);
                }
                etc.setLastDamagedBy(bulletOwner);
                print(etc.getLastDamagedBy());
            }
        }
        else if (other.CompareTag("Player"))
        {
            if (bulletOwner != "Player")
            {
                PlayerController pc = other.GetComponent<PlayerController>();
                // Invincible players take no damage, but the bullet is still removed and the hit
                // is still recorded as last damage.
                if (pc.canPlayerBeDamaged() == true)
                {
                    pc.setCurrentHealth(pc.getCurrentHealth() - getBulletDamage());
                    pc.healthBar.setHealth(pc.getCurrentHealth());
                }
                if (destroyOnCollision)
                {
                    Destroy(this.gameObject);

                }
                pc.setLastDamagedBy(bulletOwner);
                print(pc.getLastDamagedBy());
            }
        }
        else if (other.CompareTag("Bot"))
        {
            if (bulletOwner != "Bot")
            {
                BotController bc = other.GetComponent<BotController>();
                bc.setCurrentHealth(bc.getCurrentHealth() - getBulletDamage());
                bc.healthBar.setHealth(bc.getCurrentHealth());
                if (destroyOnCollision)
                {
                    Destroy(this.gameObject);
                }
                bc.setLastDamagedBy(bulletOwner);
                print(bc.getLastDamagedBy());
            }
        }
    }

    public float getBulletSpeed()
    {
        return this.bulletSpeed;
    }

    public void setBulletSpeed(float _speed)
    {
        this.bulletSpeed = _speed;
    }

    public int getBulletDamage()
    {
        return this.bulletDamage;
    }

    public void setBulletDamage(float damage)
    {
        // Casting truncates toward zero, so a modified damage of 12.9 is stored as 12.
        this.bulletDamage = (int) damage;
    }

    public void setBulletCollision(bool collide)
    {
        this.destroyOnCollision = collide;
    }

    public void setBulletColor(Color color)
    {
        this.bulletColor = color;
    }

    public void setBulletOwner(string owner)
    {
        this.bulletOwner = owner;
    }
}
