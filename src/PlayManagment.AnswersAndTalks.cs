/*
 * Handles the player's answers to yes/no prompts (clinic, food, fuel, deleting the save) and plays
 * scripted conversation cutscenes. Each answer handler takes an int where 1 means yes. On yes it
 * may show an ad, stamp MainHero.lastAppodealShow and apply a reward such as health or fuel, then
 * returns to play through ClickPlayGame. The Talking coroutines follow one pattern: stop the
 * background track chosen by MainHero._IsCarControll, hide the game canvas and pose the hero and
 * camera, then show Vocebulary lines with timed waits in two Text boxes of canvasMessage. Most of
 * them then restore the city, the hero's return point and the game canvas before calling
 * SetNextWayPoint. The coroutines must be run through StartCoroutine, and they share the static
 * MainHero fields, _currentLang and the canvas objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PlayManagment : MonoBehaviour
{ 

	
	/// <summary>
	/// Stops the background source for the current control mode and hides the other canvases, the
	/// player and the city. canvasGasStationYesNo is turned on only inside the canvasMap branch, so
	/// it appears only in scenes where canvasMap is assigned.
	/// </summary>
	public void SwitchToMenuGasStationYesNo()
	{
		// Car and on-foot modes each have their own background source, so this flag decides which
		// one to stop.
		if (MainHero._IsCarControll == true)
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
		// canvasShadow may be unassigned; Unity's bool conversion on the GameObject skips it when
		// it is null or destroyed.
		if (canvasShadow)
			canvasShadow.SetActive(false);

		// Besides hiding the map, this block switches back from the map camera to the main camera
		// before the prompt is shown.
		if (canvasMap != null)
		{
			canvasMap.SetActive(false);

			mainCamera.SetActive(true);
			mapCamera.SetActive(false);

			cityMap.SetActive(false);
			mapCurrentLocation.SetActive(false);

			canvasPizzaYesNo.SetActive(false);
			canvasHospitalYesNo.SetActive(false);
			canvasGasStationYesNo.SetActive(true);
		}


		// The whole shop-house group is skipped when canvasShopHouse is unassigned, so each of
		// these canvases needs a reference only when it is set.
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
		canvasDealer2.SetActive(false);
		canvasYesNo.SetActive(false);
		canvasGame.SetActive(false);
		canvasMenu.SetActive(false);
		player.SetActive(false);
		city.SetActive(false);
		canvasGameOver.SetActive(false);
		// PetrolTalk is optional. When present, its SetText is called only after the canvas has
		// been activated.
		if (canvasGasStationYesNo.GetComponent<PetrolTalk>())
		{
			canvasGasStationYesNo.GetComponent<PetrolTalk>().SetText();
		}
	}

	/// <summary>
	/// Stores the language index used by every dialog lookup below. The language screen is
	/// refreshed only when it is open and carries a MenuScreen.
	/// </summary>
	public void ClickLanguageSet(int langID)
	{
		_currentLang = langID;
		if (canvasOptionsLang.activeSelf && canvasOptionsLang.GetComponent<MenuScreen>())
		{
			canvasOptionsLang.GetComponent<MenuScreen>().SetText();
		}
	}

	/// <summary>
	/// 1 confirms and starts the DeleteGame coroutine. Any other value just closes the confirmation
	/// opened by ClickRemove.
	/// </summary>
	public void ClickRealyWantRemove(int clickOK)
	{
		if (clickOK == 1)
		{
			StartCoroutine(DeleteGame());
		}
		else
		{
			canvasYesNo.SetActive(false);
		}
	}

	/// <summary>
	/// Clinic prompt answer. On 1, an ad is shown unless ads are disabled: a rewarded video if one
	/// is loaded, otherwise an interstitial. lastAppodealShow is stamped whether or not an ad was
	/// shown. Health is then raised to full, so 60 becomes 100, while 100 or more is left
	/// unchanged.
	/// </summary>
	public void ClickRealyWantClicnic(int ClicnicOK )
	{
		if (ClicnicOK == 1)
		{

			if (_IsAdsDisabled == false)
			{
				if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
				{
					AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
				}
				else
				{
					AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
				}
			}

			MainHero.lastAppodealShow = (int)(Time.time + MainHero.additionalTime);
			// Play resumes before health is changed, and the slider is refreshed last so it shows
			// the new value.
			ClickPlayGame();
			if (MainHero._LifePoints < 100)
			{
				MainHero._LifePoints = 100;
			}
			player.GetComponent<MainHero>().UpdateHealthSlider();
		}
		else
		{
			// Declining resumes play with no cost and no healing.
			ClickPlayGame();
		}
	}

	/// <summary>
	/// Runs as a coroutine because the no-money branch has to wait three seconds before play
	/// resumes.
	/// </summary>
	public void ClickRealyWantFood(int FoodOK)
	{
		StartCoroutine(SendAnswerForPizza(FoodOK));

	}

	/// <summary>
	/// With a yes answer, GameCode picks the rule. Under 1 the meal is free but shows an ad. Under
	/// 2 it costs 5 money and shows no ad. Any other GameCode gives nothing and just resumes play.
	/// </summary>
	public IEnumerator SendAnswerForPizza(int isReplyYes)
	{
		if (isReplyYes == 1)
		{
			if (GameCode == 1)
			{
				if (_IsAdsDisabled == false)
				{
					if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
					{
						AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
					}
					else
					{
						AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
					}
				}
				MainHero.lastAppodealShow = (int)(Time.time + MainHero.additionalTime);
				// Heals by 20 with a cap of 100. For example, 90 becomes 110 and is clamped back
				// to 100, while health already at 100 or more is left as it is.
				if (MainHero._LifePoints < 100)
				{
					MainHero._LifePoints += 20;
					if (MainHero._LifePoints > 100)
                    {
						MainHero._LifePoints = 100;
                    }
				}
				player.GetComponent<MainHero>().UpdateHealthSlider();
			}
			else if (GameCode == 2)
            {
				// Exactly 5 is enough: 5 money drops to 0 and the meal is still served.
				if (MainHero.currentMoney >= 5)
				{
					MainHero.currentMoney -= 5;
					if (MainHero._LifePoints < 100)
					{
						MainHero._LifePoints += 20;
						if (MainHero._LifePoints > 100)
						{
							MainHero._LifePoints = 100;
						}
					}
					player.GetComponent<MainHero>().UpdateHealthSlider();
					// The money text is refreshed after the deduction so the display matches
					// currentMoney.
					player.GetComponent<MainHero>().UpdateTextMoney(0, true);
				}
				else
				{
					canvasMessage.SetActive(true);
					// The first Text child holds the message. PizzaNoMoneyString is indexed
					// straight by _currentLang, so every language index needs an entry there.
					Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
					txtMess.text = "";
					txtMess.text = Vocebulary.PizzaNoMoneyString[_currentLang].ToString();
					_noMoneyLaugh.Play();
					
					if (canvasShadow)
					{
						canvasShadow.SetActive(true);
						// Setting alpha to 0 over zero seconds first makes the shade fully clear.
						// It then fades to opaque over 2.5 s, so each fade starts from transparent
						// whatever state an earlier one left behind.
						canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f, 0f, true);
						canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f, 2.5f, true);
					}

					// The 3 s wait outlasts the 2.5 s fade before the shade is hidden and play
					// resumes.
					yield return new WaitForSeconds(3.0f);
					if (canvasShadow)
					{
						canvasShadow.SetActive(false);
					}
				}
            }
             

			// Every yes path reaches this point, whether the meal was free, paid for or refused
			// for lack of money.
			ClickPlayGame();
		}
		else
		{
			ClickPlayGame();
		}

		yield return null;
	}

	/// <summary>
	/// Fuel prompt answer. It uses the same ad choice and timestamp as the clinic, then sets
	/// _fuelQuantity to 1.0f on the AutoMainShoufer of the hero's _CarGangedForDrive. That object
	/// must exist and carry the component when yes is chosen.
	/// </summary>
	public void ClickRealyWantPetrolium(int petroliumOK)
	{
		if (petroliumOK == 1)
		{

			if (_IsAdsDisabled == false)
			{
				if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
				{
					AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
				}
				else
				{
					AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
				}
			}

			MainHero.lastAppodealShow = (int)(Time.time + MainHero.additionalTime);
			ClickPlayGame();
			// The fuel is set after ClickPlayGame has already returned control to the game.
			player.GetComponent<MainHero>()._CarGangedForDrive.GetComponent<AutoMainShoufer>()._fuelQuantity = 1.0f;
		}
		else
		{
			ClickPlayGame();
		}
	}

	/// <summary>
	/// Opens the delete confirmation. The player's choice comes back through ClickRealyWantRemove.
	/// </summary>
	public void ClickRemove()
	{
		canvasYesNo.SetActive(true);
		if (canvasYesNo.GetComponent<AskScreen>())
		{
			canvasYesNo.GetComponent<AskScreen>().SetText();
		}
	}

	//DELETE GAME
	public IEnumerator DeleteGame()
	{
		// Deletes the save file under persistentDataPath, then clears each bought-item list held
		// by PropertyManagmentScript and unloads its bundle.
		System.IO.File.Delete(Application.persistentDataPath + StoreScene.FileName);
		GetComponent<PropertyManagmentScript>().DeleteAllBoughtHouseList();
		GetComponent<PropertyManagmentScript>().DeleteAllBoughtClothesList();
		GetComponent<PropertyManagmentScript>().DeleteAllBoughtGunList();
		GetComponent<PropertyManagmentScript>().DeleteAllLaboratoryList();
		GetComponent<PropertyManagmentScript>().DeleteAllBoughtVehicleList();
		GetComponent<PropertyManagmentScript>().UnloadBundle();
		// SetGameOver(true) runs before the half-second pause. After the pause, the first scene in
		// the build list (index 0) is loaded asynchronously.
		SetGameOver(true);
		yield return new WaitForSeconds(0.5f);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(0);
	}


	//Talking 1
	public IEnumerator Talking1(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
	{
		// startPos and startRot pose the hero for the scene, returnPoint is where he is placed
		// afterwards, house is hidden and cityLow shown at the end. cameraPoints[0] is the camera
		// position and [1] or [2] is its look target.
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Stop();
		}
		else
		{
			_backAction.Stop();
		}

		canvasMessage.SetActive(false);
		MainHero pS = player.GetComponent<MainHero>();
        // Run energy is zeroed here and again after the hero returns to the city.
        pS.currentRunEnergy = 0.0f;
		canvasGame.SetActive(false);
		pS.StopAllAudio();

		// Weapon state 0 together with ChangeFightTool(false) leaves the hero unarmed for the
		// scene.
		MainHero._WeaponState = 0;
		pS.ChangeFightTool(false);
        //wait pistol Set on Null
        yield return new WaitForSeconds(0.1f);

		// The camera moves only when both references are set. Under GameCode 2 it looks at the
		// third point, otherwise at the second, so the array must reach index 2 in that mode.
		if (mainCamera != null && cameraPoints!=null)
		{
			mainCamera.transform.position = cameraPoints[0].transform.position;
            if (GameCode == 2)
                mainCamera.transform.LookAt(cameraPoints[2].transform.position);
            else
                mainCamera.transform.LookAt(cameraPoints[1].transform.position);
        }

		// Idle is triggered before the hero is moved, so he arrives at startPos standing rather
		// than mid-stride.
		pS.animControll.SetTrigger("Idle");
		pS.gameObject.transform.position = startPos;
		pS.gameObject.transform.rotation = startRot;

		yield return new WaitForSeconds(0.5f);
		_backTalk.Play();
		yield return new WaitForSeconds(3.5f);
		canvasMessage.SetActive(true);
		// The first and second Text children serve as two alternating boxes. Before each line the
		// other box is cleared, there is a 0.25 s wait, and then the new line is filled in.
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];

		Vocebulary voc = GetComponent<Vocebulary>();

        txtMess1.text = "";
        yield return new WaitForSeconds(0.25f);
        // Language 1 selects talk1Rus, 2 selects talk1Esp and any other value talk1Eng. Each array
        // needs entries 0 to 5.
        if (_currentLang == 1)
        {
            txtMess.text = voc.talk1Rus[0].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess.text = voc.talk1Esp[0].ToString();
        }
        else
        {
            txtMess.text = voc.talk1Eng[0].ToString();
        }

		yield return new WaitForSeconds(2.2f);
		pS.animControll.SetTrigger("StrutWalk");
		yield return new WaitForSeconds(1.45f);
		// The walk animation plays for 1.45 s, then the hero's position jumps 1.8 units along
		// negative world x before he returns to Idle.
		pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0.0f, 0.0f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(1.35f);

		txtMess.text = "";
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = voc.talk1Rus[1].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = voc.talk1Esp[1].ToString();
        }
        else
        {
            txtMess1.text = voc.talk1Eng[1].ToString();
        }
		yield return new WaitForSeconds(5.0f);

		pS.animControll.SetTrigger("TalkOne");

		txtMess1.text = "";
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = voc.talk1Rus[2].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess.text = voc.talk1Esp[2].ToString();
        }
        else
        {
            txtMess.text = voc.talk1Eng[2].ToString();
        }
		yield return new WaitForSeconds(2.45f);
		pS.animControll.SetTrigger("TalkOne");

		yield return new WaitForSeconds(2.55f);

		txtMess.text = "";
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = voc.talk1Rus[3].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = voc.talk1Esp[3].ToString();
        }
        else
        {
            txtMess1.text = voc.talk1Eng[3].ToString();
        }
        yield return new WaitForSeconds(5.0f);

        if (_currentLang == 1)
        {
            txtMess1.text = voc.talk1Rus[4].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = voc.talk1Esp[4].ToString();
        }
        else
        {
            txtMess1.text = voc.talk1Eng[4].ToString();
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("TalkTwo");
		yield return new WaitForSeconds(3.5f);

		txtMess1.text = "";
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = voc.talk1Rus[5].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess.text = voc.talk1Esp[5].ToString();
        }
        else
        {
            txtMess.text = voc.talk1Eng[5].ToString();
        }
        yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(2.0f);
		// The hero turns back toward startPos and walks at 1.5x animation speed for 1.25 s. Speed
		// is reset to 1 before he is moved away.
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		pS.animControll.SetTrigger("StrutWalk");
		pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);

		txtMess.text = "";
		txtMess1.text = "";
		pS.animControll.speed = 1.0f;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		// Restore order: show cityLow, move the hero to returnPoint, hide house, show the game
		// canvas, then switch off the car controls and swap the talk track for the action track.
		cityLow.SetActive(true);
		player.transform.position = returnPoint.position;
		player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive(false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop();
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}

		pS.currentRunEnergy = 0.0f;
		yield return new WaitForSeconds(0.25f);
		// Talking1 passes 1 here; the other talks pass 2, 6 and 15.
		SetNextWayPoint(1);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");
		// The background track matching the control mode is started a second time after the 0.85 s
		// wait.
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}
	}

    //Talk 2
    public IEnumerator Talking2(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
		// Money pickup scene with no walking. The camera visits cameraPoints 0, 1, 2 and back to 0
		// at 2 s steps, always aimed at the MoneyTake child of house, while one TakeMoneyString
		// line is shown. returnPoint, cityLow and house are not used to move the hero or swap
		// scenery.
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Stop();
		}
		else
		{
			_backAction.Stop();
		}

		canvasMessage.SetActive(false);
        MainHero pS = player.GetComponent<MainHero>();
        pS.currentRunEnergy = 0.0f;
		canvasGame.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            // house must have a MoneyTake component among its children, and cameraPoints must hold
            // at least three entries.
            mainCamera.transform.LookAt(house.GetComponentInChildren<MoneyTake>().transform);
        }

        pS.animControll.SetTrigger("Idle");
        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;
        yield return new WaitForSeconds(0.5f);
        _backTalk1.Play();
        yield return new WaitForSeconds(2.5f);

		canvasMessage.SetActive(true);
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];

		txtMess1.text = "";
		txtMess.text = "";
		// Hero audio is stopped only once the message canvas is shown.
		pS.StopAllAudio();

		yield return new WaitForSeconds(0.25f);
		// TakeMoneyString is indexed straight by _currentLang rather than through the three-way
		// language branch.
		txtMess.text = Vocebulary.TakeMoneyString[_currentLang].ToString();
        yield return new WaitForSeconds(1.5f);
        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<MoneyTake>().transform);
        }

        yield return new WaitForSeconds(2.0f);
        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[2].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<MoneyTake>().transform);
        }
        yield return new WaitForSeconds(2.0f);
        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<MoneyTake>().transform);
        }
        
		txtMess.text = "";
		txtMess1.text = "";

        yield return new WaitForSeconds(2.0f);
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		canvasGame.SetActive(true);
        pS.SwitchCanvasControlCar(false);
        _backTalk1.Stop();
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}
        // The next waypoint is set while the hero stays where startPos placed him.
        SetNextWayPoint(2);
        yield return new WaitForSeconds(0.85f);
    }

    //Talk 4
    public IEnumerator Talking4(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
		// Briefcase handover scene. The two gangsters and both briefcases are looked up by name
		// with GameObject.Find, which returns only active objects, so all four must be active when
		// this starts.
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Stop();
		}
		else
		{
			_backAction.Stop();
		}

		GameObject manBat = GameObject.Find("man_gangsterBatHouse3");
		GameObject manPistol = GameObject.Find("man_gangsterPistolHouse3");

		GameObject caseForIn = GameObject.Find("BriefcaseHouse3_In");
		// caseForIn is hidden at once and shown only when the hero hands his case over.
		caseForIn.SetActive(false);

		GameObject caseForOut = GameObject.Find("BriefcaseHouse3_Out");


		canvasMessage.SetActive(false);
        MainHero pS = player.GetComponent<MainHero>();
        pS.currentRunEnergy = 0.0f;
        MainHero._WeaponState = 0;
        pS.ChangeFightTool(false);
		canvasGame.SetActive(false);
		pS.StopAllAudio();


		yield return new WaitForSeconds(0.1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(caseForOut.transform);
        }

        pS.animControll.SetTrigger("Idle");
        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;
        yield return new WaitForSeconds(0.5f);
        _backTalk1.Play();
        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];

        Vocebulary voc = GetComponent<Vocebulary>();

        txtMess1.text = "";
        // The walk starts together with the first line; talk3 arrays need entries 0 to 3 in each
        // language.
        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = voc.talk3Rus[0].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess.text = voc.talk3Esp[0].ToString();
        }
        else
        {
            txtMess.text = voc.talk3Eng[0].ToString();
        }
		yield return new WaitForSeconds(1.45f);
		// After the walk, the hero jumps 1.8 units along positive world z and starts the
		// handshake.
		pS.transform.position = pS.transform.position + new Vector3(0.0f, 0.0f, 1.8f);
		pS.animControll.SetTrigger("ShakeHand");
		yield return new WaitForSeconds(1.5f);
		//Change Case
		pS.briefcase.SetActive(false);
		// The hero's own briefcase is hidden and caseForIn is shown, so the case appears to change
		// hands.
		caseForIn.SetActive(true);
		//Stop Hand
		pS.animControll.SetTrigger("Idle");

		yield return new WaitForSeconds(0.5f);
		pS.animControll.SetTrigger("TalkTwo");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = voc.talk3Rus[1].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess.text = voc.talk3Esp[1].ToString();
        }
        else
        {
            txtMess.text = voc.talk3Eng[1].ToString();
        }
		yield return new WaitForSeconds(3.5f);

		txtMess.text = "";
		yield return new WaitForSeconds(0.5f);
		// The pistol gangster's animator is left at 0.85 speed; it is not reset later in this
		// coroutine.
		manPistol.GetComponent<Animator>().SetTrigger("ShakeHand");
		manPistol.GetComponent<Animator>().speed = 0.85f;

        if (_currentLang == 1)
        {
            txtMess1.text = voc.talk3Rus[2].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = voc.talk3Esp[2].ToString();
        }
        else
        {
            txtMess1.text = voc.talk3Eng[2].ToString();
        }
		yield return new WaitForSeconds(3.5f);
		txtMess.text = "";
		// The hero turns toward the bat gangster for the second handshake.
		pS.transform.LookAt(manBat.transform);
		pS.animControll.SetTrigger("ShakeHand");
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(0.5f);
		// caseForOut disappears, the hero's briefcase reappears, and the static _IsBriefCaseInHand
		// flag records that he is now carrying it.
		caseForOut.SetActive(false);
		pS.briefcase.SetActive(true);
		MainHero._IsBriefCaseInHand = true;
		//next aftre question
		pS.animControll.SetTrigger("Idle");
		txtMess1.text = "";
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = voc.talk3Rus[3].ToString();
        }
        else if (_currentLang == 2)
        {
            txtMess.text = voc.talk3Esp[3].ToString();
        }
        else
        {
            txtMess.text = voc.talk3Eng[3].ToString();
        }
		yield return new WaitForSeconds(2.5f);
        pS.transform.LookAt(startPos);
        yield return new WaitForSeconds(0.4f);
        pS.animControll.SetTrigger("StrutWalk");
		pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);

		pS.animControll.speed = 1.0f;
        txtMess.text = "";
        txtMess1.text = "";
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;
        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);
        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);
        _backTalk1.Stop();
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}

        pS.currentRunEnergy = 0.0f;
        yield return new WaitForSeconds(0.25f);
        // Waypoint 6 is set after the hero is back in the city.
        SetNextWayPoint(6);
        yield return new WaitForSeconds(0.85f);
        pS.animControll.SetTrigger("Idle");
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}
	}

    //Talk 9
    public IEnumerator Talking9(Vector3 startPos, Quaternion startRot, Transform returnPoint, GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
		// Follows the same steps as Talking1 using the talk8 arrays (entries 0 to 4). It also
		// disables the pistol market mission collider, aims the camera at cameraPoints[2] under
		// any GameCode, and ends by showing an ad.
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Stop();
		}
		else
		{
			_backAction.Stop();
		}

		canvasGame.SetActive(false);
		// The mission trigger is turned off at the start of the scene.
		missionPistolMarketCollider.SetActive(false);
		MainHero pS = player.GetComponent<MainHero>();
		pS.currentRunEnergy = 0.0f;
		pS.StopAllAudio();


		MainHero._WeaponState = 0;
		pS.ChangeFightTool(false);
		//wait pistol Set on Null
		yield return new WaitForSeconds(0.1f);

		pS.animControll.SetTrigger("Idle");
		pS.gameObject.transform.position = startPos;
		pS.gameObject.transform.rotation = startRot;

		if (mainCamera != null && cameraPoints != null)
		{
			mainCamera.transform.position = cameraPoints[0].transform.position;
			// Unlike Talking1, the look target here does not depend on GameCode.
			mainCamera.transform.LookAt(cameraPoints[2].transform);
		}

		yield return new WaitForSeconds(0.5f);
		_backTalk.Play();
		yield return new WaitForSeconds(3.5f);
		canvasMessage.SetActive(true);
		Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0];
		Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1];

        Vocebulary voc = GetComponent<Vocebulary>();

		txtMess1.text = "";
		yield return new WaitForSeconds(0.25f);
		if (_currentLang == 1)
		{
			txtMess.text = voc.talk8Rus[0].ToString();
		}
		else if (_currentLang == 2)
		{
			txtMess.text = voc.talk8Esp[0].ToString();
		}
		else
		{
			txtMess.text = voc.talk8Eng[0].ToString();
		}

		yield return new WaitForSeconds(2.2f);
		pS.animControll.SetTrigger("StrutWalk");
		yield return new WaitForSeconds(1.45f);
		pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0.0f, 0.0f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(1.35f);

		txtMess.text = "";
		yield return new WaitForSeconds(0.25f);
		if (_currentLang == 1)
		{
			txtMess1.text = voc.talk8Rus[1].ToString();
		}
		else if (_currentLang == 2)
		{
			txtMess1.text = voc.talk8Esp[1].ToString();
		}
		else
		{
			txtMess1.text = voc.talk8Eng[1].ToString();
		}
		yield return new WaitForSeconds(5.0f);

		pS.animControll.SetTrigger("TalkOne");

		txtMess1.text = "";
		yield return new WaitForSeconds(0.25f);
		if (_currentLang == 1)
		{
			txtMess.text = voc.talk8Rus[2].ToString();
		}
		else if (_currentLang == 2)
		{
			txtMess.text = voc.talk8Esp[2].ToString();
		}
		else
		{
			txtMess.text = voc.talk8Eng[2].ToString();
		}
		yield return new WaitForSeconds(2.45f);
		pS.animControll.SetTrigger("TalkOne");

		yield return new WaitForSeconds(2.55f);

		txtMess.text = "";
		yield return new WaitForSeconds(0.25f);
		if (_currentLang == 1)
		{
			txtMess1.text = voc.talk8Rus[3].ToString();
		}
		else if (_currentLang == 2)
		{
			txtMess1.text = voc.talk8Esp[3].ToString();
		}
		else
		{
			txtMess1.text = voc.talk8Eng[3].ToString();
		}
		pS.animControll.SetTrigger("TalkTwo");
		yield return new WaitForSeconds(4.5f);

		txtMess1.text = "";
		yield return new WaitForSeconds(0.25f);
		if (_currentLang == 1)
		{
			txtMess.text = voc.talk8Rus[4].ToString();
		}
		else if (_currentLang == 2)
		{
			txtMess.text = voc.talk8Esp[4].ToString();
		}
		else
		{
			txtMess.text = voc.talk8Eng[4].ToString();
		}
		yield return new WaitForSeconds(2.5f);
		pS.animControll.SetTrigger("Idle");
		yield return new WaitForSeconds(2.0f);
		pS.transform.LookAt(startPos);
		yield return new WaitForSeconds(0.4f);
		pS.animControll.SetTrigger("StrutWalk");
		pS.animControll.speed = 1.5f;
		yield return new WaitForSeconds(1.25f);

		txtMess.text = "";
		txtMess1.text = "";
		pS.animControll.speed = 1.0f;
		canvasMessage.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		cityLow.SetActive(true);
		player.transform.position = returnPoint.position;
		player.transform.rotation = returnPoint.rotation;
		pS.animControll.SetTrigger("Idle");
		house.SetActive(false);
		canvasGame.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		pS.SwitchCanvasControlCar(false);
		_backTalk.Stop();
		if (MainHero._IsCarControll == true)
		{
			_backActionCar.Play();
		}
		else
		{
			_backAction.Play();
		}

		pS.currentRunEnergy = 0.0f;
		yield return new WaitForSeconds(0.25f);
		// Waypoint 15 is set once the hero is back at returnPoint.
		SetNextWayPoint(15);
		yield return new WaitForSeconds(0.85f);
		pS.animControll.SetTrigger("Idle");

		yield return new WaitForSeconds(0.15f);
		// The ad comes only after the hero is back in the city, using the same
		// rewarded-then-interstitial choice as the prompts.
		if (_IsAdsDisabled == false)
		{
			if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
			{
				AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
			}
			else
			{

                AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			}
		}

		// The timestamp is set even when ads are disabled, and the coroutine ends 2.5 s later.
		MainHero.lastAppodealShow = (int)(Time.time + MainHero.additionalTime);
		yield return new WaitForSeconds(2.5f);
	}

}
