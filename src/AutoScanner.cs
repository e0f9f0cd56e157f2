/*
 * Keeps radar markers for every object in the shared static trackedObjects list.
 * createRadarObjects builds one marker per tracked object as that object's child. While _IsShown
 * is true, Update pins each marker at switchDistance from this object, along the direction toward
 * its owner. Start shifts cameraRadar along its local z by a depth worked out from the screen
 * aspect ratio.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoScanner : MonoBehaviour
{
    /// <summary>
    /// Static, so all scanners share one list. It must be filled before createRadarObjects runs,
    /// and null entries are skipped there.
    /// </summary>
    public static List<GameObject> trackedObjects = new List<GameObject>();

    private List<GameObject> radarObjects = new List<GameObject>();
    private List<GameObject> borderObjects = new List<GameObject>();

    public GameObject radarPrefab;

    public float switchDistance = 25;

    public Transform helpTransform;

    public bool _IsShown;

    public GameObject cameraRadar;

    private float cameraDepth = 98;

    private float aspectTenths;

    public bool _IsHaveBottomBanner;
    // Start is called before the first frame update
    void Start()
    {
        if(_IsHaveBottomBanner)
        {
            cameraDepth = 32;
        }
        // Width over height, times ten. For example, 1920x1080 gives 17.78, which takes the first
        // branch: 98 - (17.78 - 9) * 16.35 ≈ -45.5. With a bottom banner the start value is 32,
        // not 98.
        aspectTenths = (float)Screen.width / Screen.height * 10;
        if (aspectTenths > 17)
        {
            cameraDepth -= ((aspectTenths - 9) * 16.35f);
        }
        else if(aspectTenths > 14)
        {
            cameraDepth -= ((aspectTenths - 10) * 16.35f);
        }
        else
        {
            cameraDepth -= ((aspectTenths - 10.7f) * 16.35f);
        }
        cameraRadar.transform.localPosition = new Vector3(cameraRadar.transform.localPosition.x, cameraRadar.transform.localPosition.y, cameraDepth);
    }

    // Update is called once per frame
    void Update()
    {
        if (!_IsShown)
            return;

        if (trackedObjects.Count == 0)
            return;

        for (int i = 0; i < borderObjects.Count; i++)
        {
            // helpTransform only serves as a direction probe. Aiming it at the marker's parent
            // makes its forward vector point toward the tracked object, and the marker is then
            // placed that far out from this object.
            helpTransform.LookAt(borderObjects[i].transform.parent);

            borderObjects[i].transform.position = (transform.position + switchDistance * helpTransform.forward);
            borderObjects[i].layer = LayerMask.NameToLayer("RadarCar");
        }
    }

    public void createRadarObjects()
    {
        // Old markers are destroyed and the list cleared first, so calling this again does not
        // stack extra markers in borderObjects.
        for (int i = 0; i < borderObjects.Count; i++)
            Destroy(borderObjects[i]);

        borderObjects.Clear();

        foreach (GameObject obj in trackedObjects)
        {
            if (obj == null)
                continue;

            GameObject radarObj = Instantiate(radarPrefab, obj.transform.position, Quaternion.Euler(90, 0, 0));

            radarObj.transform.parent = obj.transform;

            borderObjects.Add(radarObj);
            radarObjects.Add(radarObj);
        }
    }

}
