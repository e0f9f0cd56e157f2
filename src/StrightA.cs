/*
 * Road segment whose waypoints are the AutoTarget components found on this object and its
 * children, collected in Start in the order GetComponentsInChildren returns them.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrightA : MonoBehaviour {

    [HideInInspector]public int _ID;
    public bool _IsMainRoad;
    public int _DirectionMoving;
    public List < StrightA > startRoadLineList;
    public List < StrightA > finishRoadLineList;
    public List < StrightA > backDirectionRoadLineList;

    public Transform[] pointList;

    public int carIDOnCrossRoad;

    public bool isBridge;
    public bool isBeach;
    /// <summary>
    /// Replaces any pointList set in the Inspector; with no AutoTarget found, it becomes an empty
    /// array.
    /// </summary>
    void Start () {
        AutoTarget[] targets = GetComponentsInChildren<AutoTarget> ();
        pointList = new Transform[targets.GetLength (0)];
        for (int i = 0; i < pointList.GetLength (0); i++) {
            pointList[i] = targets[i].transform;
        }
    }

}
