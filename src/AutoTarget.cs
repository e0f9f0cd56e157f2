/*
 * Holds per-target driving settings and a StrightA reference for other components to read.
 */
using UnityEngine;

public class AutoTarget : MonoBehaviour
{
    public bool _IsLowSpeedBeforeAction;
    public bool _IsUpSpeed;
    public int _TurnDirection;

    public int angleCarDrive;

    public bool _IsEscapePoint;

    public StrightA CrossRoadObject;
}
