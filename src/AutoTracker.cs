/*
 * After Update each frame, copies the static tokenTransform's position and rotation onto this
 * object, and does nothing while tokenTransform is unset.
 */
using UnityEngine;

public class AutoTracker : MonoBehaviour
{
    public static Transform tokenTransform;
    private void LateUpdate()
    {
        if (!tokenTransform)
            return;
        transform.position = tokenTransform.position;
        transform.rotation = tokenTransform.rotation;
    }
}
