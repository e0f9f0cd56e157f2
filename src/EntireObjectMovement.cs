using UnityEngine;

public class EntireObjectMovement : MonoBehaviour
{
    Transform player;               // Reference to the player's position.  
    private BoxCollider playerCollider;          // Reference to the player's collider.
    EnemyHealth enemyHealth;          // Reference to this enemy's health.
    BoxCollider ownCollider;       // Reference to this object's collider.

    /// <summary>
    /// This needs a Player-tagged object with a BoxCollider when Awake runs.
    /// </summary>
    void Awake()
    {
        // Set up the references.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerCollider = player.GetComponent<BoxCollider>();
        enemyHealth = GetComponent<EnemyHealth>();
        ownCollider = GetComponent<BoxCollider>();
    }

    /// <summary>
    /// The first frame disables EnemyHealth. Every later frame disables this object's BoxCollider.
    /// </summary>
    void Update()
    {
        // If the enemy health component is enabled...
        if (enemyHealth.enabled)
        {
            // ... disable it.
            enemyHealth.enabled = false;

        }
        else
        {
            // Otherwise disable the collider.
            ownCollider.enabled = false;
        }
    }
}
