/*
 * Copies the assigned camera's rotation every frame, so this object faces the way the camera does.
 */
using UnityEngine;

public class TurnCam : MonoBehaviour
{
    public Transform cameraMain;

    void Update()
    {
        transform.rotation = cameraMain.rotation;
    }

}
