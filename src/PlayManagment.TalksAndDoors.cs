/*
 * Coroutines script the talk cutscenes and door entries for the player manager and hand control
 * back to normal play afterwards. Each Talking coroutine stops the background action track, hides
 * the game canvas, places the player at startPos and cuts the main camera between cameraPoints. It
 * then shows localized text on canvasMessage, restores the game canvas and calls SetNextWayPoint
 * with a fixed mission point. OpenHouseDoor walks the player to the door, plays the opening and a
 * fade, hides the city and main camera, then routes by mission number or door flag to a talk or a
 * menu, storing the door in gymDoor. ExitGym later reads gymDoor to put the city, player, cameras,
 * music and overlay canvases back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class PlayManagment : MonoBehaviour
{
	/// <summary>
	/// Office cutscene ending at waypoint 16. When cameraPoints is non-null it needs at least two
	/// entries, and house must have a MoneyTake child for the camera to aim at. The waits add up to
	/// about 7.95 seconds: 0.1 + 0.5 + 2.5 + 0.25 + 1.5 + 1.0 + 1.0 + 0.25 + 0.85.
	/// </summary>
	public IEnumerator Talking10(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
	{
		// The static car flag decides which action track is stopped, so it must still match the
		// player's state when the cutscene starts.
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);

		MainHero pS = player.GetComponent<MainHero> ();
		// Zeroing run energy keeps the player from carrying sprint energy out of the cutscene.
		pS.currentRunEnergy = 0.0f;

		canvasGame.SetActive (false);
		// One short wait passes before the Idle trigger and the teleport, so the hidden game
		// canvas and the stopped track take effect first.
		yield return new WaitForSeconds (0.1f);
		pS.animControll.SetTrigger ("Idle");

		player.gameObject.transform.position = startPos;
		player.gameObject.transform.rotation = startRot;

		// The camera only moves when both mainCamera and cameraPoints are set; otherwise the shot
		// is skipped and the dialog still runs.
		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (house.GetComponentInChildren<MoneyTake> ().transform);
		}

		yield return new WaitForSeconds (0.5f);
		_backTalk1.Play ();
		yield return new WaitForSeconds (2.5f);

		// The first Text under canvasMessage carries the spoken line and the second an extra line,
		// so the message canvas must hold at least two Text components.
		Text txtMess = canvasMessage.GetComponentsInChildren<Text> () [0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text> () [1];
		txtMess1.text = "";
		txtMess.text = "";
		canvasMessage.SetActive (true);

		pS.StopAllAudio();
		yield return new WaitForSeconds (0.25f);

		// The string table is indexed by _currentLang, so it must have an entry for every language
		// value in use.
		txtMess.text = Vocebulary.Office1String[_currentLang].ToString ();

		yield return new WaitForSeconds (1.5f);

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [1].transform.position;
			mainCamera.transform.LookAt (house.GetComponentInChildren<MoneyTake> ().transform);
		}
			
		yield return new WaitForSeconds (1.0f);
		txtMess.text = "";
		txtMess1.text = "";

		yield return new WaitForSeconds (1.0f);
		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (house.GetComponentInChildren<MoneyTake> ().transform);
		}

		canvasMessage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		canvasGame.SetActive (true);
		pS.SwitchCanvasControlCar (false);

		// Passing 16 moves the mission to its next target point and refreshes the radar and
		// mission message.
		SetNextWayPoint (16);

		yield return new WaitForSeconds (0.85f);
	}

	public IEnumerator Talking12(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
	{
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}

		// GameObject.Find only returns active objects, so the inside briefcase must be active when
		// this starts; it is hidden here and shown again at the handshake.
		GameObject caseForIn = GameObject.Find ("BriefcaseHouse3_In");
		caseForIn.SetActive (false);
		canvasMessage.SetActive (false);

		MainHero pS = player.GetComponent<MainHero> ();
		pS.currentRunEnergy = 0.0f;

		// Weapon state 0 with ChangeFightTool(false) puts the player in an unarmed state for the
		// talk.
		MainHero._WeaponState = 0;
		pS.ChangeFightTool (false);

		canvasGame.SetActive (false);
		pS.StopAllAudio();

		yield return new WaitForSeconds (0.1f);

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (cameraPoints [1].transform.position);		
		}

		pS.animControll.SetTrigger ("Idle");
		player.gameObject.transform.position = startPos;
		player.gameObject.transform.rotation = startRot;

		yield return new WaitForSeconds (0.5f);
		_backTalk1.Play ();
		yield return new WaitForSeconds (2.5f);
		canvasMessage.SetActive(true);

		Text txtMess = canvasMessage.GetComponentsInChildren <Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren <Text>()[1]; 
		Vocebulary voc = GetComponent<Vocebulary> ();
		txtMess1.text = "";

		pS.animControll.SetTrigger ("StrutWalk");
		yield return new WaitForSeconds (0.25f);

		// Language 1 reads the Russian lines, 2 the Spanish lines, and any other value falls back
		// to English; each array needs at least two entries.
		if (_currentLang == 1) 
		{
			txtMess.text =  voc.talk10Rus [0].ToString ();
		} else if (_currentLang == 2) 
		{
			txtMess.text =  voc.talk10Esp [0].ToString ();
		} else 
		{
			txtMess.text =  voc.talk10Eng [0].ToString ();
		}
			
		yield return new WaitForSeconds (1.45f);
		// The player steps 1.8 units along world z toward the other speaker before the ShakeHand
		// trigger.
		player.transform.position += new Vector3 (0, 0, 1.8f);
		pS.animControll.SetTrigger ("ShakeHand");
		yield return new WaitForSeconds (1.5f);

		// Swapping the carried briefcase for the one placed inside shows the handover.
		pS.briefcase.SetActive(false);
		caseForIn.SetActive(true);

		pS.animControll.SetTrigger ("Idle");

		yield return new WaitForSeconds (0.5f);
		pS.animControll.SetTrigger ("TalkTwo");
		yield return new WaitForSeconds (0.25f);
		yield return new WaitForSeconds (0.25f);

		if (_currentLang == 1) 
		{
			txtMess.text =  voc.talk10Rus [1].ToString ();
		} else if (_currentLang == 2) 
		{
			txtMess.text =  voc.talk10Esp [1].ToString ();
		} else 
		{
			txtMess.text =  voc.talk10Eng [1].ToString ();
		}

		yield return new WaitForSeconds (1.5f);
		// Turning the player toward startPos starts the walk away from the speaker.
		player.transform.LookAt (startPos);
		yield return new WaitForSeconds (0.4f);
		pS.animControll.SetTrigger ("StrutWalk");
		// Playing the walk at 1.5 speed for 1.25 seconds shortens the exit before the speed is put
		// back to 1.
		pS.animControll.speed = 1.5f;

		yield return new WaitForSeconds (1.25f);
		pS.animControll.speed = 1.0f;
		txtMess.text = "";
		txtMess1.text = "";
		canvasMessage.SetActive (false);

		yield return new WaitForSeconds (0.25f);
		// The outside city is re-enabled before the player is teleported to returnPoint and the
		// interior house is hidden.
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;
		player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger ("Idle");
		house.SetActive (false);
		canvasGame.SetActive (true);
		yield return new WaitForSeconds (0.25f);
		pS.SwitchCanvasControlCar (false);
		_backTalk1.Stop();
		// The background action track that fits the current car state starts again.
		if (MainHero._IsCarControll) {
			_backActionCar.Play ();
		} else {
			_backAction.Play ();
		}
		pS.currentRunEnergy = 0.0f;

		yield return new WaitForSeconds (0.25f);
		SetNextWayPoint (20);

		yield return new WaitForSeconds (0.85f);
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds (0.15f);
		// Unless ads are disabled, a rewarded video is shown if one is loaded, otherwise an
		// interstitial.
		if (!_IsAdsDisabled) 
		{
			if (AppodealAds.Unity.Api.Appodeal.isLoaded (AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO)) 
			{
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
			} 
			else 
			{
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			}
		}
		// The timestamp is written even when ads are disabled; the int cast truncates, so with
		// Time.time 100.7 and additionalTime 60 it stores 160.
		MainHero.lastAppodealShow = (int)(Time.time + MainHero.additionalTime);

		yield return new WaitForSeconds (2.5f);
	}

	/// <summary>
	/// Same flow and timing as Talking10 with the second office string, ending at waypoint 22.
	/// </summary>
	public IEnumerator Talking14(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
	{
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);

		MainHero pS = player.GetComponent<MainHero> ();
		pS.currentRunEnergy = 0.0f;

		canvasGame.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		pS.animControll.SetTrigger ("Idle");

		player.gameObject.transform.position = startPos;
		player.gameObject.transform.rotation = startRot;

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (house.GetComponentInChildren<MoneyTake> ().transform);
		}

		yield return new WaitForSeconds (0.5f);
		_backTalk1.Play ();
		yield return new WaitForSeconds (2.5f);

		Text txtMess = canvasMessage.GetComponentsInChildren<Text> () [0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text> () [1];
		txtMess1.text = "";
		txtMess.text = "";
		canvasMessage.SetActive (true);

		pS.StopAllAudio();
		yield return new WaitForSeconds (0.25f);

		// Office2String is indexed by _currentLang just like the first office string.
		txtMess.text = Vocebulary.Office2String[_currentLang].ToString ();

		yield return new WaitForSeconds (1.5f);

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [1].transform.position;
			mainCamera.transform.LookAt (house.GetComponentInChildren<MoneyTake> ().transform);
		}

		yield return new WaitForSeconds (1.0f);
		txtMess.text = "";
		txtMess1.text = "";

		yield return new WaitForSeconds (1.0f);
		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (house.GetComponentInChildren<MoneyTake> ().transform);
		}

		canvasMessage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		canvasGame.SetActive (true);
		pS.SwitchCanvasControlCar (false);

		SetNextWayPoint (22);

		yield return new WaitForSeconds (0.85f);
	}

	/// <summary>
	/// Police building cutscene ending at waypoint 36. The camera aims at cameraPoints[2] and [3],
	/// so a non-null cameraPoints needs four entries.
	/// </summary>
	public IEnumerator Talking21(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
	{
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);

		MainHero pS = player.GetComponent<MainHero> ();
		pS.currentRunEnergy = 0.0f;

		canvasGame.SetActive (false);
		// The mission character object is shown for the length of the talk and hidden again just
		// before the waypoint changes.
		missionHughJones.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		pS.animControll.SetTrigger ("Idle");

		player.gameObject.transform.position = startPos;
		player.gameObject.transform.rotation = startRot;

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (cameraPoints [2].transform);
		}

		yield return new WaitForSeconds (0.5f);
		_backTalk1.Play ();
		yield return new WaitForSeconds (1.5f);

		Text txtMess = canvasMessage.GetComponentsInChildren<Text> () [0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text> () [1];
		txtMess1.text = "";
		txtMess.text = "";
		canvasMessage.SetActive (true);

		pS.StopAllAudio();
		yield return new WaitForSeconds (0.25f);

		txtMess.text = Vocebulary.PoliceBuildinfString[_currentLang].ToString ();

		// This line stays up for 2 seconds, then the second camera angle holds for 3 seconds
		// before the text is cleared.
		yield return new WaitForSeconds (2.0f);

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [1].transform.position;
			mainCamera.transform.LookAt (cameraPoints [3].transform);
		}

		yield return new WaitForSeconds (3.0f);

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (cameraPoints [2].transform);
		}

		txtMess.text = "";
		txtMess1.text = "";
		canvasMessage.SetActive (false);
		yield return new WaitForSeconds (0.25f);
		canvasGame.SetActive (true);
		pS.SwitchCanvasControlCar (false);
		missionHughJones.SetActive (false);

		SetNextWayPoint (36);

		yield return new WaitForSeconds (0.85f);
	}

	/// <summary>
	/// _currentWayPoint is set first because the radar coroutine started next reads the current
	/// point. The fallen pillars are then restored and the mission message is refreshed.
	/// </summary>
	public void SetNextWayPoint(int pointValue)
	{
		_currentWayPoint = pointValue;
		StartCoroutine (SetRadarWayPoint ());
		PillarFall.RestoreFalledPillar ();
		player.GetComponent<MainHero> ().SetMessageForMission ();
	}
		

	/// <summary>
	/// Door entry. cameraPoints needs at least two entries, since [1] is used without a null check
	/// while walking. cameraPoints1 needs one entry for the branches that place cameraTalk.
	/// </summary>
	public IEnumerator OpenHouseDoor(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints, 
										Transform pointInDoorOpen, int missionNumber, DverGoInside doorScript, Transform[] cameraPoints1, GameObject cameraTalk)
	{
		// The radar car camera is hidden only if it is found, since Find returns null for missing
		// or inactive objects.
		GameObject _radarCameraCar = GameObject.Find ("RadarCarCamera");
		if (_radarCameraCar) {
			_radarCameraCar.SetActive (false);
		}

		canvasGame.SetActive (false);

		_backAction.Stop ();
		_backActionCar.Stop ();
		_backTalk.Stop ();
		_backTalk1.Stop ();

		// The seating flag is held true during the approach and opening and cleared once the city
		// is hidden.
		MainHero._IsSeatingInCar = true;

		MainHero pS = player.GetComponent<MainHero> ();
		yield return new WaitForSeconds (0.1f);
		// The walk only runs when the player is more than 1 unit from the door point; nearer
		// players are snapped there directly.
		if (Vector3.Distance (pS.transform.position, pointInDoorOpen.position) > 1f) 
		{
			pS.animControll.speed = 1.0f;
			pS.animControll.SetTrigger ("Run");
			player.transform.LookAt (pointInDoorOpen);

			UnityEngine.AI.NavMeshAgent nav = player.GetComponent<UnityEngine.AI.NavMeshAgent> ();
			nav.enabled = true;
			nav.destination = pointInDoorOpen.position;
			nav.isStopped = false;

			bool isBreaked = false;
			float countSec = 0.0f;
			// The loop checks every 0.1 seconds. It ends when the agent is within stoppingDistance
			// + 0.2 of the door, or after about 2 seconds of counted time, so a blocked path
			// cannot stall the entry.
			while(!isBreaked)
			{
				countSec += 0.1f;
				if (countSec > 2.0f) {
					isBreaked = true;
					nav.isStopped = true;
					nav.enabled = false;
					break;
				}
				if (!nav.pathPending) {
					if (nav.remainingDistance <= nav.stoppingDistance + 0.2f) {
						isBreaked = true;
						nav.isStopped = true;
						nav.enabled = false;
						pS.animControll.SetTrigger ("Idle");
						break;
					}
					// While the path is resolved the camera keeps facing cameraPoints[1],
					// following the player's walk.
					mainCamera.transform.LookAt (cameraPoints [1]);
				}
				yield return new WaitForSeconds(0.1f);
			}
			// The agent is disabled again so it does not fight the teleports and animation that
			// follow.
			nav.enabled = false;
		}
		pS.StopAllAudio();

		// A kinematic rigidbody keeps physics from moving the player during the door animation and
		// the interior scenes.
		player.GetComponent<Rigidbody> ().isKinematic = true;

		// The door turns by the negative of its open angle around Y in its own coroutine while
		// this one goes on.
		StartCoroutine (doorScript.moveDoor (Quaternion.Euler (0, -doorScript.doorOpenAngle, 0)));

		yield return new WaitForSeconds (0.2f);

		if (mainCamera != null && cameraPoints != null) 
		{
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (cameraPoints [1].transform.position);
		}

		player.transform.position = pointInDoorOpen.position;
		player.transform.rotation = pointInDoorOpen.rotation;

		pS.animControll.SetTrigger ("OpenDoor");
		yield return new WaitForSeconds (2.25f);
		pS.animControll.speed = 1;
		pS.animControll.SetTrigger ("Idle");

		player.transform.position = startPos;
		player.transform.rotation = startRot;

		if (canvasShadow) {
			canvasShadow.SetActive (true);
			// A zero-duration fade makes the shadow image transparent at once, then it fades to
			// opaque over 1 second; the 0.95 second wait lets it cover the screen before the city
			// is hidden.
			canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (0, 0.0f, true);
			canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (1, 1f, true);
		}
		yield return new WaitForSeconds (0.95f);

		mainCamera.GetComponent<Camera>().useOcclusionCulling = false;
		yield return new WaitForSeconds (0.05f);
		cityLow.SetActive (false);
		yield return new WaitForSeconds (0.05f);
		MainHero._IsSeatingInCar = false;
		yield return new WaitForSeconds (0.05f);
		mainCamera.SetActive (false);
		mapCamera.SetActive (false);

		// These mission numbers play a talk scene with cameraTalk. For other doors the first true
		// flag decides the branch, in this order: pizza, gym, fight club, owned house, dealer.
		if (missionNumber == 1 || missionNumber == 5 || missionNumber == 11 || missionNumber == 19 || missionNumber == 30 || missionNumber == 32 || missionNumber == 37) 
		{
			StartCoroutine (Talking2_1 (startPos, startRot, returnPoint, house, cityLow, cameraPoints1, cameraTalk));
		} 
		else if(doorScript.IsPizzaDoor) 
		{ // eat pizza
			// The pizza menu is shown outside the house, so the player goes back to returnPoint
			// and the city returns after half a second.
			SwitchToMenuPizzaYesNo ();
			player.transform.position = returnPoint.position;
			player.transform.rotation = returnPoint.rotation;
			yield return new WaitForSeconds (0.5f);
			cityLow.SetActive (true);
			pS.iconDoor.SetActive (false);
		}
		else if(doorScript.IsGymDoor)
		{ // gym
			yield return new WaitForSeconds (0.1f);
			// The door is kept in gymDoor because ExitGym reads its city, house and pointIn to
			// return the player.
			gymDoor = doorScript;
			if (cameraTalk) {
				cameraTalk.transform.position = cameraPoints1 [0].transform.position;
				cameraTalk.transform.rotation = cameraPoints1 [0].transform.rotation;
				cameraTalk.SetActive (true);
			}

			// The interior is shown and the shadow fades back to transparent over 1.5 seconds
			// while the menu opens.
			house.SetActive (true);
			if (canvasShadow) {
				canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (0, 1.5f, true);
			}
			player.transform.position = startPos;
			player.transform.rotation = startRot;
			player.GetComponent<Rigidbody> ().isKinematic = true;
			pS.currentRunEnergy = 0.0f;

			canvasGame.SetActive (false);
			pS.StopAllAudio();

			MainHero._WeaponState = 0;
			pS.ChangeFightTool (false);

			yield return new WaitForSeconds (0.05f);
			SwitchToMenuGym ();			
			pS.iconDoor.SetActive (false);
		}
		else if(doorScript.IsFightClubDoor)
		{ // FightClub
			yield return new WaitForSeconds (0.1f);
			gymDoor = doorScript;
			// Unlike the gym branch, cameraTalk is shown without being moved to cameraPoints1.
			if (cameraTalk) {
				cameraTalk.SetActive (true);
			}

			house.SetActive (true);
			if (canvasShadow) {
				canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (0, 1.5f, true);
			}
			player.transform.position = startPos;
			player.transform.rotation = startRot;
			player.GetComponent<Rigidbody> ().isKinematic = true;
			pS.currentRunEnergy = 0.0f;

			canvasGame.SetActive (false);
			pS.StopAllAudio();

			MainHero._WeaponState = 0;
			pS.ChangeFightTool (false);
			yield return new WaitForSeconds (0.05f);
			SwitchToMenuFightClub();			
			pS.iconDoor.SetActive (false);
		}
		else if(doorScript.IsPropertyHouseDoor)
		{ // owned house
			// The house ID is stored before the menu opens so the property menu knows which house
			// was entered.
			ClickHouseButtonScript.houseIDClicked = doorScript.propertyHouseID;
			yield return new WaitForSeconds (0.1f);
			gymDoor = doorScript;
			if (cameraTalk) {
				cameraTalk.transform.position = cameraPoints1 [0].transform.position;
				cameraTalk.transform.rotation = cameraPoints1 [0].transform.rotation;
				cameraTalk.SetActive (true);
			}
			house.SetActive (true);
			if (canvasShadow) {
				canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (0, 1.5f, true);
			}
			player.transform.position = startPos;
			player.transform.rotation = startRot;
			player.GetComponent<Rigidbody> ().isKinematic = true;
			// Gravity is also turned off for the owned house, and the shadow canvas is hidden 1.5
			// seconds after the menu opens.
			player.GetComponent<Rigidbody> ().useGravity = false;
			pS.currentRunEnergy = 0.0f;

			canvasGame.SetActive (false);
			pS.StopAllAudio();

			MainHero._WeaponState = 0;
			yield return new WaitForSeconds (0.05f);
			SwitchToMenuWalkPropertyHouse();
			yield return new WaitForSeconds(1.5f);
			if (canvasShadow) {
				canvasShadow.SetActive (false);
			}
			pS.iconDoor.SetActive (false);
		}
		else if(doorScript.IsDealer2Door)
		{ // open Dealer2 screen
			// The dealer branch neither shows the house nor moves the player; it only sets the
			// camera, the fade and the menu.
			yield return new WaitForSeconds (0.1f);
			gymDoor = doorScript;
			if (cameraTalk) {
				cameraTalk.transform.position = cameraPoints1 [0].transform.position;
				cameraTalk.transform.rotation = cameraPoints1 [0].transform.rotation;
				cameraTalk.SetActive (true);
			}
			if (canvasShadow) {
				canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (0, 1.5f, true);
			}
			player.GetComponent<Rigidbody> ().isKinematic = true;
			pS.currentRunEnergy = 0.0f;

			canvasGame.SetActive (false);
			pS.StopAllAudio();

			MainHero._WeaponState = 0;
			pS.ChangeFightTool (false);
			yield return new WaitForSeconds (0.05f);
			SwitchToMenuDealer2();
			pS.iconDoor.SetActive (false);
		}
	}

	/// <summary>
	/// Leaves a gym-style interior entered through OpenHouseDoor, so gymDoor must already be set.
	/// With isRealGym the screen first fades to black and the waits total 3.1 seconds; otherwise
	/// they total 0.35 seconds.
	/// </summary>
	public IEnumerator ExitGym (bool isRealGym)
	{
		GymTrainScript.IsFighting = false;
		MainHero pS = player.GetComponent<MainHero>();
		if (isRealGym) {
			if (canvasShadow) {
				canvasShadow.GetComponentInChildren<Image> (true).CrossFadeAlpha (1, 1f, true);
			}		
			yield return new WaitForSeconds (1.0f);
		}

		// The outside city comes back and the player is placed at the door's pointIn before
		// physics is re-enabled.
		gymDoor.city.SetActive (true);

		player.transform.position = gymDoor.pointIn.position;
		player.transform.rotation = gymDoor.pointIn.rotation;
		pS.animControll.SetTrigger ("Idle");

		player.GetComponent<Rigidbody> ().isKinematic = false;

		// House is checked because a door may have no interior object, as the dealer branch shows.
		if (gymDoor.house) {
			gymDoor.house.SetActive (false);
		}

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasGame.SetActive (true);
		if (canvasShadow) {
			canvasShadow.SetActive (false);
			canvasShadow.SetActive (true);
		}
		mainCamera.SetActive(true);
		// Marking the OpenDver component visible on the main camera restores what it tracks after
		// the interior.
		mainCamera.GetComponent<OpenDver>().isVisible = true;
		if (isRealGym) {
			yield return new WaitForSeconds (0.25f);
		} else 
		{
			yield return new WaitForSeconds (0.1f);
		}
		pS.SwitchCanvasControlCar (false);

		_backTalk.Stop();
		if (MainHero._IsCarControll) {
			_backActionCar.Play ();
		} else {
			_backAction.Play ();
		}
		pS.currentRunEnergy = 0.0f;

		if (isRealGym) {
			yield return new WaitForSeconds (1.1f);
		} else 
		{
			yield return new WaitForSeconds (0.1f);
		}
		pS.animControll.SetTrigger ("Idle");

		// A second check starts the matching action track if it still is not playing after the
		// waits, for example when the car state changed in between.
		if (MainHero._IsCarControll && !_backActionCar.isPlaying) {
			_backActionCar.Play ();
		} else if (!MainHero._IsCarControll && !_backAction.isPlaying) {
			_backAction.Play ();
		}

		pS.iconDoor.SetActive (false);

		MainHero.isNotMovingButtonPressed = false;
		MainHero.isJabbing = false;
		MainHero.isByDamage = false;
		MainHero._IsSeatingInCar = false;
		// Only the raw x component of this object's rotation quaternion is set to zero, while y, z
		// and w are kept.
		this.transform.rotation = new Quaternion (0, this.transform.rotation.y, this.transform.rotation.z, this.transform.rotation.w);
		// The player's capsule collider stays off during the remaining waits and is turned back on
		// at the very end.
		pS.GetComponent<CapsuleCollider> ().enabled = false;

		if (isRealGym) {
			yield return new WaitForSeconds (0.25f);
		} else 
		{	
			yield return new WaitForSeconds (0.05f);
		}
		pS.UpButtonNotMoving (false);
		if (isRealGym) {
			yield return new WaitForSeconds (0.5f);
		} else 
		{
			yield return new WaitForSeconds (0.1f);
		}


		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}
		canvasMessage.SetActive(false);
		canvasOptions.SetActive(false);
		canvasOptionsLang.SetActive(false);
		canvasShop.SetActive (false);

		// Map-related objects are only reset when a map canvas exists; _zomb is also checked on
		// its own before it is enabled.
		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mapCamera.SetActive (false);
			cityMap.SetActive (true);
			if (_zomb != null)
			{
				_zomb.SetActive (true);
			}
			mapCurrentLocation.SetActive (false);
			mapAimLocation.SetActive (false);
			canvasHospitalYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			canvasPizzaYesNo.SetActive (false);
		}

		// Shop and property canvases are reset only when the house shop canvas is set, since they
		// are treated as one group.
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}
		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive(false);
		canvasGameOver.SetActive (false);
		// The control canvas, radar, movement, health, money and drug display are refreshed in
		// turn, so the HUD matches the state after the interior.
		pS.RefreshControlCanvas ();

		StartCoroutine (SetRadarWayPoint ());
		pS.CeaseMovePlayer ();
		pS.UpdateHealthSlider ();
		pS.UpdateTextMoney (0, false);
		pS.SetDrugTextAndIcon ();
		pS.SwitchCanvasControlCar (false);
		pS.SetRadarCarPoint (true);

		canvasMenu.SetActive(false);
		mainCamera.SetActive(true);
		pS.GetComponent<CapsuleCollider> ().enabled = true;
	}
}
