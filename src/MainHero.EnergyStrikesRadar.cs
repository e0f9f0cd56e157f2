/*
 * Runs the fighter's per-call upkeep and its timed strike and rest sequences. CountPowerFastMove
 * formats the elapsed clock and fills or drains the run-energy bar by health band. It starts
 * RestFromRun when the bar reaches 1, may show an Appodeal ad at set seconds, switches idle and
 * run animator triggers from joystick drag, and refreshes the vehicle radar through
 * SetRadarCarPoint. The strike coroutines share isJabbing and _IsJabStrikeShootNow as a busy flag,
 * set strike values, open jabSphereCollider for 0.2 s and end with UpButtonNotMoving(false).
 * RestFromRun blinks an alarm panel, then restores speed in two steps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {
	
	public void CountPowerFastMove()
	{
        // Whole seconds since the level loaded plus additionalTime; sec also drives the ad
        // schedule below. For example, 125.7 s gives sec 125, which the zero padding shows as
        // 02:05.
        sec = (int)(Time.timeSinceLevelLoad + additionalTime);

        secT = (sec % 60).ToString();
		if((sec%60)<10)
		{
			secT = "0"+secT;
		}
		minT = (sec/60).ToString();
		if((sec/60)<10)
		{
			minT = "0"+minT;
		}
		
		currentTimeText.text = minT+":"+secT;
		
		// Pushes the previous call's energy to the bar before this call changes it, so the bar
		// lags one call behind currentRunEnergy.
		if(currentRunEnergy!=sliderRun.fillAmount)
		{
			sliderRun.fillAmount = currentRunEnergy;
		}
		// Running with the controls visible fills energy faster at low health: 0.015, 0.02 or 0.03
		// times currentRunEnergyCoefMulty per call, for life above 70, above 30, or 30 and below.
		// With a coef of 1 and life 50, 50 calls fill the bar from 0.
		if(isRun && canvasControl.activeSelf)
		{
			if(_LifePoints>70)
			{
				currentRunEnergy += 0.015f*currentRunEnergyCoefMulty;
			}
			else if(_LifePoints>30)
			{
				currentRunEnergy += 0.02f*currentRunEnergyCoefMulty;
			}
			else
			{
				currentRunEnergy += 0.03f*currentRunEnergyCoefMulty;
			}
			
			// A full bar forces a rest: movement stops, and canRun and canWalk stay false until
			// RestFromRun or the drain below restores them.
			if(currentRunEnergy>=1f)
			{
				isResting = true;
				CeaseMovePlayer();
				StartCoroutine(RestFromRun());
				canRun = false;
				canWalk = false;
			}
		}
		else
		{
			// When not running, energy drains, and faster at high health: 0.025, 0.02 or 0.01 per
			// call by the same bands. The last step can dip slightly below 0, which simply ends
			// the drain.
			if(currentRunEnergy>0)
			{
				if(_LifePoints>70)
				{
					currentRunEnergy -= 0.025f;
				}
				else if(_LifePoints>30)
				{
					currentRunEnergy -= 0.02f;
				}
				else
				{
					currentRunEnergy -= 0.01f;
				}
				
				// Under 0.25 running is allowed again and joystick speed resets to tmSpeedStart.
				// This repeats on every draining call below that mark, not just once.
				if(currentRunEnergy<0.25)
				{
					canRun = true;
					joystickScript.tmSpeed = tmSpeedStart;
					joystickShootScript.tmSpeed = joystickScript.tmSpeed;
				}
			}
			
		}
		
		if(!PlayManagment._IsAdsDisabled)
		{
			// First ad window: seconds 30 to 90 on multiples of 10. Setting lastAppodealShow to
			// 100 closes it for the rest of the level, because sec would then have to exceed 100
			// while staying below 100. It also stops a repeat show if this runs again within the
			// same second.
			if(sec%10==0 && sec > 20 && sec < 100 && sec>lastAppodealShow)
			{
				// Shows a rewarded video when one is loaded, and otherwise falls back to an
				// interstitial.
				if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) Appodeal.show(Appodeal.REWARDED_VIDEO);
				else
					Appodeal.show(Appodeal.INTERSTITIAL);
				
				lastAppodealShow = 100;
			}
			// Later ads fall on multiples of 5, more than 140 s after the last show, and never
			// mid-strike or while hit. After the first window the next eligible second is 245;
			// each show then moves the mark to its own second.
			if(sec%5==0 && sec > 10 && sec > lastAppodealShow + 140 && !isJabbing && !isByDamage)
			{
				if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) Appodeal.show(Appodeal.REWARDED_VIDEO);
				else
					Appodeal.show(Appodeal.INTERSTITIAL);
				
				lastAppodealShow = sec;
			}
		}
		
		
		//Idle and walk
		//----------------------
		if(!_IsSeatingInCar && !_IsCarControll && !IsInKnockout && !isJabbing)
		{
			//box
			if(_WeaponState<3)
			{
				if(!_IsSeatingInCar)
				{
					// When either enabled joystick is released, a running animation returns to
					// idle (BoxIdle when carrying a barrel), and the walk and run flags clear.
					if((joystickScript.enabled && !joystickScript.isOnDrag) || (joystickShootScript.enabled && !joystickShootScript.isOnDrag))
					{
						if(animControll.GetCurrentAnimatorStateInfo(0).IsName("running"))
						{
							if(_IsBarrelHand)
							{
								animControll.SetTrigger("BoxIdle");
							}
							else
							{
								animControll.SetTrigger("Idle");
							}
							isWalk = false;
							isRun = false;
						}
					}

					// Run fires only while dragging, when not already in the running state and not
					// mid-transition, so the trigger is not re-fired on every call.
					if(!_IsSeatingInCar && isRun)
					{
						if((joystickScript.enabled&&joystickScript.isOnDrag || joystickShootScript.enabled&&joystickShootScript.isOnDrag))
						{
							if(!animControll.GetCurrentAnimatorStateInfo(0).IsName("running") && !animControll.IsInTransition(0))
							{
								animControll.SetTrigger("Run");
								isWalk = false;
							}
						}
					}
				}
			}
			else//rifle
			{
				// Rifle mode (_WeaponState 3 or more) uses only the shoot joystick and the
				// rifle_run, IdleRifle and RunRifle states, with the same release and drag rules.
				if(!_IsSeatingInCar)
				{
					if(joystickShootScript.enabled && !joystickShootScript.isOnDrag)
					{
						if(animControll.GetCurrentAnimatorStateInfo(0).IsName("rifle_run"))
						{
							animControll.SetTrigger("IdleRifle");
							isWalk = false;
							isRun = false;
						}
					}
					if(!_IsSeatingInCar && isRun)
					{
						if(joystickShootScript.enabled && joystickShootScript.isOnDrag || joystickShootScript.enabled && joystickShootScript.isOnDrag)
						{
							if(!animControll.GetCurrentAnimatorStateInfo(0).IsName("rifle_run") && !animControll.IsInTransition(0))
							{
								animControll.SetTrigger("RunRifle");
								isWalk = false;
							}
						}
					}
				}
			}
		}

		if(!_IsCarControll && !_IsJabStrikeShootNow && !_IsSeatingInCar && !isByDamage)
		{
			// Limits the vehicle scan to once per 1.5 s of game time. Passing false means the
			// radar list is neither cleared nor rebuilt here.
			if(Time.time>timeRadarCarLast+1.5f)
			{
				timeRadarCarLast = Time.time;
				SetRadarCarPoint(false);
			}
			
		}
	}
	
	/// <summary>
	/// Picks a strike from the distance to the target, in bands below 1.25, 1.45, 1.87 and 1.92;
	/// random rolls split a band at 0.5, or at 0.33 and 0.66. For example, dist 1.6 with a roll of
	/// 0.7 plays Jab2 at speed 1.7 as a head strike with power 8. At 1.92 or more the default Jab
	/// plays, and PopulationMove keeps its previous values.
	/// </summary>
	public IEnumerator BeginBoxInFightClub(float dist)
	{
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 1;
		joystickScript.tmSpeed = 0f;
		joystickShootScript.tmSpeed = joystickScript.tmSpeed;
		
		float randomBoxStrike = 0f;
		string boxStrike = "Jab";
		if(dist<1.25f)
		{
			randomBoxStrike = Random.Range(0f, 1f);
			boxStrike = "Elbow";
						
			if(randomBoxStrike<0.5f)
			{
				boxStrike = "ElbowPunch";
				animControll.speed = 2f;
				
				PopulationMove._IsHeadStrike = true;//for population hit strike
				PopulationMove._StrikePower = 9;//for population hit strike
			}
			else
			{
				boxStrike = "KickKnee";
				animControll.speed = 2f;
				
				PopulationMove._IsHeadStrike = true;//for population hit strike
				PopulationMove._StrikePower = 8;//for population hit strike
			}
		}
		else if(dist<1.45f)
		{
			randomBoxStrike = Random.Range(0f, 1f);
		
			if(randomBoxStrike< 0.33f)
			{
				boxStrike = "HookPunch";
				animControll.speed = 1.7f;
				PopulationMove._IsHeadStrike = true;//for population hit strike
				PopulationMove._StrikePower = 8;//for population hit strike
			}
			else if(randomBoxStrike< 0.66f)
			{
				boxStrike = "Kick2";
				animControll.speed = 1.2f;
				PopulationMove._IsHeadStrike = false;//for population hit strike
				PopulationMove._StrikePower = 3;//for population hit strike
			}
			else if(randomBoxStrike<=1f)
			{
				boxStrike = "Kick3";
				animControll.speed = 1.2f;
				PopulationMove._IsHeadStrike = false;//for population hit strike
				PopulationMove._StrikePower = 3;//for population hit strike
			}
		}
		else if(dist<1.87f)
		{
			randomBoxStrike = Random.Range(0f, 1f);
			
			if(randomBoxStrike< 0.33f)
			{
				boxStrike = "Kick";
				animControll.speed = 1.4f;
				PopulationMove._IsHeadStrike = true;//for population hit strike
				PopulationMove._StrikePower = 8;//for population hit strike
			}
			else if(randomBoxStrike< 0.66f)
			{
				boxStrike = "Kick1";
				animControll.speed = 1.4f;
				PopulationMove._IsHeadStrike = false;//for population hit strike
				PopulationMove._StrikePower = 4;//for population hit strike
			}
			else if(randomBoxStrike<=1f)
			{
				boxStrike = "Jab2";
				animControll.speed = 1.7f;
				PopulationMove._IsHeadStrike = true;//for population hit strike
				PopulationMove._StrikePower = 8;//for population hit strike
			}
		}
		else if(dist<1.92f)
		{
			boxStrike = "Jab1";
			animControll.speed = 2.7f;
			PopulationMove._IsHeadStrike = true;//for population hit strike
			PopulationMove._StrikePower = 8;//for population hit strike
		}
		else
		{
			animControll.speed = 1.7f;
		}
		animControll.SetTrigger(boxStrike);
		
		
		// Timing is a 0.25 s wind-up, 0.2 s with the hit collider open and 0.25 s of recovery,
		// then 0.1 s before the button state resets, about 0.8 s in all.
		yield return new WaitForSeconds (0.25f);
		
		jabSphereCollider.enabled = true;
		if(jabAudio!=null)
		{
			jabAudio.Play();
		}
		
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		isJabbing = false;
		_IsJabStrikeShootNow = false;
		isWalk = false;
		isRun = false;
		yield return new WaitForSeconds (0.1f);
		UpButtonNotMoving(false);
	}
	
	public IEnumerator StartBatStrike()
	{
		// FindPeopleClose runs before and after the swing. Unlike BeginLegFighting, no distance
		// limit is checked before snapping to _personForFight.
		FindPeopleClose();
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		joystickScript.tmSpeed = 0f;
		
		_IsHeadStrike = true;//for population hit strike
		
		// Snaps to 1.4 units in front of the target, facing it on the level plane. The change in
		// the heading, in degrees, is passed to the joystick so steering stays lined up.
		if(_personForFight!=null)
		{
			float currentAngleRotate = transform.rotation.eulerAngles.y;
			transform.LookAt(_personForFight.transform.position+new Vector3(0, transform.position.y - _personForFight.transform.position.y, 0));
			transform.position = _personForFight.transform.position - transform.forward*1.4f;
			
			// For example, turning from a heading of 30° to 90° adds -60 to tmAdditionnalRotation.
			joystickScript.tmAdditionnalRotation += currentAngleRotate - transform.rotation.eulerAngles.y;
		}
		
		animControll.speed = 1.2f;
		animControll.SetTrigger("BiteStrike");
		
		
		// Hit timing matches the box strike, but the fighter stays locked for 0.75 s after
		// recovery instead of 0.1 s.
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = true;
		if(batStrikeAudio!=null)
		{
			batStrikeAudio.Play();
		}
		
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		isJabbing = false;
		animControll.speed = 1f;
		_IsJabStrikeShootNow = false;
		isWalk = false;
		isRun = false;
		FindPeopleClose();
		transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
		yield return new WaitForSeconds (0.75f);
		UpButtonNotMoving(false);
		
		// Outside fight-ready mode, turn-and-move steering is switched back on after the strike.
		if(!isReadyFight && ! joystickScript.isTurnAndMove)
		{
			joystickScript.isTurnAndMove = true;
		}
		
	}
	
	public IEnumerator BeginLegFighting()
	{
		FindPeopleClose();
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 2;
		
		//joysticks stop
		joystickScript.tmSpeed = 0f;
		joystickShootScript.tmSpeed = joystickScript.tmSpeed;
		
		animControll.speed = 1.2f;
		
		// The integer Random.Range excludes 4, so randVar is 0 to 3, giving Kick, Kick1, Kick2 or
		// Kick3; only Kick1 is a body strike.
		int randVar = Random.Range(0,4);
		string kickVar = "Kick";
		if(randVar>0)
		{
			kickVar+=randVar.ToString();
		}
		
		if(randVar==1)
		{
			_IsHeadStrike = false;//for population hit strike
		}
		else
		{
			_IsHeadStrike = true;//for population hit strike
		}
		
		// Snaps into place only when the target is closer than 2.5, using the same placement and
		// heading correction as StartBatStrike.
		if(_personForFight!=null && _personForFight.distance < 2.5f)
		{
			float currentAngleRotate = transform.rotation.eulerAngles.y;
			transform.LookAt(_personForFight.transform.position+new Vector3(0, transform.position.y - _personForFight.transform.position.y, 0));
			transform.position = _personForFight.transform.position - transform.forward*1.4f;
			
			joystickScript.tmAdditionnalRotation += currentAngleRotate - transform.rotation.eulerAngles.y;
		}
		
		animControll.SetTrigger(kickVar);
		
		
		// The sound plays as the trigger fires, 0.2 s before the collider opens, whereas the box
		// strike plays it as the collider opens.
		if(kickAudio!=null)
		{
			kickAudio.Play();
		}
		
		
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = true;
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		isJabbing = false;
		_IsJabStrikeShootNow = false;
		isWalk = false;
		isRun = false;
		animControll.speed = 1f;
		FindPeopleClose();
		transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
		yield return new WaitForSeconds (0.25f);
		UpButtonNotMoving(false);
		
		if(!isReadyFight && ! joystickScript.isTurnAndMove)
		{
			joystickScript.isTurnAndMove = true;
		}
	}

	//Gym
	public IEnumerator BeginLegFightingInGym(int UpMiddleDownIndex)
	{
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		animControll.speed = 1f;
		
		// Index 2 plays Kick3 and index 1 plays Kick1 with multiplier 1; any other value plays
		// plain Kick with multiplier 2. No snapping or joystick freeze happens in this variant.
		KickUpMiddleDownIndex = UpMiddleDownIndex;
		string kickVar = "Kick";
		
		_HandStrikePowerMulty = 2;
		
		if(UpMiddleDownIndex == 2)//bottom
		{
			kickVar+="3";
		}
		else if(UpMiddleDownIndex == 1)//middle
		{
			kickVar+="1";
			_HandStrikePowerMulty = 1;
		}
		
		animControll.SetTrigger(kickVar);
		
		
		if(kickAudio!=null)
		{
			kickAudio.Play();
		}
		
		
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = true;
		yield return new WaitForSeconds (0.2f);
		
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		isJabbing = false;
		_IsJabStrikeShootNow = false;
		isWalk = false;
		isRun = false;
		transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);
		yield return new WaitForSeconds (0.25f);
		UpButtonNotMoving(false);
		
	}
	
	/// <summary>
	/// Rebuilds ScannerSearch's list from two objects found by name, car point first. If either
	/// name is not found, GameObject.Find returns null and that null goes into the list.
	/// </summary>
	public void SetRadarPoint()
	{
		ScannerSearch.trackedObjects.Clear();
			GameObject CarRadarPoint = GameObject.Find ("CarRadarPoint");
			ScannerSearch.trackedObjects.Add(CarRadarPoint);
			GameObject TargetRadarPoint = GameObject.Find ("TargetRadarPoint");
			ScannerSearch.trackedObjects.Add(TargetRadarPoint);
			GetComponentInChildren<ScannerSearch>().createRadarObjects();
	}
	
	/// <summary>
	/// Adds every tagged CarRadarPoint within 20 units of the fighter, measured to its parent, to
	/// the AutoScanner list, and picks the nearest as the vehicle to take. The vehicle's type sets
	/// the IsOn flags and the visible icon. Points at 15 and 8 units both get listed, and the
	/// 8-unit vehicle wins whichever is scanned first. Returns true if any point lay in range.
	/// </summary>
	public bool SetRadarCarPoint(bool needClear)
	{
		
		bool _isFoundCar = false;
		
		if(_IsCarControll || _IsSeatingInCar || isByDamage || _IsCarControll) 
		{
			return _isFoundCar;
		}
		
		// Starting at 100, above the 20-unit range, guarantees the first in-range point becomes
		// the nearest.
		float curDst = 100f;
		float pointDst = 100f;
		if(needClear)
		{
			AutoScanner.trackedObjects.Clear();
		}
		GameObject[] _targetRadarPoints = GameObject.FindGameObjectsWithTag("CarRadarPoint");
		foreach(GameObject point in _targetRadarPoints)
		{
			pointDst = Vector3.Distance(transform.position, point.transform.parent.position);
			if(pointDst < 20f)
			{
				AutoScanner.trackedObjects.Add(point);
				if(pointDst<curDst)
				{
					curDst = pointDst;
					// The bike, boat-bike and moto checks run in that order, and the first true
					// flag wins. For these types, selection and _IsReadyForGanged only happen if
					// the matching icon exists, yet the point still counts as found.
					if(point.transform.parent.GetComponent<AutoMove>().isBike)
					{
						if(iconBike)
						{
							IsOnBike = true;
							IsOnBoatBike = false;
							IsOnMoto = false;
							iconCar.GetComponent<Image>().enabled = false;
							iconBike.GetComponent<Image>().enabled = true;
							iconMoto.GetComponent<Image>().enabled = false;
							
							_CarGangedForDrive = point.transform.parent.GetComponent<AutoMove>()._CarForDrive;
							
							_CarGangedNav = point.transform.parent.gameObject;
							point.transform.parent.GetComponent<AutoMove>()._IsReadyForGanged = true;
							
							if(iconBoatBike)
							{
								iconBoatBike.GetComponent<Image>().enabled = false;
							}
						}
						
						_isFoundCar = true;
					}
					else if(point.transform.parent.GetComponent<AutoMove>().isBoatBike)
					{
						if(iconBoatBike)
						{
							IsOnBike = false;
							IsOnBoatBike = true;
							IsOnMoto = false;
							iconCar.GetComponent<Image>().enabled = false;
							iconBike.GetComponent<Image>().enabled = false;
							iconBoatBike.GetComponent<Image>().enabled = true;
							iconMoto.GetComponent<Image>().enabled = false;
							
							_CarGangedForDrive = point.transform.parent.GetComponent<AutoMove>()._CarForDrive;
							
							_CarGangedNav = point.transform.parent.gameObject;
							point.transform.parent.GetComponent<AutoMove>()._IsReadyForGanged = true;
						}
						
						_isFoundCar = true;
					}
					else if(point.transform.parent.GetComponent<AutoMove>().isMoto)
					{
						if(iconMoto)
						{
							IsOnBike = false;
							IsOnBoatBike = false;
							IsOnMoto = true;
							iconCar.GetComponent<Image>().enabled = false;
							if(iconBike)
								iconBike.GetComponent<Image>().enabled = false;
							if(iconBoatBike)
								iconBoatBike.GetComponent<Image>().enabled = false;
							iconMoto.GetComponent<Image>().enabled = true;
							
							_CarGangedForDrive = point.transform.parent.GetComponent<AutoMove>()._CarForDrive;
							
							_CarGangedNav = point.transform.parent.gameObject;
							point.transform.parent.GetComponent<AutoMove>()._IsReadyForGanged = true;
						}
						
						_isFoundCar = true;
					}
					else
					{
						// Plain cars show the car icon and clear the other flags, but do not set
						// _IsReadyForGanged; that is left to the stationary check below.
						iconCar.GetComponent<Image>().enabled = true;
						if(iconBike)
						{
							iconBike.GetComponent<Image>().enabled = false;
						}
						if(iconBoatBike)
						{
							iconBoatBike.GetComponent<Image>().enabled = false;
						}
						if(iconMoto)
						{
							iconMoto.GetComponent<Image>().enabled = false;
						}
						IsOnBike = false;
						IsOnMoto = false;
						IsOnBoatBike = false;
						
						_CarGangedForDrive = point.transform.parent.GetComponent<AutoMove>()._CarForDrive;
						
						_CarGangedNav = point.transform.parent.gameObject;
					
						_isFoundCar = true;
					}
				}
			}
		}
		
		// Marks the chosen vehicle ready when its NavMeshAgent speed is exactly 0. This also
		// covers a vehicle chosen on an earlier call, since _CarGangedForDrive is not reset when
		// nothing is in range.
		if(_CarGangedForDrive!=null && _CarGangedForDrive.activeInHierarchy && _CarGangedForDrive.GetComponent<UnityEngine.AI.NavMeshAgent>()!=null && _CarGangedForDrive.GetComponent<UnityEngine.AI.NavMeshAgent>().speed == 0)
		{
			_CarGangedForDrive.GetComponent<AutoMove>()._IsReadyForGanged = true;
		}
		
		if(needClear)
		{
			// Radar objects are rebuilt only on a clearing call, so the throttled calls from
			// CountPowerFastMove only add to the list.
			GetComponentInChildren<AutoScanner>().createRadarObjects();
		}
		return _isFoundCar;
	}
	
	/// <summary>
	/// Started by CountPowerFastMove when the run bar fills. Walking returns after about 6.85 s of
	/// waits, at a third of tmSpeedStart; this coroutine sets canRun and full speed about 3.5 s
	/// later.
	/// </summary>
	public IEnumerator RestFromRun()
	{
		joystickScript.tmSpeed = 0f;
		joystickShootScript.tmSpeed = 0f;
		tmSpeedCurrent = 0f;
		if(canvasAlarm)
		{
			alarmText.text = Vocebulary.AlarmNeedRest[PlayManagment._currentLang];
			alarmText.color = sliderRun.color;
			Color tmpCol = canvasAlarm.GetComponent<Image>().color;
			tmpCol.a = 0.3f;
			canvasAlarm.GetComponent<Image>().color = tmpCol;
			canvasAlarm.SetActive(true);
		}
		bool isWallBefore = false;
		
		// If something is within 3 units ahead, the fighter steps back 1.5 units for the Stop
		// animation. The same flag moves it the 1.5 units forward again once the rest ends.
		if (Physics.Raycast(transform.position + new Vector3(0f, 0.5f, 0f), transform.forward + new Vector3(0f, 0.5f, 0f), out hitInfo, 3f))
		{
			isWallBefore = true;
			animControll.SetTrigger("Stop");
			transform.position -= transform.forward*1.5f;
		}
		else
		{
			animControll.SetTrigger("Tired");
		}
		
		tiredAudio.Play();
		
		// The 0.2 s on and 0.1 s off pattern blinks the panel three times, with alpha falling from
		// 0.3 to 0.2 to 0.1.
		yield return new WaitForSeconds (0.2f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(false);
		}
		yield return new WaitForSeconds (0.1f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(true);
		}
		yield return new WaitForSeconds (0.2f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(false);
		}
		yield return new WaitForSeconds (0.1f);
		if(canvasAlarm)
		{
			Color tmpCol = canvasAlarm.GetComponent<Image>().color;
			tmpCol.a = 0.2f;
			canvasAlarm.GetComponent<Image>().color = tmpCol;
			canvasAlarm.SetActive(true);
		}
		yield return new WaitForSeconds (0.2f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(false);
		}
		yield return new WaitForSeconds (0.1f);
		if(canvasAlarm)
		{
			Color tmpCol = canvasAlarm.GetComponent<Image>().color;
			tmpCol.a = 0.1f;
			canvasAlarm.GetComponent<Image>().color = tmpCol;
			canvasAlarm.SetActive(true);
		}
		yield return new WaitForSeconds (0.2f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(false);
		}
		yield return new WaitForSeconds (1.75f);
		damnAudio.Play();
		
		
		yield return new WaitForSeconds (4f);
		tiredAudio.Stop();
		if(canvasAlarm)
		{
			alarmText.color = Color.white;
			alarmText.text = Vocebulary.AlarmReadyRun[PlayManagment._currentLang];
			Color tmpCol = canvasAlarm.GetComponent<Image>().color;
			tmpCol.a = 0.9f;
			canvasAlarm.GetComponent<Image>().color = tmpCol;
			canvasAlarm.SetActive(true);
		}
		// Gives back the 1.5 units taken for the Stop animation, along the current forward
		// direction.
		if(isWallBefore)
		{
			transform.position += transform.forward*1.5f;
		}
		readyAudio.Play();
		if(_WeaponState<3)
		{
			if(_IsBarrelHand)
			{
				animControll.SetTrigger("BoxIdle");
			}
			else
			{
				animControll.SetTrigger("Idle");
			}
		}
		else
		{
			animControll.SetTrigger("IdleRifle");
		}
		isResting = false;
		isNotMovingButtonPressed = false;
		UpButtonNotMoving(false);
		canWalk = true;
		isWalk = false;
		isRun = false;
		// Walking resumes at a third of tmSpeedStart, so a start speed of 6 gives 2 until the full
		// reset below.
		joystickScript.tmSpeed = tmSpeedStart/3;
		joystickShootScript.tmSpeed = tmSpeedStart/3;
		tmSpeedCurrent = tmSpeedStart/3;
		yield return new WaitForSeconds (0.2f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(false);
		}
		yield return new WaitForSeconds (0.1f);
		if(canvasAlarm)
		{
			Color tmpCol = canvasAlarm.GetComponent<Image>().color;
			tmpCol.a = 0.3f;
			canvasAlarm.GetComponent<Image>().color = tmpCol;
			canvasAlarm.SetActive(true);
		}
		yield return new WaitForSeconds (0.2f);
		if(canvasAlarm)
		{
			canvasAlarm.SetActive(false);
		}
		// Running and full speed return 3 s after the ready-alarm blink finishes.
		yield return new WaitForSeconds (3f);
		canRun = true;
		joystickScript.tmSpeed = tmSpeedStart;
		joystickShootScript.tmSpeed = tmSpeedStart;
		tmSpeedCurrent = tmSpeedStart;
		isWalk = false;
		isRun = false;
	}
	
}
