/*
 * Turns the player to face the aim stick, fires the current weapon every physics step, and keeps
 * the weapon inventory and the player's shot modifiers. PlayerControls callbacks store the stick
 * value in aim. FixedUpdate rotates toward it and, once the aim is held steady, raycasts forward
 * to fix a look position used when the stick is released. Start creates all weapon components, but
 * only the machine gun goes in the inventory; pickups fill the other slots.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class WeaponController : MonoBehaviour {
    float turnSpeedTime;
    float turnSmoothVelocity;
    bool isFiring;
    public Transform firePoint;
    public Weapon currentWeapon;
    public Weapon machineGun;
    public Weapon shotgun;
    public Weapon railgun;
    public Weapon mineLayer;
    public Weapon pushBack;
    public Weapon cannon;
    public int changeWeaponIndex;
    public Weapon[] inventory;
    Quaternion previousRotation;
    Vector3 previousDirection;
    Vector3 lookPos;
    /// <summary>
    /// Counts down while the aim is held steady. -1 marks that the look position for this aim has
    /// already been taken.
    /// </summary>
    float currentCameraLockTime;
    float defaultLockTime;
    bool startedAiming;
    public LayerMask layer;
    RaycastHit hit;
    float bulletDamageModifier;
    float bulletSpeedModifier;
    float timeBetweenShotModifier;

    PlayerControls controls;
    Vector2 aim;

    void Awake() {
        controls = new PlayerControls();

        // Canceling resets aim to zero, which FixedUpdate treats as the stick being released.
        controls.Player.Aim.performed += ctx => aim = ctx.ReadValue<Vector2>();
        controls.Player.Aim.canceled += ctx => aim = Vector2.zero;
    }

    void OnEnable() {
        controls.Player.Enable();
    }

    void OnDisable() {
        controls.Player.Disable();
    }

    void Start() {
        startedAiming = false;
        lookPos = new Vector3(0, firePoint.position.y, 0);
        defaultLockTime = 0.1f;
        currentCameraLockTime = defaultLockTime;
        turnSpeedTime = 0.05f;
        machineGun = gameObject.AddComponent(typeof(MachineGun)) as MachineGun;
        shotgun = gameObject.AddComponent(typeof(Shotgun)) as Shotgun;
        railgun = gameObject.AddComponent(typeof(Railgun)) as Railgun;
        mineLayer = gameObject.AddComponent(typeof(MineLayer)) as MineLayer;
        pushBack = gameObject.AddComponent(typeof(PushBackGun)) as PushBackGun;
        cannon = gameObject.AddComponent(typeof(Cannon)) as Cannon;
        bulletDamageModifier = 1;
        bulletSpeedModifier = 1;
        timeBetweenShotModifier = 1;
        changeWeaponIndex = 0;
        // Slot index matches the weapon pickups' weaponIndex: 1 shotgun, 2 railgun, 3 mine layer,
        // 4 push back, 5 cannon.
        inventory = new Weapon[] {machineGun, null, null, null, null, null};
        currentWeapon = inventory[0];
        currentWeapon.setBulletColor(Color.blue);
        currentWeapon.setWeaponOwner("Player");
    }

    void Update() {
        // The modifiers are re-applied every frame so they follow whichever weapon is current
        // after a switch.
        currentWeapon.setBulletDamageModifier(bulletDamageModifier);
        currentWeapon.setBulletSpeedModifier(bulletSpeedModifier);
        currentWeapon.setTimeBetweenShotsModifier(timeBetweenShotModifier);
    }

    void FixedUpdate() {
        float distance = Mathf.Abs((transform.position - hit.point).magnitude);
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * distance, Color.yellow);
        Vector3 direction = new Vector3(aim.x, 0f, aim.y).normalized;
        if (direction.sqrMagnitude > 0f) {
            startedAiming = true;
            currentCameraLockTime -= Time.deltaTime;
            // The angle is measured from +z toward +x: stick (1,0) gives 90 degrees and (0,1)
            // gives 0.
            float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle,
                ref turnSmoothVelocity, turnSpeedTime);
            Quaternion rotation = Quaternion.Euler(0f, angle, 0f);
            transform.rotation = rotation;
            // The timer restarts only when both rotation and direction have changed. With the
            // default 0.02 s physics step, about five steady steps bring it to zero.
            if (previousRotation != rotation && previousDirection != direction) {
                currentCameraLockTime = defaultLockTime;
            }
            previousDirection = direction;
            previousRotation = rotation;
            if (currentCameraLockTime <= 0) {
                if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward),
                    out hit, Mathf.Infinity, ~layer)) {
                    lookPos = hit.point;
                }
                currentCameraLockTime = -1f;
            }

        } else if (startedAiming) {
            // With the stick released, the player faces the last locked point, or the origin at
            // fire-point height if no point was locked yet.
            transform.LookAt(lookPos);
            currentCameraLockTime = defaultLockTime;
        }
        // isFiring is passed every physics step, and the weapon decides what to do with it.
        currentWeapon.Fire(isFiring, firePoint, transform.rotation);
    }

    public Weapon getCurrentWeapon() {
        return currentWeapon;
    }

    public void setIsFiring(bool firing) {
        this.isFiring = firing;
    }

    public bool getIsFiring() {
        return this.isFiring;
    }

    public void setLookPosition(Vector3 pos) {
        this.lookPos = pos;
    }

    public void changeWeapon() {
        // Searches the slots after the current one, wrapping from the end back to 0. Example: with
        // slots 0 and 2 filled, index 0 moves to 2 and index 2 wraps back to 0. The loop ends
        // because slot 0 holds the machine gun.
        for (int i = changeWeaponIndex + 1; i <= inventory.Length; i++) {
            if (i == inventory.Length) {
                i = 0;
            }
            if (inventory[i] != null) {
                currentWeapon = inventory[i];
                changeWeaponIndex = i;
                break;
            }
        }
        currentWeapon.setBulletColor(Color.blue);
        currentWeapon.setWeaponOwner("Player");
    }

    public float getBulletDamageModifier() {
        return bulletDamageModifier;
    }

    public float getBulletSpeedModifier() {
        return bulletSpeedModifier;
    }

    public float getTimeBetweenShotsModifier() {
        return timeBetweenShotModifier;
    }

    public void setBulletDamageModifier(float mod) {
        // Adds mod rather than replacing the value; the time-between-shots setter below subtracts
        // instead.
        bulletDamageModifier += mod;
    }

    public void setBulletSpeedModifier(float mod) {
        bulletSpeedModifier += mod;
    }

    public void setTimeBetweenShotsModifier(float mod) {
        timeBetweenShotModifier -= mod;
    }
}
