/*
 * Keeps the player's game state in static fields on MainHero and this class, and saves that state
 * as a single record. SetGameOver and SetArrested reset most of those statics to defaults, then
 * reach this component on the object named "GameController" to save. Start sets the starting
 * weapon loadout, hides the dialog phones, money and person props, and takes audio sources by
 * their index on this object. It then calls LoadGame and shows the start canvas when LoadGame
 * returns false. SaveGame copies each parked vehicle's visible pose onto its drive object, then
 * writes the hero's values and every assigned object's position and rotation into one Hero entry
 * in StoreScene.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PlayManagment : MonoBehaviour {

	/// <summary>
	/// Static, so the flag is shared by every instance of this class and kept across scene loads.
	/// SetGameOver sets it, and SaveGame stores it as _isGameOver.
	/// </summary>
	public static bool IsGameOver = false;
	public GameObject player;
	public GameObject city;
	public GameObject cityMap;

	public GameObject canvasGame;
	public GameObject canvasMenu;
	public GameObject canvasMessage;
	public GameObject canvasOptions;
	public GameObject canvasOptionsLang;
	public GameObject canvasYesNo;
	public GameObject canvasGameOver;
	public GameObject canvasMap;
	public GameObject canvasHospitalYesNo;
	public GameObject canvasPizzaYesNo;
	public GameObject canvasGasStationYesNo;
	public GameObject canvasShop;
	public GameObject canvasShopHouse;
	public GameObject canvasShopHouseDescription;
	public GameObject canvasShopClothesDescription;
	public GameObject canvasShopGunDescription;
	public GameObject canvasShopLaboratoryDescription;
	public GameObject canvasShopVehicleDescription;
	public GameObject canvasBuy;
	public GameObject canvasShadow;
	public GameObject canvasArrest;
	public GameObject canvasGym;
	public GameObject canvasFightClub;
	public GameObject canvasWalkPropertyHouse;
	public GameObject canvasWalkPropertyLaboratory;
	public GameObject canvasDealer2;

	// language settings
	public static int _currentLang = 0;
	/// <summary>
	/// Start fills these from this object's AudioSource components by position in the component
	/// list, so the order of those components in the editor matters.
	/// </summary>
	[HideInInspector] public AudioSource _backAction;
	[HideInInspector] public AudioSource _backActionCar;
	[HideInInspector] public AudioSource _backTalk;
	[HideInInspector] public AudioSource _backTalk1;
	[HideInInspector] public AudioSource _arrestAudio;
	[HideInInspector] public AudioSource _bonusAudio;
	[HideInInspector] public AudioSource _noMoneyLaugh;

	// in game start
	public static int _currentWayPoint = 0;
	public GameObject mainCamera;
	public GameObject mapCamera;
	public GameObject mapCurrentLocation;
	public GameObject mapAimLocation;
	public Transform startPoint;
	public GameObject _zomb;
	/// <summary>
	/// Start sets this to true exactly when _zomb is assigned. When it is true, Start does not
	/// fetch the arrest and laugh sources at indexes 4 and 5.
	/// </summary>
	public static bool _IsZombieGame = false;
	public static bool _IsAdsDisabled = false;

public GameObject personForDialod;
public GameObject personForDialog2;	
public GameObject personForDialog3;	
	
public Transform pointStartAfterArrest;	
public DverGoInside policeArrestDoor;
public GameObject policeArrestBackDoor;

/// <summary>
/// SaveGame writes this only when GameCode is 2.
/// </summary>
int stashesQuantityForLastMission;		// quntity of stashes at the end of mission 2 for mission 5
	
/// <summary>
/// Each vehicle comes as a Drive and Visible pair. When the hero is not in car control, SaveGame
/// copies the Visible object's transform onto the Drive object and then saves the Drive object's
/// pose.
/// </summary>
public GameObject bikeDrive;	// when disabled
public GameObject bikeVisible;	// when enabled
public GameObject boatBikeDrive;	// when disabled
public GameObject boatBikeVisible;	// when enabled
public GameObject motoDrive;	// when disabled
public GameObject motoVisible;	// when enabled
public GameObject motoChopDrive;	// when disabled
public GameObject motoChopVisible;	// when enabled
public GameObject pickUpDrive;	// when disabled
public GameObject pickUpVisible;	// when enabled
public GameObject lamborginiDrive;	// when disabled
public GameObject lamborginiVisible;	// when enabled
public GameObject lotusDrive;	// when disabled
public GameObject lotusVisible;	// when enabled
public GameObject barrel;
public GameObject carForBarrelDrive;	// when disabled
public GameObject carForBarrelVisible;	// when enabled

public PassBySet trafficPeopleCont;
public AutoFillOnRoad trafficCar;
public GameObject trafficNotPeople;


	// for dialogs 
	public GameObject phonePlayer;
	public GameObject phoneLiam;
	public GameObject moneyPlayer;
	public GameObject moneyLiam;

	private ShopHouseListClick _ShopHouseListClick;

	private ShopClothesScript _ShopClothesScript;

	private ShopGunScript _ShopGunScript;

	private ShopLaboratoryScript _ShopLaboratoryScript;

	private VehicleShopScript _VehicleShopScript;

	/// <summary>
	/// Static, so the selected buy category is shared by all instances.
	/// </summary>
	private static int BuyCanvasType = 0;	// 0 - house, 1 - clothes, 2 - gun, 3 - vehicle, 4 - laboratory

	private bool isArrested = false;

	// doors
    public  GameObject[] _lDoors;
	
	
	public GameObject missionPistolMarketCollider;

	public GameObject missionCarCollider2;
	public GameObject carMission2;

	public GameObject missionHughJones;
	
	private DverGoInside gymDoor;

	/// <summary>
	/// A value of 2 makes SaveGame also store the stash count and the mission stash quantity.
	/// </summary>
	public int GameCode = 1;		// to identify the game to swith off unnecessary scripts

	/// <summary>
	/// Resets the waypoint, money, stash, health, police stars, timer, bullets, bat and pistol,
	/// vehicle and carry flags, and strength stats to fixed defaults. It also clears the clothes
	/// choice. The rifle, the automatic and the machine-gun ammo are not changed here.
	/// </summary>
	public static void SetGameOver(bool needSave) {
		PlayManagment._currentWayPoint = 0;
		PlayManagment.IsGameOver = true;
		MainHero.currentMoney = 0;	// for default
		MainHero.currentStash = 0;
		MainHero._LifePoints = 100;	// for default
		MainHero._DangerPolice = 0;	// for default
		MainHero.additionalTime = 0;
		MainHero.currentBullets = 8;	// for default
		// This sets rifle ammo to 8, while Start gives 20 at scene start.
		MainHero.currentBulletsRifle = 8;
		PopulationMove._CountStrikedByHandMan = 0;
		MainHero._IsGotBat = false;
		MainHero._IsGotPistol = false;
		MainHero._WeaponState = 0;
		MainHero.IsOnBike = false;
		MainHero.IsOnBoatBike = false;
		MainHero.IsOnMoto = false;
		MainHero._IsBarrelHand = false;
		MainHero._IsBarrelInCar = false;
		MainHero._IsBriefCaseInHand =false;
		MainHero.IsInWater = false;
		MainHero.IsInKnockout = false;
		MainHero.currentStrikePower = 5;	// for default
		MainHero.currentRunPower = 10;	// for default
		ShopClothesScript.clothesForPlayer = 0;
		// Saving needs an active object named "GameController" that has this component, or the
		// chained call fails. Passing false records the save as not arrested, and because
		// IsGameOver was set just above, the save records the game as over.
		if (needSave == true) {
			GameObject.Find("GameController").GetComponent<PlayManagment>().SaveGame(false);
		}
	}

	/// <summary>
	/// Clears health, stars, all four weapon flags and ammo, but keeps money, stash, position and
	/// waypoint. It then saves with the arrested flag set to true.
	/// </summary>
	public static void SetArrested() {		// delete all weapons and set 100 health
		MainHero._LifePoints = 100;	// for default
		MainHero._DangerPolice = 0;	// for default
		MainHero.currentBullets = 8;	// for default
		MainHero.currentBulletsRifle = 8;
		PopulationMove._CountStrikedByHandMan = 0;
		MainHero._IsGotBat = false;
		MainHero._IsGotPistol = false;
		MainHero._IsGotRifle = false;
		MainHero._HaveAutomat = false;
		MainHero._WeaponState = 0;
		// Uses the same "GameController" lookup as SetGameOver, so the same precondition applies.
		GameObject.Find("GameController").GetComponent<PlayManagment>().SaveGame(true);
	}

	
	// Use this for initialization
	void Start () {

		
		// Both branches give the same empty weapon set and the same ammo (8, 20 and 80). Only the
		// zombie flag differs.
		if (_zomb != null) {
			_IsZombieGame = true;
			MainHero._IsGotBat = false;
			MainHero._IsGotPistol = false;
			MainHero._IsGotRifle = false;
			MainHero._HaveAutomat = false;
			MainHero.currentBullets = 8;	// for default
			MainHero.currentBulletsRifle = 20;	// for default
			MainHero.currentBulletsMachineGan = 80;	// for default
		} else {
			_IsZombieGame = false;
			MainHero._IsGotBat = false;
			MainHero._IsGotPistol = false;
			MainHero._IsGotRifle = false;
			MainHero._HaveAutomat = false;
			MainHero.currentBullets = 8;	// for default
			MainHero.currentBulletsRifle = 20;	// for default
			MainHero.currentBulletsMachineGan = 80;	// for default
		}

		// phoneLiam is used only under the check on phonePlayer, so both must be assigned
		// together. The same holds for moneyLiam under moneyPlayer.
		if (phonePlayer)
		{
			phonePlayer.SetActive(false);
			phoneLiam.SetActive(false);
		}

		if (moneyPlayer)
		{
			moneyPlayer.SetActive(false);
			moneyLiam.SetActive(false);
		}

		// Expects the AudioSources in order: action, talk, talk1, car, arrest, laugh, bonus. At
		// least 4 are needed, 6 in a non-zombie game, and 7 when canvasBuy is assigned. Fewer than
		// that throws an index error.
		_backAction = GetComponents<AudioSource>()[0];
		_backTalk = GetComponents<AudioSource>()[1];
		_backTalk1 = GetComponents<AudioSource>()[2];
		_backActionCar = GetComponents<AudioSource>()[3];
		if (_IsZombieGame == false) {
			_arrestAudio = GetComponents<AudioSource>()[4];
			_noMoneyLaugh = GetComponents<AudioSource>()[5];
		}
		if (canvasBuy) {
			_bonusAudio = GetComponents<AudioSource>()[6];
		}

		if (personForDialod) {
			personForDialod.SetActive(false);
		}
		if (personForDialog2) {
			personForDialog2.SetActive(false);
		}
		if (personForDialog3) {
			personForDialog3.SetActive(false);
		}
		// загружаем данные из памяти
		if (LoadGame() == false) {
			// если нет сохраненных данных, то вызываем канвас 
			ClickStartCanvas();
		}
 
	}


	/// <summary>
	/// Clears the saved list first, so StoreScene only ever holds this one "game" entry and each
	/// call overwrites the previous save.
	/// </summary>
	public void SaveGame(bool _IsArrested) {
		// задаем контентный объект
		StoreScene.savedGames.Clear();

		// добавляем новый элемент
		Hero _hero = new Hero();
		// делаем заполнение элементов
		_hero.name = "game";
		// The waypoint is stored as the level number.
		_hero._levelNumber = _currentWayPoint;
		_hero._moneyCount = MainHero.currentMoney;
		// In other GameCode values the stash fields stay at whatever a new Hero holds.
		if (GameCode == 2) {
			_hero._stashCount = MainHero.currentStash;
			_hero._stashCountMission = stashesQuantityForLastMission;
		}
		_hero._bulletCount = MainHero.currentBullets;
		_hero._bulletCountRifle = MainHero.currentBulletsRifle;
		_hero._health = MainHero._LifePoints;
		_hero._isGameOver = IsGameOver;
		_hero._currentStar = MainHero._DangerPolice;
		// Stores the sum of the carried time and Time.time, the seconds since the application
		// started. For example, 120 carried plus 30.5 gives 150.5.
		_hero._additionalTime = MainHero.additionalTime + Time.time;
		_hero._IsGotBat = MainHero._IsGotBat;
		_hero._IsGotPistol = MainHero._IsGotPistol;
		_hero._currentLang = _currentLang;
		_hero._IsAdsDisabled = _IsAdsDisabled;
		// Comes from the parameter: true from SetArrested, false from SetGameOver.
		_hero._IsArrested = _IsArrested;
		_hero._x = player.transform.position.x;
		_hero._y = player.transform.position.y;
		_hero._z = player.transform.position.z;	
		// These are the raw quaternion components, not Euler angles, so all four x, y, z and w are
		// needed to rebuild the rotation.
		_hero._xRot = player.transform.rotation.x;
	    _hero._yRot = player.transform.rotation.y;
        _hero._zRot = player.transform.rotation.z;
	    _hero._wRot = player.transform.rotation.w; 
		_hero._currentStrikePower = MainHero.currentStrikePower;
		_hero._currentRunPower = MainHero.currentRunPower;
		// save all vehicles pos and rotation
		if ((MainHero._IsCarControll == false) && (bikeVisible != null)) {      // save even if that situation is not visible
			bikeDrive.transform.position = bikeVisible.transform.position;
			bikeDrive.transform.rotation = bikeVisible.transform.rotation;
		}
		if ((MainHero._IsCarControll == false) && (motoVisible != null)) {      // save even if that situation is not visible
			motoDrive.transform.position = motoVisible.transform.position;
			motoDrive.transform.rotation = motoVisible.transform.rotation;
		}
		if ((MainHero._IsCarControll == false) && (motoChopVisible != null)) {      // save even if that situation is not visible
			motoChopDrive.transform.position = motoChopVisible.transform.position;
			motoChopDrive.transform.rotation = motoChopVisible.transform.rotation;
		}
		if ((MainHero._IsCarControll == false) && (pickUpVisible != null)) {      // save even if that situation is not visible
			pickUpDrive.transform.position = pickUpVisible.transform.position;
			pickUpDrive.transform.rotation = pickUpVisible.transform.rotation;
		}
		if ((MainHero._IsCarControll == false) && (lamborginiVisible != null)) {      // save even if that situation is not visible
			lamborginiDrive.transform.position = lamborginiVisible.transform.position;
			lamborginiDrive.transform.rotation = lamborginiVisible.transform.rotation;
		}
		if ((MainHero._IsCarControll == false) && (lotusVisible != null)) {      // save even if that situation is not visible
			lotusDrive.transform.position = lotusVisible.transform.position;
			lotusDrive.transform.rotation = lotusVisible.transform.rotation;
		}

		// Each vehicle block is written only when its drive object is assigned. An unassigned
		// vehicle leaves its fields at the Hero defaults.
		if (bikeDrive != null) {
			_hero._xBike = bikeDrive.transform.position.x;
			_hero._yBike = bikeDrive.transform.position.y;
			_hero._zBike = bikeDrive.transform.position.z;	
			_hero._xRotBike = bikeDrive.transform.rotation.x;
		    _hero._yRotBike = bikeDrive.transform.rotation.y;
	        _hero._zRotBike = bikeDrive.transform.rotation.z;
		    _hero._wRotBike = bikeDrive.transform.rotation.w; 
		}
		if (motoDrive != null) {
			_hero._xMoto = motoDrive.transform.position.x;
			_hero._yMoto = motoDrive.transform.position.y;
			_hero._zMoto = motoDrive.transform.position.z;	
			_hero._xRotMoto = motoDrive.transform.rotation.x;
		    _hero._yRotMoto = motoDrive.transform.rotation.y;
	        _hero._zRotMoto = motoDrive.transform.rotation.z;
		    _hero._wRotMoto = motoDrive.transform.rotation.w; 
		}
		if (motoChopDrive != null) {
			_hero._xMotoChop = motoChopDrive.transform.position.x;
			_hero._yMotoChop = motoChopDrive.transform.position.y;
			_hero._zMotoChop = motoChopDrive.transform.position.z;	
			_hero._xRotMotoChop = motoChopDrive.transform.rotation.x;
		    _hero._yRotMotoChop = motoChopDrive.transform.rotation.y;
	        _hero._zRotMotoChop = motoChopDrive.transform.rotation.z;
		    _hero._wRotMotoChop = motoChopDrive.transform.rotation.w; 
		}
		if (pickUpDrive != null) {
			_hero._xPickUp = pickUpDrive.transform.position.x;
			_hero._yPickUp = pickUpDrive.transform.position.y;
			_hero._zPickUp = pickUpDrive.transform.position.z;	
			_hero._xRotPickUp = pickUpDrive.transform.rotation.x;
		    _hero._yRotPickUp = pickUpDrive.transform.rotation.y;
	        _hero._zRotPickUp = pickUpDrive.transform.rotation.z;
		    _hero._wRotPickUp = pickUpDrive.transform.rotation.w; 
		}
		if (lamborginiDrive != null) {
			_hero._xLamborgini = lamborginiDrive.transform.position.x;
			_hero._yLamborgini = lamborginiDrive.transform.position.y;
			_hero._zLamborgini = lamborginiDrive.transform.position.z;	
			_hero._xRotLamborgini = lamborginiDrive.transform.rotation.x;
		    _hero._yRotLamborgini = lamborginiDrive.transform.rotation.y;
	        _hero._zRotLamborgini = lamborginiDrive.transform.rotation.z;
		    _hero._wRotLamborgini = lamborginiDrive.transform.rotation.w; 
		}
		if (lotusDrive != null) {
			_hero._xLotus = lotusDrive.transform.position.x;
			_hero._yLotus = lotusDrive.transform.position.y;
			_hero._zLotus = lotusDrive.transform.position.z;	
			_hero._xRotLotus = lotusDrive.transform.rotation.x;
		    _hero._yRotLotus = lotusDrive.transform.rotation.y;
	        _hero._zRotLotus = lotusDrive.transform.rotation.z;
		    _hero._wRotLotus = lotusDrive.transform.rotation.w; 
		}
        // save even if that situation is not visible
        if ((MainHero._IsCarControll == false) && (boatBikeVisible != null)) {
	        boatBikeDrive.transform.position = boatBikeVisible.transform.position;
		    boatBikeDrive.transform.rotation = boatBikeVisible.transform.rotation;
        }
		if (boatBikeDrive) {
			_hero._xBoatBike = boatBikeDrive.transform.position.x;
			_hero._yBoatBike = boatBikeDrive.transform.position.y;
			_hero._zBoatBike = boatBikeDrive.transform.position.z;	
			_hero._xRotBoatBike = boatBikeDrive.transform.rotation.x;
		    _hero._yRotBoatBike = boatBikeDrive.transform.rotation.y;
	        _hero._zRotBoatBike = boatBikeDrive.transform.rotation.z;
		    _hero._wRotBoatBike = boatBikeDrive.transform.rotation.w; 
		}
		// The barrel is saved from its own transform, with no visible or drive pair.
		if (barrel) {
			_hero._xBarrel = barrel.transform.position.x;
			_hero._yBarrel = barrel.transform.position.y;
			_hero._zBarrel = barrel.transform.position.z;	
			_hero._xRotBarrel = barrel.transform.rotation.x;
		    _hero._yRotBarrel = barrel.transform.rotation.y;
	        _hero._zRotBarrel = barrel.transform.rotation.z;
		    _hero._wRotBarrel = barrel.transform.rotation.w; 
		}
		// save even if that situation is not visible
		if ((MainHero._IsCarControll == false) && (carForBarrelVisible != null)) { 
			carForBarrelDrive.transform.position = carForBarrelVisible.transform.position;
			carForBarrelDrive.transform.rotation = carForBarrelVisible.transform.rotation;
        }
		if (carForBarrelDrive) {
			_hero._xCarBarrel = carForBarrelDrive.transform.position.x;
			_hero._yCarBarrel = carForBarrelDrive.transform.position.y;
			_hero._zCarBarrel = carForBarrelDrive.transform.position.z;	
			_hero._xRotCarBarrel = carForBarrelDrive.transform.rotation.x;
		    _hero._yRotCarBarrel = carForBarrelDrive.transform.rotation.y;
	        _hero._zRotCarBarrel = carForBarrelDrive.transform.rotation.z;
		    _hero._wRotCarBarrel = carForBarrelDrive.transform.rotation.w; 
		}
		// These flags let a load restore whether the hero was riding, swimming, carrying the
		// barrel or driving.
		_hero._isOnBike = MainHero.IsOnBike;
		_hero._isOnBoatBike = MainHero.IsOnBoatBike;
		_hero._isOnMoto = MainHero.IsOnMoto;
		_hero._isInWater = MainHero.IsInWater;
		_hero._IsBarrelInHand = MainHero._IsBarrelHand;
		_hero._IsBarrelInCar = MainHero._IsBarrelInCar;
		_hero._isCarController = MainHero._IsCarControll;
		// Adding the entry comes after Clear, so the list holds one element. StoreScene.Save then
		// writes it out.
		StoreScene.savedGames.Add (_hero);
		// сохраняем данные в файл
		StoreScene.Save ();
	}
}
