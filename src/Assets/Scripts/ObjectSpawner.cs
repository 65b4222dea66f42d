/*
 * Places the starting bots and players at random points tagged RespawnPoint, and picks respawn
 * positions for other callers. Initial placement shares chosenNumbers across calls, so no two
 * start on the same point until every point has been taken. Respawns instead prefer a point whose
 * boundary check reports no bot and no player.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectSpawner : MonoBehaviour {
    public BotController bot;
    public PlayerController player;
    public int botCount = 1;
    public int playerCount = 1;
    List<int> chosenNumbers;
    void Start() {
        // The list must exist before spawning, because getInitialSpawnPointPosition reads it.
        chosenNumbers = new List<int>();
        spawnInitialBotsAndPlayer(botCount, playerCount);
    }

    public void spawnInitialBotsAndPlayer(int numberOfBots, int numberOfPlayers) {
        GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("RespawnPoint");
        for (int i = 0; i < numberOfBots; i++) {
            Instantiate(bot, getInitialSpawnPointPosition(spawnPoints), bot.transform.rotation);
        }
        for (int j = 0; j < numberOfPlayers; j++) {
            Instantiate(player, getInitialSpawnPointPosition(spawnPoints), player.transform.rotation);
        }
    }
    Vector3 getInitialSpawnPointPosition(GameObject[] spawnPoints) {
        if (chosenNumbers.Count >= spawnPoints.Length) { // every point is taken: they may be shared again
            chosenNumbers.Clear();
        }
        // Needs at least one spawn point. When the drawn index has already been used, the
        // recursion below draws again.
        int randomNumb = Random.Range(0, spawnPoints.Length);
        if (!chosenNumbers.Contains(randomNumb)) {
            chosenNumbers.Add(randomNumb);
        } else {
            return getInitialSpawnPointPosition(spawnPoints);
        }
        return spawnPoints[randomNumb].transform.position;
    }

    public Vector3 getRespawnPointPosition(GameObject[] spawns) {
        int randomNumb = Random.Range(0, spawns.Length);
        // Draws again only while the chosen point is occupied and some other point is free. If
        // every point is occupied, the occupied draw is returned.
        if (!isRespawnPointFree(spawns[randomNumb]) && System.Array.Exists(spawns, isRespawnPointFree)) {
            return getRespawnPointPosition(spawns);
        }
        return spawns[randomNumb].transform.position;
    }

    bool isRespawnPointFree(GameObject spawn) {
        TurretBoundaryController spawnPoint = spawn.GetComponent<RespawnContainer>().respawnCheck;
        return !spawnPoint.getTargetedBot() && !spawnPoint.getTargetedPlayer();
    }
}
