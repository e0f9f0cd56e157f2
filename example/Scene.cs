// Builds the game's scene 0 in code, the way the scene the scripts were written for holds it:
// the game controller, the hero, the cameras, the HUD and menu canvases with their screens, the
// touch controls and the mission waypoints. Names, tags and layers are the ones the scripts look up.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static partial class Scene
{
	public static int GameCode = 2;     // the storyline (PlayManagment.GameCode), set by Program
	public const int WayPoints = 39;    // WayPtn1..39: mission steps 0..38
	public static readonly List<GameObject> Canvases = new List<GameObject>();  // what `show` prints
	public static readonly List<GameObject> Objects = new List<GameObject>();   // what `press` finds
	public static MainHero Hero;
	public static PlayManagment Game;
	static GameObject placeholders, city;

	// PlayManagment references whose absence the scripts test to choose a mode: no zombies; no
	// barrel, vehicles or traffic until the jobs that need them add them.
	static readonly string[] OptionalInGame = { "_zomb", "barrel", "bikeDrive", "bikeVisible", "boatBikeDrive", "boatBikeVisible",
		"motoDrive", "motoVisible", "motoChopDrive", "motoChopVisible", "pickUpDrive", "pickUpVisible", "lamborginiDrive",
		"lamborginiVisible", "lotusDrive", "lotusVisible", "carForBarrelDrive", "carForBarrelVisible",
		"trafficPeopleCont", "trafficCar", "trafficNotPeople" };

	public static void Build(int index)
	{
		Canvases.Clear();
		Objects.Clear();
		placeholders = Obj("Placeholders");
		city = Obj("City");
		MakeHero();        // first, so that MainHero's Start runs before the menu hides the hero
		MakeGameController();
		MakeCameras();
		MakeHud();
		MakeCanvases();
		MakeWayPoints();
		AddMenu();
		AddOnFoot();
		AddCity();
		AddVehicles();
		AddShops();
		AddInteriors();
		AddMap();
		Fill(Game, null, OptionalInGame);
		Fill(Game.GetComponent<Vocebulary>());
		Fill(Game.GetComponent<PropertyManagmentScript>());
		Fill(Hero);
		Fill(Hero.GetComponent<AutoScanner>());
		Fill(Hero.GetComponentInChildren<ScannerSearch>());
		Obj("SceneStart").AddComponent<SceneStart>();
	}

	// What each group of jobs adds to the scene, in Scene.<Group>.cs.
	static partial void AddMenu();
	static partial void AddOnFoot();
	static partial void AddCity();
	static partial void AddVehicles();
	static partial void AddShops();
	static partial void AddInteriors();
	static partial void AddMap();

	static void MakeHero()
	{
		GameObject hero = Obj("MainPlayer");
		hero.tag = "Player";
		hero.transform.position = new Vector3(5f, 0f, 5f);  // off the origin: a save at (0,0,0) counts as none
		Hero = hero.AddComponent<MainHero>();
		for (int i = 0; i < 25; i++)
			hero.AddComponent<AudioSource>();  // read by index
		hero.AddComponent<SphereCollider>().isTrigger = true;  // the strike sphere
		hero.AddComponent<BoxCollider>().size = new Vector3(0.3f, 1f, 0.3f);  // within the body capsule, which a car meets first
		hero.AddComponent<CapsuleCollider>().isTrigger = true;
		hero.AddComponent<Rigidbody>().drag = 5f;  // as the ground would: a push (a car's, a blow's) dies out
		hero.AddComponent<NavMeshAgent>().enabled = false;
		Hero.animControll = hero.AddComponent<Animator>();
		(Hero.bulletPosition = Obj("HeroMuzzle", hero)).transform.localPosition = new Vector3(0f, 1f, 0.5f);  // the gun in his hand, at arm's length
		AutoScanner carRadar = hero.AddComponent<AutoScanner>();
		Add<ParticleSystem>("Blood", hero);
		Add<ScannerSearch>("ScannerSearch", hero);
		Hero.radarCarCamera = carRadar.cameraRadar = Add<Camera>("RadarCarCamera", hero).gameObject;
	}

	static void MakeGameController()
	{
		GameObject gc = Obj("GameController");
		Game = gc.AddComponent<PlayManagment>();
		Game.enabled = false;  // starts last (SceneStart): the menu it opens hides the hero and the city
		Game.GameCode = GameCode;
		gc.AddComponent<Vocebulary>();
		PropertyManagmentScript property = gc.AddComponent<PropertyManagmentScript>();
		for (int i = 0; i < 7; i++)
			gc.AddComponent<AudioSource>();  // read by index
		Game.player = Hero.gameObject;
		Game.city = city;
		Hero.gameControllerScript = Game;
		property.playerScript = Hero;
		property._HouseList = Row("House", 9);         // one a line of houseList.txt
		property._VehicleList = Row("ShopVehicle", 6); // one a line of vehicleList.txt
	}

	static void MakeCameras()
	{
		GameObject point = Obj("CameraPoint");
		point.AddComponent<FollowTarget>().target = Hero.transform;
		GameObject cam = Obj("Camera", point);
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0f, 3f, -6f);
		Hero.mainCamera = cam.AddComponent<Camera>();
		cam.AddComponent<OpenDver>().mainCamera = Hero.mainCamera;
		Hero.cameraPoint = point.transform;
		Hero.GetComponentInChildren<ScannerSearch>().cameraWatchTransform = point.transform;
		Game.mainCamera = cam;
		Game.mapCamera = Add<Camera>("MapCamera", null).gameObject;
	}

	static void MakeHud()
	{
		GameObject hud = Canvas("CanvasGame");
		Game.canvasGame = hud;
		Hero.gameCanvas = Game.mainCamera.GetComponent<OpenDver>().gameCanvas = hud.GetComponent<RectTransform>();
		Hero.currentMoneyText = Add<Text>("MoneyText", hud);
		Hero.currentTimeText = Add<Text>("TimeText", hud);
		Hero.missionInfo = Add<Text>("MissionText", hud);
		Hero.healthSlider = Add<Slider>("HealthSlider", hud);
		Hero.sliderRun = Add<Image>("RunBar", hud);
		Hero.bulletText = Add<Text>("BulletText", hud);
		Hero.drugText = Add<Text>("StashText", hud);
		Hero.drugImg = Add<Image>("StashImage", hud);
		Hero.carSppedText = Add<Text>("CarSpeedText", hud).gameObject;
		Hero._CarFuelSlider = Obj("CarFuel", hud);
		Add<Slider>("FuelSlider", Hero._CarFuelSlider);
		Hero.pistolAim = Add<Image>("PistolAim", hud).gameObject;
		Hero.stars = Obj("Stars", hud);
		for (int i = 1; i <= 5; i++)
			Add<Image>("Star" + i, Hero.stars);
		Hero.canvasAlarm = Panel("CanvasAlarm", hud, "AlarmText");
		Hero.canvasAlarmFightClub = Panel("CanvasAlarmFightClub", hud, "AlarmText");
		Hero.textImageMessageHelp = Panel("MessageHelp", hud, "HelpText");
		MakeControls(Obj("CanvasControl", hud));
	}

	// The on-foot controls: one icon for each of MainHero's icon fields, the joysticks and the touch
	// pads, wired as the scene wires them to MainHero's handlers.
	static void MakeControls(GameObject control)
	{
		Hero.canvasControl = control;
		foreach (FieldInfo f in typeof(MainHero).GetFields())
			if (f.Name.StartsWith("icon"))
			{
				GameObject icon = Add<Image>(f.Name == "iconGarageCar" ? "GarageIcon" : f.Name.Substring(4) + "Icon", control).gameObject;
				icon.tag = "PersonControl";
				f.SetValue(Hero, icon);
			}
		Hero.joystickScript = Stick("Joystick", control, true);
		Hero.joystickShootScript = Stick("JoystickShoot", control, true);
		Hero.joystickCarScript = Stick("JoystickCar", control, false);
		Hero.touchPadStrikeScript = Pad("TouchPadStrike", control, true).gameObject;
		Hero.touchPadShootScript = Pad("TouchPadShoot", control, true).gameObject;
		Hero.touchPadBarrelTankScript = Pad("TouchPadTank", control, false);
	}

	static ETCJoystick Stick(string name, GameObject parent, bool onFoot)
	{
		ETCJoystick stick = Add<ETCJoystick>(name, parent);
		if (onFoot)
		{
			stick.isTurnAndMove = true;
			stick.tmSpeed = 6f;
			stick.onMove.AddListener(Hero.ActionHandler);
			stick.onMoveEnd.AddListener(Hero.CeaseMovePlayer);
		}
		return stick;
	}

	// A camera pad turns the camera point about the vertical.
	static ETCTouchPad Pad(string name, GameObject parent, bool camera)
	{
		ETCTouchPad pad = Add<ETCTouchPad>(name, parent);
		if (camera)
		{
			pad.axisX.directTransform = Hero.cameraPoint;
			pad.axisX.directAction = ETCAxis.DirectAction.Rotate;
			pad.axisX.axisInfluenced = ETCAxis.AxisInfluenced.Y;
			pad.axisX.speed = 90f;
			pad.onMove.AddListener(Hero.ActionPadHandler);
		}
		return pad;
	}

	// Every canvas of PlayManagment, with the screen script that sets its texts.
	static void MakeCanvases()
	{
		foreach (FieldInfo f in typeof(PlayManagment).GetFields())
			if (f.Name.StartsWith("canvas") && (UnityEngine.Object)f.GetValue(Game) == null)
				f.SetValue(Game, Canvas(char.ToUpper(f.Name[0]) + f.Name.Substring(1)));
		Screen<GameScreen>(Game.canvasMenu);
		Screen<DeleteScreen>(Game.canvasOptions);
		Screen<MenuScreen>(Game.canvasOptionsLang);
		Screen<AskScreen>(Game.canvasYesNo);
		Screen<ClinicTalk>(Game.canvasHospitalYesNo);
		Screen<FoodScreen>(Game.canvasPizzaYesNo);
		Screen<PetrolTalk>(Game.canvasGasStationYesNo);
		Screen<PurchaseScreen>(Game.canvasShop);
		Add<Text>("MessageText", Game.canvasMessage);
		Add<Text>("MessageName", Game.canvasMessage);
		Add<Text>("ArrestStash", Game.canvasArrest);
		Add<Text>("ArrestMoney", Game.canvasArrest);
		Hero.canvasGameOver = Game.canvasGameOver;
	}

	static void MakeWayPoints()
	{
		GameObject[] doors = new GameObject[WayPoints];
		for (int n = 1; n <= WayPoints; n++)
		{
			GameObject point = Obj("WayPtn" + n);  // not under the city: the map finds them with the city off
			point.transform.position = new Vector3(10f * n, 0f, 30f);
			doors[n - 1] = Add<MeshRenderer>("ArrowFinalDoor" + n, point).gameObject;
			Add<MeshRenderer>("ArrowImage" + n, doors[n - 1]);
		}
		Game._lDoors = doors;
		Obj("TargetRadarPoint", city);
		Obj("CarRadarPoint", city);  // the radar's car marker, found by name (vehicles carry tagged ones)
		OpenDver arrows = Game.mainCamera.GetComponent<OpenDver>();
		arrows.targetFinalDoor = doors[0].GetComponent<Renderer>();
		arrows.targetArrowImage = doors[0].transform.GetChild(0).GetComponent<Renderer>();
	}

	// A UI object (under a canvas, or holding a UI component) gets a RectTransform, as in the engine.
	static GameObject Obj(string name, GameObject parent = null, bool ui = false)
	{
		GameObject go = ui || (parent != null && parent.transform is RectTransform) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		Objects.Add(go);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent, typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(typeof(T))).AddComponent<T>();
	}

	static GameObject Canvas(string name)
	{
		GameObject canvas = Add<Image>(name, null).gameObject;
		Canvases.Add(canvas);
		return canvas;
	}

	static GameObject Panel(string name, GameObject parent, string text)
	{
		GameObject panel = Add<Image>(name, parent).gameObject;
		Add<Text>(text, panel);
		return panel;
	}

	static void Screen<T>(GameObject canvas) where T : Component
	{
		Fill(canvas.AddComponent<T>(), canvas);
	}

	// Name1..NameN under the city, switched off.
	static GameObject[] Row(string name, int count)
	{
		GameObject[] row = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			row[i] = Obj(name + (i + 1), city);
			row[i].SetActive(false);
		}
		return row;
	}

	// Gives each inspector reference of c that the scene leaves unassigned a blank placeholder of
	// its type, as missing art: an empty array or string, a blank object or component (under
	// "Placeholders", or under `under`), a blank asset. A script's placeholder (not the engine's)
	// sits on an inactive object, so it does not run. The fields named in keep stay empty.
	static void Fill(Component c, GameObject under = null, params string[] keep)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(c);
			if ((v is UnityEngine.Object o ? o != null : v != null) || f.IsDefined(typeof(HideInInspector)) || Array.IndexOf(keep, f.Name) >= 0)
				continue;
			Type t = f.FieldType;
			if (t.IsArray)
				v = Array.CreateInstance(t.GetElementType(), 0);
			else if (t == typeof(string))
				v = "";
			else if (t == typeof(GameObject))
				v = Obj(f.Name, under ?? placeholders);
			else if (t == typeof(Transform))
				v = Obj(f.Name, under ?? placeholders).transform;
			else if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = Obj(f.Name, under ?? placeholders, typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(t));
				go.SetActive(t.Assembly == typeof(GameObject).Assembly);
				v = go.AddComponent(t);
			}
			else if (t == typeof(Material))
				v = new Material(Shader.Find("Standard"));
			else if (t == typeof(Texture2D))
				v = new Texture2D(8, 8);
			else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
				v = Activator.CreateInstance(t, true);
			else
				continue;
			f.SetValue(c, v);
		}
	}
}

// The scene's last script: every other script of the scene has started in the first frame when
// its Start lets the game controller start, which hides what the menu covers.
public class SceneStart : MonoBehaviour
{
	void Start()
	{
		Scene.Game.enabled = true;
	}
}
