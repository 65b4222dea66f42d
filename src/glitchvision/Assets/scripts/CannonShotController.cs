/*
 * Makes a cannon round that flies straight at its bullet speed and bursts when it is destroyed. On
 * destruction it sprays death particles and takes 50 health from each Player, Bot, Turret or
 * SpinTurret collider inside explosionRadius. The particle prefab is fetched from the
 * GameController's loader in Start, so createDeathParticle relies on Start having run first.
 */
using JetBrains.Annotations;
using UnityEngine;

public class CannonShotController : BulletController
{
    public float explosionRadius = 4f;
    public GenericParticle deathParticle;

    void Start()
    { 
        // Replaces any particle assigned in the Inspector with the shared prefab held by the
        // GameController's loader.
        deathParticle = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().loader.deathParticle;
        rb = GetComponent<Rigidbody>();

        destroyOnCollision = true;

        // Ensures the bullet starts out focused
        m = GetComponent<Renderer>().material;
        m.color = bulletColor;
    }

    /// <summary>
    /// Velocity is written again on every physics step, so gravity and collision impulses never
    /// bend the path, and a later setBulletSpeed call takes effect on the next step.
    /// </summary>
    void FixedUpdate()
    {
        // Sets the velocity to the given val
        rb.velocity = transform.forward * getBulletSpeed();
    }

    void OnDestroy()
    {
        // The particles spawn at the position the round has when it is destroyed, before the
        // damage pass.
        explodeOnDeath();
        // Damage is dealt once per collider found, and only to the four tags handled below;
        // colliders with any other tag are ignored.
        Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);
        foreach (Collider nearbyObject in colliders)
        {
            if (nearbyObject.CompareTag("Player"))
            {
                PlayerController playerController = nearbyObject.GetComponent<PlayerController>();
                playerController.setCurrentHealth(playerController.getCurrentHealth() - 50);
            }
            else if (nearbyObject.CompareTag("Bot"))
            {
                BotController botController = nearbyObject.GetComponent<BotController>();
                botController.setCurrentHealth(botController.getCurrentHealth() - 50);
            }
            else if (nearbyObject.CompareTag("Turret"))
            {
                EnemyTurretController botController = nearbyObject.GetComponent<EnemyTurretController>();
                botController.setCurrentHealth(botController.getCurrentHealth() - 50);
            }
            else if (nearbyObject.CompareTag("SpinTurret"))
            {
                SpinTurretController botController = nearbyObject.GetComponent<SpinTurretController>();
                botController.setCurrentHealth(botController.getCurrentHealth() - 50);
            }
        }
    }

    public void explodeOnDeath()
    {
        for (int i = 0; i < 75; i++)
        {
            // Each particle gets a random pitch and a random heading, which are combined with the
            // round's rotation in createDeathParticle.
            createDeathParticle(new Vector2(Random.Range(-10, -90), Random.Range(0, 360)));
        }
    }

    private void createDeathParticle(Vector2 angle)
    {
        Transform parentTransform = gameObject.transform;

        // The random angles are applied in the round's local frame, because they are multiplied
        // onto its current rotation.
        Quaternion childRotation = Quaternion.Euler(new Vector3(angle.x, angle.y, 0));

        Quaternion newEulerAngles = parentTransform.rotation * childRotation;

        // Particles start half a unit above the round's centre.
        Vector3 newPosition = new Vector3(parentTransform.position.x, parentTransform.position.y + .5f, parentTransform.position.z);

        GenericParticle deathParticle = Instantiate(this.deathParticle, newPosition, newEulerAngles);
        deathParticle.setSpeed(20);
        deathParticle.setLifetime(.2f);
    }
}
