/*
 * Places radar markers that point toward tracked objects. createRadarObjects builds one marker for
 * each non-null entry of the static trackedObjects list: the first entry gets radarPrefab and the
 * rest get targetPrefab, and each target is recorded in step with its marker. Update then keeps
 * every marker at switchDistance from this object, in the direction of its target.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScannerSearch : MonoBehaviour
{
    private List<GameObject> radarObjects = new List<GameObject>();
    private List<GameObject> borderObjects = new List<GameObject>();
    private List<GameObject> borderTargets = new List<GameObject>();

    public static List<GameObject> trackedObjects = new List<GameObject>();

    public GameObject radarPrefab;
    public GameObject targetPrefab;
    public float switchDistance;

    public Transform helpTransform;
    public Transform cameraWatchTransform;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While the tracked list is empty, markers are left where they were and not updated.
        if (trackedObjects.Count == 0) { return; }

        for (int i = 0; i < borderObjects.Count; i++)
        {
            // helpTransform serves only as a scratch transform: aiming it at the target gives the
            // unit direction used below. Example: with switchDistance 10 and a target straight
            // along +z from helpTransform, the marker lands 10 units along +z from this object.
            this.helpTransform.LookAt(borderTargets[i].transform);
            borderObjects[i].transform.position = this.transform.position + this.switchDistance * this.helpTransform.forward;
            // The marker lies flat, turned by the negative of the camera's yaw.
            borderObjects[i].transform.rotation = Quaternion.Euler(90, 0, -this.cameraWatchTransform.rotation.eulerAngles.y);
            if (i == 1)
            {
                // The second marker is lifted by 6 units every frame, after its position is reset.
                borderObjects[i].transform.position += new Vector3(0, 6, 0);
            }
            borderObjects[i].layer = LayerMask.NameToLayer("Radar");
        }
    }

    public void createRadarObjects()
    {
        // Old markers are destroyed before rebuilding, so repeated calls do not stack markers;
        // borderObjects and borderTargets are cleared together so they stay index-aligned.
        for (int i = 0; i < borderObjects.Count; i++)
        {
            Destroy(borderObjects[i]);
        }
        borderObjects.Clear();
        borderTargets.Clear();
        for (int i = 0; i < trackedObjects.Count; i++)
        {
            if (trackedObjects[i] != null)
            {
                GameObject borderObject = null;
                if (i == 0)
                {
                    borderObject = Instantiate(this.radarPrefab, trackedObjects[i].transform.position, Quaternion.Euler(90, 0, 0));
                    this.borderObjects.Add(borderObject);
                    this.radarObjects.Add(borderObject);
                }
                else
                {
                    borderObject = Instantiate(this.targetPrefab, trackedObjects[i].transform.position, Quaternion.Euler(90, 0, 0));
                    this.borderObjects.Add(borderObject);
                    this.radarObjects.Add(borderObject);
                }
                this.borderTargets.Add(trackedObjects[i]);
            }
        }
    }
}
