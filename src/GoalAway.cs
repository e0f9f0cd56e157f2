/*
 * Holds a 3D position with a distance and car and police flags; the empty constructor leaves
 * distance at -1.
 */
using UnityEngine;

public class GoalAway
{
	public Vector3 position3d = new Vector3 (0f, 0f, 0f);
	public float distance = -1f;
	public bool isCar = false;
	public bool isPolice = false;

	public GoalAway (Vector3 pos3d, float dist, bool isC, bool isPol)
	{
		position3d = pos3d;
		distance = dist;
		isCar = isC;
		isPolice = isPol;
	}

	public GoalAway ()
	{
		
	}



}
