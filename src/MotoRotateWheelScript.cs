/*
 * Spins a wheel each frame by the shared car speed divided by _Speed, with the sign set by the
 * shared front-drive flag, and steers it on request: direction 1 yaws it -25 degrees, 2 yaws it
 * 25, and 0 straightens it either at once or after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MotoRotateWheelScript : MonoBehaviour
{
	public bool _IsFrontWheel;
	public float _Speed = 10;

	void Update () 
	{
		// At speed 50 and the default _Speed of 10 the wheel turns 5 degrees about local X per
		// frame, so the spin rate follows the frame rate.
		if (UnityStandardAssets.Vehicles.Car.CarController._IsFrontDrive)
			this.transform.Rotate(new Vector3(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed / _Speed, 0, 0), Space.Self);
		else
			this.transform.Rotate(new Vector3(-UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed / _Speed, 0, 0), Space.Self);
	}

	public void TurnLeftRightWheel(int direction, bool withDelay)
	{
		if(direction==0)
		{
			if(!withDelay)
				transform.localRotation = Quaternion.Euler(0, 0, 0);
			else
			{
				// An inactive object can't run coroutines, so the delayed reset falls back to an
				// immediate one.
				if(gameObject.activeInHierarchy)StartCoroutine(TurnWheels());
				else transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
		}
		else if(direction==1)transform.localRotation = Quaternion.Euler(0, -25, 0);
		else if(direction==2)transform.localRotation = Quaternion.Euler(0, 25, 0);
	}

	public IEnumerator TurnWheels()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localRotation = Quaternion.Euler(0, 0, 0);
	}
}
