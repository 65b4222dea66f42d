using UnityEngine;

/// <summary>
/// ShotgunShotController adds chargeSpeed to the base bullet speed on every physics step.
/// </summary>
public class ChargeBulletController : BulletController
{
    private float chargeSpeed; // How much extra speed the charge time gives

    public void setChargeSpeed(float charge)
    {
        this.chargeSpeed = charge;
    }

    public float getChargeSpeed()
    {
        return this.chargeSpeed;
    }
}
