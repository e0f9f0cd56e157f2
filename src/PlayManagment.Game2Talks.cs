/*
 * Coroutines that stage scripted scenes: leaving a house through its door, talking inside a house
 * to finish a mission step, a phone call that sets down a carried barrel, and picking up a stash.
 * Each is an IEnumerator that must run through StartCoroutine, and each paces itself with
 * WaitForSeconds delays between canvas toggles, animator triggers and music changes. They share
 * PlayManagment state: _currentWayPoint picks the dialogue and the reward, _currentLang picks the
 * language array, and stashesQuantityForLastMission feeds MainHero.currentStash. The talk scenes
 * clear street pedestrians, fade the shadow canvas out, run the dialogue, fade it back in, then
 * put the player at returnPoint in the reactivated city.
 */
using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
using UnityEngine.UI; 

public partial class PlayManagment : MonoBehaviour {

	/// <summary>
	/// Plays the door-closing animation at pointInDoorOpen with the camera at cameraPoints[0]
	/// facing cameraPoints[1], then restores the player to startPos/startRot and hides the house.
	/// The null check on cameraPoints does not cover its length, so it needs at least two entries.
	/// MainHero._IsSeatingInCar is set true at the start and cleared near the end, bracketing the
	/// whole sequence.
	/// </summary>
	public IEnumerator CloseHouseDoor(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints, Transform pointInDoorOpen){
		canvasGame.SetActive (false);
		MainHero._IsSeatingInCar = true;
		yield return new WaitForSeconds (0.1f);
		MainHero pS = player.GetComponent<MainHero> ();
		player.transform.position = pointInDoorOpen.position;
		player.transform.rotation = pointInDoorOpen.rotation;
		pS.StopAllAudio ();
		yield return new WaitForSeconds (0.1f);
		if (mainCamera != null && cameraPoints != null) {
			mainCamera.transform.position = cameraPoints [0].transform.position;
			mainCamera.transform.LookAt (cameraPoints [1].transform.position);	
		}
		pS.animControll.SetTrigger ("CloseDoor");
		// The 2-second wait lets the CloseDoor animation play out before the city is shown again.
		yield return new WaitForSeconds (2f);
		pS.animControll.speed = 1;
		cityLow.SetActive (true); 
		yield return new WaitForSeconds (0.1f);
		pS.animControll.SetTrigger ("Idle");
		player.transform.position = startPos;
		player.transform.rotation = startRot;
		yield return new WaitForSeconds (0.1f);
		MainHero._IsSeatingInCar = false;
		canvasGame.SetActive (true);
		pS.SwitchCanvasControlCar (false);
		mainCamera.GetComponent<Camera>().useOcclusionCulling = true;
		yield return new WaitForSeconds (0.1f);
		house.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		pS.SwitchCanvasControlCar (false);
		_backAction.Play ();
		yield return new WaitForSeconds (0.1f);

	}


	/// <summary>
	/// Runs an in-house dialogue for the current waypoint: a two-line exchange, plus a third line
	/// and, at waypoint 29, a fourth. It then advances the waypoint, pays money, sets the stash
	/// count and returns the player to returnPoint.
	/// </summary>
	public IEnumerator Talking2_1(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints, GameObject cameraTalk){
		// Walks the list backwards so RemoveAt(i) never shifts an entry that has not been visited
		// yet. Each pedestrian is hidden and stamped with the removal time.
		for(int i = trafficPeopleCont.currentPeopleList.Count - 1; i >=0 ; i--){
			trafficPeopleCont.currentPeopleList[i].gameObject.SetActive(false);
			trafficPeopleCont.currentPeopleList[i].timeLastRemove = Time.time;
			trafficPeopleCont.currentPeopleList.RemoveAt(i);
		}
		// Stops whichever background track matches the current mode, car or on foot. The same test
		// picks the track to restart at the end.
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}

		Animator personTalk = personForDialod.GetComponentInChildren<Animator> ();
		if (personTalk) {
			personTalk.SetTrigger ("Idle");
		}
		yield return new WaitForSeconds (0.1f);
		if (cameraTalk) {
			cameraTalk.transform.position = cameraPoints [0].transform.position;
			cameraTalk.transform.rotation = cameraPoints [0].transform.rotation;
		}
		house.SetActive (true);
		if (personForDialod) {
			personForDialod.SetActive (true);
		}

		// Fades the shadow image to transparent over 1.5 s. The third argument makes the fade
		// ignore Time.timeScale.
		if (canvasShadow) {
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0, 1.5f, true);
		}

		canvasMessage.SetActive (false);
		MainHero pS = player.GetComponent<MainHero> ();
		pS.transform.position = startPos;
		// Kinematic keeps physics from moving the player while the scene runs. It is turned back
		// off after the teleport to returnPoint.
		pS.GetComponent<Rigidbody>().isKinematic = true;
		pS.currentRunEnergy = 0;
		canvasGame.SetActive (false);
		pS.StopAllAudio ();
		MainHero._WeaponState = 0;
		pS.ChangeFightTool (false);
		yield return new WaitForSeconds (0.5f);
		_backTalk.Play ();
		yield return new WaitForSeconds (1.5f);
		canvasMessage.SetActive (true);
		Vocebulary voc = this.GetComponent<Vocebulary> ();
		string[] strRu = null;
		string[] strEs = null;
		string[] strEn = null;
		// Arrest overrides the waypoint. Otherwise only waypoints 0, 4, 10, 18, 29, 31 and 36
		// assign arrays. Any other waypoint leaves all three null, so this coroutine must only
		// start at those waypoints or when isArrested is set. Each array needs indexes 0–2, and
		// index 3 too at waypoint 29.
		if (isArrested) {
			strRu = voc.talk31Rus;
			strEs = voc.talk31Esp;
			strEn = voc.talk31Eng;
		} else if (_currentWayPoint == 0) {
			strRu = voc.talk1Rus;
			strEs = voc.talk1Esp;
			strEn = voc.talk1Eng;
		} else if (_currentWayPoint == 4) {
			strRu = voc.talk5Rus;
			strEs = voc.talk5Esp;
			strEn = voc.talk5Eng;
		} else if (_currentWayPoint == 10) {
			strRu = voc.talk11Rus;
			strEs = voc.talk11Esp;
			strEn = voc.talk11Eng;
		} else if (_currentWayPoint == 18) {
			strRu = voc.talk19Rus;
			strEs = voc.talk19Esp;
			strEn = voc.talk19Eng;
		} else if (_currentWayPoint == 29) {
			strRu = voc.talk30Rus;
			strEs = voc.talk30Esp;
			strEn = voc.talk30Eng;
		} else if (_currentWayPoint == 31) {
			strRu = voc.talk33Rus;
			strEs = voc.talk33Esp;
			strEn = voc.talk33Eng;
		}else if (_currentWayPoint == 36) {
			strRu = voc.talk35Rus;
			strEs = voc.talk35Esp;
			strEn = voc.talk35Eng;
		}
		// The first Text child of canvasMessage shows the hero's opening line. The second shows
		// the following lines.
		Text txtMess = canvasMessage.GetComponentsInChildren<Text> () [0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text> () [1];
		txtMess1.text = "";
		pS.animControll.SetTrigger ("TalkOne");
		yield return new WaitForSeconds (0.25f);
		// Language 1 selects the Rus arrays and 2 the Esp arrays. Any other value falls back to
		// English.
		if (_currentLang == 1) {
			txtMess.text = "" + strRu [0];
		} else if (_currentLang == 2) {
			txtMess.text = "" + strEs [0];
		} else {
			txtMess.text = "" + strEn [0];
		}
		yield return new WaitForSeconds (3.5f);
		txtMess.text = "";
		yield return new WaitForSeconds (1.5f);
		if (cameraTalk) {
			cameraTalk.transform.position = cameraPoints [1].transform.position;
			cameraTalk.transform.rotation = cameraPoints [1].transform.rotation;
		}
		if (_currentLang == 1) {
			txtMess1.text = "" + strRu [1];
		} else if (_currentLang == 2) {
			txtMess1.text = "" + strEs [1];
		} else {
			txtMess1.text = "" + strEn [1];
		}
		yield return new WaitForSeconds (0.5f);
		if (personTalk) {
			// Picks the NPC talk animation by waypoint. Waypoints 4 and 18 use Talk_a1, and the
			// rest listed use Talk1.
			if (_currentWayPoint == 0 || _currentWayPoint == 10 || _currentWayPoint == 29 || _currentWayPoint == 31 || _currentWayPoint == 36) {
				personTalk.SetTrigger ("Talk1");
			} else if (_currentWayPoint == 4 || _currentWayPoint == 18) {
				personTalk.SetTrigger ("Talk_a1");
			}
		}
		// At waypoint 31 the second line stays up 2.5 s longer, 7.25 s in total, before the third
		// line replaces it.
		if (_currentWayPoint == 31) {
			yield return new WaitForSeconds (2.5f);
		}
		yield return new WaitForSeconds (4.75f);
		if (_currentLang == 1) {
			txtMess1.text = "" + strRu [2];
		} else if (_currentLang == 2) {
			txtMess1.text = "" + strEs [2];
		} else {
			txtMess1.text = "" + strEn [2];
		}
		yield return new WaitForSeconds (5f);
		// Only waypoint 29 shows a fourth line, so only its arrays need index 3.
		if (_currentWayPoint == 29) {
			if (personTalk) {
				personTalk.SetTrigger ("Talk1");
			}
			if (_currentLang == 1) {
				txtMess1.text = "" + strRu [3];
			} else if (_currentLang == 2) {
				txtMess1.text = "" + strEs [3];
			} else {
				txtMess1.text = "" + strEn [3];
			}
			yield return new WaitForSeconds (5f);
		}
		if (personTalk) {
			personTalk.SetTrigger("Idle");
		}
		yield return new WaitForSeconds (0.5f);
		txtMess.text = "";
		txtMess1.text = "";
		pS.animControll.speed = 1;
		// Mission rewards by waypoint. For example, waypoint 0 moves to waypoint 1, expects 3
		// stashes and adds 50 money. Waypoints 31 and 36 leave stashesQuantityForLastMission at
		// its previous value, which is 0 after waypoint 29 ran.
		if (_currentWayPoint == 0) {
			SetNextWayPoint(1);
			stashesQuantityForLastMission = 3;
			MainHero.currentMoney += 50;
		}else if(_currentWayPoint == 4){
			SetNextWayPoint(5);
			stashesQuantityForLastMission = 5;
			MainHero.currentMoney += 100;
		}else if(_currentWayPoint == 10){
			SetNextWayPoint(11);
			stashesQuantityForLastMission = 7;
			MainHero.currentMoney += 250;
		}else if(_currentWayPoint == 18){
			SetNextWayPoint(19);
			stashesQuantityForLastMission = 10;
			MainHero.currentMoney += 350;
		} else if (_currentWayPoint == 29) {
			SetNextWayPoint(30);
			stashesQuantityForLastMission = 0;
			MainHero.currentMoney += 700;
			MainHero._IsBriefCaseInHand = false;
			pS.briefcase.SetActive (true);
			personForDialog2.SetActive (true);
		} else if (_currentWayPoint == 31) {
			SetNextWayPoint(32);
			MainHero._IsBriefCaseInHand = false;
			pS.briefcase.SetActive (false);
			MainHero.currentMoney += 5000;
			personForDialog2.SetActive (false);
			pS.barralList.SetActive (true);
			GameObject carObject = pS.barralList.GetComponentInChildren<AutoMove> ().gameObject;
			// The NavMeshAgent is disabled while the car's transform is set and then enabled
			// again, so the agent takes up the new position instead of keeping its old one.
			carObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
			// Waypoint objects are looked up by name. At waypoint 31 the car goes to "WayPtn32"
			// and the barrel to "WayPtn33", and both objects must be active for GameObject.Find to
			// return them.
			GameObject wp1Obj = GameObject.Find ("WayPtn" + (_currentWayPoint + 1).ToString());
			carObject.transform.position = wp1Obj.transform.position;
			carObject.transform.rotation = wp1Obj.transform.rotation;
			carObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = true;
			GameObject wp2Obj = GameObject.Find ("WayPtn" + (_currentWayPoint + 2).ToString());
			barrel.transform.position = wp2Obj.transform.position;
			barrel.transform.rotation = wp2Obj.transform.rotation;
		} else if (_currentWayPoint == 36) {
			SetNextWayPoint(37);
			MainHero._IsBriefCaseInHand = false;
			pS.briefcase.SetActive (false);
			MainHero.currentMoney += 20000;
			personForDialog2.SetActive (false);
			pS.barralList.SetActive (false);
		}
		// Copies the expected stash count into the hero's current stash and refreshes the stash
		// and money displays.
		MainHero.currentStash = stashesQuantityForLastMission;
		pS.SetDrugTextAndIcon ();
		pS.UpdateTextMoney (0, false);
		canvasMessage.SetActive (false);
		// Fades the shadow back to opaque over 1 s. The following 1-second wait lets the teleport
		// and the house swap happen behind it.
		if (canvasShadow) {
			canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (1f, 1f, true);

		}
		yield return new WaitForSeconds (1f);
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;
		player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger ("Idle");
		pS.GetComponent<Rigidbody>().isKinematic = false;
		house.SetActive (false);
		canvasGame.SetActive (true);
		if (canvasShadow) {
			canvasShadow.SetActive (false);
			canvasShadow.SetActive (true);
		}
		mainCamera.SetActive (true);
		mainCamera.GetComponent<OpenDver> ().isVisible = true;
		yield return new WaitForSeconds (0.25f);
		pS.SwitchCanvasControlCar (false);
		_backTalk.Stop ();
		if (MainHero._IsCarControll) {
			_backActionCar.Play ();
		} else {
			_backAction.Play ();
		}
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds (0.25f);
		yield return new WaitForSeconds (0.85f);
		pS.animControll.SetTrigger ("Idle");
		if (MainHero._IsCarControll) {
			_backActionCar.Play ();
		} else {
			_backAction.Play ();
		}
		pS.iconDoor.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}
		// Hides the dialogue NPC only at the very end, after the fade has finished.
		if (personForDialod) {
			personForDialod.SetActive (false);
		}
	}

	/// <summary>
	/// Phone-call scene used at waypoint 34. The hero arrives carrying a barrel and sets it down,
	/// and the lines alternate while the NPC is shown on a second camera shot. The scene then moves
	/// to waypoint 35, clears the barrel and briefcase flags and zeroes the stash.
	/// </summary>
	public IEnumerator Talking3_1(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints, GameObject cameraTalk){
		for(int i = trafficPeopleCont.currentPeopleList.Count - 1; i >=0 ; i--){
			trafficPeopleCont.currentPeopleList[i].gameObject.SetActive(false);
			trafficPeopleCont.currentPeopleList[i].timeLastRemove = Time.time;
			trafficPeopleCont.currentPeopleList.RemoveAt(i);
		}
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		MainHero pS = player.GetComponent<MainHero> ();
		// Puts the hero into barrel-carrying mode: every weapon model is hidden, and the carry
		// model and BoxIdle pose are shown.
		MainHero._IsBarrelHand = true;
		pS.bat.SetActive (false);
		pS.pistol.SetActive (false);
		// The rifle is hidden only when a machine gun is assigned.
		if (pS.machineGun != null) {
			pS.rifle.SetActive (false);
			pS.machineGun.SetActive (false);
		}
		pS.briefcase.SetActive (false);
		pS.barrelCarry.SetActive (true);
		pS.animControll.SetTrigger ("BoxIdle");
		Animator personTalk = personForDialod.GetComponentInChildren<Animator> ();
		if (personTalk) {
			personTalk.SetTrigger ("Idle");
		}
		yield return new WaitForSeconds (0.1f);
		if (cameraTalk) {
			cameraTalk.transform.position = cameraPoints [0].transform.position;
			cameraTalk.transform.rotation = cameraPoints [0].transform.rotation;
		}
		house.SetActive (true);
		personForDialod.SetActive (false);
		if (canvasShadow) {
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0, 1.5f, true);
		}

		canvasMessage.SetActive (false);
		pS.transform.position = startPos;
		pS.GetComponent<Rigidbody>().isKinematic = true;
		pS.currentRunEnergy = 0;
		canvasGame.SetActive (false);
		pS.StopAllAudio ();
		MainHero._WeaponState = 0;
		pS.ChangeFightTool (false);
		yield return new WaitForSeconds (0.5f);
		_backTalk.Play ();
		pS.animControll.SetTrigger ("BoxDown");
		yield return new WaitForSeconds (0.4f);
		pS.barrelCarry.SetActive (false);
		// Drops the free barrel 0.5 units in front of the hero and parents it under barralList.
		// Its rotation becomes X = -90 while keeping the current Y and Z angles.
		pS.barralForCarry.transform.position = pS.transform.position + pS.transform.forward * 0.5f;
		pS.barralForCarry.SetActive (true);
		pS.barralForCarry.transform.parent = pS.barralList.transform;
		Quaternion rot = new Quaternion ();
		rot.eulerAngles = new Vector3 (-90, pS.barralForCarry.transform.rotation.eulerAngles.y, pS.barralForCarry.transform.rotation.eulerAngles.z);
		pS.barralForCarry.transform.rotation = rot;

		yield return new WaitForSeconds (0.75f);
		pS.animControll.SetTrigger ("TalkPhone");
		yield return new WaitForSeconds (0.2f);
		phonePlayer.SetActive (true);
		yield return new WaitForSeconds (2.5f);

		canvasMessage.SetActive (true);
		Vocebulary voc = this.GetComponent<Vocebulary> ();
		string[] strRu = null;
		string[] strEs = null;
		string[] strEn = null;
		// Arrest overrides the waypoint, and otherwise only waypoint 34 assigns arrays. All four
		// lines, indexes 0–3, are shown, so the selected arrays need four entries.
		if (isArrested) {
			strRu = voc.talk31Rus;
			strEs = voc.talk31Esp;
			strEn = voc.talk31Eng;
		} else if (_currentWayPoint == 34) {
			strRu = voc.talk34Rus;
			strEs = voc.talk34Esp;
			strEn = voc.talk34Eng;
		} 

		Text txtMess = canvasMessage.GetComponentsInChildren<Text> () [0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text> () [1];
		txtMess1.text = "";
		yield return new WaitForSeconds (0.25f);
		if (_currentLang == 1) {
			txtMess.text = "" + strRu [0];
		} else if (_currentLang == 2) {
			txtMess.text = "" + strEs [0];
		} else {
			txtMess.text = "" + strEn [0];
		}
		yield return new WaitForSeconds (5f);
		txtMess.text = "";
		yield return new WaitForSeconds (1.5f);
		if (cameraTalk) {
			cameraTalk.transform.position = cameraPoints [1].transform.position;
			cameraTalk.transform.rotation = cameraPoints [1].transform.rotation;
		}
		// The NPC and its phone appear only for the cameraPoints[1] shot. The NPC is hidden again
		// when the camera returns to cameraPoints[0].
		personForDialod.SetActive (true);
		phoneLiam.SetActive(true);
		if (personTalk) {
			personTalk.SetTrigger ("TalkPhone");
		}
		yield return new WaitForSeconds (3.5f);
		if (_currentLang == 1) {
			txtMess1.text = "" + strRu [1];
		} else if (_currentLang == 2) {
			txtMess1.text = "" + strEs [1];
		} else {
			txtMess1.text = "" + strEn [1];
		}
		yield return new WaitForSeconds (4f);
		if (_currentLang == 1) {
			txtMess1.text = "" + strRu [2];
		} else if (_currentLang == 2) {
			txtMess1.text = "" + strEs [2];
		} else {
			txtMess1.text = "" + strEn [2];
		}
		yield return new WaitForSeconds (4f);
		txtMess.text = "";
		txtMess1.text = "";
		yield return new WaitForSeconds (1f);
		if (cameraTalk) {
			cameraTalk.transform.position = cameraPoints [0].transform.position;
			cameraTalk.transform.rotation = cameraPoints [0].transform.rotation;
		}
		personForDialod.SetActive (false);
		pS.animControll.SetTrigger ("StopPhone");

		if (_currentLang == 1) {
			txtMess1.text = "" + strRu [3];
		} else if (_currentLang == 2) {
			txtMess1.text = "" + strEs [3];
		} else {
			txtMess1.text = "" + strEn [3];
		}
		yield return new WaitForSeconds (1.5f);
		phonePlayer.SetActive (false);
		phoneLiam.SetActive(false);
		yield return new WaitForSeconds (1f);
		txtMess.text = "";
		txtMess1.text = "";
		pS.animControll.speed = 1;
		SetNextWayPoint(35);
		stashesQuantityForLastMission = 0;
		MainHero._IsBriefCaseInHand = false;
		MainHero._IsBarrelHand = false;
		MainHero._IsBarrelInCar = false;
		pS.iconBarrel.SetActive (false);
		MainHero.currentStash = 0;
		pS.SetDrugTextAndIcon ();
		pS.UpdateTextMoney (0, false);
		canvasMessage.SetActive (false);
		if (canvasShadow) {
			canvasShadow.GetComponentInChildren<Image> ().CrossFadeAlpha (1f, 1f, true);

		}
		yield return new WaitForSeconds (1f);
		pS.briefcase.SetActive (true);
		personForDialog2.SetActive (true);
		// Places personForDialog2 10 units along negative Z from the waypoint object named from
		// _currentWayPoint plus one, read after SetNextWayPoint(35) has run.
		GameObject wp3Obj = GameObject.Find ("WayPtn" + (_currentWayPoint + 1).ToString());
		personForDialog2.transform.position = wp3Obj.transform.position - new Vector3(0, 0, 10f);
		// Making the dropped barrel non-kinematic hands it over to physics.
		pS.barralForCarry.GetComponent<Rigidbody> ().isKinematic = false;
		cityLow.SetActive (true);
		player.transform.position = returnPoint.position;
		player.transform.rotation = returnPoint.rotation;
		pS.barralList.SetActive (false);
		pS.animControll.SetTrigger ("Idle");
		pS.GetComponent<Rigidbody>().isKinematic = false;
		// The radar camera is found by name, so it must still be active here to be deactivated.
		GameObject radarCam = GameObject.Find ("RadarCarCamera");
		if (radarCam) {
			radarCam.SetActive (false);
		}
		house.SetActive (false);
		canvasGame.SetActive (true);
		if (canvasShadow) {
			canvasShadow.SetActive (false);
			canvasShadow.SetActive (true);
		}
		mainCamera.SetActive (true);
		mainCamera.GetComponent<OpenDver> ().isVisible = true;
		yield return new WaitForSeconds (0.25f);
		pS.SwitchCanvasControlCar (false);
		_backTalk.Stop ();
		if (MainHero._IsCarControll) {
			_backActionCar.Play ();
		} else {
			_backAction.Play ();
		}
		pS.currentRunEnergy = 0;
		yield return new WaitForSeconds (0.25f);
		yield return new WaitForSeconds (0.85f);
		pS.animControll.SetTrigger ("Idle");
		if (MainHero._IsCarControll) {
			_backActionCar.Play ();
		} else {
			_backAction.Play ();
		}
		pS.iconDoor.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}
		if (personForDialod) {
			personForDialod.SetActive (false);
		}
	}

	/// <summary>
	/// Plays the stash pickup at the current waypoint, shows which stash of the mission this is,
	/// decrements MainHero.currentStash and advances to the next waypoint. It also clears
	/// isArrested.
	/// </summary>
	public IEnumerator MissionPickUp(){
		isArrested = false;
		// The reference is kept because GameObject.Find cannot locate the camera once it is
		// inactive, and the end of the coroutine needs it to reactivate it.
		GameObject radarCam = GameObject.Find ("RadarCarCamera");
		if (radarCam) {
			radarCam.SetActive (false);
		}
		canvasGame.SetActive (false);
		MainHero._IsSeatingInCar = true;
		MainHero pS = player.GetComponent<MainHero> ();
		pS.animControll.SetTrigger ("Idle");
		yield return new WaitForSeconds (0.15f);
		pS.animControll.SetTrigger ("PickUp");
		yield return new WaitForSeconds (0.25f);
		canvasMessage.SetActive (true);
		Text txtMess = canvasMessage.GetComponentsInChildren<Text> () [0];
		Vocebulary voc = this.GetComponent<Vocebulary> ();
		string[] strRu;
		string[] strEs;
		string[] strEn;
		// Waypoints 3, 9, 17 and 28, each just before a dialogue waypoint, use the talk4 lines.
		// Every other pickup uses talk2.
		if (_currentWayPoint == 3 || _currentWayPoint == 9 || _currentWayPoint == 17 || _currentWayPoint == 28) {
			strRu = voc.talk4Rus;
			strEs = voc.talk4Esp;
			strEn = voc.talk4Eng;
		}else{
			strRu = voc.talk2Rus;
			strEs = voc.talk2Esp;
			strEn = voc.talk2Eng;
		}
		yield return new WaitForSeconds (0.15f);
		if (_currentLang == 1) {
			// Shows the ordinal of the stash being picked up. For example, with 3 expected and
			// currentStash at 3 it shows 1, and after the decrement below the next pickup shows 2.
			txtMess.text = "" + strRu[0] + (stashesQuantityForLastMission - MainHero.currentStash + 1).ToString();
		} else if (_currentLang == 2) {
			txtMess.text = "" + strEs[0] + (stashesQuantityForLastMission - MainHero.currentStash + 1).ToString();
		} else {
			txtMess.text = "" + strEn[0] + (stashesQuantityForLastMission - MainHero.currentStash + 1).ToString();
		}
		yield return new WaitForSeconds (3.25f);
		MainHero.currentStash--;
		txtMess.text = "";
		pS.SetDrugTextAndIcon ();
		yield return new WaitForSeconds (1.5f);
		if (_currentLang == 1) {
			txtMess.text = "" + strRu [1];
		} else if (_currentLang == 2) {
			txtMess.text = "" + strEs [1];
		} else {
			txtMess.text = "" + strEn [1];
		}
		yield return new WaitForSeconds (2f);
		// Releasing _IsSeatingInCar before the canvases close ends the blocking phase of the
		// pickup.
		MainHero._IsSeatingInCar = false;
		yield return new WaitForSeconds (0.05f);
		canvasMessage.SetActive (false);
		yield return new WaitForSeconds (1f);
		txtMess.text = "";
		canvasMessage.SetActive (false);
		yield return new WaitForSeconds (0.05f);
		canvasGame.SetActive (true);
		mainCamera.GetComponent<OpenDver> ().isVisible = true;
		pS.SwitchCanvasControlCar (false);
		// Advances exactly one waypoint, so consecutive pickups step through the route one point
		// at a time.
		SetNextWayPoint(_currentWayPoint + 1);
		if (radarCam) {
			radarCam.SetActive (true);
		}
	}
}
