/*
 * Spins a wheel nonstop about its own x axis and sets its steering yaw on request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoTurnBottom : MonoBehaviour
{
    public bool _IsFrontWheel;

    public float _Speed = 1000;

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(_Speed * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// direction 0 straightens the wheel, 1 turns it to -25 degrees, and 2 to 25; other values
    /// leave it as it is. StopAllCoroutines cancels a pending delayed straighten so it can't undo a
    /// newer turn. An inactive object can't start a coroutine, so it snaps straight at once.
    /// </summary>
    public void TurnLeftRightWheel(int direction, bool withDelay)
    {
        StopAllCoroutines();
        if (direction == 0)
        {
            if (!withDelay)
                transform.localRotation = Quaternion.Euler(0, 0, 0);
            else if (gameObject.activeInHierarchy)
                StartCoroutine(TurnWheels());
            else
                transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (direction == 1)
            transform.localRotation = Quaternion.Euler(0, -25, 0);
        else if (direction == 2)
            transform.localRotation = Quaternion.Euler(0, 25, 0);
    }

    public IEnumerator TurnWheels()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
