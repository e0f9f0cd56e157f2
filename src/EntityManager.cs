using System;
using UnityEngine;

public class EntityManager : MonoBehaviour
{
    public GameObject playerHealth;       // Reference to the player's heatlh.
    public float spawnTime = 3f;            // How long between each spawn.
    public GameObject enemy;                // The enemy prefab to be spawned.
    public Transform[] spawnPoints;         // An array of the spawn points this enemy can spawn from.

    /// <summary>
    /// Spawn is invoked by name, so renaming it stops spawning without an error. With spawnTime 3,
    /// spawns happen at 3 s, 6 s, 9 s and so on. Changing spawnTime after Start has no effect.
    /// </summary>
    void Start()
    {
        // Call the Spawn function after a delay of the spawnTime and then continue to call after the same amount of time.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so four points give indices 0 to 3. An empty
    /// spawnPoints array makes the indexing throw.
    /// </summary>
    void Spawn()
    {
        // If the player health object is inactive (the player is dead), don't spawn.
        if (!playerHealth.activeSelf)
            return;

        // Find a random index between zero and one less than the number of spawn points.
        int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
        
        // Create an instance of the enemy prefab at the randomly selected spawn point's position and rotation.
        Instantiate(enemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
    }
}
