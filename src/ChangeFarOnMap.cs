/*
 * Pinch-zooms the map camera with two fingers. touchPad is hidden during the pinch and shown again
 * once fewer than two touches remain, and scriptLang.MoveCamera is called after each zoom step.
 */
using UnityEngine;

public class ChangeFarOnMap : MonoBehaviour
{
    public float perspectiveZoomSpeed = 0.5f;
    public float orthoZoomSpeed = 0.5f;

    public Camera cameraMap;

    public GameObject touchPad;

    public MapScreen scriptLang;

    private void Update()
    {
        if (Input.touchCount == 2)
        {
            touchPad.SetActive(false);
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move closer. For example, a spacing of 300 last frame and
            // 280 now gives 20; with orthoZoomSpeed 0.5 that adds 10 to orthographicSize, zooming
            // out.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            if (cameraMap.orthographic)
            {
                cameraMap.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                // The 0.1 floor is overridden by the limits below, so the orthographic size always
                // ends between 100 and 800.
                cameraMap.orthographicSize = Mathf.Max(cameraMap.orthographicSize, 0.1f);
                if (cameraMap.orthographicSize > 800)
                    cameraMap.orthographicSize = 800;

                if (cameraMap.orthographicSize < 100)
                    cameraMap.orthographicSize = 100;
            }
            else
            {
                cameraMap.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
                cameraMap.fieldOfView = Mathf.Clamp(cameraMap.fieldOfView, 0.1f, 179.9f);
            }

            scriptLang.MoveCamera();
        }

        else if (Input.touchCount < 2 && !touchPad.activeSelf)
        {
            touchPad.SetActive(true);
        }
    }
}
