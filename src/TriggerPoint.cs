/*
 * Activates a set of objects the first time the player enters this trigger and, when
 * canBeDisenabled is set, deactivates them again when the player leaves, so the next entry can
 * activate them again.
 */
using UnityEngine;

public class TriggerPoint : MonoBehaviour
{

    /// <summary>
    /// Blocks repeat activation; only a player exit with canBeDisenabled clears it, so without that
    /// flag the trigger acts once.
    /// </summary>
    private bool isTriggered;
    public GameObject objectStart;
    public GameObject[] objectListStart;
    public GameObject[] objectListOff;

    public bool canBeDisenabled;

    void OnTriggerEnter(Collider other)
    {

        if (!isTriggered)
        {
            if (other.gameObject.tag == "Player")
            {

                if (objectStart != null)
                {
                    objectStart.SetActive(true);
                }

                if (objectListStart != null)
                {
                    foreach (GameObject obj in objectListStart)
                    {
                        obj.SetActive(true);
                    }
                }
                isTriggered = true;
            }
        }


    }

    void OnTriggerExit(Collider other)
    {
        // Exit does not look at isTriggered, so any player exit turns the objects off.
        if (canBeDisenabled)
        {
            if (other.gameObject.tag == "Player")
            {

                if (objectStart != null)
                {
                    objectStart.SetActive(false);
                }

                if (objectListStart != null)
                {
                    foreach (GameObject obj in objectListStart)
                    {
                        obj.SetActive(false);
                    }
                }
                isTriggered = false;
            }
        }
    }


}
