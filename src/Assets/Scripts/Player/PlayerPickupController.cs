/*
 * Applies the effect of each pickup the player touches, chosen by the collider's tag, and consumes
 * the pickup only when the effect changed something. Regular pickups must report ready and are
 * deactivated for respawn; scrap and stat pickups are destroyed instead and skip the ready check.
 * Health and speed are capped at the player's default value plus the pickup's maximum increase.
 * hasTemporarySpeed is set while the setMaxSpeed coroutine runs and changes how speed pickups
 * apply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPickupController : MonoBehaviour {
    PlayerController player;
    /// <summary>
    /// True only while a temporary speed boost is running. Speed pickups then raise the max speed
    /// without overwriting the boosted current speed.
    /// </summary>
    bool hasTemporarySpeed;
    void Start() {
        player = GetComponent<PlayerController>();
        hasTemporarySpeed = false;
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("HealPickup")) {
            HealPickup pickup = other.GetComponent<HealPickup>();
            if (pickup.isReadyForPickup()) {
                // A pickup touched at full health is left in place. Example: health 80 of 100 with
                // restore 30 would give 110, so health is set to 100.
                if (player.getCurrentHealth() < player.getCurrentMaxHealth()) {
                    if (player.getCurrentHealth() + pickup.healthRestore > player.getCurrentMaxHealth()) {
                        player.setCurrentHealth(player.getCurrentMaxHealth());
                    } else {
                        player.setCurrentHealth(player.getCurrentHealth() + pickup.healthRestore);
                    }
                    pickup.setPickupInactiveAndRespawn();
                }
            }
        } else if (other.CompareTag("MaxHealthPickup")) {
            MaxHealthPickup pickup = other.GetComponent<MaxHealthPickup>();
            if (pickup.isReadyForPickup()) {
                // The cap is default max health plus maxHealthIncrease. Example: default 100, cap
                // increase 50, step 20. At 120 the step gives 140; at 140 a step would pass 150,
                // so the next branch sets 150; at 150 nothing happens and the pickup stays.
                bool maxHealthNotReached = player.getCurrentMaxHealth() + pickup.healthIncrease <= 
                    player.getDefaultMaxHealth() + pickup.maxHealthIncrease;
                bool maxHealthHalfReached = player.getCurrentMaxHealth() != 
                    player.getDefaultMaxHealth() + pickup.maxHealthIncrease;
                bool maxHealthHalfReachedChange = player.getCurrentMaxHealth() < 
                    player.getDefaultMaxHealth() + pickup.maxHealthIncrease;
                if (maxHealthNotReached) {
                    player.setCurrentMaxHealth(player.getCurrentMaxHealth() + pickup.healthIncrease);
                    pickup.setPickupInactiveAndRespawn();
                } else if (maxHealthHalfReached && maxHealthHalfReachedChange) {
                    player.setCurrentMaxHealth(player.getDefaultMaxHealth() + pickup.maxHealthIncrease);
                    pickup.setPickupInactiveAndRespawn();
                }
            }
        } else if (other.CompareTag("SpeedPickup")) {
            SpeedPickup pickup = other.GetComponent<SpeedPickup>();
            if (pickup.isReadyForPickup()) {
                // Only the current value is checked here, so without a temporary boost one step
                // can pass the cap. During a boost, the step must fit under the cap.
                if (player.getUpdatedMaxSpeed() < player.getDefaultMaxSpeed() + pickup.maxSpeedIncrease) {
                    if (!hasTemporarySpeed) {
                        player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + pickup.currentSpeedIncrease);
                        player.setCurrentSpeed(player.getUpdatedMaxSpeed());
                        pickup.setPickupInactiveAndRespawn();
                    } else {
                        // During a boost, the current speed is left as the boost set it.
                        // setMaxSpeed resets it to the updated max when the boost ends.
                        if (player.getUpdatedMaxSpeed() + pickup.currentSpeedIncrease <= player.getDefaultMaxSpeed()
                            + pickup.maxSpeedIncrease) {
                            player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + pickup.currentSpeedIncrease);
                            pickup.setPickupInactiveAndRespawn();
                        }
                    }
                }
            }
        } else if (other.CompareTag("TemporarySpeedPickup")) {
            TemporarySpeedPickup pickup = other.GetComponent<TemporarySpeedPickup>();
            if (pickup.isReadyForPickup()) {
                // The pickup is consumed before the boost starts, and each pickup starts its own
                // coroutine.
                pickup.setPickupInactiveAndRespawn();
                StartCoroutine(setMaxSpeed(pickup.speedIncrease, pickup.duration));
            }
        } else if (other.CompareTag("ScrapHealthPickup")) {
            ScrapHealthPickup pickup = other.GetComponent<ScrapHealthPickup>();
            // Same cap rule as the max-health pickup, but with no readiness check, and the pickup
            // is destroyed.
            bool maxHealthNotReached = player.getCurrentMaxHealth() + pickup.healthIncrease <=
                player.getDefaultMaxHealth() + pickup.maxHealthIncrease;
            bool maxHealthHalfReached = player.getCurrentMaxHealth() !=
                player.getDefaultMaxHealth() + pickup.maxHealthIncrease;
            if (maxHealthNotReached) {
                player.setCurrentMaxHealth(player.getCurrentMaxHealth() + pickup.healthIncrease);
                pickup.destroyObject();
            } else if (maxHealthHalfReached) {
                player.setCurrentMaxHealth(player.getDefaultMaxHealth() + pickup.maxHealthIncrease);
                pickup.destroyObject();
            }
        } else if (other.CompareTag("ScrapSpeedPickup")) {
            ScrapSpeedPickup pickup = other.GetComponent<ScrapSpeedPickup>();
            // Same rules as the regular speed pickup, except that the scrap is destroyed.
            if (player.getUpdatedMaxSpeed() < player.getDefaultMaxSpeed() + pickup.maxSpeedIncrease) {
                if (!hasTemporarySpeed) {
                    player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + pickup.currentSpeedIncrease);
                    player.setCurrentSpeed(player.getUpdatedMaxSpeed());
                    pickup.destroyObject();
                } else {
                    if (player.getUpdatedMaxSpeed() + pickup.currentSpeedIncrease <= player.getDefaultMaxSpeed() 
                        + pickup.maxSpeedIncrease) {
                        player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + pickup.currentSpeedIncrease);
                        pickup.destroyObject();
                    }
                }
            }
        } else if (other.CompareTag("BulletDamagePickup")) {
            BulletDamagePickup pickup = other.GetComponent<BulletDamagePickup>();
            // The gun controller's setter adds the increase, so a modifier of 1.0 with increase
            // 0.25 becomes 1.25. This is allowed only while the modifier is below the pickup's
            // maximum.
            if(player.gunController.getBulletDamageModifier() < pickup.getMaxDamageIncrease()) {
                player.gunController.setBulletDamageModifier(pickup.getDamageIncrease());
                pickup.destroyObject();
            }
        } else if (other.CompareTag("BulletSpeedPickup")) {
            BulletSpeedPickup pickup = other.GetComponent<BulletSpeedPickup>();
            if (player.gunController.getBulletSpeedModifier() < pickup.getMaxSpeedIncrease()) {
                player.gunController.setBulletSpeedModifier(pickup.getSpeedIncrease());
                pickup.destroyObject();
            }
        } else if (other.CompareTag("TimeBetweenShotsPickup")) {
            TimeBetweenShotsPickup pickup = other.GetComponent<TimeBetweenShotsPickup>();
            // This setter subtracts, so the modifier falls, for example from 1.0 to 0.9 for a 0.1
            // decrease, while it stays above the pickup's floor.
            if (player.gunController.getTimeBetweenShotsModifier() > pickup.getMaxTimeDecrease()) {
                player.gunController.setTimeBetweenShotsModifier(pickup.getTimeDecrease());
                pickup.destroyObject();
            }
        } else if (other.CompareTag("WeaponPickup")) {
            WeaponPickup pickup = other.GetComponent<WeaponPickup>();
            WeaponController wc = player.gunController;
            if (pickup.isReadyForPickup()) {
                // An empty slot receives the gun controller's preset weapon for that index. A
                // filled slot has its ammo refilled to max, and the pickup stays if ammo is
                // already full.
                if (wc.inventory[pickup.weaponIndex] == null) {
                    // Slot 0 starts filled with the machine gun, so only indexes 1–5 are expected
                    // here.
                    switch (pickup.weaponIndex) {
                        case 1:
                            wc.inventory[1] = wc.shotgun;
                            break;
                        case 2:
                            wc.inventory[2] = wc.railgun;
                            break;
                        case 3:
                            wc.inventory[3] = wc.mineLayer;
                            break;
                        case 4:
                            wc.inventory[4] = wc.pushBack;
                            break;
                        case 5:
                            wc.inventory[5] = wc.cannon;
                            break;
                    }
                    pickup.setPickupInactiveAndRespawn();
                } else {
                    Weapon weapon = wc.inventory[pickup.weaponIndex];
                    if (weapon.getCurrentAmmo() < weapon.getMaxAmmo()) {
                        weapon.setCurrentAmmo(weapon.getMaxAmmo());
                        pickup.setPickupInactiveAndRespawn();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raises default max, updated max and current speed by speed for duration seconds, then takes
    /// the same amount back. Because the default max is raised too, the speed pickups' cap moves up
    /// while the boost lasts.
    /// </summary>
    public IEnumerator setMaxSpeed(int speed, int duration) {
        hasTemporarySpeed = true;
        player.setDefaultMaxSpeed(player.getDefaultMaxSpeed() + speed);
        player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() + speed);
        player.setCurrentSpeed(player.getCurrentSpeed() + speed);
        yield return new WaitForSeconds(duration);
        // Example: updated max 10 with boost 5 gives 15. A pickup of 2 during the boost gives 17.
        // Afterwards it is 12, and current speed becomes 12.
        hasTemporarySpeed = false;
        player.setUpdatedMaxSpeed(player.getUpdatedMaxSpeed() - speed); // the speed picked up meanwhile stays
        player.setCurrentSpeed(player.getUpdatedMaxSpeed());
        player.setDefaultMaxSpeed(player.getDefaultMaxSpeed() - speed);
    }
}
