/*
 * Adds a charge-then-release firing cycle for subclasses that pass their own shot-spawning routine
 * to chargeAndFire each frame. While the trigger is held and the cooldown has run out, chargeLevel
 * climbs toward maxChargeLevel. Releasing the trigger fires the supplied shots, restarts the
 * cooldown and clears the charge. With charging turned off, it fires on each ready frame and
 * reports bulletSpeed as the charge level.
 */
using UnityEngine;

public class ChargeUpWeapon : Weapon {

    public delegate void createShots(); 

    protected bool isCharging;
    protected float rateOfCharging;

    private bool requiresCharging = true;

    public ChargeUpWeapon(float time, string name) : base(time, name) {

    }

    /// <summary>
    /// Meant to run once per frame, since the cooldown here is counted down by Time.deltaTime.
    /// </summary>
    protected void chargeAndFire(createShots shots) {
        if(requiresCharging) {
            if(isFiring) {
                if(timeToFireNextShot <= 0) {               
                    isCharging = true;

                    // Charge can overshoot the maximum by up to one step: with max 10 and rate 3
                    // it goes 0, 3, 6, 9, 12, and isMaxCharge is set only on the following frame.
                    if(chargeLevel < maxChargeLevel) {
                        chargeLevel += rateOfCharging;
                    }
                    else {                    
                        isMaxCharge = true;
                    }
                }
            }
            else if(isCharging) {
                timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
                shots();
                isCharging = false;
                isMaxCharge = false;
                chargeLevel = 0;
            }

            if (timeToFireNextShot > 0) {
                timeToFireNextShot -= Time.deltaTime;
            }
        }
        else {
            chargeLevel = bulletSpeed;
            
            if(isFiring && timeToFireNextShot <= 0) {
                timeToFireNextShot = getTimeBetweenShots() * timeBetweenShotsMod;
                shots();
            }
        
            if (timeToFireNextShot > 0) {
                timeToFireNextShot -= Time.deltaTime;
            }
        }
    }

    public bool getRequiresCharging() {
        return requiresCharging;
    }

    public void setRequiresCharging(bool charge) {
        requiresCharging = charge;
    }
}
