/*
 * Counts total world time and the player's current run time each frame, and writes rounded seconds
 * to three text fields. Once currentlyActive is false and recordTime is set, the run's time is
 * copied to previous, compared with the longest, and reset.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManagerTimer : MonoBehaviour
{
    public float worldTimer;
    public float currentPlayerTime;
    public float previousplayerTime;
    public float longestPlayerTime;
    public bool currentlyActive;
    public bool recordTime;
    public TextMeshProUGUI textCurrentTime;
    public TextMeshProUGUI textPreviousTime;
    public TextMeshProUGUI textLongestTime;
    void Start() {
        worldTimer = 0f;
        currentPlayerTime = 0f;
        previousplayerTime = currentPlayerTime;
        longestPlayerTime = currentPlayerTime;
        currentlyActive = true;
    }

    void Update() {
        worldTimer += Time.deltaTime;
        if (currentlyActive) {
            currentPlayerTime += Time.deltaTime;
        } else if (recordTime) {
            previousplayerTime = currentPlayerTime;
            if (currentPlayerTime > longestPlayerTime) {
                longestPlayerTime = currentPlayerTime;
            }
            currentPlayerTime = 0;
            recordTime = false;
        }
        updateUI();
    }

    void updateUI() {
        // Mathf.Round gives whole seconds, so 12.6 shows as 13.
        textCurrentTime.text = "Current Time: " + Mathf.Round(currentPlayerTime).ToString();
        textPreviousTime.text = "Previous Time: " + Mathf.Round(previousplayerTime);
        textLongestTime.text = "Longest Time: " + Mathf.Round(longestPlayerTime);
    }
}
