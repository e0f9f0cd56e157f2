/*
 * Switches the player's controls, physics and camera between riding a vehicle and walking, and
 * redraws the walking controls for the current weapon. SwitchCanvasControlCar performs the full
 * change: it toggles canvas images by tag and name, picks the joystick, hides or restores the
 * hero's body and colliders, and retargets the follow camera. It reads the vehicle flags IsOnBike,
 * IsOnBoatBike, IsOnMoto and AutoMainShoufer.isInTankNow without changing them, so they must be
 * set first. RefreshControlCanvas redraws the controls from the stored _IsCarControll and
 * _WeaponState, then sets the mission text. SetNavDestnationForPoliceCar is a coroutine that sends
 * the police cars toward a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Utility;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;
 
public partial class MainHero : MonoBehaviour,IInterstitialAdListener, IRewardedVideoAdListener {

	/// <summary>
	/// Called with true to put the hero into a vehicle and with false to put them back on foot. The
	/// in-vehicle branch uses _CarGangedForDrive and _CarGangedNav, so those must already point at
	/// the chosen vehicle. GetComponentsInChildren without arguments skips inactive objects, so
	/// images under a switched-off object keep whatever state they had.
	/// </summary>
	public void SwitchCanvasControlCar(bool isToCar){
	if (isToCar) { //если в машине:
		//управление
		foreach (Image im in canvasControl.GetComponentsInChildren<Image>()) {
				// Order matters in this chain. The first test takes every CarControl image when
				// the hero is not on a bike, so the two later CarControl tests only run on a bike.
				// There, all car controls are hidden except the one named CarExit. An image with
				// any other tag is left untouched by this chain.
				if(im.gameObject.tag=="CarControl" && !IsOnBike){
					im.enabled=true;
				}else if(im.gameObject.tag=="PersonControl"){
					im.enabled=false;
				}
				else if(AutoMainShoufer.isInTankNow && im.gameObject.tag=="TankControl"){
					im.enabled=true;
				}else if(!AutoMainShoufer.isInTankNow && im.gameObject.tag=="TankControl"){
					im.enabled=false;}
				else if(im.gameObject.tag=="CarControl" && IsOnBike && im.gameObject.name=="CarExit"){
					im.enabled=true;
				}
				else if(im.gameObject.tag=="CarControl" && IsOnBike){
					im.enabled=false;
				}
				//exit from Boat bike
				if(IsOnBoatBike){
					// These name checks run after the tag chain for every image, so they override
					// it. For example, an image named Break and tagged CarControl is first enabled
					// and then disabled again on a boat bike. Off a boat bike, Break keeps
					// whatever the tag chain set.
					if(im.gameObject.name=="BikeIcon")
						im.enabled=true;
					else if(im.gameObject.name=="FunIcon")
						im.enabled=true;
					else if(im.gameObject.name=="Break")
						im.enabled=false;

				}else{
					if(im.gameObject.name=="BikeIcon")
						im.enabled=false;
					else if(im.gameObject.name=="FunIcon")
						im.enabled=false;
				}
		}

			// Off a bike, the fuel slider is shown and its Slider component is handed to the
			// AutoMainShoufer on the driven vehicle. The vehicle branches below may hide the
			// slider again.
			if (_CarFuelSlider!=null && !IsOnBike) {
				_CarFuelSlider.SetActive(true);
				_CarGangedForDrive.GetComponent<AutoMainShoufer>()._CarFuelSlider=_CarFuelSlider.GetComponentInChildren<Slider>();
			}
		// Only the car joystick stays on, and both touch pads are hidden, so no walking, shooting
		// or striking input is taken while riding.
		joystickScript.enabled = false;
		joystickCarScript.enabled = true;
		joystickShootScript.enabled = false;

		touchPadShootScript.SetActive(false);
		touchPadStrikeScript.SetActive(false);

		//внешние провки для разных транспортов
		if(AutoMainShoufer.isInTankNow){
			// The tank is tested before the bike, moto and boat-bike flags, so in a tank no
			// minimap vehicle icon is changed. The camera follows from farther back in a tank
			// (height 4, distance 10) than in a car (3, 7) or on the other vehicles (2.3, 5).
			_CarFuelSlider.SetActive(false);
			if(carSppedText!=null) carSppedText.gameObject.SetActive (false);
			joystickCarScript.followHeight=4f;
			joystickCarScript.followDistance=10f;
		}else if(!IsOnBike && !IsOnBoatBike && !IsOnMoto){
			// In a car the slider is switched on and then off again whenever a speed text exists,
			// so the fuel slider only stays visible when carSppedText is null.
			_CarFuelSlider.SetActive(true);
			if(carSppedText!=null){
				carSppedText.gameObject.SetActive (true);
				_CarFuelSlider.SetActive(false);}
			joystickCarScript.followHeight=3f;
			joystickCarScript.followDistance=7f;
					iconCar.GetComponent<Image> ().enabled=true;
					if (iconBike)
			iconBike.GetComponent<Image> ().enabled=false;
					if (iconBoatBike)
			iconBoatBike.GetComponent<Image> ().enabled=false;
					if (iconMoto)
						iconMoto.GetComponent<Image> ().enabled=false;
		}else if(IsOnBike){
			joystickCarScript.followHeight=2.3f;
			joystickCarScript.followDistance=5f;
			if(carSppedText!=null) carSppedText.gameObject.SetActive (false);
			_CarFuelSlider.SetActive(false);
				iconCar.GetComponent<Image> ().enabled=false;
					iconBike.GetComponent<Image> ().enabled=true;
					if (iconBoatBike)
			iconBoatBike.GetComponent<Image> ().enabled=false;
					if (iconMoto)
						iconMoto.GetComponent<Image> ().enabled=false;
		}else if(IsOnMoto){
						joystickCarScript.followHeight=2.3f;
						joystickCarScript.followDistance=5f;
						if(carSppedText!=null) carSppedText.gameObject.SetActive (false);
						_CarFuelSlider.SetActive(false);
						iconCar.GetComponent<Image> ().enabled=false;
						iconMoto.GetComponent<Image> ().enabled=true;
						if (iconBike)
							iconBike.GetComponent<Image> ().enabled=false;
						if (iconBoatBike)
							iconBoatBike.GetComponent<Image> ().enabled=false;
		}else  if(IsOnBoatBike){
					joystickCarScript.followHeight=2.3f;
					joystickCarScript.followDistance=5f;
					// Unlike the bike and the moto, the boat bike shows the speed text.
					if(carSppedText!=null) carSppedText.gameObject.SetActive (true);
					_CarFuelSlider.SetActive(false);
					iconCar.GetComponent<Image> ().enabled=false;
			iconBike.GetComponent<Image> ().enabled=false;
					iconBoatBike.GetComponent<Image> ().enabled=true;
					if (iconMoto)
						iconMoto.GetComponent<Image> ().enabled=false;
		}

		// The hero object stays in the scene while riding. Its colliders are turned off and its
		// rigidbody is made kinematic without gravity, so the hidden body neither falls nor
		// collides, and its skinned meshes are hidden. The foot branch below reverses each of
		// these steps.
		_IsCarControll = true;
		GetComponent<BoxCollider>().enabled=false;
		GetComponent<CapsuleCollider>().enabled=false;
		GetComponent<Rigidbody>().useGravity=false;
		GetComponent<Rigidbody>().isKinematic=true;
		foreach (SkinnedMeshRenderer sm in GetComponentsInChildren<SkinnedMeshRenderer>()) {
			sm.enabled=false;
		}
			// Hides the hero's AutoScanner display while in a vehicle; the foot branch sets it
			// back to true.
			GetComponent<AutoScanner> ()._IsShown = false;
		// GameObject.Find returns only active objects, so the radar camera is switched off only
		// when it can be found and has a Camera.
		GameObject radarCamera = GameObject.Find ("RadarCarCamera");
		if(radarCamera!=null && radarCamera.GetComponent<Camera> ())
		GameObject.Find ("RadarCarCamera").GetComponent<Camera> ().enabled = false;
			//ON BIKE
			if (IsOnBike) {
					if (bikeCanvas)
							bikeCanvas.SetActive (true);
			} else { //OFF BIKE
					// Every vehicle that is not a bike, the tank included, gets an angular drag of
					// 0.05 on its rigidbody each time it is entered.
					_CarGangedForDrive.GetComponent<Rigidbody> ().angularDrag = 0.05f;
			}
			if (canvasAlarm)
							canvasAlarm.SetActive (false);
					// This applies only to a plain car. If the navigation object has a
					// ShoferAnimation child, the driver figure is hidden under both the driven car
					// and the navigation object. Because && stops at the first false test, the
					// first GetComponentInChildren call must succeed before the later tests run.
					if (_CarGangedNav.GetComponentInChildren<ShoferAnimation> () && !IsOnBike && !IsOnBoatBike && !IsOnMoto &&_CarGangedNav.GetComponentInChildren<ShoferAnimation> ().gameObject) {
							_CarGangedForDrive.GetComponentInChildren<ShoferAnimation> ().gameObject.SetActive (false);
							_CarGangedNav.GetComponentInChildren<ShoferAnimation> ().gameObject.SetActive (false);
					}
		//subscene--------------
		if(_IsBarrelHand)
		animControll.SetTrigger("BoxIdle");
		else animControll.SetTrigger ("Idle");
		//subscene--------------
		cameraPoint.GetComponent<FollowTarget> ().target=_CarGangedForDrive.transform;
			// The object tagged BackSprite is moved on y only: to -9.4 in a vehicle, to -10.12 in
			// a tank, and to -10.3 back on foot. Its x and z are kept. FindGameObjectWithTag
			// returns only an active object.
			GameObject ChangeBack1 = GameObject.FindGameObjectWithTag ("BackSprite");
			if (ChangeBack1) {
					if (!AutoMainShoufer.isInTankNow)
					ChangeBack1.transform.position = new Vector3 (ChangeBack1.transform.position.x, -9.4f, ChangeBack1.transform.position.z);
					else
					ChangeBack1.transform.position = new Vector3 (ChangeBack1.transform.position.x, -10.12f, ChangeBack1.transform.position.z);
			}
      }else{
		//если на ногах
				foreach (Image im in canvasControl.GetComponentsInChildren<Image>()) {
						// On foot, every CarControl and TankControl image is hidden and
						// PersonControl images are shown. The exceptions are the bike and
						// boat-bike icons, which are hidden, and the door and garage icons, whose
						// whole objects are switched off.
						if (im.gameObject.tag == "CarControl") {
								im.enabled = false;
						} else if (im.gameObject.tag == "PersonControl" && im.gameObject.name == "BikeIcon") {
								im.enabled = false;
						} else if (im.gameObject.tag == "PersonControl" && im.gameObject.name == "BoatBikeIcon") {
								im.enabled = false;
						} else if (im.gameObject.tag == "PersonControl" && im.gameObject.name == "DoorIcon") {
								// SetActive(false) switches off the object itself, not just the
								// image. Once hidden, this loop no longer finds the object, so
								// something else has to reactivate the door and garage icons.
								im.gameObject.SetActive (false);
						} else if (im.gameObject.tag == "PersonControl" && im.gameObject.name == "GarageIcon") {
								im.gameObject.SetActive (false);
						} else if (im.gameObject.tag == "PersonControl") {
								im.enabled = true;
						} else if (im.gameObject.tag == "TankControl") {
								im.enabled = false;
						}
				}

				if (IsOnBike) {
						if (bikeCanvas)
								bikeCanvas.SetActive (false);
						SetRadarCarPoint (true);
				}
				//visible miniMapIcon
				if (!IsOnBike && !IsOnBoatBike && !IsOnMoto) {
						// The minimap icon is chosen from the same vehicle flags, which this
						// method does not reset, so it follows whichever flag is still set when
						// the hero steps out. With no flag set, the car icon is shown.
						iconCar.GetComponent<Image> ().enabled = true;
						if (iconBike)
								iconBike.GetComponent<Image> ().enabled = false;
						if (iconBoatBike)
								iconBoatBike.GetComponent<Image> ().enabled = false;
						if (iconMoto)
								iconMoto.GetComponent<Image> ().enabled = false;
				} else if (IsOnBike) {
						iconCar.GetComponent<Image> ().enabled = false;
						iconBike.GetComponent<Image> ().enabled = true;
						if (iconBoatBike)
								iconBoatBike.GetComponent<Image> ().enabled = false;
						if (iconMoto)
								iconMoto.GetComponent<Image> ().enabled = false;
				} else if (IsOnMoto) {
						iconCar.GetComponent<Image> ().enabled = false;
						if (iconBike)
								iconBike.GetComponent<Image> ().enabled = false;
						if (iconBoatBike)
								iconBoatBike.GetComponent<Image> ().enabled = false;
						iconMoto.GetComponent<Image> ().enabled = true;
				} else if (IsOnBoatBike) {
						iconCar.GetComponent<Image> ().enabled = false;
						iconBike.GetComponent<Image> ().enabled = false;
						iconBoatBike.GetComponent<Image> ().enabled = true;
						if (iconMoto)
								iconMoto.GetComponent<Image> ().enabled = false;
				}
				//--------------------------------------

				if (canvasAlarm)
						canvasAlarm.SetActive (false);
				// Only the walking joystick is left on. The shoot joystick stays off here even
				// when a gun is held; RefreshControlCanvas switches it on for weapon states 2 to
				// 4.
				joystickScript.enabled = true;
				joystickCarScript.enabled = false;
				joystickShootScript.enabled = false;
				_CarFuelSlider.SetActive(false);

				_IsCarControll = false;
				if(carSppedText!=null) carSppedText.gameObject.SetActive (false);
				// Restores the physics and visibility that the vehicle branch turned off, so the
				// hero can again collide, fall and be seen.
				GetComponent<BoxCollider>().enabled=true;
				GetComponent<CapsuleCollider>().enabled=true;
				GetComponent<Rigidbody>().useGravity=true;
				GetComponent<Rigidbody>().isKinematic=false;
				foreach (SkinnedMeshRenderer sm in GetComponentsInChildren<SkinnedMeshRenderer>()) {
						sm.enabled = true;
				}
				GetComponent<AutoScanner> ()._IsShown = true;
				if (GameObject.Find ("RadarCarCamera")
						&& GameObject.Find ("RadarCarCamera").GetComponent<Camera> ())
						GameObject.Find ("RadarCarCamera").GetComponent<Camera> ().enabled = true;

				//weapons
				if (_WeaponState < 2) {
						// Weapon states 0 and 1 use the strike touch pad, and every higher state
						// uses the shoot pad. For example, _WeaponState 3 shows the shoot pad.
						touchPadStrikeScript.SetActive (true);
						touchPadShootScript.SetActive (false);
				} else {
						touchPadStrikeScript.SetActive (false);
						touchPadShootScript.SetActive (true);
				}
				cameraPoint.GetComponent<FollowTarget> ().target = transform;
				GameObject ChangeBack = GameObject.FindGameObjectWithTag ("BackSprite");
				if (ChangeBack)
						ChangeBack.transform.position = new Vector3 (ChangeBack.transform.position.x, -10.3f, ChangeBack.transform.position.z);
		}

	}

    //при смене состояния - обновляетя интерфейс
    public void RefreshControlCanvas(){
        //если ушли или зашли в машину:
      if (_IsCarControll) {

			// Redraws the controls from the stored _IsCarControll and _WeaponState without
			// touching physics, colliders or the camera. pointForStopCars is set to the vehicle
			// while driving and to the hero on foot. Both branches end in SetMessageForMission, so
			// the mission text is refreshed on every call.
			pointForStopCars = _CarGangedForDrive.transform;
                //управление
                foreach (Image im in canvasControl.GetComponentsInChildren<Image>()) {
                    // Unlike SwitchCanvasControlCar, this shows every CarControl image, on a bike
                    // as well, and does not apply the BikeIcon, FunIcon and Break name rules.
                    if(im.gameObject.tag=="CarControl"){
                     im.enabled=true;}
                    else if(im.gameObject.tag=="PersonControl"){
                     im.enabled=false;}
				else if(AutoMainShoufer.isInTankNow && im.gameObject.tag=="TankControl"){
				im.enabled=true;}
				else if(!AutoMainShoufer.isInTankNow && im.gameObject.tag=="TankControl"){
				im.enabled=false;}
						}//----------

			joystickScript.enabled=false;
			joystickCarScript.enabled=true;
			joystickShootScript.enabled=false;

			touchPadShootScript.SetActive(false);
				touchPadStrikeScript.SetActive(false);

				// The speed text is shown for every vehicle here, whereas SwitchCanvasControlCar
				// hides it on a bike, on a moto and in a tank.
				if(carSppedText!=null)carSppedText.gameObject.SetActive (true);
		}else{
			pointForStopCars = gameObject.transform;
                //управление
                foreach (Image im in canvasControl.GetComponentsInChildren<Image>()) {
                    if(im.gameObject.tag=="CarControl"){
                     im.enabled=false;}
                    else if(im.gameObject.tag=="PersonControl"){
                     im.enabled=true;}
				else if(im.gameObject.tag=="TankControl"){
				im.enabled=false;}

                
						}//----------

			joystickScript.enabled=true;
			// Walking speed is reset to tmSpeedStart, and the shoot joystick is given the same
			// tmSpeed, so the two joysticks carry the same value.
			tmSpeedCurrent=tmSpeedStart;
			joystickScript.tmSpeed=tmSpeedStart;
			joystickShootScript.tmSpeed=joystickScript.tmSpeed;
			joystickCarScript.enabled=false;
			joystickShootScript.enabled=false;
			if(carSppedText!=null)	carSppedText.gameObject.SetActive (false);
		//-------------------
			if(_WeaponState==0){

                // Each weapon state sets the full icon set. States 0 and 1 keep the walking
                // joystick and the strike pad and show the car icon. States 2, 3 and 4 swap to the
                // shoot joystick and pad, show the aim and a bullet count, and hide the car,
                // strike and kick icons. A _WeaponState outside 0 to 4 leaves all of these as they
                // were.
                iconPistol.SetActive(false);
                iconRifle.SetActive(false);
                iconMachinGun.SetActive (false);
                iconBat.SetActive(false);
                iconHand.SetActive(true);
				iconShoot.SetActive(false);
                iconCar.SetActive(true);
				if (iconBike)
					iconBike.GetComponent<Image> ().enabled=false;
					if (iconBoatBike)
						iconBoatBike.GetComponent<Image> ().enabled=false;
					if (iconMoto)
						iconMoto.GetComponent<Image> ().enabled=false;

			iconStrike.SetActive (true);
					if(iconKick!=null)
						iconKick.SetActive(true);
					joystickShootScript.enabled=false;
					touchPadShootScript.SetActive(false);
					touchPadStrikeScript.SetActive(true);
					joystickScript.enabled=true;
					pistolAim.SetActive (false);
					bulletText.enabled=false;
					// radarCarCamera is active only in weapon state 0; every other weapon state
					// switches it off.
					radarCarCamera.SetActive (true);
			}else if(_WeaponState==1){
				iconBat.SetActive(true);
                iconPistol.SetActive(false);
                iconRifle.SetActive(false);
					iconMachinGun.SetActive (false);
				iconHand.SetActive(false);
				iconShoot.SetActive(true);
                iconCar.SetActive(true);
					if (iconBike)
						iconBike.GetComponent<Image> ().enabled=false;
						if (iconBoatBike)
							iconBoatBike.GetComponent<Image> ().enabled=false;
						if (iconMoto)
							iconMoto.GetComponent<Image> ().enabled=false;

				iconStrike.SetActive (true);
					if(iconKick!=null)
						iconKick.SetActive(true);
					joystickShootScript.enabled=false;
					touchPadShootScript.SetActive(false);
					touchPadStrikeScript.SetActive(true);
					joystickScript.enabled=true;
					pistolAim.SetActive (false);
					bulletText.enabled=false;
					radarCarCamera.SetActive (false);
			}else if(_WeaponState==2){
                iconPistol.SetActive(true);
                iconRifle.SetActive(false);
					iconMachinGun.SetActive (false);
					iconHand.SetActive(false);
					iconBat.SetActive(false);
					iconShoot.SetActive(true);
                iconCar.SetActive(false);
					if (iconBike)
						iconBike.GetComponent<Image> ().enabled=false;
						if (iconBoatBike)
							iconBoatBike.GetComponent<Image> ().enabled=false;
						if (iconMoto)
							iconMoto.GetComponent<Image> ().enabled=false;
			
				iconStrike.SetActive (false);
					if(iconKick!=null)
						iconKick.SetActive(false);
					joystickScript.enabled=false;
					joystickShootScript.enabled=true;
					touchPadShootScript.SetActive(true);
					touchPadStrikeScript.SetActive(false);
						pistolAim.SetActive (true);
						bulletText.enabled=true;
					radarCarCamera.SetActive (false);
					// Each ranged state shows its own counter: currentBullets for state 2,
					// currentBulletsRifle for state 3 and currentBulletsMachineGan for state 4.
					bulletText.text = currentBullets + "";
			} else if(_WeaponState==3){
				iconRifle.SetActive(true);
					iconPistol.SetActive(false);
					iconMachinGun.SetActive (false);
					iconHand.SetActive(false);
					iconBat.SetActive(false);
					iconShoot.SetActive(true);
					iconCar.SetActive(false);
					if (iconBike)
						iconBike.GetComponent<Image> ().enabled=false;
						if (iconBoatBike)
							iconBoatBike.GetComponent<Image> ().enabled=false;
						if (iconMoto)
							iconMoto.GetComponent<Image> ().enabled=false;
			
				iconStrike.SetActive (false);
					if(iconKick!=null)
						iconKick.SetActive(false);
					joystickScript.enabled=false;
					joystickShootScript.enabled=true;
					touchPadShootScript.SetActive(true);
					touchPadStrikeScript.SetActive(false);
						pistolAim.SetActive (true);
						bulletText.enabled=true;
						bulletText.text = currentBulletsRifle + "";
					radarCarCamera.SetActive (false);
			} else if(_WeaponState==4){
				iconRifle.SetActive(false);
				iconPistol.SetActive(false);
					iconMachinGun.SetActive (true);
					iconHand.SetActive(false);
					iconBat.SetActive(false);
					iconShoot.SetActive(true);
					iconCar.SetActive(false);
					if (iconBike)
						iconBike.GetComponent<Image> ().enabled=false;
						if (iconBoatBike)
							iconBoatBike.GetComponent<Image> ().enabled=false;
						if (iconMoto)
							iconMoto.GetComponent<Image> ().enabled=false;
				
				iconStrike.SetActive (false);
					if(iconKick!=null)
						iconKick.SetActive(false);
					joystickScript.enabled=false;
					joystickShootScript.enabled=true;
					touchPadShootScript.SetActive(true);
					touchPadStrikeScript.SetActive(false);
						pistolAim.SetActive (true);
						bulletText.enabled=true;
						bulletText.text = currentBulletsMachineGan + "";
					radarCarCamera.SetActive (false);
			}

		}
		//missionInfo
		SetMessageForMission ();
	}

	/// <summary>
	/// Maps PlayManagment._currentWayPoint to one of the Vocebulary mission-text arrays and takes
	/// the entry for PlayManagment._currentLang. Several waypoints share a text. Waypoints 2, 16,
	/// 22 and 28 all give Mission4String, and the even waypoints from 4 to 34, other than 16, 22
	/// and 28, give Mission2String. A waypoint with no case, such as 37 or anything above 38,
	/// clears the text.
	/// </summary>
	public void SetMessageForMission(){
	//w1-1
	if(PlayManagment._currentWayPoint==0)
			missionInfo.text=Vocebulary.Mission1String[PlayManagment._currentLang];
		//w1-3
		else if(PlayManagment._currentWayPoint==4 || PlayManagment._currentWayPoint==6 ||
			PlayManagment._currentWayPoint==8 || PlayManagment._currentWayPoint==10 || PlayManagment._currentWayPoint==12
			 || PlayManagment._currentWayPoint==14 || PlayManagment._currentWayPoint==18 ||
			PlayManagment._currentWayPoint==20 || PlayManagment._currentWayPoint==24
			 || PlayManagment._currentWayPoint==26 || PlayManagment._currentWayPoint==30 ||
			PlayManagment._currentWayPoint==32 || PlayManagment._currentWayPoint==34)
			missionInfo.text=Vocebulary.Mission2String[PlayManagment._currentLang];
		//w1-4
		else if(PlayManagment._currentWayPoint==1)
			missionInfo.text=Vocebulary.Mission3String[PlayManagment._currentLang];
		//w1-5
		else if(PlayManagment._currentWayPoint==2 || PlayManagment._currentWayPoint==16 ||
			PlayManagment._currentWayPoint==22 ||	PlayManagment._currentWayPoint==28)
			missionInfo.text=Vocebulary.Mission4String[PlayManagment._currentLang];
		//w1-6
		else if(PlayManagment._currentWayPoint==3 || PlayManagment._currentWayPoint==17 ||
			PlayManagment._currentWayPoint==23 ||	PlayManagment._currentWayPoint==29)
			missionInfo.text=Vocebulary.Mission5String[PlayManagment._currentLang];
		//w1-8
		else if(PlayManagment._currentWayPoint==5 || PlayManagment._currentWayPoint==19)
			missionInfo.text=Vocebulary.Mission6String[PlayManagment._currentLang];
		//w1-9
		else if(PlayManagment._currentWayPoint==7)
			missionInfo.text=Vocebulary.Mission7String[PlayManagment._currentLang];
		//w1-10
		else if(PlayManagment._currentWayPoint==9 || PlayManagment._currentWayPoint==25)
			missionInfo.text=Vocebulary.Mission8String[PlayManagment._currentLang];
		//w1-11
		else if(PlayManagment._currentWayPoint==11)
			missionInfo.text=Vocebulary.Mission9String[PlayManagment._currentLang];
		//w1-12
		else if(PlayManagment._currentWayPoint==13)
			missionInfo.text=Vocebulary.Mission10String[PlayManagment._currentLang];
		//w1-13
		else if(PlayManagment._currentWayPoint==15 || PlayManagment._currentWayPoint==21 ||
			PlayManagment._currentWayPoint==27)
			missionInfo.text=Vocebulary.Mission11String[PlayManagment._currentLang];
		//w1-14
		else if(PlayManagment._currentWayPoint==31)
			missionInfo.text=Vocebulary.Mission12String[PlayManagment._currentLang];
		//w1-15
		else if(PlayManagment._currentWayPoint==33)
			missionInfo.text=Vocebulary.Mission13String[PlayManagment._currentLang];
		//w1-16
		else if(PlayManagment._currentWayPoint==35)
			missionInfo.text=Vocebulary.Mission14String[PlayManagment._currentLang];
		//w1-17
		else if(PlayManagment._currentWayPoint==36)
			missionInfo.text=Vocebulary.Mission15String[PlayManagment._currentLang];
		//w1-18
		else if(PlayManagment._currentWayPoint==38)
			missionInfo.text=Vocebulary.Mission16String[PlayManagment._currentLang];
		else
			missionInfo.text="";

	}

	//назначаем место, куда поедут менты
	public IEnumerator SetNavDestnationForPoliceCar(Transform destinationT){
			// Must be run with StartCoroutine. While the hero is driving, the first car is sent
			// after a 1.5-second delay and each following car 1.2 seconds later; with three cars,
			// the launches fall at about 1.5, 2.7 and 3.9 seconds. On foot, every car gets the
			// destination at once, with no launch call.
			if (_IsCarControll)
					yield return new WaitForSeconds (1.5f);
		// The AutoMove list is collected once, after the first wait, so cars that appear or become
		// active later are not updated. Inactive children are skipped.
		AutoMove[] amScripts=cars.GetComponentsInChildren<AutoMove>();
		foreach (AutoMove carScript in amScripts) {
			carScript.positionPlayer = destinationT;
				// _IsCarControll is read again for each car. If the hero leaves the vehicle
				// partway through, the remaining cars get only the destination, without a launch
				// or a wait.
				if (_IsCarControll){
						carScript.LaunchBackPoliceManInCar ();
						yield return new WaitForSeconds (1.2f);
				}
		}
			yield return null;
	}

}
