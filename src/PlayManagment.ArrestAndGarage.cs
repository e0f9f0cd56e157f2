/*
 * Coroutine cutscenes that script the hero through a briefcase hand-off at a door, a post-arrest
 * reset, a first-time fade-in, and entering a garage on foot or by car. Each is an IEnumerator, so
 * it has to be run with StartCoroutine. They share the canvases canvasGame, canvasShadow and
 * canvasMessage, the main camera, the background AudioSources and the static MainHero flags. Most
 * raise MainHero._IsSeatingInCar at the start and lower it near the end. The two garage sequences
 * end by starting a dialogue coroutine, Talking3_1 or TalkingCar_1, and that coroutine takes over
 * with the main and map cameras switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;


public partial class PlayManagment : MonoBehaviour {

	/// <summary>
	/// Walks the hero to the door's pointIn and puts the briefcase down, then walks to
	/// pointInDoorOpen and picks it up again. It then restores the game UI and advances to the next
	/// waypoint.
	/// </summary>
	public IEnumerator MissionBriefCase(DverGoInside doorScript){
		isArrested = false;

		GameObject radarCam = GameObject.Find("RadarCarCamera");
		// The radar camera is looked up by name once and switched back on at the end only if it
		// was found here.
		if(radarCam){ radarCam.SetActive(false); }

		canvasGame.SetActive(false);
		MainHero._IsSeatingInCar = true;

		MainHero pS = player.GetComponent<MainHero>();

		pS.transform.LookAt(personForDialog2.transform);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(0.5f);

		// The NavMeshAgent is enabled only for each walk and disabled again once the walk ends, so
		// the hero is otherwise placed by transform.
		NavMeshAgent nav = pS.GetComponent<NavMeshAgent>();
		nav.speed = 2.5f;
		nav.enabled = true;
		nav.destination = pS.doorForComeIn.pointIn.position;
		mainCamera.transform.LookAt(pS.doorForComeIn.doorOpen);

		pS.animControll.SetTrigger("Walk");
		bool isBreaked = false;
		// countSec grows by 0.1 for each 0.1 s wait, so the loop gives up after about 10 s even if
		// the agent never arrives.
		float countSec = 0;
		while(!isBreaked){
			countSec += 0.1f;
			if(countSec>10){ isBreaked = true; break;}
			// Arrival is tested only after the path has been computed, since remainingDistance is
			// not meaningful while pathPending is true; 0.2 is added to stoppingDistance as a
			// margin.
			if (!nav.pathPending){
				if (nav.remainingDistance <= nav.stoppingDistance + 0.2f){
					isBreaked = true;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}		

		pS.animControll.SetTrigger("Idle");
		// Sets a fixed facing toward the door before the pick-up animation.
		pS.transform.rotation = new Quaternion(0,180,0,0);
		nav.enabled = false;
		yield return new WaitForSeconds(0.45f);

		pS.animControll.SetTrigger("PickUpCase");

		canvasMessage.SetActive(true);
		// The first Text under canvasMessage is used as the message line, so child order matters.
		// Index 0 of the talk32 arrays is the first line and index 1 the second.
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Vocebulary voc = this.GetComponent<Vocebulary>();
		string[] strRu = voc.talk32Rus;
		string[] strEs = voc.talk32Esp;
		string[] strEn = voc.talk32Eng;
		// A _currentLang of 1 selects talk32Rus, 2 selects talk32Esp, and any other value falls
		// back to talk32Eng.
		if(_currentLang == 1){
			txtMess.text = strRu[0].ToString();
		}else if(_currentLang == 2){
			txtMess.text = strEs[0].ToString();
		}else{
			txtMess.text = strEn[0].ToString();
		}

		yield return new WaitForSeconds(0.6f);

		// Hides the carried case, clears the static in-hand flag and shows the door's doorOpen
		// object.
		pS.briefcase.SetActive(false);
		MainHero._IsBriefCaseInHand = false;
		pS.doorForComeIn.doorOpen.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.95f);

		pS.transform.LookAt(personForDialog2.transform);
		mainCamera.transform.LookAt(pS.doorForComeIn.backDoor);
		yield return new WaitForSeconds(0.5f);
		nav.enabled = true;
		nav.destination = pS.doorForComeIn.pointInDoorOpen.position;

		pS.animControll.SetTrigger("Walk");
		isBreaked = false;
		countSec = 0;
		while(!isBreaked){
			countSec += 0.1f;
			if(countSec>10){ isBreaked = true; break;}
			if (!nav.pathPending){
				if (nav.remainingDistance <= nav.stoppingDistance + 0.2f){
					isBreaked = true;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}		

		pS.animControll.SetTrigger("Idle");
		pS.transform.rotation = new Quaternion(0,180,0,0);
		nav.enabled = false;
		yield return new WaitForSeconds(0.45f);

		pS.animControll.SetTrigger("PickUpCase");
		yield return new WaitForSeconds(0.25f);

		canvasMessage.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		if(_currentLang == 1){
			txtMess.text = strRu[1].ToString();
		}else if(_currentLang == 2){
			txtMess.text = strEs[1].ToString();
		}else{
			txtMess.text = strEn[1].ToString();
		}

		yield return new WaitForSeconds(1.15f);
		// Hands the case back, sets the flag again and hides the door's backDoor object.
		pS.briefcase.SetActive(true);
		MainHero._IsBriefCaseInHand = true;
		pS.doorForComeIn.backDoor.gameObject.SetActive(false);
		yield return new WaitForSeconds(1.0f);

		pS.transform.rotation = new Quaternion(0,0,0,0);
		yield return new WaitForSeconds(0.2f);

		// Refreshes the drug text and icon now that the briefcase state has changed.
		pS.SetDrugTextAndIcon();

		yield return new WaitForSeconds(0.5f);
		MainHero._IsSeatingInCar = false;
		yield return new WaitForSeconds(0.05f);
		canvasMessage.SetActive(false);

		yield return new WaitForSeconds(0.5f);
		txtMess.text = "";
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.05f);
		canvasGame.SetActive(true);

		mainCamera.GetComponent<OpenDver>().isVisible = true;
		pS.SwitchCanvasControlCar(false);
		// Moves the mission route on by one from the current waypoint.
		SetNextWayPoint(_currentWayPoint + 1);

		if(radarCam){ radarCam.SetActive(true); }


	}






	#region StartAfterArrest



	/// <summary>
	/// Plays the arrest, confiscates stash and money on the arrest canvas, and teleports the hero
	/// to pointStartAfterArrest. It then walks the hero out through the police door under fades and
	/// restores the game UI, camera range and music.
	/// </summary>
	public IEnumerator StartAfterArrest(){

		_arrestAudio.Play();
		canvasShadow.SetActive(true);
		policeArrestDoor.gameObject.SetActive(true);
		policeArrestBackDoor.SetActive(true);

		yield return new WaitForSeconds(0.1f);

		ClickPlayGame();

		_backAction.Stop();
		_backActionCar.Stop();
		_backTalk.Stop();
		_backTalk1.Stop();

		MainHero._IsSeatingInCar = true;

		canvasShadow.SetActive(true);

		yield return new WaitForSeconds(0.1f);
		canvasGame.SetActive(false);
		canvasShadow.SetActive(true);

		canvasArrest.SetActive(true);
		// textList[0] shows the stash and textList[1] the money, which relies on the order of Text
		// children in canvasArrest.
		Text[] textList = canvasArrest.GetComponentsInChildren<Text>();
		textList[0].text = MainHero.currentStash.ToString();
		textList[1].text = MainHero.currentMoney.ToString();

		MainHero playerS = player.GetComponent<MainHero>();

		yield return new WaitForSeconds(1.5f);
		// The stash and the money are zeroed one at a time, each with a sound, so the player sees
		// both counts drop.
		MainHero.currentStash = 0;
		textList[0].text = MainHero.currentStash.ToString();
		playerS.shootEmptyAudio.Play();

		yield return new WaitForSeconds(1.0f);
		MainHero.currentMoney = 0;
		textList[1].text = MainHero.currentMoney.ToString();
		playerS.shootEmptyAudio.Play();

		yield return new WaitForSeconds(1.5f);
		canvasArrest.SetActive(false);

		// The body is made kinematic and the player is deactivated before teleporting, so physics
		// does not act on the move. Both are undone later, at 218 and 251.
		player.GetComponent<Rigidbody>().isKinematic = true;
		player.gameObject.SetActive(false);
		player.transform.position = pointStartAfterArrest.position;
		player.transform.rotation = pointStartAfterArrest.rotation;

		// A duration of 0 makes the shadow image opaque at once, hiding the teleport and camera
		// move.
		canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,0,true);
		mainCamera.transform.position = pointStartAfterArrest.position + new Vector3(5f,2.32f,2.0f);
		yield return new WaitForSeconds(0.25f);
		mainCamera.transform.LookAt(playerS.cameraPoint);

		// farCamera holds the original far clip distance. Each later assignment sets farCamera*2
		// again rather than compounding, so a value of 500 stays at 1000 during the scene and
		// returns to 500 at the end.
		float farCamera = mainCamera.GetComponent<Camera>().farClipPlane;
		mainCamera.GetComponent<Camera>().farClipPlane = farCamera*2;

		canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f,1f,true);

		yield return new WaitForSeconds(0.75f);	

		_arrestAudio.Stop();
		// Swings the police door to a yaw of -80 degrees in its own coroutine while this sequence
		// keeps waiting.
		StartCoroutine(policeArrestDoor.moveDoor(Quaternion.Euler(0f, -80, 0f)));

		yield return new WaitForSeconds(1.85f);			
		player.gameObject.SetActive(true);
		mainCamera.GetComponent<Camera>().farClipPlane = farCamera*2;
		playerS.animControll.SetTrigger("StrutWalk");

		NavMeshAgent nav = playerS.GetComponent<NavMeshAgent>();
		nav.enabled = true;
		nav.isStopped = false;
		// The exit walk heads 10 units along world +X from the start point at a slow speed of 1.5;
		// the previous agent speed is kept in speedNav.
		nav.destination = pointStartAfterArrest.position  + new Vector3(10f,0f,0f);
		float speedNav = nav.speed;
		nav.speed = 1.5f;

		mainCamera.GetComponent<Camera>().farClipPlane = farCamera*2;

		yield return new WaitForSeconds(3.25f);	
		// The fade to black starts 3.25 s into the walk, and the agent is stopped 2.75 s later,
		// whether or not it arrived.
		canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,1f,true);
		yield return new WaitForSeconds(2.75f);	
		nav.isStopped = true;
		nav.enabled = false;
		// Restores the agent speed saved before the walk.
		nav.speed = speedNav;
		playerS.animControll.SetTrigger("Idle");

		canvasGame.SetActive(true);

		playerS.UpdateTextMoney(0,false);
		playerS.SetDrugTextAndIcon();

		// The shadow canvas is switched off and on again, then turned off for good after a short
		// wait.
		canvasShadow.SetActive(false);
		canvasShadow.SetActive(true);

		MainHero._IsSeatingInCar = false;
		playerS.SwitchCanvasControlCar(false);
		mainCamera.GetComponent<Camera>().farClipPlane = farCamera*2;

		player.GetComponent<Rigidbody>().isKinematic = false;
		yield return new WaitForSeconds(0.1f);
		canvasShadow.SetActive(false);
		policeArrestDoor.gameObject.SetActive(false);
		policeArrestBackDoor.SetActive(false);
		mainCamera.GetComponent<Camera>().farClipPlane = farCamera;
		yield return new WaitForSeconds(0.25f);
		_backAction.Play();
	}




	#endregion



	#region Start game



	/// <summary>
	/// Fades in from black once. If canvasShadow is set, the image goes opaque at once, stays for
	/// 0.5 s, fades to clear over 0.5 s, and the canvas is then switched off.
	/// </summary>
	public IEnumerator StartFirstTime(){
		if(canvasShadow){
			canvasShadow.SetActive(true);
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,0,true);
			yield return new WaitForSeconds(0.5f);
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f,0.5f,true);
			yield return new WaitForSeconds(0.5f);
			canvasShadow.SetActive(false);
		}
	}




	#endregion



	#region Door



	/// <summary>
	/// Fades out, clears pedestrians and places the camera at cameraPoints[0], which must have at
	/// least one element. It then moves the hero, or the driven car, through the garage door while
	/// the door shrinks and regrows. After a fade it hides cityLow and hands off to Talking3_1 with
	/// cameraPoints1 and cameraTalk.
	/// </summary>
	public IEnumerator OpenGarageDoor(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house,GameObject cityLow, Transform[] cameraPoints, Transform pointInDoorOpen, int missionNumber, DverGoInside doorScript, Transform[] cameraPoints1, GameObject cameraTalk){

		GameObject radarCam = GameObject.Find("RadarCarCamera");


		canvasShadow.SetActive(true);
		if(canvasShadow){
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,0.5f,true);
		}


		yield return new WaitForSeconds(0.4f);

		if(radarCam){ radarCam.SetActive(false); }
		// Walks the pedestrian list backwards so RemoveAt does not shift entries that have not
		// been visited yet. Each one is hidden and stamped with the removal time.
		for(int h=(trafficPeopleCont.currentPeopleList.Count-1);h>=0;h--){
			trafficPeopleCont.currentPeopleList[h].gameObject.SetActive(false);
			trafficPeopleCont.currentPeopleList[h].timeLastRemove = Time.time;
			trafficPeopleCont.currentPeopleList.RemoveAt(h);
		}		
		mainCamera.transform.position = cameraPoints[0].position;
		mainCamera.transform.LookAt(pointInDoorOpen);

		_backAction.Stop();
		_backActionCar.Stop();
		_backTalk.Stop();
		_backTalk1.Stop();


		canvasGame.SetActive(false);
		MainHero._IsSeatingInCar = true;

		MainHero pS = player.GetComponent<MainHero>();
		pS.animControll.SetTrigger("BoxIdle");
		// The hero is placed 2 units along world +X from returnPoint, with returnPoint's rotation.
		pS.transform.position = returnPoint.position + new Vector3(2,0,0);
		pS.transform.rotation = returnPoint.rotation;
		yield return new WaitForSeconds(0.1f);

		if(canvasShadow){
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f,0.5f,true);
		}

		Transform savedDoorOpen = doorScript.doorOpen;
		// When driving, the carried barrel is parented to the car. The car's drive, input and
		// audio components are switched off, and it is frozen at returnPoint. On foot, the barrel
		// and the hero become kinematic so the scripted walk is not pushed around by physics.
		if (MainHero._IsCarControll){
			pS.barralForCarry.GetComponent<Rigidbody>().isKinematic = true;
			pS.barralForCarry.transform.parent =  pS._CarGangedForDrive.transform;

			pS._CarGangedForDrive.GetComponent<AutoMainShoufer>().enabled = false;
			pS._CarGangedForDrive.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().enabled = false;
			pS._CarGangedForDrive.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().enabled = false;
			pS._CarGangedForDrive.GetComponent<UnityStandardAssets.Vehicles.Car.CarAudio>().enabled = false;
			pS._CarGangedForDrive.GetComponent<Rigidbody>().isKinematic = true;
			pS._CarGangedForDrive.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			pS._CarGangedForDrive.transform.position = returnPoint.position;
			pS._CarGangedForDrive.transform.rotation = returnPoint.rotation;

		}else{
			pS.barralForCarry.GetComponent<Rigidbody>().isKinematic = true;
			pS.GetComponent<Rigidbody>().isKinematic = true;
		}

		// Shrinks the door by 1.2 in local z every 0.03 s while lifting it by 0.06. Starting at
		// 30, this takes 21 steps and ends near 4.8, about 1.26 higher.
		while(doorScript.doorOpen.localScale.z > 5.4f){
			doorScript.doorOpen.localScale = doorScript.doorOpen.localScale - new Vector3(0,0,1.2f);
			doorScript.doorOpen.localPosition = doorScript.doorOpen.localPosition + new Vector3( 0,0.06f,0);
			yield return new WaitForSeconds(0.03f);
		}
		if(!MainHero._IsCarControll){
			pS.animControll.SetTrigger("BoxWalk");
			// On foot, 60 steps of 0.085 move the hero about 5.1 units forward in roughly 1.8 s.
			// By car, 20 steps of 0.5 move the car 10 units.
			for(int h=0;h<60;h++){
				pS.transform.position = pS.transform.position + (pS.transform.forward*0.085f);
				yield return new WaitForSeconds(0.03f);
			}
			pS.animControll.SetTrigger("BoxIdle");
		}else{
			for(int h=0;h<20;h++){
				pS._CarGangedForDrive.transform.position = pS._CarGangedForDrive.transform.position + (pS._CarGangedForDrive.transform.forward*0.5f);
				yield return new WaitForSeconds(0.03f);
			}
		}

		// Regrows the door until local z passes 30, lowering it by 0.06 per step. From 4.8, that
		// takes 22 steps and ends near 31.2.
		while(doorScript.doorOpen.localScale.z <= 30f){
			doorScript.doorOpen.localScale = doorScript.doorOpen.localScale + new Vector3(0,0,1.2f);
			doorScript.doorOpen.localPosition = doorScript.doorOpen.localPosition - new Vector3( 0,0.06f,0);
			yield return new WaitForSeconds(0.03f);
		}

		// Puts back the doorOpen reference captured before the door animation.
		doorScript.doorOpen = savedDoorOpen;

		player.transform.position = startPos;
		player.transform.rotation = startRot;

		if(canvasShadow){
			canvasShadow.SetActive(true);
			// The image is first set clear at once, so the 1 s fade to black always starts from
			// transparent.
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f,0,true);
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,1f,true);
		}

		yield return new WaitForSeconds(0.95f);	

		mainCamera.GetComponent<Camera>().useOcclusionCulling = false;
		yield return new WaitForSeconds(0.05f);
		cityLow.SetActive(false);

		if (MainHero._IsCarControll){		

			// Moves the navigation copy of the car to the driven car's pose. For a non-tank, the
			// high-poly mesh keeps only its yaw, which levels out pitch and roll.
			pS._CarGangedNav.transform.position = pS._CarGangedForDrive.transform.position;
			pS._CarGangedNav.transform.rotation = pS._CarGangedForDrive.transform.rotation;



		    AutoMove autoMoveS = pS._CarGangedNav.GetComponentInChildren<AutoMove>();
		    if(autoMoveS.isTank == false){ autoMoveS.highPolyMesh.transform.rotation = Quaternion.Euler(0, autoMoveS.highPolyMesh.transform.eulerAngles.y, 0); }

		}

		if (MainHero._IsCarControll){
			// Re-parents the hero under parentMainPlayer and re-enables every skinned renderer on
			// it.
			pS.transform.parent = pS.parentMainPlayer;
			SkinnedMeshRenderer[] renderS = pS.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach(SkinnedMeshRenderer r in renderS){
				r.enabled = true;
			}
		}


		pS.ChangeFightTool(false);

		yield return new WaitForSeconds(0.05f);
		_backAction.Play();
		MainHero._IsSeatingInCar = false;

		yield return new WaitForSeconds(0.05f);
		mainCamera.SetActive(false);
		mapCamera.SetActive(false);
		// Returns the barrel to the barralList container, undoing the car parenting done at 338.
		pS.barralForCarry.transform.parent = pS.barralList.transform;

		StartCoroutine(Talking3_1(startPos, startRot, returnPoint, house,cityLow, cameraPoints1, cameraTalk));


	}






	/// <summary>
	/// Vehicle version of the garage entry: no barrel handling, and the Idle trigger is used
	/// instead of BoxIdle. It does not restart _backAction, and it hands off to TalkingCar_1, which
	/// also receives doorScript and the hero.
	/// </summary>
	public IEnumerator OpenGarageCarDoor(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house,GameObject cityLow, Transform[] cameraPoints, Transform pointInDoorOpen, int missionNumber, DverGoInside doorScript, Transform[] cameraPoints1, GameObject cameraTalk){

		GameObject radarCam = GameObject.Find("RadarCarCamera");


		canvasShadow.SetActive(true);
		if(canvasShadow){
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,0.5f,true);
		}


		yield return new WaitForSeconds(0.4f);

		if(radarCam){ radarCam.SetActive(false); }
		for(int h=(trafficPeopleCont.currentPeopleList.Count-1);h>=0;h--){
			trafficPeopleCont.currentPeopleList[h].gameObject.SetActive(false);
			trafficPeopleCont.currentPeopleList[h].timeLastRemove = Time.time;
			trafficPeopleCont.currentPeopleList.RemoveAt(h);
		}
		mainCamera.transform.position = cameraPoints[0].position;
		mainCamera.transform.LookAt(pointInDoorOpen);

		_backAction.Stop();
		_backActionCar.Stop();
		_backTalk.Stop();
		_backTalk1.Stop();


		canvasGame.SetActive(false);
		MainHero._IsSeatingInCar = true;

		MainHero pS = player.GetComponent<MainHero>();
		pS.animControll.SetTrigger("Idle");
		pS.transform.position = returnPoint.position + new Vector3(2,0,0);
		pS.transform.rotation = returnPoint.rotation;
		yield return new WaitForSeconds(0.1f);

		if(canvasShadow){
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f,0.5f,true);
		}

		Transform savedDoorOpen = doorScript.doorOpen;
		// Freezes the driven car at returnPoint with its drive, input and audio components off.
		if (MainHero._IsCarControll){

			pS._CarGangedForDrive.GetComponent<AutoMainShoufer>().enabled = false;
			pS._CarGangedForDrive.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().enabled = false;
			pS._CarGangedForDrive.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().enabled = false;
			pS._CarGangedForDrive.GetComponent<UnityStandardAssets.Vehicles.Car.CarAudio>().enabled = false;
			pS._CarGangedForDrive.GetComponent<Rigidbody>().isKinematic = true;
			pS._CarGangedForDrive.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			pS._CarGangedForDrive.transform.position = returnPoint.position;
			pS._CarGangedForDrive.transform.rotation = returnPoint.rotation;

		}

		while(doorScript.doorOpen.localScale.z > 5.4f){
			doorScript.doorOpen.localScale = doorScript.doorOpen.localScale - new Vector3(0,0,1.2f);
			doorScript.doorOpen.localPosition = doorScript.doorOpen.localPosition + new Vector3( 0,0.06f,0);
			yield return new WaitForSeconds(0.03f);
		}
			// The 10-unit forward push runs whatever the value of _IsCarControll, so
			// _CarGangedForDrive has to be assigned for this sequence.
			for(int h=0;h<20;h++){
				pS._CarGangedForDrive.transform.position = pS._CarGangedForDrive.transform.position + (pS._CarGangedForDrive.transform.forward*0.5f);
				yield return new WaitForSeconds(0.03f);
			}

		// Same regrow step as the foot version: +1.2 in local z and -0.06 in height until the
		// scale passes 30.
		while(doorScript.doorOpen.localScale.z <= 30f){
			doorScript.doorOpen.localScale = doorScript.doorOpen.localScale + new Vector3(0,0,1.2f);
			doorScript.doorOpen.localPosition = doorScript.doorOpen.localPosition - new Vector3( 0,0.06f,0);
			yield return new WaitForSeconds(0.03f);
		}

		doorScript.doorOpen = savedDoorOpen;

		player.transform.position = startPos;
		player.transform.rotation = startRot;

		if(canvasShadow){
			canvasShadow.SetActive(true);
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f,0,true);
			canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f,1f,true);
		}

		yield return new WaitForSeconds(0.95f);	

		mainCamera.GetComponent<Camera>().useOcclusionCulling = false;
		yield return new WaitForSeconds(0.05f);

		// Syncs the navigation car to the driven car and levels a non-tank's high-poly mesh to yaw
		// only.
		if (MainHero._IsCarControll){		

			pS._CarGangedNav.transform.position = pS._CarGangedForDrive.transform.position;
			pS._CarGangedNav.transform.rotation = pS._CarGangedForDrive.transform.rotation;



		    AutoMove autoMoveS = pS._CarGangedNav.GetComponentInChildren<AutoMove>();
		    if(autoMoveS.isTank == false){ autoMoveS.highPolyMesh.transform.rotation = Quaternion.Euler(0, autoMoveS.highPolyMesh.transform.eulerAngles.y, 0); }

		}

		if (MainHero._IsCarControll){
			pS.transform.parent = pS.parentMainPlayer;
			SkinnedMeshRenderer[] renderS = pS.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach(SkinnedMeshRenderer r in renderS){
				r.enabled = true;
			}
		}


		// Switches the fight tool off before control returns.
		pS.ChangeFightTool(false);

		yield return new WaitForSeconds(0.05f);
		MainHero._IsSeatingInCar = false;

		yield return new WaitForSeconds(0.05f);
		mainCamera.SetActive(false);
		mapCamera.SetActive(false);

		// Here cityLow is hidden only after the cameras are switched off, right before
		// TalkingCar_1 starts.
		cityLow.SetActive(false);
		StartCoroutine(TalkingCar_1(startPos, startRot, returnPoint, house,cityLow, cameraPoints1, cameraTalk,doorScript,pS));


	}




	#endregion







}
