/*
 * Restores a saved session into the live scene and switches the UI between the main menu,
 * gameplay, options, language and map screens. LoadGame reads StoreScene's saved entries into
 * MainHero's static state, the player transform and vehicle transforms, rolls the saved waypoint
 * back to a restart point, and returns true only when the save was taken during an arrest. The
 * Click handlers each toggle the same large set of canvases, cameras and world roots, so every
 * screen change hides the others first. ClickPlayGame and SetRadarWayPoint share _currentWayPoint
 * with LoadGame and use it to aim the radar and target door. OnApplicationQuit logs an analytics
 * event and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public partial class PlayManagment : MonoBehaviour
{
	
	/// <summary>
	/// Returns false when there is no save to resume (no entries, an entry whose hero position is
	/// exactly the origin, or a finished game); otherwise applies every entry in order, later ones
	/// overwriting earlier ones, and returns whether the saved state was an arrest.
	/// </summary>
	public bool LoadGame()
	{
		// Reset first so that an empty save list, or an early return, reports "not arrested".
		isArrested = false;
		StoreScene.Load();
		foreach (var item in StoreScene.savedGames)
		{
			// A hero position of exactly (0,0,0) is treated as "no valid save", and any later
			// entries are not applied.
			if (item._x == 0 && item._y == 0 && item._z == 0)
			{
				return false;
			}
			else
			{
				
				_currentLang = item._currentLang;
				_IsAdsDisabled = item._IsAdsDisabled;
				
				// A save taken after game over is not resumed: the flag is cleared so a new game
				// starts from scratch.
				if (item._isGameOver)
				{
					IsGameOver = false;
					return false;
				}
				isArrested = item._IsArrested;

				_currentWayPoint = item._levelNumber;

				MainHero.currentStrikePower = item._currentStrikePower;
				MainHero.currentRunPower = item._currentRunPower;
				// Two layouts: GameCode 1, or GameCode 2 in a scene without a barrel, restores
				// hero stats and snaps the waypoint back to a checkpoint; GameCode 2 with a barrel
				// restores vehicles and the barrel instead.
				if (GameCode == 1 || (GameCode == 2 && barrel == null))
				{
					// Waypoint 0 means nothing has been done yet, so stats and position keep their
					// defaults.
					if (_currentWayPoint > 0)
					{
						MainHero.currentMoney = item._moneyCount;
						MainHero.currentBullets = item._bulletCount;
						MainHero.currentBulletsRifle = item._bulletCountRifle;
						MainHero.additionalTime = item._additionalTime;
						MainHero._DangerPolice = item._currentStar;
						MainHero._IsGotBat = item._IsGotBat;
						MainHero._IsGotPistol = item._IsGotPistol;
						MainHero._LifePoints = item._health;

						Vector3 heroPosition = new Vector3(item._x, item._y, item._z);
						Quaternion heroRotation = new Quaternion(item._xRot, item._yRot, item._zRot, item._wRot);
						player.transform.position = heroPosition;
						player.transform.rotation = heroRotation;
						if (GameCode == 2)
						{
							MainHero.currentStash = item._stashCount;
							stashesQuantityForLastMission = item._stashCountMission;
						}
					}
					// Rolls a mid-mission waypoint back to the start of its mission so the mission
					// replays from its first step, e.g. a save at 3 becomes 1 and a save at 26
					// becomes 25. Waypoints 7, 9, 11, 31 and 33 are kept as they are, and values
					// not listed fall through unchanged.
					if (_currentWayPoint >= 2 && _currentWayPoint <= 4)
					{
						_currentWayPoint = 1;
					}
					else if (_currentWayPoint == 6)
					{
						_currentWayPoint = 5;
					}
					else if (_currentWayPoint == 7)
					{

					}
					else if (_currentWayPoint == 8)
					{
						_currentWayPoint = 7;
					}
					else if (_currentWayPoint == 9)
					{

					}
					else if (_currentWayPoint == 10)
					{
						_currentWayPoint = 9;
					}
					else if (_currentWayPoint == 11)
					{

					}
					else if (_currentWayPoint == 12)
					{
						_currentWayPoint = 11;
					}
					else if (_currentWayPoint == 14)
					{
						_currentWayPoint = 13;
						// Restarting at 13 needs the pistol-market trigger switched back on.
						missionPistolMarketCollider.SetActive(true);
					}
					else if (_currentWayPoint >= 16 && _currentWayPoint <= 18)
					{
						_currentWayPoint = 15;
					}
					else if (_currentWayPoint == 20)
					{
						_currentWayPoint = 19;
					}
					else if (_currentWayPoint >= 22 && _currentWayPoint <= 24)
					{
						_currentWayPoint = 21;
					}
					else if (_currentWayPoint == 25)
					{
						// At 25 (saved there or rolled back from 26) the second mission-car
						// trigger must be active again.
						missionCarCollider2.SetActive(true);
					}
					else if (_currentWayPoint == 26)
					{
						_currentWayPoint = 25;
						missionCarCollider2.SetActive(true);
					}
					else if (_currentWayPoint >= 28 && _currentWayPoint <= 30)
					{
						_currentWayPoint = 27;
					}
					else if (_currentWayPoint == 31)
					{

					}
					else if (_currentWayPoint == 32)
					{
						_currentWayPoint = 31;
					}
					else if (_currentWayPoint == 33)
					{

					}
					else if (_currentWayPoint == 34)
					{
						_currentWayPoint = 33;
					}
					else if (_currentWayPoint >= 36 && _currentWayPoint <= 38)
					{
						_currentWayPoint = 35;
					}
					
					// Missions starting at 5 and 19 begin with the briefcase carried, so it is
					// shown and flagged.
					if (_currentWayPoint == 5 || _currentWayPoint == 19)
					{
						player.GetComponent<MainHero>().briefcase.SetActive(true);
						MainHero._IsBriefCaseInHand = true;
					}
					
				}
				else if (GameCode == 2)
				{
					MainHero.currentMoney = item._moneyCount;
					MainHero.currentBullets = item._bulletCount;
					MainHero.currentBulletsRifle = item._bulletCountRifle;
					MainHero.additionalTime = item._additionalTime;
					MainHero._DangerPolice = item._currentStar;
					MainHero._IsGotBat = item._IsGotBat;
					MainHero._IsGotPistol = item._IsGotPistol;
					MainHero._LifePoints = item._health;

					Vector3 heroPosition = new Vector3(item._x, item._y, item._z);
					Quaternion heroRotation = new Quaternion(item._xRot, item._yRot, item._zRot, item._wRot);
					player.transform.position = heroPosition;
					// While driving, the saved hero rotation is skipped; the exit-seat logic
					// further down sets the pose.
					if (!item._isCarController)
					{
						player.transform.rotation = heroRotation;
					}
					AutoMove lbikeDrive = null;
					AutoMove lboatBikeDrive = null;
					AutoMove lmotoDrive = null;
					// Each vehicle is restored only if its reference exists in this scene. The
					// AutoMove is looked up from the driver object's parent (two levels up for the
					// bike), and the locals kept here are reused below to place the hero at that
					// vehicle's exit point.
					if (bikeDrive)
					{
						Vector3 vectorBike = new Vector3(item._xBike, item._yBike, item._zBike);
						Quaternion qBike = new Quaternion(item._xRotBike, item._yRotBike, item._zRotBike, item._wRotBike);
						lbikeDrive = bikeDrive.transform.parent.parent.GetComponentInChildren<AutoMove>();
						lbikeDrive.transform.position = vectorBike;
						lbikeDrive.transform.rotation = qBike;

						Vector3 vectorBoatBike = new Vector3(item._xBoatBike, item._yBoatBike, item._zBoatBike);
						Quaternion qBoatBike = new Quaternion(item._xRotBoatBike, item._yRotBoatBike, item._zRotBoatBike, item._wRotBoatBike);
						lboatBikeDrive = boatBikeDrive.transform.parent.GetComponentInChildren<AutoMove>();
						lboatBikeDrive.transform.position = vectorBoatBike;
						lboatBikeDrive.transform.rotation = qBoatBike;
					}
					if (motoDrive)
					{
						Vector3 vectorMoto = new Vector3(item._xMoto, item._yMoto, item._zMoto);
						Quaternion qMoto = new Quaternion(item._xRotMoto, item._yRotMoto, item._zRotMoto, item._wRotMoto);
						lmotoDrive = motoDrive.transform.parent.GetComponentInChildren<AutoMove>();
						lmotoDrive.transform.position = vectorMoto;
						lmotoDrive.transform.rotation = qMoto;
					}
					if (motoChopDrive)
					{
						Vector3 vectorMotoChop = new Vector3(item._xMotoChop, item._yMotoChop, item._zMotoChop);
						Quaternion qMotoChop = new Quaternion(item._xRotMotoChop, item._yRotMotoChop, item._zRotMotoChop, item._wRotMotoChop);
						AutoMove lmotoChopDrive = motoChopDrive.transform.parent.GetComponentInChildren<AutoMove>();
						lmotoChopDrive.transform.position = vectorMotoChop;
						lmotoChopDrive.transform.rotation = qMotoChop;
					}
					if (pickUpDrive)
					{
						Vector3 vectorPickUp = new Vector3(item._xPickUp, item._yPickUp, item._zPickUp);
						Quaternion qPickUp = new Quaternion(item._xRotPickUp, item._yRotPickUp, item._zRotPickUp, item._wRotPickUp);
						AutoMove lpickUpDrive = pickUpDrive.transform.parent.GetComponentInChildren<AutoMove>();
						lpickUpDrive.transform.position = vectorPickUp;
						lpickUpDrive.transform.rotation = qPickUp;
					}
					if (lamborginiDrive)
					{
						Vector3 vectorLam = new Vector3(item._xLamborgini, item._yLamborgini, item._zLamborgini);
						Quaternion qLam = new Quaternion(item._xRotLamborgini, item._yRotLamborgini, item._zRotLamborgini, item._wRotLamborgini);
						AutoMove llamborginiDrive = lamborginiDrive.transform.parent.GetComponentInChildren<AutoMove>();
						llamborginiDrive.transform.position = vectorLam;
						llamborginiDrive.transform.rotation = qLam;
					}


					if (lotusDrive)
					{
						Vector3 vectorLotus = new Vector3(item._xLotus, item._yLotus, item._zLotus);
						Quaternion qLotus = new Quaternion(item._xRotLotus, item._yRotLotus, item._zRotLotus, item._wRotLotus);
						AutoMove llotusDrive = lotusDrive.transform.parent.GetComponentInChildren<AutoMove>();
						llotusDrive.transform.position = vectorLotus;
						llotusDrive.transform.rotation = qLotus;
					}

					// The barrel is always repositioned in this branch; it is non-null here
					// because the GameCode 2 scenes without one took the first branch.
					Vector3 vectorBarrel = new Vector3(item._xBarrel, item._yBarrel, item._zBarrel);
					barrel.transform.position = vectorBarrel;
					MainHero.currentStash = item._stashCount;
					stashesQuantityForLastMission = item._stashCountMission;
					
					MainHero.IsOnBike = item._isOnBike;
					MainHero.IsOnMoto = item._isOnMoto;
					MainHero.IsOnBoatBike = item._isOnBoatBike;
					MainHero.IsInWater = item._isInWater;
					MainHero._IsBarrelHand = item._IsBarrelInHand;
					MainHero._IsBarrelInCar = item._IsBarrelInCar;
					// Refresh mission text and drug counter after the static flags above are
					// restored, since both read them.
					player.GetComponent<MainHero>().SetMessageForMission();
					player.GetComponent<MainHero>().SetDrugTextAndIcon();
					if (bikeDrive != null)
					{
						// The saved car position is applied to the barrel car. If the barrel is
						// more than 5 units from it, the barrel is no longer counted as loaded:
						// barrel at (0,0,0) and car at (3,0,4) gives distance 5, which still
						// counts as loaded.
						if (MainHero._IsBarrelInCar || MainHero._IsBarrelHand||_currentWayPoint>-30)
						{	
							Vector3 vectorCarBarrel = new Vector3(item._xCarBarrel, item._yCarBarrel, item._zCarBarrel);
							Quaternion qCarBarrel = new Quaternion(item._xRotCarBarrel, item._yRotCarBarrel, item._zRotCarBarrel, item._wRotCarBarrel);
							if (Vector3.Distance(vectorBarrel, vectorCarBarrel) > 5)
							{
								MainHero._IsBarrelInCar = false;
							}
							carForBarrelVisible.transform.position = vectorCarBarrel;
							carForBarrelVisible.transform.rotation = qCarBarrel;
							// If the save was made while driving the barrel car, the hero is put
							// back on foot beside it. He stands at the car's exit point and faces
							// the first seat waypoint, then is nudged 0.3 forward and 0.2 right so
							// he does not overlap the car body.
							if (item._isCarController && MainHero._IsBarrelInCar)
							{
								
								player.transform.position = carForBarrelVisible.GetComponent<AutoMove>()._PointExitCar.transform.position;
								Transform[] lwayPointToSeatCarList = carForBarrelVisible.GetComponent<AutoMove>().wayPointToSeatCarList;
								player.transform.rotation = new Quaternion(0, player.transform.rotation.y, player.transform.rotation.z, player.transform.rotation.w);
								player.transform.LookAt(lwayPointToSeatCarList[0]);
								player.transform.position += player.transform.forward * 0.3f;
								player.transform.position += player.transform.right * 0.2f;
								
							}
						}
						// Same exit placement for the bike, plus a 40 degree turn to the left away
						// from the seat.
						if (item._isCarController && item._isOnBike)
						{
							Transform[] lwayPointToSeatCarList = lbikeDrive.wayPointToSeatCarList;
							player.transform.position = lbikeDrive._PointExitCar.transform.position;
							player.transform.rotation = new Quaternion(0, player.transform.rotation.y, player.transform.rotation.z, player.transform.rotation.w);
							player.transform.LookAt(lwayPointToSeatCarList[0]);
							player.transform.position += player.transform.forward * 0.3f;
							player.transform.position += player.transform.right * 0.2f;
							player.transform.Rotate(0, -40, 0);
						}
						// Leaving the boat bike puts the hero in the water: 0.5 below the exit
						// point, swim animation triggered and turned 90 degrees to the right.
						if (item._isCarController && item._isOnBoatBike)
						{
							player.transform.position = lboatBikeDrive._PointExitCar.transform.position;
							player.transform.rotation = lboatBikeDrive._PointExitCar.transform.rotation;
							player.transform.position -= new Vector3(0, 0.5f,0);
							player.GetComponent<MainHero>().animControll.SetTrigger("Swim");
							player.transform.Rotate(0, 90, 0);
						}
						if (item._isCarController && item._isOnMoto)
						{
							Transform[] lwayPointToSeatCarList = lmotoDrive.wayPointToSeatCarList;
							player.transform.position = lmotoDrive._PointExitCar.transform.position;
							player.transform.rotation = new Quaternion(0, player.transform.rotation.y, player.transform.rotation.z, player.transform.rotation.w);
							player.transform.LookAt(lwayPointToSeatCarList[0]);
							player.transform.position += player.transform.forward * 0.3f;
							player.transform.position += player.transform.right * 0.2f;
							player.transform.Rotate(0, -40, 0);
						}

						
						// Waypoints 30, 31, 35 and 36 are played with the briefcase in hand; at 30
						// and 35 the dialog person must also be present for the next step.
						if (_currentWayPoint == 30 || _currentWayPoint == 31 || _currentWayPoint == 35 || _currentWayPoint == 36)
						{
							player.GetComponent<MainHero>().briefcase.SetActive(true);
							MainHero._IsBriefCaseInHand = true;
							if (_currentWayPoint == 30)
							{
								personForDialog2.SetActive(true);
							}
							if (_currentWayPoint == 35)
							{
								personForDialog2.SetActive(true);
							}
						}
						// Waypoints 32 to 34 show the barrel list on the hero.
						if (_currentWayPoint > 31 && _currentWayPoint < 35)
						{
							player.GetComponent<MainHero>().barralList.SetActive(true);
						}

						// A carried barrel is parented to the player and hidden, and the carry
						// model and icon are shown and linked to it. Otherwise the world barrel is
						// shown and the carry model hidden, so only one of the two is ever
						// visible.
						if (MainHero._IsBarrelHand)
						{
							barrel.transform.parent = player.transform;
							barrel.SetActive(false);
							player.GetComponent<MainHero>().barrelCarry.SetActive(true);
							player.GetComponent<MainHero>().iconBarrel.SetActive(true);
							player.GetComponent<MainHero>().barralForCarry = barrel;
						}
						else
						{
							barrel.SetActive(true);
							player.GetComponent<MainHero>().barrelCarry.SetActive(false);
						}
					}
				}
			}			
			
		}
		// An arrest sends the player back to the start of the current mission block: 1-3 become 0,
		// 5-9 become 4, 11-17 become 10 and 19-28 become 18, and other values are kept. The next
		// waypoint is set from that value and the post-arrest sequence starts.
		if (isArrested)
		{
			if (_currentWayPoint >= 1 && _currentWayPoint <= 3)
			{
				_currentWayPoint = 0;
			}
			else if (_currentWayPoint >= 5 && _currentWayPoint <= 9)
			{
				_currentWayPoint = 4;
			}
			else if (_currentWayPoint >= 11 && _currentWayPoint <= 17)
			{
				_currentWayPoint = 10;
			}
			else if (_currentWayPoint >= 19 && _currentWayPoint <= 28)
			{
				_currentWayPoint = 18;
			}

			SetNextWayPoint(_currentWayPoint);
			StartCoroutine(StartAfterArrest());
		}
		return isArrested;
	}
	/// <summary>
	/// Sends the waypoint reached and Time.time, the seconds since the app started, as a custom
	/// analytics event, then saves so that progress is written on exit.
	/// </summary>
	void OnApplicationQuit()
	{
		var eventName = "OnApplicationQuit";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("CurrentWayPoint", _currentWayPoint);
		eventData.Add("TimeGame", Time.time);					
		Analytics.CustomEvent(eventName, eventData);
		SaveGame(false);
	}
	/// <summary>
	/// Points the radar and the door/arrow highlight at the next waypoint, found by name suffix
	/// _currentWayPoint + 1: at waypoint 4 it looks up "WayPtn5", "ArrowFinalDoor5" and
	/// "ArrowImage5".
	/// </summary>
	public IEnumerator SetRadarWayPoint()
	{
		// A zero-second wait still yields, so the lookups run on a later frame after the caller
		// has reactivated the city and player; GameObject.Find only returns active objects.
		yield return new WaitForSeconds(0f);
		GameObject targetRadarPoint = GameObject.Find("TargetRadarPoint");
		GameObject wayPoint = null;
		string doorName = "ArrowFinalDoor";
		string arrowName = "ArrowImage";
		string wayPointName = "WayPtn";
		wayPoint = GameObject.Find(wayPointName + (_currentWayPoint + 1).ToString());
		doorName = doorName + (_currentWayPoint + 1).ToString();
		// If the waypoint, radar target or camera is missing, nothing changes and the doors keep
		// their previous state.
		if (wayPoint != null && targetRadarPoint != null && mainCamera != null)
		{
			targetRadarPoint.transform.position = wayPoint.transform.position;
			arrowName = arrowName + (_currentWayPoint + 1).ToString();
			foreach (GameObject door in _lDoors)
			{
				// Only the door whose name matches stays active. It is activated before the
				// GameObject.Find calls below, because Find would not locate it while inactive.
				if (door.name != doorName)
				{
					door.SetActive(false);
				}
				else
				{
					door.SetActive(true);
					mainCamera.GetComponent<OpenDver>().targetFinalDoor = GameObject.Find(doorName).GetComponentInChildren<Renderer>();
					mainCamera.GetComponent<OpenDver>().targetArrowImage = GameObject.Find(arrowName).GetComponentInChildren<Renderer>();
				}
			}
		}
	}
	/// <summary>
	/// Application.Quit has no effect in the editor; it only closes a built player.
	/// </summary>
	public void ClickCloseAllGame()
	{
		Application.Quit();
	}
	/// <summary>
	/// Returns to the main menu, unless the map was opened from a shop description, in which case
	/// closing the map goes back to that description.
	/// </summary>
	public void ClickStartCanvas()
	{
		GymTrainScript.IsNowInFightClub = false;
		// _MapClickFromStatus is 1 for the house description and 2 for the laboratory; other
		// positive values only close the map and walk canvases. This path returns early, so
		// background audio keeps playing and the world stays as it was.
		if(MapScreen._MapClickFromStatus > 0)
		{
			if (MapScreen._MapClickFromStatus == 1)
			{
				canvasShopHouseDescription.SetActive(true);
				canvasShopLaboratoryDescription.SetActive(false);
			}
			else if (MapScreen._MapClickFromStatus == 2)
			{
				canvasShopHouseDescription.SetActive(false);
				canvasShopLaboratoryDescription.SetActive(true);
			}
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasMap.SetActive(false);
			canvasWalkPropertyHouse.SetActive(false);
			canvasWalkPropertyLaboratory.SetActive(false);
			return;
		}
		
		// Stop whichever background track is playing, the driving one or the on-foot one, based on
		// the current control mode.
		if (MainHero._IsCarControll)
		{
			_backActionCar.Stop();
		}
		else
		{
			_backAction.Stop();
		}
		
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		canvasShop.SetActive(false);
		// The null and truthiness checks cover canvases and objects that some scenes do not
		// assign; the unguarded ones must be assigned in every scene that uses this handler.
		if (canvasMap != null)
		{
			canvasMap.SetActive(false);
			mainCamera.SetActive(true);
			mapCamera.SetActive(false);
			cityMap.SetActive(false);
			if (_zomb != null)
			{
				_zomb.SetActive(false);
			}
			mapCurrentLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);
			canvasGasStationYesNo.SetActive(false);
			canvasPizzaYesNo.SetActive(false);
		}
		if (canvasShopHouse != null)
		{
			canvasShopHouse.SetActive(false);
			canvasShopHouseDescription.SetActive(false);
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasShopLaboratoryDescription.SetActive(false);
			canvasShopVehicleDescription.SetActive(false);
			canvasBuy.SetActive(false);
			canvasWalkPropertyHouse.SetActive(false);
			canvasWalkPropertyLaboratory.SetActive(false);
		}
		if (canvasShadow)
		{
			canvasShadow.SetActive(false);
			canvasArrest.SetActive(false);
		}
		canvasGym.SetActive(false);
		canvasFightClub.SetActive(false);
		if (canvasDealer2)
		{
			canvasDealer2.SetActive(false);
		}
		canvasYesNo.SetActive(false);
		canvasGame.SetActive(false);
		canvasMenu.SetActive(true);
		// The player and city are deactivated while the menu is up, which also stops their scripts
		// and physics.
		player.SetActive(false);
		city.SetActive(false);
		canvasGameOver.SetActive(false);
		// Menu text is refreshed on open so it matches the current language setting.
		if (canvasMenu.GetComponent<GameScreen>())
		{
			canvasMenu.GetComponent<GameScreen>().SetText();
		}
	}

	/// <summary>
	/// Leaves the menus for gameplay: clears stale input and action flags, restarts the right
	/// background track, hides all overlays, reactivates the world and traffic, then rebuilds the
	/// HUD.
	/// </summary>
	public void ClickPlayGame()
	{
		GymTrainScript.IsNowInFightClub = false;
		// These static flags could still be set from before the menu opened; left set, the hero
		// could resume a jab, a damage reaction or a car-seating animation.
		MainHero.isNotMovingButtonPressed = false;
		MainHero.isJabbing = false;
		MainHero.isByDamage = false;
		MainHero._IsSeatingInCar = false;
		if (MainHero._IsCarControll)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}
		canvasGame.SetActive(true);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		canvasShop.SetActive(false);
		if (canvasShadow)
		{
			canvasShadow.SetActive(false);
		}
		if (canvasMap != null)
		{
			canvasMap.SetActive(false);
			mapCamera.SetActive(false);

			// The city map layer (and the zombie object, if any) is turned on in gameplay, unlike
			// the menu and options screens, which hide it.
			cityMap.SetActive(true);
			if (_zomb != null)
			{
				_zomb.SetActive(true);
			}
			mapCurrentLocation.SetActive(false);
			mapAimLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);
			canvasGasStationYesNo.SetActive(false);
			canvasPizzaYesNo.SetActive(false);
		}
		if (canvasShopHouse != null)
		{
			canvasShopHouse.SetActive(false);
			canvasShopHouseDescription.SetActive(false);
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasShopLaboratoryDescription.SetActive(false);
			canvasShopVehicleDescription.SetActive(false);
			canvasBuy.SetActive(false);
			canvasWalkPropertyHouse.SetActive(false);
			canvasWalkPropertyLaboratory.SetActive(false);
		}
		canvasGym.SetActive(false);
		canvasFightClub.SetActive(false);
		if (canvasDealer2)
		{
			canvasDealer2.SetActive(false);
		}
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);
		city.SetActive(true);
		player.SetActive(true);
		MainHero mh = player.GetComponent<MainHero>();
		mh.RefreshControlCanvas();
		if (trafficCar != null)
		{
			trafficCar.gameObject.SetActive(true);
			trafficPeopleCont.gameObject.SetActive(true);
		}
		
		
		if (trafficNotPeople)
		{
			trafficNotPeople.SetActive(true);
		}
		
		// Started after the city and player are reactivated, so the radar lookups by name can find
		// them.
		StartCoroutine(SetRadarWayPoint());
		
		// HUD refresh order: stop residual movement, then update health, money and drug displays
		// from MainHero's restored static values.
		mh.CeaseMovePlayer();
		mh.UpdateHealthSlider();
		mh.UpdateTextMoney(0, false);
		mh.SetDrugTextAndIcon();
		// The car control canvas is shown when driving; on foot, the on-foot controls are shown
		// and the radar car marker is turned on.
		if (MainHero._IsCarControll)
		{
			mh.SwitchCanvasControlCar(true);
		}
		else
		{
			mh.SwitchCanvasControlCar(false);
			mh.SetRadarCarPoint(true);
		}

		canvasMenu.SetActive(false);
		mainCamera.SetActive(true);
		
		// After an arrest LoadGame has already started StartAfterArrest, so the first-time
		// sequence runs only otherwise.
		if (!isArrested)
		{
			StartCoroutine(StartFirstTime());
		}
	}
	/// <summary>
	/// Opens the options screen with the world hidden; mainCamera is switched back on in case the
	/// map had replaced it.
	/// </summary>
	public void ClickOptionCanvas()
	{
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(true);
		canvasOptionsLang.SetActive(false);
		canvasShop.SetActive(false);
		if (canvasShadow)
		{
			canvasShadow.SetActive(false);
		}
		if (canvasMap != null)
		{
			canvasMap.SetActive(false);
			mainCamera.SetActive(true);
			mapCamera.SetActive(false);
			cityMap.SetActive(false);
			if (_zomb != null)
			{
				_zomb.SetActive(false);
			}
			mapCurrentLocation.SetActive(false);
			mapAimLocation.SetActive(false);
			canvasHospitalYesNo.SetActive(false);
			canvasGasStationYesNo.SetActive(false);
			canvasPizzaYesNo.SetActive(false);
		}
		if (canvasShopHouse != null)
		{
			canvasShopHouse.SetActive(false);
			canvasShopHouseDescription.SetActive(false);
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasShopLaboratoryDescription.SetActive(false);
			canvasShopVehicleDescription.SetActive(false);
			canvasBuy.SetActive(false);
			canvasWalkPropertyHouse.SetActive(false);
			canvasWalkPropertyLaboratory.SetActive(false);
		}
		canvasGym.SetActive(false);
		canvasFightClub.SetActive(false);
		if (canvasDealer2)
		{
			canvasDealer2.SetActive(false);
		}
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);
		// The options canvas text is refreshed only if it has a DeleteScreen component.
		if (canvasOptions.GetComponent<DeleteScreen>())
		{
			canvasOptions.GetComponent<DeleteScreen>().SetText();
		}
	}

	/// <summary>
	/// Opens the map from the menu; it differs from ClickMapHouseBuyCanvas in clearing the origin
	/// status and placing the aim marker.
	/// </summary>
	public void ClickMapCanvas()
	{
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		canvasShop.SetActive(false);
		if (canvasShadow)
		{
			canvasShadow.SetActive(false);
		}
		// Cleared so that closing this map returns to the menu, not to a shop description (see
		// ClickStartCanvas).
		MapScreen._MapClickFromStatus = 0;
		if (canvasMap != null)
		{
			canvasHospitalYesNo.SetActive(false);
			canvasGasStationYesNo.SetActive(false);
			canvasPizzaYesNo.SetActive(false);
			canvasMap.SetActive(true);
			mainCamera.SetActive(false);
			mapCamera.SetActive(true);
		
			// In scenes with a barrel the live city is shown under the map camera instead of the
			// city map, and no markers are placed.
			if (barrel!=null)
			{
				cityMap.SetActive(false);
				city.SetActive(true);
				mapCurrentLocation.SetActive(false);
			}
			else
			{
				cityMap.SetActive(true);
				city.SetActive(false);
				mapCurrentLocation.SetActive(true);
				mapAimLocation.SetActive(true);
				// Markers sit 70 below, and the camera 120 above, the positions they track: a
				// player at (10,5,20) gives a marker at (10,-65,20) and the camera at (10,125,20).
				// The aim marker needs the camera's targetFinalDoor, which SetRadarWayPoint sets.
				mapAimLocation.transform.position = mainCamera.GetComponent<OpenDver>().targetFinalDoor.transform.position + new Vector3(0, -70, 0);
				mapCurrentLocation.transform.position = player.transform.position + new Vector3(0, -70, 0);
				mapCamera.transform.position = player.transform.position + new Vector3(0, 120, 0);
			}
			// Traffic is paused while the map is open; ClickPlayGame turns it back on.
			trafficCar.gameObject.SetActive(false);
			trafficPeopleCont.gameObject.SetActive(false);
			if (trafficNotPeople)
			{
				trafficNotPeople.SetActive(false);
			}
		}

		if (canvasShopHouse != null)
		{
			canvasShopHouse.SetActive(false);
			canvasShopHouseDescription.SetActive(false);
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasShopLaboratoryDescription.SetActive(false);
			canvasShopVehicleDescription.SetActive(false);
			canvasBuy.SetActive(false);
			canvasWalkPropertyHouse.SetActive(false);
			canvasWalkPropertyLaboratory.SetActive(false);
		}
		canvasGym.SetActive(false);
		canvasFightClub.SetActive(false);
		if (canvasDealer2)
		{
			canvasDealer2.SetActive(false);
		}
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);

		// Map text is refreshed for the current language after the canvas is active.
		if (canvasMap.GetComponent<MapScreen>())
		{
			canvasMap.GetComponent<MapScreen>().SetText();
		}
	}
	
	/// <summary>
	/// Opens the map on the way to buying a house. It assumes canvasShadow, canvasDealer2,
	/// canvasBuy and the walk canvases exist in the scene.
	/// </summary>
	public void ClickMapHouseBuyCanvas()
	{
		canvasMap.SetActive(true);
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		canvasShop.SetActive(false);
		canvasShadow.SetActive(false);
		canvasHospitalYesNo.SetActive(false);
		canvasGasStationYesNo.SetActive(false);
		canvasPizzaYesNo.SetActive(false);

		canvasGym.SetActive(false);
		canvasFightClub.SetActive(false);
		canvasDealer2.SetActive(false);
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive(false);
		
		canvasBuy.SetActive(false);
		canvasWalkPropertyHouse.SetActive(false);
		canvasWalkPropertyLaboratory.SetActive(false);
		// Cameras and map layers are switched only when the shop description canvases exist.
		// Unlike ClickMapCanvas, no aim marker is placed here.
		if (canvasShopHouseDescription != null)
		{
			canvasShopHouseDescription.SetActive(false);
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasShopLaboratoryDescription.SetActive(false);
			canvasShopVehicleDescription.SetActive(false);
			mainCamera.SetActive(false);
			mapCamera.SetActive(true);
			
			if (barrel != null)
			{
				cityMap.SetActive(false);
				city.SetActive(true);
				mapCurrentLocation.SetActive(false);
			}
			else
			{
				cityMap.SetActive(true);
				city.SetActive(false);
				mapCurrentLocation.SetActive(true);
				mapCurrentLocation.transform.position = player.transform.position + new Vector3(0, -70, 0);
				mapCamera.transform.position = player.transform.position + new Vector3(0, 120, 0);
			}
			trafficCar.gameObject.SetActive(false);
			trafficPeopleCont.gameObject.SetActive(false);
			if (trafficNotPeople)
			{
				trafficNotPeople.SetActive(false);
			}
		}
		if (canvasMap.GetComponent<MapScreen>())
		{
			canvasMap.GetComponent<MapScreen>().SetText();
		}
	}

	/// <summary>
	/// Opens the language options screen with the world hidden and the map closed.
	/// </summary>
	public void ClickOptionCanvasLang()
	{
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasShop.SetActive(false);
		if (canvasShadow)
		{
			canvasShadow.SetActive(false);
		}
		if (canvasMap != null)
		{
			canvasHospitalYesNo.SetActive(false);
			canvasGasStationYesNo.SetActive(false);
			canvasPizzaYesNo.SetActive(false);
			canvasMap.SetActive(false);
			mainCamera.SetActive(true);
			mapCamera.SetActive(false);
			cityMap.SetActive(false);
			mapCurrentLocation.SetActive(false);
			mapAimLocation.SetActive(false);
		}
		if (canvasShopHouse != null)
		{
			canvasShopHouse.SetActive(false);
			canvasShopHouseDescription.SetActive(false);
			canvasShopClothesDescription.SetActive(false);
			canvasShopGunDescription.SetActive(false);
			canvasShopLaboratoryDescription.SetActive(false);
			canvasShopVehicleDescription.SetActive(false);
			canvasBuy.SetActive(false);
			canvasWalkPropertyHouse.SetActive(false);
			canvasWalkPropertyLaboratory.SetActive(false);
		}
		canvasGym.SetActive(false);
		canvasFightClub.SetActive(false);
		if (canvasDealer2)
		{
			canvasDealer2.SetActive(false);
		}
		canvasGameOver.SetActive(false);

		// The language canvas is activated before its text is refreshed.
		canvasOptionsLang.SetActive(true);
		if (canvasOptionsLang.GetComponent<MenuScreen>())
		{
			canvasOptionsLang.GetComponent<MenuScreen>().SetText();
		}
		
		
		// The yes/no dialog is closed last, after the language screen is set up.
		canvasYesNo.SetActive(false);
	}
	
	
}
