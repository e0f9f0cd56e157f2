/*
 * Runs a map screen with its own camera, which pans over the world's x/z plane and zooms by
 * changing its field of view. UI icons are kept over the screen positions of the player, the
 * current waypoint, vehicles and places. Button handlers start a pan or zoom by storing start
 * values, a duration and a code for the centred item, and FixedUpdate moves that one shared lerp
 * forward, placing the icons again at each step. The _isLerping flag lets only one pan or zoom run
 * at a time. When a pan ends the centred icon pulses, and ClickIcon opens an info panel beside a
 * chosen icon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MapScreen : MonoBehaviour
{
	public Text returnT;

	public GameObject cameraMap;

	public GameObject currentLocation;

	public GameObject targetLocation;

	public GameObject bikeLocation;

	public GameObject boatLocation;

	public GameObject garageCarLocation;

	public GameObject mmaGymLocation;

	public GameObject tankLocation;

	public GameObject laboratoryLocation;

	public GameObject barrelLocation;

	public GameObject pickUpTruckLocation;
	public GameObject messageBack;

	public GameObject tucoSalamancaLocation;
	public GameObject dealer2Location;

	public GameObject mmaGightClubLocation;

	public GameObject buttonList;

	public Transform[] houseListLocations;

	public Transform tucoSalamancaTransform;
	public Transform dealer2Transform;

	private bool _isLerping;
	private float _timeStartedLerping;
	/// <summary>
	/// Design-time limits for panning. SetText and ExitMenu copy them into the current* fields
	/// below, and the zoom handlers then change those copies.
	/// </summary>
	public float HeightUp = 50;
	public float WidthRight = 500;
	public float HeightDown = 400;

	/// <summary>
	/// Working limits used by MoveCamera's clamping. currentWidthRight grows or shrinks by a factor
	/// of 1.1 with each zoom step, so a wider view has a narrower horizontal range.
	/// </summary>
	private float currentHeightUp = 50;
	private float currentWidthRight = 500;
	private float currentHeightDown = 400;

	private Vector3 _startPosition;
	private Vector3 _endPosition;

	/// <summary>
	/// The field of view the zoom lerp aims for. SetPlus and SetMinus keep it between 60 and 150 in
	/// steps of 10, and ExitMenu puts it back to defaultCameraView.
	/// </summary>
	private float defaultCameraView = 60, currentCameraView = 60;

	/// <summary>
	/// Tells FixedUpdate which kind of lerp is running. True means the field of view moves from
	/// _startFieldOfView to currentCameraView, and false means the camera position moves from
	/// _startPosition to _endPosition.
	/// </summary>
	bool isScaleLerpNow = false;
	float _startFieldOfView;

	/// <summary>
	/// Length in seconds of the running lerp. Every pan handler sets it back to 1, and both zoom
	/// handlers set it to 0.35.
	/// </summary>
	public float timeTakenDuringLerp = 1f;

	/// <summary>
	/// Chooses the point used as "current location". 0 is the player, 1 is the clicked house, and 2
	/// is the house of the clicked laboratory. Any value above 0 also hides every other icon and
	/// the button list in SetText, and makes ClickIcon do nothing.
	/// </summary>
	public static int _MapClickFromStatus = 0;

	/// <summary>
	/// This is static, so its value outlives the screen object. SetText and the drag, zoom and
	/// icon-click paths reset it to 0.
	/// </summary>
	static int CurrentCenterInCamera = 0;
	// 0 - Default
	// 1 - MyPosition
	// 2 - Target
	// 3 - Bike
	// 4 - Boat
	// 5 - Tank
	// 6 - Laboratory
	// 7 - Barel
	// 8 - PickUpTruck
	// 9 - GarageCar
	// 10 - MmaGym
	// 11 - TucoSalamanca
	// 12 - Dealer2
	// 13 - MmaFightClub

	public Transform playerTransform;
	public Transform targetTransform;
	public Transform bikeTransform;
	public Transform SkiJetTransform;
	public Transform TankTransform;
	public Transform LaboratoryTransform;
	public Transform BarrelTransform;
	public Transform PickUpTruckTransform;

	public Transform GarageCarTransform;
	public Transform MmaGymTransform;
	public Transform MmaFightClubTransform;

	/// <summary>
	/// Prepares the screen each time it opens. It resets the pan limits, then finds the waypoint
	/// object named "WayPtn" plus the next number, so a _currentWayPoint of 3 finds "WayPtn4".
	/// targetTransform has to be set before PlaceIcons runs, because PlaceIcons projects it.
	/// </summary>
	public void SetText ()
	{
		if (messageBack) {
			messageBack.SetActive (false);
		}

		returnT.text = Vocebulary.ReturnString [PlayManagment._currentLang];

		currentHeightUp = HeightUp;
		currentWidthRight = WidthRight;
		currentHeightDown = HeightDown;

		targetTransform = GameObject.Find ("WayPtn" + (PlayManagment._currentWayPoint + 1)).transform;

		CurrentCenterInCamera = 0;

		// BarrelTransform being assigned is the test used throughout for whether icons are placed
		// from camera projections. If it is null, PlaceIcons is never called, and the two click
		// handlers move currentLocation and targetLocation themselves.
		if (BarrelTransform != null) {
			PlaceIcons ();
			ClickMyPosition ();
		}

		// In house or laboratory mode, only the currentLocation icon stays visible. In the normal
		// mode, every icon and the button list are switched back on.
		if (_MapClickFromStatus > 0) {			
			buttonList.SetActive (false);
			targetLocation.SetActive (false);
			if (bikeLocation) {
				bikeLocation.SetActive (false);
			}
			boatLocation.SetActive (false);
			garageCarLocation.SetActive (false);
			mmaGymLocation.SetActive (false);
			mmaGightClubLocation.SetActive (false);
			tankLocation.SetActive (false);
			laboratoryLocation.SetActive (false);
			barrelLocation.SetActive (false);
			pickUpTruckLocation.SetActive (false);
			messageBack.SetActive (false);
			tucoSalamancaLocation.SetActive (false);
			dealer2Location.SetActive (false);
		} else {
			buttonList.SetActive (true);
			targetLocation.SetActive (true);
			if (bikeLocation) {
				bikeLocation.SetActive (true);
			}
			boatLocation.SetActive (true);
			garageCarLocation.SetActive (true);
			mmaGymLocation.SetActive (true);
			mmaGightClubLocation.SetActive (true);
			tankLocation.SetActive (true);
			laboratoryLocation.SetActive (true);
			barrelLocation.SetActive (true);
			pickUpTruckLocation.SetActive (true);
			messageBack.SetActive (true);
			tucoSalamancaLocation.SetActive (true);
			dealer2Location.SetActive (true);
		}

	}

	/// <summary>
	/// Keeps the map camera inside the current pan limits and refreshes the icons. With
	/// currentWidthRight at 500 and the default heights, x is held to the range -50 to 500, and z
	/// to the range -400 to 50. The lower z limit uses HeightDown directly, not currentHeightDown.
	/// </summary>
	public void MoveCamera ()
	{
		if (messageBack) {
			messageBack.SetActive (false);
		}

		// Nie wykonuj dzia³añ jeœli trwa inne dzia³anie
		if (!_isLerping && Input.touchCount < 2) {
			if (cameraMap.transform.position.x > currentWidthRight) {
				cameraMap.transform.position = new Vector3 (currentWidthRight, cameraMap.transform.position.y, cameraMap.transform.position.z);
			} else if (cameraMap.transform.position.x < -currentWidthRight / 10) {
				cameraMap.transform.position = new Vector3 (-currentWidthRight / 10, cameraMap.transform.position.y, cameraMap.transform.position.z);
			}
			if (cameraMap.transform.position.z < -HeightDown) {
				cameraMap.transform.position = new Vector3 (cameraMap.transform.position.x, cameraMap.transform.position.y, -HeightDown);
			} else if (cameraMap.transform.position.z > currentHeightUp) {
				cameraMap.transform.position = new Vector3 (cameraMap.transform.position.x, cameraMap.transform.position.y, currentHeightUp);
			}
			// Any drag clears the centred item, so the PlaceIcons call below does not pulse an
			// icon.
			CurrentCenterInCamera = 0;
			if (BarrelTransform != null) {
				PlaceIcons ();
			}
		} else if (!_isLerping && Input.touchCount == 2 && BarrelTransform != null) {
			PlaceIcons ();
		}
	}

	/// <summary>
	/// Starts a one-second pan to the point chosen by _MapClickFromStatus. Only x and z change; the
	/// camera keeps its y height. It does nothing while another lerp is running.
	/// </summary>
	public void ClickMyPosition ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 1;
			if (_MapClickFromStatus == 0) {
				if (BarrelTransform == null) {
					currentLocation.transform.position = new Vector3 (playerTransform.position.x, currentLocation.transform.position.y, playerTransform.position.z);
				}
				StartLerping (cameraMap.transform.position, new Vector3 (playerTransform.position.x, cameraMap.transform.position.y, playerTransform.position.z));
			} else if (_MapClickFromStatus == 1) {
				// houseIDClicked counts from 1, hence the minus 1. PlaceIcons uses the same
				// index.
				currentLocation.transform.position = new Vector3 (houseListLocations [ClickHouseButtonScript.houseIDClicked - 1].position.x, currentLocation.transform.position.y, houseListLocations [ClickHouseButtonScript.houseIDClicked - 1].position.z);
				StartLerping (cameraMap.transform.position, new Vector3 (houseListLocations [ClickHouseButtonScript.houseIDClicked - 1].position.x, cameraMap.transform.position.y, houseListLocations [ClickHouseButtonScript.houseIDClicked - 1].position.z));

			} else if (_MapClickFromStatus == 2) {
				// Here the laboratory's houseID indexes houseListLocations directly, with no minus
				// 1 as in the house case. For example, houseID 2 gives houseListLocations[2].
				if (ShopLaboratoryScript._LaboratoryList != null && ShopLaboratoryScript._LaboratoryList.Count > 0) {
					int curentHouseID = ShopLaboratoryScript._LaboratoryList [ShopLaboratoryScript.laboratoryIDClicked].houseID;	
					currentLocation.transform.position = new Vector3 (houseListLocations [curentHouseID].position.x, currentLocation.transform.position.y, houseListLocations [curentHouseID].position.z);
					StartLerping (cameraMap.transform.position, new Vector3 (houseListLocations [curentHouseID].position.x, cameraMap.transform.position.y, houseListLocations [curentHouseID].position.z));
				}
			}


			// FixedUpdate reads these values on a later step, so setting them after StartLerping
			// still makes it move the position, not the field of view, over 1 second.
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	/// <summary>
	/// Pans to the active waypoint found in SetText. It only moves the targetLocation icon directly
	/// when BarrelTransform is null, which is the case where PlaceIcons does not position icons.
	/// </summary>
	public void ClickGoalPosition ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 2;
			if (BarrelTransform == null) {
				targetLocation.transform.position = new Vector3 (targetTransform.position.x, targetLocation.transform.position.y, targetTransform.position.z);
			}
			StartLerping (cameraMap.transform.position, new Vector3 (targetTransform.transform.position.x, cameraMap.transform.position.y, targetTransform.transform.position.z));

			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	/// <summary>
	/// This handler and the similar ones below each set their own centred-item code, then start the
	/// same one-second pan to their transform's x and z. The code decides which icon PlaceIcons
	/// pulses when the pan ends.
	/// </summary>
	public void SetBikeLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 3;
			StartLerping (cameraMap.transform.position, new Vector3 (bikeTransform.transform.position.x, cameraMap.transform.position.y, bikeTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetSkiJetTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 4;
			StartLerping (cameraMap.transform.position, new Vector3 (SkiJetTransform.transform.position.x, cameraMap.transform.position.y, SkiJetTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetTankTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 5;
			StartLerping (cameraMap.transform.position, new Vector3 (TankTransform.transform.position.x, cameraMap.transform.position.y, TankTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetLaboratoryTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 6;
			StartLerping (cameraMap.transform.position, new Vector3 (LaboratoryTransform.transform.position.x, cameraMap.transform.position.y, LaboratoryTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetBarrelTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 7;
			StartLerping (cameraMap.transform.position, new Vector3 (BarrelTransform.transform.position.x, cameraMap.transform.position.y, BarrelTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetPickUpTruckTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 8;
			StartLerping (cameraMap.transform.position, new Vector3 (PickUpTruckTransform.transform.position.x, cameraMap.transform.position.y, PickUpTruckTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetGarageCarTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 9;
			StartLerping (cameraMap.transform.position, new Vector3 (GarageCarTransform.transform.position.x, cameraMap.transform.position.y, GarageCarTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetMmaGymTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 10;
			StartLerping (cameraMap.transform.position, new Vector3 (MmaGymTransform.transform.position.x, cameraMap.transform.position.y, MmaGymTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}

	public void SetMmaFightClubTransformLocation ()
	{
		if (!_isLerping) {
			CurrentCenterInCamera = 13;
			StartLerping (cameraMap.transform.position, new Vector3 (MmaFightClubTransform.transform.position.x, cameraMap.transform.position.y, MmaFightClubTransform.transform.position.z));
			isScaleLerpNow = false;
			timeTakenDuringLerp = 1f;
		}
	}
	/// <summary>
	/// Zooms in one step by narrowing the field of view by 10, but only while it is above 60. For
	/// example, from 80 the target becomes 70 and currentWidthRight grows from 500 to 550. At 60
	/// the target stays 60, and a 0.35 s lerp still starts from the camera's current field of view.
	/// </summary>
	public void SetPlus ()
	{
		if (!_isLerping) {	
			if (currentCameraView > 60) {
				currentCameraView -= 10;
				currentWidthRight = currentWidthRight * 1.1f;
			} else {
				currentCameraView = 60;
			}
			_startFieldOfView = cameraMap.GetComponent<Camera> ().fieldOfView; 
			_isLerping = true;
			isScaleLerpNow = true;
			timeTakenDuringLerp = 0.35f;
			_timeStartedLerping = Time.time;
			// Only zooming in resets the vertical limits here. Zooming out leaves them as they
			// are.
			currentHeightUp = HeightUp;
			currentHeightDown = HeightDown;
			CurrentCenterInCamera = 0;

		}
	}

	/// <summary>
	/// Zooms out one step, adding 10 to the target field of view while it is below 150. From 60 it
	/// goes to 70, and currentWidthRight drops from 500 to about 454.5. Because the check is "below
	/// 150", the target never goes past 150.
	/// </summary>
	public void SetMinus ()
	{
		if (!_isLerping) {	
			if (currentCameraView < 150) {
				currentCameraView += 10;
				currentWidthRight = currentWidthRight / 1.1f;
			} else {
				currentCameraView = 150;
			}
			_startFieldOfView = cameraMap.GetComponent<Camera> ().fieldOfView; 
			_isLerping = true;
			isScaleLerpNow = true;
			timeTakenDuringLerp = 0.35f;
			_timeStartedLerping = Time.time;
			CurrentCenterInCamera = 0;
		}
	}

	/// <summary>
	/// Puts the zoom back to default at once, with no lerp, and restores every pan limit so the
	/// next opening starts from the design values.
	/// </summary>
	public void ExitMenu ()
	{
		currentCameraView = defaultCameraView;
		cameraMap.GetComponent<Camera> ().fieldOfView = currentCameraView;	


		currentHeightUp = HeightUp;
		currentWidthRight = WidthRight;
		currentHeightDown = HeightDown;

	}

	/// <summary>
	/// Stores the start and end points and the start time shared by FixedUpdate. The duration and
	/// the isScaleLerpNow mode are set by the caller.
	/// </summary>
	void StartLerping (Vector3 startPosition, Vector3 endPosition)
	{
		_isLerping = true;

		_timeStartedLerping = Time.time;

		_startPosition = startPosition;
		_endPosition = endPosition;
	}

	/// <summary>
	/// Moves the one active lerp forward by elapsed time divided by duration. For example, 0.175 s
	/// into a 0.35 s zoom from 60 to 70 gives a field of view of 65. Vector3.Lerp and Mathf.Lerp
	/// clamp the fraction to 1, so a late step ends exactly at the target.
	/// </summary>
	void FixedUpdate ()
	{
		if (_isLerping) {
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
			if (!isScaleLerpNow) {
				cameraMap.transform.position = Vector3.Lerp (_startPosition, _endPosition, percentageComplete);
			} else {				
				cameraMap.GetComponent<Camera> ().fieldOfView = Mathf.Lerp (_startFieldOfView, currentCameraView, percentageComplete); 
			}

			// _isLerping is cleared before the last PlaceIcons call. This lets PlaceIcons see the
			// motion as finished and pulse the centred icon once.
			if (percentageComplete >= 1.0f) {
				_isLerping = false;
				if (BarrelTransform != null) {
					PlaceIcons ();
				}
			}
			else if (BarrelTransform != null) {
				PlaceIcons ();
			}
		}
			
	}

	/// <summary>
	/// Projects each tracked world position through the map camera and moves the matching icon
	/// there. The pixel position is divided by the ratio of camera pixels to this screen's rect
	/// size, and half the icon's size is subtracted on each axis. For example, a 1920-pixel camera
	/// over a 960-unit rect gives a ratio of 2, so screen x 1000 becomes 500, and a 40-wide icon
	/// ends at 480.
	/// </summary>
	private void PlaceIcons ()
	{
		float widthRatio = cameraMap.GetComponent<Camera> ().pixelWidth / this.GetComponent<RectTransform> ().rect.size.x;
		float heightRatio = cameraMap.GetComponent<Camera> ().pixelHeight / this.GetComponent<RectTransform> ().rect.size.y;

		Vector3 screenPoint = new Vector3 ();
		// The currentLocation icon follows the same source as ClickMyPosition: the player, the
		// house at houseIDClicked minus 1, or the laboratory's house.
		if (_MapClickFromStatus == 0) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (playerTransform.position);			
		} else if (_MapClickFromStatus == 1) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (houseListLocations [ClickHouseButtonScript.houseIDClicked - 1].position);			
		} else if (_MapClickFromStatus == 2) {
			int curentHouseID = ShopLaboratoryScript._LaboratoryList [ShopLaboratoryScript.laboratoryIDClicked].houseID;
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (houseListLocations [curentHouseID].position);			
		}

		RectTransform myRt = currentLocation.GetComponent<RectTransform> ();
		myRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (myRt.rect.size.x) / 2, screenPoint.y / heightRatio - (myRt.rect.size.y) / 2);

		screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (targetTransform.position);			
		RectTransform targetRt = targetLocation.GetComponent<RectTransform> ();
		targetRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (targetRt.rect.size.x) / 2, screenPoint.y / heightRatio - (targetRt.rect.size.y) / 2);

		RectTransform bikeRt = null;
		// Icons whose fields are null are skipped, and their RectTransform stays null for the
		// pulse step below.
		if (bikeTransform != null) {		
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (bikeTransform.position);			
			bikeRt = bikeLocation.GetComponent<RectTransform> ();
			bikeRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (bikeRt.rect.size.x) / 2, screenPoint.y / heightRatio - (bikeRt.rect.size.y) / 2);
		}

		RectTransform boatRt = null;
		if (boatLocation != null) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (SkiJetTransform.position);			
			boatRt = boatLocation.GetComponent<RectTransform> ();
			boatRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (boatRt.rect.size.x) / 2, screenPoint.y / heightRatio - (boatRt.rect.size.y) / 2);
		}

		screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (TankTransform.position);			
		RectTransform tankRt = tankLocation.GetComponent<RectTransform> ();
		tankRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (tankRt.rect.size.x) / 2, screenPoint.y / heightRatio - (tankRt.rect.size.y) / 2);

		RectTransform laboratoryRt = null;
		RectTransform barrelRt = null;
		RectTransform pickUpTruckRt = null;

		if (laboratoryLocation != null) {
			// The laboratory, barrel and pick-up truck buttons are shown and positioned only for
			// waypoints 32 to 34 inclusive. At any other waypoint, every child button whose name
			// contains one of those words is hidden and its icon is not moved.
			if (PlayManagment._currentWayPoint < 32 || PlayManagment._currentWayPoint > 34) {
				Button[] buttonModArray = this.GetComponentsInChildren<Button> ();
				foreach (Button button in buttonModArray) {
					if (button.gameObject.name.Contains ("Laboratory")) {
						button.gameObject.SetActive (false);
					}
					if (button.gameObject.name.Contains ("Barrel")) {
						button.gameObject.SetActive (false);
					}
					if (button.gameObject.name.Contains ("PickUpTruck")) {
						button.gameObject.SetActive (false);
					}
				}
			} else {
				Button[] buttonModArray = this.GetComponentsInChildren<Button> ();
				foreach (Button button in buttonModArray) {
					if (button.gameObject.name.Contains ("Laboratory")) {
						button.gameObject.SetActive (true);
					}
					if (button.gameObject.name.Contains ("Barrel")) {
						button.gameObject.SetActive (true);
					}
					if (button.gameObject.name.Contains ("PickUpTruck")) {
						button.gameObject.SetActive (true);
					}
				}
				screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (LaboratoryTransform.position);			
				laboratoryRt = laboratoryLocation.GetComponent<RectTransform> ();
				laboratoryRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (laboratoryRt.rect.size.x) / 2, screenPoint.y / heightRatio - (laboratoryRt.rect.size.y) / 2);

				screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (BarrelTransform.position);			
				barrelRt = barrelLocation.GetComponent<RectTransform> ();
				barrelRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (barrelRt.rect.size.x) / 2, screenPoint.y / heightRatio - (barrelRt.rect.size.y) / 2);

				screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (PickUpTruckTransform.position);			
				pickUpTruckRt = pickUpTruckLocation.GetComponent<RectTransform> ();
				pickUpTruckRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (pickUpTruckRt.rect.size.x) / 2, screenPoint.y / heightRatio - (pickUpTruckRt.rect.size.y) / 2);
			}

		}

		RectTransform garageCarRt = null;
		if (garageCarLocation != null) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (GarageCarTransform.position);
			garageCarRt = garageCarLocation.GetComponent<RectTransform> ();
			garageCarRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (garageCarRt.rect.size.x) / 2, screenPoint.y / heightRatio - (garageCarRt.rect.size.y) / 2);
		}

		RectTransform mmaGymRt = null;
		if (mmaGymLocation != null) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (MmaGymTransform.position);
			mmaGymRt = mmaGymLocation.GetComponent<RectTransform> ();
			mmaGymRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (mmaGymRt.rect.size.x) / 2, screenPoint.y / heightRatio - (mmaGymRt.rect.size.y) / 2);
		}

		RectTransform tucoSalamancaRt = null;
		if (tucoSalamancaLocation != null) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (tucoSalamancaTransform.position);
			tucoSalamancaRt = tucoSalamancaLocation.GetComponent<RectTransform> ();
			tucoSalamancaRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (tucoSalamancaRt.rect.size.x) / 2, screenPoint.y / heightRatio - (tucoSalamancaRt.rect.size.y) / 2);
		}

		RectTransform dealer2Rt = null;
		if (dealer2Location != null) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (dealer2Transform.position);
			dealer2Rt = dealer2Location.GetComponent<RectTransform> ();
			dealer2Rt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (dealer2Rt.rect.size.x) / 2, screenPoint.y / heightRatio - (dealer2Rt.rect.size.y) / 2);
		}

		RectTransform mmaClubRt = null;
		if (mmaGightClubLocation != null) {
			screenPoint = cameraMap.GetComponent<Camera> ().WorldToScreenPoint (MmaFightClubTransform.position);
			mmaClubRt = mmaGightClubLocation.GetComponent<RectTransform> ();
			mmaClubRt.anchoredPosition = new Vector2 (screenPoint.x / widthRatio - (mmaClubRt.rect.size.x) / 2, screenPoint.y / heightRatio - (mmaClubRt.rect.size.y) / 2);
		}

		// The pulse runs only when no lerp is active. That happens when a pan ends in FixedUpdate,
		// or on later calls while a centred-item code is still set. Drags and zooms set the code
		// to 0 first. The codes follow the list beside CurrentCenterInCamera.
		if (!_isLerping) { // dzia³anie po powiêkszaniu ikon
			if (CurrentCenterInCamera == 1) {
				StartCoroutine (SetBlickIcon (myRt));
			} else if (CurrentCenterInCamera == 2) {
				StartCoroutine (SetBlickIcon (targetRt));
			} else if (CurrentCenterInCamera == 3) {
				StartCoroutine (SetBlickIcon (bikeRt));
			} else if (CurrentCenterInCamera == 4) {
				StartCoroutine (SetBlickIcon (boatRt));
			} else if (CurrentCenterInCamera == 5) {
				StartCoroutine (SetBlickIcon (tankRt));
			} else if (CurrentCenterInCamera == 6) {
				StartCoroutine (SetBlickIcon (laboratoryRt));
			} else if (CurrentCenterInCamera == 7) {
				StartCoroutine (SetBlickIcon (barrelRt));
			} else if (CurrentCenterInCamera == 8) {
				StartCoroutine (SetBlickIcon (pickUpTruckRt));
			} else if (CurrentCenterInCamera == 9) {
				StartCoroutine (SetBlickIcon (garageCarRt));
			} else if (CurrentCenterInCamera == 10) {
				StartCoroutine (SetBlickIcon (mmaGymRt));
			} else if (CurrentCenterInCamera == 11) {
				StartCoroutine (SetBlickIcon (tucoSalamancaRt));
			} else if (CurrentCenterInCamera == 12) {
				StartCoroutine (SetBlickIcon (dealer2Rt));
			} else if (CurrentCenterInCamera == 13) {
				StartCoroutine (SetBlickIcon (mmaClubRt));
			}
		}

		// Any icon refresh closes the info panel, because it was placed against the old icon
		// positions.
		if (messageBack) {
			messageBack.SetActive (false);
		}

	}

	/// <summary>
	/// Coroutine that pulses an icon: it grows by 1.2, waits 0.04 s, shrinks back, waits 0.03 s,
	/// then grows by 1.1 and, after 0.02 s, shrinks back again. A 100-unit icon goes 100, 120, 100,
	/// 110, 100. Each grow is undone by dividing by the same factor, so the size ends where it
	/// started.
	/// </summary>
	public IEnumerator SetBlickIcon (RectTransform pos)
	{
		pos.sizeDelta = pos.sizeDelta * 1.2f;
		yield return new WaitForSeconds (0.04f);
		pos.sizeDelta = pos.sizeDelta / 1.2f;
		yield return new WaitForSeconds (0.03f);

		pos.sizeDelta = pos.sizeDelta * 1.1f;
		yield return new WaitForSeconds (0.02f);
		pos.sizeDelta = pos.sizeDelta / 1.1f;

	}

	/// <summary>
	/// buttonNumber is not read. Each call only places the icons again, which also pulses the
	/// centred icon if a code is still set.
	/// </summary>
	public void ClickButton (int buttonNumber)
	{
		PlaceIcons ();

	}

	/// <summary>
	/// Shows or hides the info panel for an icon. Code 0 always closes it, and any other code
	/// toggles it. After toggling, every child Image and Text of the panel is disabled except the
	/// first Image. Then the case turns on the pair for the chosen icon, so the panel's child order
	/// has to match: icon n uses one Image at n and Text n-1 for codes 1 and 2, and a fixed pair
	/// for the later codes.
	/// </summary>
	public void ClickIcon (int iconCodeClick)
	{
		if (_MapClickFromStatus > 0) {
			return;
		}
		if (iconCodeClick == 0) {
			messageBack.SetActive (false);
		} else {

			messageBack.SetActive (!messageBack.activeSelf);

			Image[] imageArray = messageBack.GetComponentsInChildren<Image> ();
			Text[] textArray = messageBack.GetComponentsInChildren<Text> ();
			foreach (Image objImage in imageArray) {
				objImage.enabled = false;
			}
			imageArray [0].enabled = true;

			foreach (Text objText in textArray) {
				objText.enabled = false;
			}

			switch (iconCodeClick) {
			case 1:
				SetMapMessageBack (currentLocation);
				imageArray [iconCodeClick].enabled = true;
				textArray [iconCodeClick - 1].enabled = true;
				break;
			case 2:
				SetMapMessageBack (targetLocation);
				imageArray [iconCodeClick].enabled = true;
				textArray [iconCodeClick - 1].enabled = true;
				// The waypoint text depends on the current mission stage. Waypoints 0, 4, 10, 18
				// and 29 show Mission1String. The listed middle waypoints swap in the hero's
				// drugImg sprite and show Mission4String. Any other waypoint keeps whatever text
				// the label already holds.
				if (PlayManagment._currentWayPoint == 0 || PlayManagment._currentWayPoint == 4 || PlayManagment._currentWayPoint == 10 || PlayManagment._currentWayPoint == 18 || PlayManagment._currentWayPoint == 29) {
					textArray [iconCodeClick - 1].text = Vocebulary.Mission1String [PlayManagment._currentLang];
				} else if (PlayManagment._currentWayPoint == 1 ||
				           PlayManagment._currentWayPoint == 2 ||
				           PlayManagment._currentWayPoint == 5 ||
				           PlayManagment._currentWayPoint == 6 ||
				           PlayManagment._currentWayPoint == 7 ||
				           PlayManagment._currentWayPoint == 8 ||
				           PlayManagment._currentWayPoint == 9 ||
				           PlayManagment._currentWayPoint == 11 ||
				           PlayManagment._currentWayPoint == 12 ||
				           PlayManagment._currentWayPoint == 13 ||
				           PlayManagment._currentWayPoint == 14 ||
				           PlayManagment._currentWayPoint == 15 ||
				           PlayManagment._currentWayPoint == 16 ||
				           PlayManagment._currentWayPoint == 17 ||
				           PlayManagment._currentWayPoint == 19 ||
				           PlayManagment._currentWayPoint == 20 ||
				           PlayManagment._currentWayPoint == 21 ||
				           PlayManagment._currentWayPoint == 22 ||
				           PlayManagment._currentWayPoint == 23 ||
				           PlayManagment._currentWayPoint == 24 ||
				           PlayManagment._currentWayPoint == 25 ||
				           PlayManagment._currentWayPoint == 26 ||
				           PlayManagment._currentWayPoint == 27 ||
				           PlayManagment._currentWayPoint == 28) {
					imageArray [iconCodeClick].sprite = playerTransform.gameObject.GetComponent<MainHero> ().drugImg.GetComponent<Image> ().sprite;
					textArray [iconCodeClick - 1].text = Vocebulary.Mission4String [PlayManagment._currentLang];
				}

				break;
			case 3:
				break;
			case 4:
				SetMapMessageBack (boatLocation);
				imageArray [3].enabled = true;
				textArray [2].enabled = true;
				break;
			case 5:
				SetMapMessageBack (tankLocation);
				imageArray [4].enabled = true;
				textArray [3].enabled = true;
				break;
			case 6:
				break;
			case 7:
				break;
			case 8:
				break;
			case 9:
				SetMapMessageBack (garageCarLocation);
				imageArray [5].enabled = true;
				textArray [4].enabled = true;
				break;
			case 10:
				SetMapMessageBack (mmaGymLocation);
				imageArray [6].enabled = true;
				textArray [5].enabled = true;
				break;
			case 11:
				SetMapMessageBack (tucoSalamancaLocation);
				imageArray [7].enabled = true;
				textArray [6].enabled = true;
				break;
			case 12:
				SetMapMessageBack (dealer2Location);
				imageArray [8].enabled = true;
				textArray [7].enabled = true;
				break;
			case 13:
				SetMapMessageBack (mmaGightClubLocation);
				imageArray [9].enabled = true;
				textArray [8].enabled = true;
				break;
			}
		}
	}

	/// <summary>
	/// Places the info panel next to an icon, on the side away from the nearer screen edge. When
	/// the icon is in the right two thirds, the panel moves left by its width divided by 2.35.
	/// Otherwise it moves right by its width divided by 1.65. In the lower half it moves up by its
	/// height divided by 1.35, and in the upper half down by its height divided by 2.2. For
	/// example, a 300 by 200 panel at lower right is shifted by about -127.7 and +148.1.
	/// </summary>
	private void SetMapMessageBack (GameObject iconObject)
	{
		RectTransform pos = iconObject.GetComponent<RectTransform> ();
		RectTransform messageBackPos = messageBack.GetComponent<RectTransform> ();
		float curWidth = cameraMap.GetComponent<Camera> ().pixelWidth;
		float curHeight = cameraMap.GetComponent<Camera> ().pixelHeight;

		// The icon's transform position, not its anchoredPosition, is compared with thirds and
		// halves of the camera's pixel size to choose the side.
		if (iconObject.transform.position.x > curWidth / 3) {
			if (iconObject.transform.position.y < curHeight / 2) {
				messageBackPos.anchoredPosition = pos.anchoredPosition + new Vector2 (-messageBackPos.rect.size.x / 2.35f, messageBackPos.rect.size.y / 1.35f);
			} else {
				messageBackPos.anchoredPosition = pos.anchoredPosition + new Vector2 (-messageBackPos.rect.size.x / 2.35f, -messageBackPos.rect.size.y / 2.2f);
			}
		} else {
			if (iconObject.transform.position.y > curHeight / 2) {
				messageBackPos.anchoredPosition = pos.anchoredPosition + new Vector2 (messageBackPos.rect.size.x / 1.65f, -messageBackPos.rect.size.y / 2.2f);
			} else {
				messageBackPos.anchoredPosition = pos.anchoredPosition + new Vector2 (messageBackPos.rect.size.x / 1.65f, messageBackPos.rect.size.y / 1.35f);
			}
		}
	}
}
