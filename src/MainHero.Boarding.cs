/*
 * Puts the hero into vehicles and takes him out again, and keeps the money counter. ClickAuto is
 * the single toggle: when driving it starts an exit coroutine, and otherwise it checks the target,
 * swaps the AI-driven object (_CarGangedNav) for the drivable one (_CarGangedForDrive), sets the
 * shared flags IsOnBike, IsOnMoto, IsOnBoatBike and the static AutoMainShoufer.isInTankNow, and
 * starts a boarding coroutine for a car, a two-wheeler/boat bike or a tank. Each coroutine moves
 * the hero to a seat waypoint, with a NavMeshAgent where it walks, and runs timed animation
 * triggers. It then parents the hero to the vehicle and switches the canvas to car controls.
 * _IsSeatingInCar, and isJabbing in most coroutines, stay raised for the whole sequence so
 * ClickAuto ignores clicks until the coroutine clears them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public partial class MainHero : MonoBehaviour, AppodealAds.Unity.Common.IInterstitialAdListener, AppodealAds.Unity.Common.IRewardedVideoAdListener {

	/// <summary>
	/// Boards the vehicle when _IsCarControll is false and leaves it when true; the flags set here
	/// decide which exit coroutine a later click picks.
	/// </summary>
	public void ClickAuto(){
		
		if (_CarGangedForDrive==null) {
			return;
		}

		// While a boarding or jab sequence is running, a second click would start a competing
		// coroutine on the same objects, so it is dropped.
		if (_IsSeatingInCar==true||isJabbing==true) {
			return;
		}
			
		if (_IsCarControll==true) {

			// The exit animation must match how the hero got in: tank, any two-wheeler or boat
			// bike, or an ordinary car.
			if (AutoMainShoufer.isInTankNow==false) {
				if (IsOnBike==false&&IsOnBoatBike==false&&IsOnMoto==false) {
					StartCoroutine(SeatOutCarAnimation(false));
				} else {
					StartCoroutine(SeatOutBikeAnimation(false));
				}
			} else {
				StartCoroutine(SeatOutTankAnimation());
			}
			// Restores the pedestrian flee distance to 10, undoing the 100 set when boarding a
			// tank.
			PopulationMove.distanceStartRunAway = 10;

		

			GameObject backSprite = GameObject.FindGameObjectWithTag("BackSprite");
			if (backSprite) {
				// Drops the back sprite to -9.9; SeatInCarAnimation2 raises it to -9.75 while in a
				// car.
				backSprite.transform.position = new Vector3(backSprite.transform.position.x,-9.9f,backSprite.transform.position.z);
			}

			if (GarageArrow != null) { GarageArrow.SetActive(false);}

		} else {

			// A false result from SetRadarCarPoint aborts boarding before any state is touched.
			if (SetRadarCarPoint(false)==false) {
				return;
			}

			AutoMove carSc = _CarGangedNav.GetComponentInChildren<AutoMove>();

			// In water, or while carrying a barrel, only a boat bike can be boarded.
			if ((IsInWater==true||carSc.isCarInWater==true)||_IsBarrelHand==true) {
				if (!carSc.isBoatBike) { return;}
			}

			// The vehicle must still have health and be flagged ready; otherwise the click does
			// nothing.
			if (carSc.currentCarHealth>0&&carSc._IsReadyForGanged) {

				// Set at once rather than inside the coroutine, because the coroutine's first
				// frame may come after another click.
				_IsSeatingInCar = true;

				// A non-bike with a Rigidbody is moved onto the AI copy's pose. Angular drag 200
				// keeps it from turning while the hero climbs in. For ordinary cars and motos the
				// controller, input and audio are switched off here and switched back on at the
				// end of SeatInCarAnimation2 or SeatInBikeAnimation.
				if(_CarGangedForDrive.GetComponent<Rigidbody>()&&carSc.isBike==false){
					_CarGangedForDrive.transform.position = _CarGangedNav.transform.position;
					_CarGangedForDrive.transform.rotation = _CarGangedNav.transform.rotation;

					_CarGangedForDrive.GetComponent<Rigidbody>().angularDrag = 200;
					if (carSc.isBoatBike==false&&carSc.isTank==false) {
						_CarGangedForDrive.GetComponent<CarController>().enabled = false;
						_CarGangedForDrive.GetComponent<CarUserControl>().enabled = false;
						_CarGangedForDrive.GetComponent<CarAudio>().enabled = false;
					}


				} else if (carSc.isBike==true) {
					_CarGangedForDrive.transform.position = _CarGangedNav.transform.position;
					_CarGangedForDrive.transform.rotation = _CarGangedNav.transform.rotation;
				}

				SkinnedMeshRenderer[] lSkin = null;
				// On two-wheelers and boat bikes every skinned mesh not on the "Car" layer is
				// hidden during mounting. The same array is passed to SeatInBikeAnimation, which
				// turns them all back on. For cars lSkin stays null and is not used.
				if (carSc.isBike==true||carSc.isBoatBike==true||carSc.isMoto==true) {
					lSkin = _CarGangedForDrive.GetComponentsInChildren<SkinnedMeshRenderer>();
					foreach (SkinnedMeshRenderer m in lSkin) {
						if (m.gameObject.layer!=LayerMask.NameToLayer("Car")) {
							m.enabled = false;
						}
					}
				}

					
				_CarGangedForDrive.SetActive(true);

				// For a tank the camera tracker follows cameraPoint; for anything else it follows
				// the vehicle itself.
				if (_CarGangedForDrive.GetComponent<AutoMainShoufer>()&&_CarGangedForDrive.GetComponent<AutoMainShoufer>().isTank==true) {
					AutoMainShoufer.isInTankNow = true;
					AutoTracker.tokenTransform = cameraPoint;
				} else {
					AutoMainShoufer.isInTankNow = false;
					AutoTracker.tokenTransform = _CarGangedForDrive.transform;
				}

				// The AI copy is hidden only after the drivable object is active, so one of the
				// two is always visible.
				_CarGangedNav.SetActive(false);
				// CarController keeps its own static copy of the tank state, so it has to be
				// updated along with AutoMainShoufer.isInTankNow.
				CarController._IsTankNow = AutoMainShoufer.isInTankNow;
				IsOnBike = carSc.isBike;
				IsOnMoto = carSc.isMoto;
				IsOnBoatBike = carSc.isBoatBike;

				if (AutoMainShoufer.isInTankNow==false) {
				
					if (carSc.isBike==false&&carSc.isBoatBike==false&&carSc.isMoto==false) {
						StartCoroutine(SeatInCarAnimation2());
					} else {
						StartCoroutine(SeatInBikeAnimation(lSkin));
						// On bikes the OpenDver child of the AI copy is hidden; nothing in this
						// file shows it again.
						if (_CarGangedNav.GetComponentInChildren<OpenDver>()) {
							_CarGangedNav.GetComponentInChildren<OpenDver>().gameObject.SetActive(false);
						}

					}

				} else {
					StartCoroutine(SeatInTankAnimation());
					// The turret touchpad is pointed at the tank's head object, and pedestrians
					// start fleeing from 100 units instead of 10.
					TankBullet = _CarGangedForDrive.GetComponentInChildren<BigFire>();
					GameObject TurretTank = TankBullet.tankHeadObject;
					touchPadBarrelTankScript.axisX.directTransform = TurretTank.transform;
					PopulationMove.distanceStartRunAway = 100;
				}


				// The garage arrow shows only for an ordinary car that has not been bought.
				if (IsOnBike==false&&IsOnBoatBike==false&&IsOnMoto==false && AutoMainShoufer.isInTankNow==false && carSc.isBought==false) {
					if (GarageArrow != null) { GarageArrow.SetActive(true);}
				} else {
					if (GarageArrow != null) { GarageArrow.SetActive(false);}
				}
			

			}

		}
	}

	/// <summary>
	/// additionValue may be negative. The label is rebuilt from the running total, so 250 plus 50
	/// shows "$ 300".
	/// </summary>
	public void UpdateTextMoney(int additionValue,bool needAudio){
		currentMoney+=additionValue;
		currentMoneyText.text = "$ " + currentMoney;

		if (needAudio) {
			moneyTake.Play ();
		}

	}

	public void ExitApp(){
		Application.Quit();
	}

	/// <summary>
	/// Runs the hero round the car to the driver door, pulls the driver out and seats the hero.
	/// Unlike SeatInCarAnimation2, it does not set isJabbing, move the camera or parent the hero to
	/// the car.
	/// </summary>
	public IEnumerator SeatInCarAnimation () {

		_IsSeatingInCar = true;

		ShoferAnimation driver = _CarGangedForDrive.GetComponentInChildren<ShoferAnimation>();

		animControll.SetTrigger("Run");

		Transform[] listWayP = _CarGangedNav.GetComponentInChildren<AutoMove> ().wayPointToSeatCarList;

		float currentDist = 0f;
		float nearestDist = 999999;
		// Index 3 is the route's end point and the default. The walk loop below stops only on
		// reaching waypoint 3.
		int nearestTranIndex = 3;

		for (int i = 0; i < listWayP.GetLength(0); i++) {
			currentDist = Vector3.Distance (transform.position,listWayP [i].position);
			if (currentDist < nearestDist) {
				nearestDist = currentDist;
				nearestTranIndex = i;
			}
		}


		// After facing the car, local.x < 0 means the waypoint lies to the hero's left. A waypoint
		// below 3 on the left is skipped forward by one, 4 on the right jumps to 3, and 0 on the
		// right jumps to 4. For example, if the nearest is 1 and lies to the left, the walk starts
		// at 2, then goes 3. Reaching index 4 needs at least five waypoints.
		if (nearestTranIndex != 3) {
			transform.LookAt (_CarGangedNav.transform);
			Vector3 local = transform.InverseTransformPoint (listWayP [nearestTranIndex].position);
			if (nearestTranIndex < 3 && local.x < 0) {
				nearestTranIndex += 1;
			} else if (nearestTranIndex == 4 && local.x > 0) {
				nearestTranIndex = 3;
			} else if (nearestTranIndex == 0 && local.x > 0) {
				nearestTranIndex = 4;
			}
		} 

	

		transform.LookAt (listWayP [nearestTranIndex]);


		UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		nav.enabled = true;
		nav.destination = listWayP [nearestTranIndex].position;
		bool isBreaked = false;
		float countSec = 0;

		// Polls every 0.1 s, so countSec counts about ten seconds before giving up where the hero
		// stands. On each arrival within stoppingDistance + 0.2 the target advances: 0→1→2→3, or
		// 4→3.
		while (isBreaked==false) {
			countSec += 0.1f;
			if (countSec > 10) {
				isBreaked = true;
				break;
			}

			if (!nav.pathPending) {
				if (nav.remainingDistance <= nav.stoppingDistance+0.2f) {
					if (nearestTranIndex == 3) {
						isBreaked = true;
						break;
					} else if (nearestTranIndex == 4) {
						nearestTranIndex = 3;
					} else {
						nearestTranIndex+=1;
					}
					nav.destination = listWayP [nearestTranIndex].position;
				}
			}

			yield return new WaitForSeconds (0.1f);
		}

		nav.enabled = false;

		animControll.SetTrigger("Idle");
		transform.LookAt (_CarGangedNav.transform);

		animControll.SetTrigger("OpenCar");
		// These fixed waits are timed to the animation clips, so changing a clip's length means
		// changing the waits too.
		yield return new WaitForSeconds(0.9f);
		yield return new WaitForSeconds(0.4f);

		animControll.SetTrigger("DragFromCar");
		transform.LookAt (listWayP [2]);
		driver.DragFronCar ();

		yield return new WaitForSeconds(0.6f);
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger("SeatCar");
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForSeconds(0.7f);
		SwitchCanvasControlCar(true);

		_IsSeatingInCar = false;

	}

	public IEnumerator SeatInCarAnimation2 () {

		// The car's drag is multiplied by 100 here and divided by 100 near the end; the two steps
		// must stay paired or the car keeps the extra drag.
		isJabbing = true;
		_IsSeatingInCar = true;
		pointForStopCars = _CarGangedForDrive.transform;
		animControll.speed = 1f;

		ShoferAnimation driver = _CarGangedForDrive.GetComponentInChildren<ShoferAnimation>();
		_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 100;
		UpButtonNotMoving (true);

		AutoMove carS = _CarGangedNav.GetComponentInChildren<AutoMove>();
		// listWayP is a field shared with the tank and bike coroutines, and each one overwrites it
		// from the target's AutoMove.
		listWayP = carS.wayPointToSeatCarList;


		float currentDist = 0f;
		float nearestDist = 999999;
		int nearestTranIndex = 3;

		for (int i = 0; i < listWayP.GetLength(0); i++) {
			currentDist = Vector3.Distance (transform.position , listWayP [i].position);
			if (currentDist < nearestDist) {
				nearestDist = currentDist;
				nearestTranIndex = i;
			}
		}

		if (nearestTranIndex != 3) {
			transform.LookAt (_CarGangedNav.transform);
			Vector3 local = transform.InverseTransformPoint (listWayP [nearestTranIndex].position);
			if (nearestTranIndex < 3 && local.x < 0) {
				nearestTranIndex += 1;
			} else if (nearestTranIndex == 4 && local.x > 0) {
				nearestTranIndex = 3;
			} else if (nearestTranIndex == 0 && local.x > 0) {
				nearestTranIndex = 4;
			}
		} 

	
		// When the nearest point is already the driver door and less than 1 unit away, the hero is
		// placed there and no walk happens.
		if (nearestTranIndex == 3 && nearestDist < 1) {
			transform.position = listWayP [nearestTranIndex].position;
		} else {

			animControll.SetTrigger ("Run");

			transform.LookAt (listWayP [nearestTranIndex]);

			UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent> ();
			nav.enabled = true;
			nav.destination = listWayP [nearestTranIndex].position;
			bool isBreaked = false;
			float countSec = 0;

			while (isBreaked == false) {
				countSec += 0.1f;
				// The timeout here is about five seconds. Instead of stopping where it is, the
				// hero is put directly at the driver-door waypoint.
				if (countSec > 5) {
					isBreaked = true;
					transform.position = listWayP[3].position;
					break;
				}

				if (!nav.pathPending) {
					if (nav.remainingDistance <= nav.stoppingDistance + 0.2f) {
						if (nearestTranIndex == 3) {
							isBreaked = true;
							break;
						} else if (nearestTranIndex == 4) {
							nearestTranIndex = 3;
						} else {
							nearestTranIndex += 1;
						}
						nav.destination = listWayP [nearestTranIndex].position;
					}
				}

				yield return new WaitForSeconds (0.1f);
			}

			nav.enabled = false;
		}

		mainCamera.transform.LookAt(transform);

		transform.LookAt (_CarGangedNav.transform);


		GameObject BackSpriteGround = GameObject.FindGameObjectWithTag("BackSprite");
		if (BackSpriteGround) {
			BackSpriteGround.transform.position = new Vector3(BackSpriteGround.transform.position.x,-9.75f,BackSpriteGround.transform.position.z);
		}

		animControll.SetTrigger("OpenCar");

 
		// The car is kinematic while the hero is moved by hand into the seat; it becomes dynamic
		// again just before its controllers are re-enabled.
		_CarGangedForDrive.GetComponent<Rigidbody> ().isKinematic = true;
		joystickScript.enabled = false;
		// The camera jumps to the object named "WaypointTargetObject" and turns to watch the hero.
		GameObject point = GameObject.Find("WaypointTargetObject");
		mainCamera.transform.position = point.transform.position;
		mainCamera.transform.LookAt (transform);
		yield return new WaitForSeconds(0.9f);

		// A car either animates a DverMove door or has an AutoMainShoufer.door object that is
		// shown while open; the same choice is repeated for closing.
		DverMove door = _CarGangedForDrive.GetComponentInChildren<DverMove>();
		if (door != null && door.isActiveAndEnabled) {
			door.OpenDoor ();
		} else {
			_CarGangedForDrive.GetComponent<AutoMainShoufer>().door.SetActive(true);
		}


		doorOpen.Play ();
		yield return new WaitForSeconds(0.2f);

		// Every hand item is hidden while seated; rifle is touched only when machineGun exists.
		bat.SetActive (false);
		pistol.SetActive (false);

		if (machineGun != null) {
			rifle.SetActive (false);
			machineGun.SetActive (false);
		}

		briefcase.SetActive (false);

		// With a driver present, the hero starts at the car's exit point, nudged 0.9 forward and
		// 0.2 right, while ShoferAnimation plays the drag-out; then he steps back 0.4.
		if (driver != null) {

			transform.position = carS._PointExitCar.transform.position;

			animControll.SetTrigger("DragFromCar");
			transform.position += transform.forward * 0.9f;
			transform.position += transform.right * 0.2f;
			transform.LookAt (listWayP [2]);
			_CarGangedForDrive.GetComponentInChildren<ShoferAnimation>().DragFronCar();


			yield return new WaitForSeconds(0.6f);
			carOut.Play ();
			transform.LookAt (_CarGangedNav.transform);
			yield return new WaitForSeconds(0.2f);
			transform.position -= transform.forward * 0.4f;

		}

		animControll.SetTrigger("SeatCar");

		// Seat offsets scale with sittingMultyForHieght: a multiplier of 1 lowers the hero 0.35
		// units, and 2 lowers him 0.7. A car without a DverMove door uses one fixed set of shifts
		// instead.
		if (door != null) {
			if (driver != null) {
				transform.position += transform.forward * -0.35f*carS.sittingMultyForHieght;
			}
			yield return new WaitForSeconds(0.2f);
			GetComponent<Rigidbody> ().isKinematic = true;
			transform.position += new Vector3 (0, -0.35f*carS.sittingMultyForHieght, 0);
			if (driver != null) {
				transform.position += transform.forward * 0.2f;
			}

			yield return new WaitForSeconds(0.2f);
			if (driver != null) {
				transform.position += transform.forward * -0.2f;
				transform.position += transform.right * -0.4f;
				transform.position -= transform.up * 0.1f;
			}
		
			yield return new WaitForSeconds(0.95f);
		} else {
			GetComponent<Rigidbody> ().isKinematic = true;
			transform.position += transform.forward * -0.5f;
			transform.position += new Vector3 (0, -0.35f*carS.sittingMultyForHieght, 0);
			transform.position += transform.right * 0.5f;
			yield return new WaitForSeconds(0.95f);
		}



		if (door != null && door.isActiveAndEnabled) {
			door.CloseDoor ();
		} else {
			_CarGangedForDrive.GetComponent<AutoMainShoufer>().door.SetActive(false);
		}

		doorClose.Play ();
		yield return new WaitForSeconds(0.3f);

		// Marks the AI car as having been taken at least once.
		carS._IsBeenGengedBefore = true;

		// Parenting makes the hero ride along with the car; the exit coroutines have to detach
		// him.
		transform.parent = _CarGangedForDrive.transform;
		transform.LookAt (listWayP [2]);

		SwitchCanvasControlCar(true);


		_CarGangedForDrive.GetComponent<Rigidbody> ().angularDrag = 0.05f;

		_IsSeatingInCar = false;
		isJabbing = false;
		UpButtonNotMoving (false);

		gameControllerScript._backAction.Stop ();
		gameControllerScript._backActionCar.Play ();
		// Undoes the ×100 drag from the start, after the hero is parented and the controls are
		// switched.
		_CarGangedForDrive.GetComponent<Rigidbody> ().drag /= 100;

		animControll.SetTrigger("Drive");


		transform.position += transform.up * 0.1f;
		// Lifts the hero 0.1, then lets the car simulate again and turns on the controller, input
		// and audio that ClickAuto switched off.
		_CarGangedForDrive.GetComponent<Rigidbody>().isKinematic = false;


		_CarGangedForDrive.GetComponent<CarController>().enabled = true;
		_CarGangedForDrive.GetComponent<CarUserControl>().enabled = true;
		_CarGangedForDrive.GetComponent<CarAudio>().enabled = true;


		// The AI script is told to leave its crossroad state now that the player drives.
		carS.GoOutCrossRoad ();

	}

	/// <summary>
	/// The tank sequence has no walk. The hero is put at waypoint 3, then shifted 2.75 back and
	/// 0.75 down for the climb animation, and after 0.5 s he is parented at the tank's origin. Drag
	/// is multiplied by 1000 and divided by 1000 as a pair.
	/// </summary>
	public IEnumerator SeatInTankAnimation () {

		isJabbing = true;
		_IsSeatingInCar = true;
		pointForStopCars = _CarGangedForDrive.transform;
		animControll.speed = 1f;
		_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 1000;
		UpButtonNotMoving (true);

		AutoMove carS = _CarGangedNav.GetComponentInChildren<AutoMove>();
		listWayP = carS.wayPointToSeatCarList;

		int nearestTranIndex = 3;
		transform.position = listWayP [nearestTranIndex].position;
		mainCamera.transform.LookAt(transform);
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger("ClimbTank");

		GetComponent<Rigidbody>().isKinematic = true;
		transform.position += transform.forward * -2.75f;
		transform.position += transform.up * -0.75f;

		joystickScript.enabled = false;
		GameObject point = GameObject.Find("WaypointTargetObject");
		mainCamera.transform.position = point.transform.position;
		mainCamera.transform.LookAt (_CarGangedForDrive.transform);


		yield return new WaitForSeconds(0.5f);



		bat.SetActive (false);
		pistol.SetActive (false);

		if (machineGun != null) {
			rifle.SetActive (false);
			machineGun.SetActive (false);
		}

		briefcase.SetActive (false);

		carS._IsBeenGengedBefore = true;

		transform.parent = _CarGangedForDrive.transform;
		transform.localPosition =  new Vector3(0,0,0);
		transform.localRotation =  new Quaternion(0,0,0,0);


		SwitchCanvasControlCar(true);


		_CarGangedForDrive.GetComponent<Rigidbody> ().angularDrag = 0.05f;

		_IsSeatingInCar = false;
		isJabbing = false;
		UpButtonNotMoving (false);

		gameControllerScript._backAction.Stop ();
		gameControllerScript._backActionCar.Play ();
		_CarGangedForDrive.GetComponent<Rigidbody> ().drag /= 1000;

	}

	public IEnumerator SeatInBikeAnimation (SkinnedMeshRenderer[] lSkin) {

		// For a boat bike the object named "security_title" is hidden during mounting and shown
		// again at the end, and the hero's body is made kinematic at once.
		GameObject titleSecurityBoatBiker = null;

		if (IsOnBoatBike) {
			titleSecurityBoatBiker = GameObject.Find("security_title");
			GetComponent<Rigidbody> ().isKinematic = true;
		}

		if (titleSecurityBoatBiker) {
			titleSecurityBoatBiker.SetActive(false);
		}

		isJabbing = true;
		_IsSeatingInCar = true;
		pointForStopCars = _CarGangedForDrive.transform;
		animControll.speed = 1f;
		controlHubScript.restartBike = false;

		UpButtonNotMoving (true);

		Rigidbody rigidBike = _CarGangedForDrive.GetComponent<Rigidbody> ();
		// Bikes and motos stay dynamic with no constraints; a boat bike is held kinematic until
		// the hero is seated.
		if (IsOnBike || IsOnMoto) {
			rigidBike.isKinematic = false;
			rigidBike.constraints = RigidbodyConstraints.None;
		} else if (IsOnBoatBike) {
			rigidBike.isKinematic = true;
			rigidBike.constraints = RigidbodyConstraints.None;
		}



		AutoMove carS = _CarGangedNav.GetComponentInChildren<AutoMove>();
		listWayP = carS.wayPointToSeatCarList;


		// Only waypoints 0 and 1, one on each side, are used; the nearer one wins, and a tie goes
		// to 0.
		float nearestDist = Vector3.Distance(transform.position,listWayP[0].position);
		float currentDist2 = Vector3.Distance(transform.position,listWayP[1].position);
		int nearestTranIndex = 0;

		if (nearestDist > currentDist2) {
			nearestTranIndex = 1;
			nearestDist = currentDist2;
		}

		// The AI copy's second box collider is off while mounting and is re-enabled at the end.
		// The object needs at least two BoxColliders.
		BoxCollider[] listBox = _CarGangedNav.GetComponents<BoxCollider>();
		listBox[1].enabled = false;

		// Within 1 unit the hero is placed on the waypoint in idle pose and no walk happens.
		if (nearestDist < 1f) {
			animControll.SetTrigger("Idle");
			transform.position = listWayP[nearestTranIndex].position;
		} else {

			UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent> ();

			// In water a boat bike is reached by swimming: animation speed 3, with the agent
			// lowered 0.85 so the hero sits in the water.
			if (IsOnBoatBike && IsInWater) {
				waterAudio.Play ();
				animControll.SetTrigger ("Swim");
				animControll.speed = 3;
				nav.baseOffset = -0.85f;
			} else {
				animControll.SetTrigger ("Run");
				nav.baseOffset = 0;
			}

			transform.LookAt (listWayP [nearestTranIndex]);
			nav.enabled = true;
			nav.destination = listWayP[nearestTranIndex].position;

			bool isBreaked = false;
			float countSec = 0;
			while (isBreaked==false) {
				countSec += 0.1f;
				// Polls every 0.075 s with a 0.3 margin. After about five seconds of counted time
				// the hero is put on the waypoint.
				if (countSec > 5) {
					isBreaked = true;
					transform.position = listWayP[nearestTranIndex].position;
					break;
				}

				if (!nav.pathPending) {
					if (nav.remainingDistance <= nav.stoppingDistance+0.3f) {
						isBreaked = true;
						break;
					} 
				}

				yield return new WaitForSeconds (0.075f);
			}
			nav.enabled = false;
		}




		// A boat bike always puts the hero exactly on the waypoint, whichever way he arrived.
		if (IsOnBoatBike) {
			if (nearestTranIndex == 0) {
				transform.position = listWayP [0].position;
			} else {
				transform.position = listWayP [1].position;
			}
		}
	
		mainCamera.transform.LookAt(transform);

		// Facing the opposite waypoint turns the hero across the bike. Side 0 uses the "BikeSeat1"
		// trigger and side 1 uses "BikeSeat".
		if (nearestTranIndex == 0) {
			transform.LookAt (listWayP [1]);
		} else {
			transform.LookAt (listWayP [0]);
		}

		if (IsOnBoatBike) {
			transform.position += transform.forward * 0.3f;
		} 

		GameObject point = GameObject.Find("WaypointTargetObject");
		if (point != null) {
			mainCamera.transform.position = point.transform.position;
			mainCamera.transform.LookAt(transform);
		}

		if (IsOnBoatBike) {
			waterAudio.Play ();
		}

		if (nearestTranIndex == 0) {
			animControll.SetTrigger ("BikeSeat1");
		} else {
			animControll.SetTrigger ("BikeSeat");
		}



		joystickScript.enabled = false;

		yield return new WaitForSeconds(0.55f);


		bat.SetActive (false);
		pistol.SetActive (false);

		if (machineGun != null) {
			rifle.SetActive (false);
			machineGun.SetActive (false);
		}

		briefcase.SetActive (false);

		GetComponent<Rigidbody>().isKinematic = true;

		yield return new WaitForSeconds(0.1f);

		transform.parent = _CarGangedForDrive.transform;
		transform.localPosition =  new Vector3(0,0,0);
		transform.localRotation =  new Quaternion(0,0,0,0);

		// The AI copy becomes a child of the drivable object so it moves with the ride.
		_CarGangedNav.transform.parent = _CarGangedForDrive.transform;

		SwitchCanvasControlCar(true);

		// Turns back on the skinned meshes ClickAuto hid. It relies on lSkin being non-null, which
		// holds for every vehicle kind routed here.
		foreach (SkinnedMeshRenderer m in lSkin) {
			m.enabled = true;
		}

		listBox[1].enabled = true;

		_IsSeatingInCar = false;
		isJabbing = false;
		UpButtonNotMoving (false);

		gameControllerScript._backAction.Stop ();
		gameControllerScript._backActionCar.Play ();

		animControll.SetTrigger("Drive");

		// The boat bike is released to physics only now that the hero is parented.
		if (IsOnBoatBike) {
			rigidBike.isKinematic = false;
			rigidBike.constraints = RigidbodyConstraints.None;
			if (titleSecurityBoatBiker) {
				titleSecurityBoatBiker.SetActive(true);
			}

		}

		// For a moto this resets the angular drag of 200 set in ClickAuto and re-enables the
		// controller, input and audio that ClickAuto switched off.
		if (IsOnMoto) {

			_CarGangedForDrive.GetComponent<Rigidbody>().angularDrag = 0.05f;
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag /= 100;
			_CarGangedForDrive.GetComponent<Rigidbody>().isKinematic = false;
			_CarGangedForDrive.GetComponent<CarController>().enabled = true;
			_CarGangedForDrive.GetComponent<CarUserControl>().enabled = true;
			_CarGangedForDrive.GetComponent<CarAudio>().enabled = true;

		}

	}


}
