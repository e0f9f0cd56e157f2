/*
 * Takes the hero out of a driven car, tank or bike-type vehicle as a coroutine, so each exit runs
 * over several frames and must be started with StartCoroutine. The car and tank exits first brake
 * the driven object's Rigidbody by multiplying its drag in timed steps. Each path then swaps
 * objects: _CarGangedNav takes the pose of _CarGangedForDrive, the driven object is deactivated
 * and the nav object is activated. Along the way the hero is moved to the vehicle's _PointExitCar,
 * and the audio and control canvas are switched back. isJabbing, _IsSeatingInCar and the static
 * CarController._CanDriveFuel are held for the whole exit and released near the end, so stopping a
 * coroutine early leaves them set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {

	/// <summary>
	/// Car exit; isInWater picks a fixed braking chain and, at the end, leaves the hero swimming
	/// beside a floating nav vehicle.
	/// </summary>
	public IEnumerator SeatOutCarAnimation(bool isInWater) {
		isJabbing = true;
		_IsSeatingInCar = true;

		transform.LookAt(_CarGangedForDrive.transform);
		// Keeps the pitch and yaw from LookAt but forces roll to zero.
		transform.rotation = Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, 0);
		CarController._CanDriveFuel = false;//для автолюкса
		_CarGangedForDrive.GetComponent<AutoMainShoufer>().ShowNotVisibleWhileDrive();
		// Saved before any multiplication so the whole braking chain can be undone by one
		// assignment at the end.
		float dragBeforeExit = _CarGangedForDrive.GetComponent<Rigidbody> ().drag;
		// The speed tier picks the drag chain. At speed 20: ×5, wait 0.5 s, ×10, wait 0.5 s,
		// ×5000, so drag ends 250000 times higher after about 1 s. Below 5 it is ×5000 at once
		// with no wait. At 150 or more no branch matches, so drag is untouched and the exit goes
		// on with no delay.
		if(!isInWater) {
			if (CarController.CurrentCarSpeed < 5) {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
			} else if (CarController.CurrentCarSpeed < 15) {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
				if(stopCarAudio != null) {
					stopCarAudio.Play();
				}
				yield return new WaitForSeconds (0.5f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
			} else if (CarController.CurrentCarSpeed < 30) {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
				if(stopCarAudio != null) {
					stopCarAudio.Play();
				}
				yield return new WaitForSeconds (0.5f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
				yield return new WaitForSeconds (0.5f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
			} else if (CarController.CurrentCarSpeed < 50) {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 3;
				yield return new WaitForSeconds (0.3f);
				if(stopCarAudio != null) {
					stopCarAudio.Play();
				}
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
				yield return new WaitForSeconds (0.3f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
				yield return new WaitForSeconds (0.3f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
			} else if (CarController.CurrentCarSpeed < 150) {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 2;
				yield return new WaitForSeconds (0.3f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 3;
				yield return new WaitForSeconds (0.3f);
				if(stopCarAudio != null) {
					stopCarAudio.Play();
				}
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
				yield return new WaitForSeconds (0.3f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
				yield return new WaitForSeconds (0.5f);
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
			}
		} else {
			// In water the chain ignores speed: 20·30·500·5000 = 1.5e9 times the saved drag over
			// 0.9 s.
			_CarGangedForDrive.GetComponent<Rigidbody>().drag *= 20;
			yield return new WaitForSeconds(0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody>().drag *= 30;
			yield return new WaitForSeconds(0.3f);
			if(stopCarAudio != null) {
				stopCarAudio.Play();
			}			
			_CarGangedForDrive.GetComponent<Rigidbody>().drag *= 500;
			yield return new WaitForSeconds(0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody>().drag *= 5000;
		}

		joystickCarScript.enabled = false;
		
		// Copying the pose before the swap keeps the visible vehicle from jumping when the nav
		// object is activated.
		_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
		_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;

		AutoMove carScript = _CarGangedNav.GetComponentInChildren<AutoMove>();
		// Only non-tank vehicles with a highPolyMesh have its pitch and roll cleared, leaving the
		// mesh level about its yaw.
		if(!carScript.isTank && carScript.highPolyMesh) {
			carScript.highPolyMesh.transform.rotation = Quaternion.Euler(0, carScript.highPolyMesh.transform.eulerAngles.y, 0f);
		}
		// Moves the hero out of the vehicle hierarchy before that vehicle is deactivated.
		transform.parent = parentMainPlayer;

		animControll.SetTrigger("ExitCar");
		SkinnedMeshRenderer[] parts = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer ps in parts) {
			ps.enabled = true;
		}
		// These offsets along the hero's own axes are partly undone by the upward moves after the
		// door opens, and all are replaced when the hero is placed at _PointExitCar.
		transform.position -= transform.up * 0.2f;
		transform.position += transform.right * 0.2f;
		transform.position += transform.forward * 0.1f;
		// If no object has this name, Find returns null and the next line throws.
		GameObject eyePosition = GameObject.Find("WaypointTargetObject"); //место выхода главного камеры из-за камеры "View In The Eyes"
		mainCamera.transform.position = eyePosition.transform.position;
		mainCamera.transform.LookAt(_CarGangedForDrive.transform);
		UpButtonNotMoving(true);		

		yield return new WaitForSeconds(0.4f);

		// A DverMove child animates the door. Otherwise the AutoMainShoufer door object is shown
		// and later hidden. The close wait is 0.35 s with DverMove and 0.55 s without it.
		DverMove door = _CarGangedForDrive.GetComponentInChildren<DverMove>();
		// Открываем и закрываем дверь
		if(door != null) {
			door.OpenDoor();
		}
		else {
			_CarGangedForDrive.GetComponent<AutoMainShoufer>().door.SetActive(true);
		}
		doorOpen.Play();

		yield return new WaitForSeconds(1f);
		transform.position += transform.up * 0.2f;
		transform.position += new Vector3(0f, 0.4f, 0f);
		animControll.SetTrigger("CloseCar");

		if (door != null) {
			yield return new WaitForSeconds(0.35f);
			door.CloseDoor();
		} else {
			yield return new WaitForSeconds(0.55f);
			_CarGangedForDrive.GetComponent<AutoMainShoufer>().door.SetActive(false);
		}
		doorClose.Play();

		yield return new WaitForSeconds(0.75f);
		animControll.SetTrigger("Idle");
		SwitchCanvasControlCar (false);
		_CarGangedNav.GetComponentInChildren<AutoMove>()._IsOnRadarShown = true;
		// This final placement overrides every earlier offset.
		transform.position = carScript._PointExitCar.transform.position;
		StartCoroutine (SetNavDestnationForPoliceCar (this.transform));
		gameControllerScript._backActionCar.Stop();
		gameControllerScript._backAction.Play();
		if(_IsBriefCaseInHand) {
			briefcase.SetActive (true);
		}
		transform.rotation = Quaternion.identity;
		_IsSeatingInCar = false;
		isJabbing = false;
		UpButtonNotMoving(false);
		// The braking drag is taken off again, so the drive vehicle starts its next drive as before.
		_CarGangedForDrive.GetComponent<Rigidbody>().drag = dragBeforeExit;
		// Drag is restored before deactivation, then the nav object is activated, so only one of
		// the two is active afterwards.
		_CarGangedForDrive.SetActive (false);
		_CarGangedNav.SetActive (true);

		//плывущая машина не взрывается
		if(isInWater) {
			// The floating nav vehicle gets physics with drag 3 and no box collider. Both vehicle
			// references are then cleared, so any later code that reads them after a water exit
			// sees null.
			_CarGangedNav.GetComponent<AutoMove>().isCarInWater = true;
			_CarGangedNav.GetComponent<Rigidbody>().isKinematic = false;
			_CarGangedNav.GetComponent<Rigidbody>().drag = 3;
			_CarGangedNav.GetComponent<BoxCollider>().enabled = false;
			
			_CarGangedForDrive = null;
			_CarGangedNav = null;
			
			animControll.SetTrigger("Swim");
			waterAudio.Play();
		}

		// Fuel driving is re-enabled only after the swap and any water setup have finished.
		CarController._CanDriveFuel = true;//для автолюкса
		ChangeFightTool(false);
	}

	/// <summary>
	/// Tank exit: the same speed-tiered braking without a water branch or door. A JumpDown
	/// animation plays, with fixed offsets and a −90° turn before the hero is moved to the exit
	/// point. Unlike the car path, the hero's rotation is not reset to identity at the end.
	/// </summary>
	public IEnumerator SeatOutTankAnimation() {
		isJabbing = true;
		_IsSeatingInCar = true;
		
		CarController._CanDriveFuel = false;//для автолюкса
		float dragBeforeExit = _CarGangedForDrive.GetComponent<Rigidbody> ().drag;
		
		if (CarController.CurrentCarSpeed < 5) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if (CarController.CurrentCarSpeed < 15) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			if(stopCarAudio != null) {
				stopCarAudio.Play();
			}
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if (CarController.CurrentCarSpeed < 30) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			if(stopCarAudio != null) {
				stopCarAudio.Play();
			}
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if (CarController.CurrentCarSpeed < 50) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 3;
			yield return new WaitForSeconds (0.3f);
			if(stopCarAudio != null) {
				stopCarAudio.Play();
			}
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if (CarController.CurrentCarSpeed < 150) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 2;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 3;
			yield return new WaitForSeconds (0.3f);
			if(stopCarAudio != null) {
				stopCarAudio.Play();
			}
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} 
		
		joystickCarScript.enabled = false;
		
		_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
		_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
		
		AutoMove carScript = _CarGangedNav.GetComponentInChildren<AutoMove>();
		// Here a non-tank AutoMove must have highPolyMesh assigned, since the mesh is used without
		// a check.
		if(!carScript.isTank) {
			carScript.highPolyMesh.transform.rotation = Quaternion.Euler(0, carScript.highPolyMesh.transform.eulerAngles.y, 0f);
		}
		transform.parent = parentMainPlayer;
		
		// Tank
		animControll.SetTrigger("JumpDown");
		
		SkinnedMeshRenderer[] parts = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer ps in parts) {
			ps.enabled = true;
		}
		// Steps the hero 2.5 forward and 1.65 to the left of the hull, then turns him 90° left;
		// only rotation survives the later move to _PointExitCar.
		transform.position += transform.up * 0.3f;
		transform.position += transform.forward * 2.5f;
		transform.position -= transform.right * 1.65f;
		transform.Rotate(new Vector3(0f, -90f, 0f));
		GameObject eyePosition = GameObject.Find("WaypointTargetObject"); //место выхода главного камеры из-за камеры "View In The Eyes"
		mainCamera.transform.position = eyePosition.transform.position;
		mainCamera.transform.LookAt(_CarGangedForDrive.transform);
		UpButtonNotMoving(true);		
		
		yield return new WaitForSeconds(0.75f);
		animControll.SetTrigger("Idle");

		SwitchCanvasControlCar (false);
		_CarGangedNav.GetComponentInChildren<AutoMove>()._IsOnRadarShown = true;
		transform.position = _CarGangedNav.GetComponentInChildren<AutoMove>()._PointExitCar.transform.position;

		StartCoroutine (SetNavDestnationForPoliceCar (this.transform));
		gameControllerScript._backActionCar.Stop();
		gameControllerScript._backAction.Play();
		if(_IsBriefCaseInHand) {
			briefcase.SetActive (true);
		}
		
		_IsSeatingInCar = false;
		isJabbing = false;
		UpButtonNotMoving(false);
		// Undoes the whole braking chain in one step by reusing the drag saved before it.
		_CarGangedForDrive.GetComponent<Rigidbody>().drag = dragBeforeExit;
		_CarGangedForDrive.SetActive (false);
		_CarGangedNav.SetActive (true);

		CarController._CanDriveFuel = true;//для автолюкса
		
		ChangeFightTool(false);
	}

	/// <summary>
	/// Always passes true; both wrappers start the coroutine so a plain method call can trigger it.
	/// </summary>
	public void SeatOutBikeAnimationFromWater() {
		StartCoroutine (SeatOutBikeAnimation (true));
	}

	public void CallSeatOutBikeAnimationFromDiabledScript(bool isWater) {
		StartCoroutine (SeatOutBikeAnimation (isWater));
	}

	/// <summary>
	/// Bike-type exit: instead of braking, the driven Rigidbody is frozen, the objects are swapped
	/// at once and the hero is placed by vehicle kind. isBike, isBoatBike and isMoto are tested in
	/// that order, so the first true flag wins.
	/// </summary>
	public IEnumerator SeatOutBikeAnimation(bool isWater) {
		isJabbing = true;
		_IsSeatingInCar = true;

		CarController._CanDriveFuel = false;//для автолюкса

		AutoMove carScript = _CarGangedNav.GetComponentInChildren<AutoMove>();

		if(carScript.isBoatBike) {
			// Keeps physics from moving the hero while he is placed; it is released only after the
			// 0.55 s exit wait.
			GetComponent<Rigidbody>().isKinematic = true;
		}

		joystickCarScript.enabled = false;
		
		Rigidbody rigidBike = _CarGangedForDrive.GetComponent<Rigidbody>();
		rigidBike.isKinematic = true;
		rigidBike.constraints = RigidbodyConstraints.FreezeAll;
		
		// Requires the driven object to have a parent that itself has a parent; the nav object
		// joins that grandparent.
		_CarGangedNav.transform.parent = _CarGangedForDrive.transform.parent.parent;
		_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
			_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
		
		// Bikes face listWayP[0] below, so an empty waypoint list would throw there.
		listWayP = carScript.wayPointToSeatCarList;
		transform.parent = parentMainPlayer;
		transform.position = carScript._PointExitCar.transform.position;

		GameObject eyePosition = GameObject.Find("WaypointTargetObject"); //место выхода главного камеры из-за камеры "View In The Eyes"
		if (carScript.isBike) {

			transform.rotation = new Quaternion(0f, transform.rotation.y, transform.rotation.z, transform.rotation.w);
			// Faces the first waypoint, then shifts and turns the hero 40° left of it.
			transform.LookAt (listWayP [0]);
			transform.position += transform.forward * 0.3f;
			transform.position += transform.right * 0.2f;
			transform.position += new Vector3 (0f, 0.25f, 0f);
			transform.Rotate (0f, -40f, 0f);

		} else if(carScript.isBoatBike) {
			transform.rotation = carScript._PointExitCar.transform.rotation;
		} else if(carScript.isMoto) {
			transform.position += new Vector3(0f, 0.1f, 0f);
			transform.rotation = carScript._PointExitCar.transform.rotation;
		}
		
		if(carScript.isBike) {
			// SendMessage calls RestartBike on every script of the bike's GameObject before the
			// bike is deactivated.
			_CarGangedForDrive.GetComponent("bicycle_code").SendMessage("RestartBike");
		}
		// Unlike the car and tank, the swap happens before the exit animation and wait.
		_CarGangedForDrive.SetActive (false);
		_CarGangedNav.SetActive (true);
		
		animControll.SetTrigger("BikeExit");
		SkinnedMeshRenderer[] parts = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer ps in parts) {
			ps.enabled = true;
		}
		mainCamera.transform.position = eyePosition.transform.position;
		mainCamera.transform.LookAt(_CarGangedForDrive.transform);
		UpButtonNotMoving(true);
		
		yield return new WaitForSeconds (0.55f);
		animControll.SetTrigger("Idle");
		_CarGangedNav.GetComponentInChildren<AutoMove>()._IsOnRadarShown = false;
		SwitchCanvasControlCar (false);
		carScript._IsOnRadarShown = true;
		transform.position = carScript._PointExitCar.transform.position;
		transform.rotation = Quaternion.Euler (0, transform.eulerAngles.y, 0);
		StartCoroutine (SetNavDestnationForPoliceCar (this.transform));
		gameControllerScript._backActionCar.Stop();
		gameControllerScript._backAction.Play();
		if(_IsBriefCaseInHand) {
			briefcase.SetActive (true);
		}
		
		_IsSeatingInCar = false;
		isJabbing = false;

		// A boat-bike exit lets physics act on the hero again, then after 0.05 s drops him 0.5 and
		// turns him 90° into a swim.
		if(carScript.isBoatBike) {
			GetComponent<Rigidbody>().isKinematic = false;
			yield return new WaitForSeconds(0.05f);
			transform.position -= new Vector3(0f, 0.5f, 0f);
			waterAudio.Play();
			animControll.SetTrigger("Swim");
			transform.Rotate(0f, 90f, 0f);
		}

		UpButtonNotMoving(false);

		CarController._CanDriveFuel = true;//для автолюкса

		ChangeFightTool(false);

		// On a water exit the bike flags are cleared and the nav vehicle is moved 0.8 up and 20
		// along z from Cycle.closestPointWaterCollider, pitched −12° and turned to yaw 180.
		if(isWater) {
			waterAudio.Play();
			IsOnBike = false;
			IsOnMoto = false;
			
			waterAudio.Play();
			animControll.SetTrigger("Swim");
			
			_CarGangedNav.transform.position = Cycle.closestPointWaterCollider + new Vector3(0f, 0.8f, 20f);
			_CarGangedNav.transform.rotation = Quaternion.Euler (-12f, 180f, 0f);
		}
	}
}
