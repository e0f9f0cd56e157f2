/*
 * A door trigger that, under game code 2, reacts to the Player entering it. Depending on
 * doorNumberInGameMission, isIn and the door flags, it shows player icons, hides the camera's
 * OpenDver marker, registers itself as doorForComeIn, starts a PlayManagment garage sequence, or
 * moves the player out by swapping the city and house objects. Leaving the trigger reverses most
 * icon and marker changes. OpenDoor and CloseDoor hand the scene swap to PlayManagment coroutines
 * while moveDoor swings the leaf. The static isOpenning and doorStatus are shared by every
 * instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DverGoInside : MonoBehaviour {
	
	public Transform doorOpen;
	public Transform backDoor;
	public float doorOpenAngle = 60.0f;
	private float doorCloseAngle = -60.0f;
	/// <summary>
	/// Used as a Slerp fraction per second, and Slerp clamps it to 1, so at 100 any frame longer
	/// than 0.01 s takes the leaf straight to its target.
	/// </summary>
	public float doorAnimSpeed = 100.0f;
	public static bool isOpenning = true;
	public static bool doorStatus = false;	
	public GameObject cameraTalk;
	
	public bool IsPizzaDoor = false;
	public bool IsGarageDoor = false;		//Признак двери гаража
	public bool IsGymDoor = false;			//Признак двери спортзала
	public bool IsPropertyHouseDoor = false;//Признак двери дома на продаже
	public bool IsDealer2Door = false;		//Признак двери дилерского центра
	public bool IsFightClubDoor = false;	//Признак двери клуба подпольных боёв

	/// <summary>
	/// Compared with PlayManagment._currentWayPoint + 1 to find the next mission door; values such
	/// as 0, 4, 11 and 31 to 38 also pick special branches below.
	/// </summary>
	public int doorNumberInGameMission = 1;//1-locator №1, 2-locator №2,......10-locator №10
	
	//---------------------------------Параметры двери-----------------------------------------------------
	public int propertyHouseID = 0;					//ID дома на продажу

	public Transform garageCarPosition;				//Позиция авто в гараже
	public Transform garageSecondPersonPosition;	//Позиция 2-го человека в гараже

	public PlayManagment controlScript;

	public GameObject city;
	public GameObject house;

	public Transform[] cameraPoints;
	public Transform[] cameraPoints1;

	public Transform pointIn;
	public Transform pointInDoorOpen;
	public Transform pointOut;

	/// <summary>
	/// True runs the way-in half of EnterDoorGame2, false moves the player back out to pointOut; it
	/// also sets backDoor's final state in moveDoor and whether SitOutFromCarAndCameInHouse swaps
	/// scenes.
	/// </summary>
	public bool isIn = true;
	//-----------------------------------------------------------------------------

	void OnTriggerEnter(Collider other)
	{
		// With no controlScript assigned the door ignores all triggers; entering only matters
		// under game code 2.
		if (controlScript)
		{
			if (controlScript.GameCode == 2)
			{
				EnterDoorGame2(other);
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (controlScript)
		{
			if (controlScript.GameCode == 1)
			{
				ExitDoorGame1(other);	
			}
			else if (controlScript.GameCode == 2)
			{
				ExitDoorGame2(other);
			}
		}
	}

	//-----------------------------Функции для анимации OpenHouse-----------------------
	public IEnumerator SetOffHouse(GameObject player)
	{		
		// The house is turned on before the player is moved and the city off only afterwards, with
		// short waits between, so both are active during the move.
		house.SetActive(true);

		yield return new WaitForSeconds(0.15f);

		player.transform.position = pointOut.position;
    	player.transform.rotation = pointOut.rotation;

		yield return new WaitForSeconds(0.1f);

		city.SetActive(false);
	}

	//Функция анимации для выхода из машины и захода в дом
	public IEnumerator SitOutFromCarAndCameInHouse(GameObject carPlayer)
	{
		MainHero playerS = GameObject.Find("MainPlayer").GetComponent<MainHero>();	//Ищем текущего игрока
		
		// The mission car's health depends on the vehicle: 10000 while in a tank, 100 otherwise.
		if (AutoMainShoufer.isInTankNow)
		{
			AutoMainShoufer.MissionCarHealth = 10000;
		}
		else
		{
			AutoMainShoufer.MissionCarHealth = 100;
		}
		
		playerS.ClickAuto();

		// After ClickAuto nothing happens for 4.2 s; only then does the sound play and, for an
		// inward door, the house replace the city.
		yield return new WaitForSeconds(4.2f);

		gameObject.GetComponent<AudioSource>().Play();

		if (isIn)
		{
			house.SetActive(true);

			yield return new WaitForSeconds(0.1f);

			playerS.gameObject.transform.position = pointOut.position;
    		playerS.gameObject.transform.rotation = pointOut.rotation;

			yield return new WaitForSeconds(0.2f);
			
			city.SetActive(false);
		}
	}

	//Функция открытия двери
	public void OpenDoor()
	{
		doorStatus = false;		
		backDoor.gameObject.SetActive(true);
		doorOpen.gameObject.SetActive(true);
		// The coroutine belongs to PlayManagment but is started on this component, so it stops if
		// this door object is deactivated or destroyed.
		StartCoroutine(controlScript.OpenHouseDoor(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints, pointInDoorOpen, doorNumberInGameMission, this, cameraPoints1, cameraTalk));	
	}
	
	//Функция закрытия двери
	public void CloseDoor()
	{
		doorStatus = false;
		doorOpen.gameObject.SetActive(true);
		backDoor.gameObject.SetActive(false);
		StartCoroutine(moveDoor(Quaternion.Euler(0.0f, doorCloseAngle, 0.0f)));	
		StartCoroutine(controlScript.CloseHouseDoor(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints, pointInDoorOpen));	
	}
	
	//Функция анимации двери
	public IEnumerator moveDoor(Quaternion dest)
	{
		// The swing starts after one second, and isOpenning keeps its previous value until then.
		yield return new WaitForSeconds(1);
		
		isOpenning = true;

		gameObject.GetComponent<AudioSource>().Play();		

		// Swings to dest, then back to the identity rotation at 1.5 times the speed: for
		// CloseDoor, to -60 degrees yaw and back to 0. Each loop ends within 1.5 degrees, and the
		// assignment after them removes that remainder.
		while (Quaternion.Angle(doorOpen.localRotation, dest) > 1.5f)
		{
			doorOpen.localRotation = Quaternion.Slerp(doorOpen.localRotation, dest, Time.deltaTime * doorAnimSpeed);
			yield return new WaitForEndOfFrame();
		}
		
		dest = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		
		while (Quaternion.Angle(doorOpen.localRotation, dest) > 1.5f)
		{
			doorOpen.localRotation = Quaternion.Slerp(doorOpen.localRotation, dest, Time.deltaTime * doorAnimSpeed * 1.5f);
			yield return new WaitForEndOfFrame();
		}

		doorOpen.localRotation = dest;
		// Toggled, not set; CloseDoor stores false first, so after the swing it ends true.
		doorStatus = !doorStatus; 
		isOpenning = false;	
		// Re-enables the trigger that EnterDoorGame2 may have disabled; backDoor stays visible
		// only for a door with isIn false.
		GetComponent<BoxCollider>().enabled = true;
		doorOpen.gameObject.SetActive(false);
		if (isIn)
		{
			backDoor.gameObject.SetActive(false);
		}
		else
		{
			backDoor.gameObject.SetActive(true);			
		}
		
		yield return null;
	}	

	//-----------------------Second game functions---------------------------------------------
	//Функция обработки входа в область двери во 2 игре
	void EnterDoorGame2(Collider other)
	{		
		// && binds tighter than ||, giving two alternatives: on foot, at the next mission door or
		// any flagged door, and hit by a CapsuleCollider (found through its ToString text); or at
		// the next mission door numbered 35 or below, in a car or not. With _currentWayPoint 10,
		// door 11 passes.
		if (other.gameObject.tag == "Player" && !MainHero._IsCarControll && ((doorNumberInGameMission == PlayManagment._currentWayPoint + 1) || IsPizzaDoor || IsGymDoor || IsFightClubDoor || IsPropertyHouseDoor || IsDealer2Door) && other.ToString().Contains("CapsuleCollider") || 
		    other.gameObject.tag == "Player" && doorNumberInGameMission == PlayManagment._currentWayPoint + 1 && doorNumberInGameMission <= 35)
		{
			if (isIn)
			{						
				// Door 35 opens only with a barrel in hand or in the car; otherwise a help message
				// in the current language is shown and nothing else changes.
				if (doorNumberInGameMission == 35)	//Гараж
				{
					if (MainHero._IsBarrelHand || MainHero._IsBarrelInCar)
					{
						StartCoroutine(controlScript.OpenGarageDoor(pointOut.position, pointOut.rotation, pointIn.transform, house, city, cameraPoints, pointInDoorOpen, doorNumberInGameMission, this, cameraPoints1, cameraTalk));	
						controlScript.mainCamera.GetComponent<OpenDver>().isVisible = false;	
						// Disabling this trigger keeps the garage sequence from starting again
						// while the player stays inside it.
						GetComponent<BoxCollider>().enabled = false;											
					}
					else
					{
						MainHero playerScript = other.gameObject.GetComponentInChildren<MainHero>();
						StartCoroutine(playerScript.ShowTextImageMessageHelp(Vocebulary.NeedBarrel[PlayManagment._currentLang]));
					}
				}
				else if (doorNumberInGameMission == 34)	//Выход из гаража
				{
					controlScript.mainCamera.GetComponent<OpenDver>().isVisible = false;
				}												
				else if(doorNumberInGameMission == 33)	//Ремонт
				{
					other.gameObject.GetComponent<MainHero>().ClickAuto();
					controlScript.mainCamera.GetComponent<OpenDver>().isVisible = false;
					controlScript.SetNextWayPoint(33);						
				}
				else if (doorNumberInGameMission == 31 || doorNumberInGameMission == 36)					//Диспетчерская
				{
					MainHero playerScript = other.gameObject.GetComponent<MainHero>();
					playerScript.iconBriefcase.SetActive(true);
					doorOpen.gameObject.SetActive(false);
					backDoor.gameObject.SetActive(true);				
					// The player keeps this door in doorForComeIn; ExitDoorGame2 hides the
					// briefcase icon and restores the camera marker.
					playerScript.doorForComeIn = this;
					controlScript.mainCamera.GetComponent<OpenDver>().isVisible = false;
				}
				else if ((doorNumberInGameMission == 1 || doorNumberInGameMission == 5 || doorNumberInGameMission == 11 || 
				    doorNumberInGameMission == 19 || doorNumberInGameMission == 30 || 
						 doorNumberInGameMission == 32 || doorNumberInGameMission == 37 || doorNumberInGameMission == 38 || IsPizzaDoor || IsGymDoor || IsFightClubDoor || IsDealer2Door || IsPropertyHouseDoor) && doorOpen != null)		//Civilian door
				{
					// Door 35 never reaches this list because the branch above catches it, though
					// ExitDoorGame2's list includes it.
					MainHero playerScript = other.gameObject.GetComponent<MainHero>();
					playerScript.doorForComeIn = this;
					playerScript.iconDoor.SetActive(true);
					
					playerScript.iconDoor.GetComponentInChildren<Image>().enabled = true;	
					controlScript.mainCamera.GetComponent<OpenDver>().isVisible = false;
					
					//Если двери дилеров
					if (IsDealer2Door)
					{
						// A dealer door also hides its own child OpenDver marker, besides the
						// camera's one.
						OpenDver doorMarker = GetComponentInChildren<OpenDver>();
						
						if (doorMarker)
						{
							doorMarker.isVisible = false;
						}
					}						
				}
				else if (doorNumberInGameMission >= 2)
				{
					other.gameObject.GetComponent<MainHero>().iconDrugHide.SetActive(true);					
					controlScript.mainCamera.GetComponent<OpenDver>().isVisible = false;
				}
			}
			else
			{
				// On an outward door, number 0 only offers the door icon; any other number moves
				// the player out at once.
				if (doorNumberInGameMission == 0 && doorOpen != null) 
				{
					MainHero playerScript = other.gameObject.GetComponent<MainHero>();
					playerScript.doorForComeIn = this;
					playerScript.iconDoor.SetActive(true);
							
					playerScript.iconDoor.GetComponentInChildren<Image>().enabled = true;	
				}
				else
				{
					// The reverse of SetOffHouse: the city is activated before the move and the
					// house deactivated after it.
					GetComponent<AudioSource>().Play();
					
					city.SetActive(true);				
								
					other.gameObject.transform.position = pointOut.position;
	    			other.gameObject.transform.rotation = pointOut.rotation;	
					
					house.SetActive(false);

					GameObject cameraObject = GameObject.Find("Camera");
					if (cameraObject) {
						cameraObject.GetComponent<Camera>().useOcclusionCulling = true;
					}
					
					if (doorNumberInGameMission == 4)
					{
						// Leaving through door 4 advances the mission and switches from _backTalk1
						// to _backAction.
						controlScript.SetNextWayPoint(4);
						controlScript._backTalk1.Stop();
						controlScript._backAction.Play();
					}
				
					//Если коллайдер вообще есть
					if (GetComponent<BoxCollider>())
					{
						GetComponent<BoxCollider>().enabled = false;						
					}
				}
			}
			
			// Runs after either isIn branch; only police danger 2 or 3 drops to 1, while 1 and 4
			// or more are left unchanged.
			if (MainHero._DangerPolice <= 3 && MainHero._DangerPolice > 1)
			{
				MainHero._DangerPolice = 1;
				MainHero playerScript = other.gameObject.GetComponent<MainHero>();
				playerScript.ReturnPoliceCarsFirstAdditional();
			}
		}		
		else if (other.gameObject.tag == "Player" && MainHero._IsCarControll)
		{
			// Reached while driving only when neither alternative of the main condition held.
			if (doorNumberInGameMission == 11)
			{
				// Only a car with an AutoMainShoufer on mission 8 gets the get-out-and-enter
				// sequence, and the trigger is then disabled.
				if (other.gameObject.GetComponentInChildren<AutoMainShoufer>() && other.gameObject.GetComponentInChildren<AutoMainShoufer>().MissionNumber == 8)	//Если верная миссия
				{		
					StartCoroutine(SitOutFromCarAndCameInHouse(other.gameObject));					
					GetComponent<BoxCollider>().enabled = false;
				}
			}
			else if (IsGarageDoor)				      //Если гараж
			{
				if (doorOpen != null) 
			 	{					
					MainHero playerScript = other.gameObject.GetComponentInChildren<MainHero>();
					playerScript.doorForComeIn = this;
					playerScript.iconGarageCar.SetActive(true);
								
					playerScript.iconGarageCar.GetComponentInChildren<Image>().enabled = true;					
			    }
			}
		}
	}

	void ExitDoorGame1(Collider other)
	{
		if (other.gameObject.tag == "Player" && !MainHero._IsCarControll)
		{	
			if (doorNumberInGameMission == 0 && doorOpen != null)             
			{
				MainHero playerScript = other.gameObject.GetComponent<MainHero>();
				playerScript.doorForComeIn = null;
				playerScript.iconDoor.SetActive(false);
			}
		}
	}
	
	void ExitDoorGame2(Collider other)
	{	
		// Each branch undoes what EnterDoorGame2 set for the same door number, mostly making the
		// camera's OpenDver marker visible again.
		if (other.gameObject.tag == "Player" && !MainHero._IsCarControll)
		{
			if (doorNumberInGameMission == 34)	//Выход из гаража
			{				
				controlScript.mainCamera.GetComponent<OpenDver>().isVisible = true;					
			}												
			else if(doorNumberInGameMission == 31 || doorNumberInGameMission == 36)	//Диспетчерская
			{
				other.gameObject.GetComponent<MainHero>().iconBriefcase.SetActive(false);
				controlScript.mainCamera.GetComponent<OpenDver>().isVisible = true;
			}
			else if (doorNumberInGameMission == 1 || doorNumberInGameMission == 5 || doorNumberInGameMission == 11 || 
			         doorNumberInGameMission == 19 || doorNumberInGameMission == 30 || 
					 doorNumberInGameMission == 32 || doorNumberInGameMission == 35 || doorNumberInGameMission == 37 || doorNumberInGameMission == 38 || IsPizzaDoor || IsGymDoor || IsFightClubDoor || IsDealer2Door || IsPropertyHouseDoor)			//Civilian door
			{
				if (doorOpen != null) 
			 	{					
					MainHero playerScript = other.gameObject.GetComponent<MainHero>();
					playerScript.doorForComeIn = null;
					playerScript.iconDoor.SetActive(false);
					
					controlScript.mainCamera.GetComponent<OpenDver>().isVisible = true;
					
					//Если двери дилеров
					if (IsDealer2Door)
					{
						OpenDver doorMarker = GetComponentInChildren<OpenDver>();
						
						if (doorMarker)
						{
							doorMarker.isVisible = true;
						}
					}					
			    }
			}
			else if (doorNumberInGameMission >= 2)
			{
				other.gameObject.GetComponent<MainHero>().iconDrugHide.SetActive(false);
				controlScript.mainCamera.GetComponent<OpenDver>().isVisible = true;
			}	
		}
		else if (other.gameObject.tag == "Player" && MainHero._IsCarControll && IsGarageDoor)				      //Если гараж
		{
			// While driving, only a garage door reacts on exit, hiding the garage-car icon and its
			// Image.
			MainHero playerScript = other.gameObject.GetComponentInChildren<MainHero>();
			playerScript.iconGarageCar.SetActive(false);
						
			playerScript.iconGarageCar.GetComponentInChildren<Image>().enabled = false;						
		}
	}
}
