/*
 * Every bot's active weapon gets stronger at each 30-second mark of the shared world timer from
 * gameManagerTimer. The bullet damage modifier rises first, and the bullet speed modifier rises
 * once damage has reached its cap.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameManagerTimer gameManagerTimer;
    public bool useVelocity = true;
    public float initialBotDamageModifier = 0.5f;
    public float initialBotFireRateModifier = 1.25f;
    public Vector3 botRegroupPoint = new Vector3(0, 0, 0);
    public PrefabLoader loader;
    public int sceneIndex;
    /// <summary>
    /// Holds the last whole second at which a boost ran, so the many frames that round to the same
    /// second boost only once.
    /// </summary>
    int time;
    float maxDamageIncrease;
    float maxSpeedIncrease;
    float damageIncrease;
    float speedIncrease;

    void Start() {
        maxDamageIncrease = 1.5f;
        maxSpeedIncrease = 1.5f;
        damageIncrease = 0.1f;
        speedIncrease = 0.1f;
        time = 0;
    }

    void Update() {
        GameObject[] bots = GameObject.FindGameObjectsWithTag("Bot");
        int currentTime = (int)Mathf.Round(gameManagerTimer.worldTimer);
        // Example: worldTimer 29.6 rounds to 30, the boost runs and time becomes 30. At second 0,
        // time already equals 0, so the first boost comes at 30.
        if (currentTime % 30 == 0 && time != currentTime) {
            foreach (GameObject bot in bots) {
                Weapon weapon = bot.GetComponent<BotController>().gunController.activeWeapon;
                if (weapon.getBulletDamageModifier() < maxDamageIncrease) {
                    weapon.setBulletDamageModifier(weapon.getBulletDamageModifier() + damageIncrease);
                } else if (weapon.getBulletSpeedModifier() < maxSpeedIncrease) {
                    weapon.setBulletSpeedModifier(weapon.getBulletSpeedModifier() + speedIncrease);
                }
            }
            time = currentTime;
        }
    }
}
