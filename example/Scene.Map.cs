// The map, the developer's vehicle button and its car (jobs G1, G3), and the two other scenes the example offers
// by name (--scene): the house image download tool (testDB, job G2) and the tutorial scripts (G4).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scene
{
	public static ETCTouchPad MapPad;  // the map's pan pad, moved by `pad` while the map is open

	// The map canvas (MapScreen, the pinch zoom), its camera looking down on the city, the vehicles,
	// the barrel and the places of the scene for its transforms, and the info bubble: background,
	// then an icon and a text for each code.
	static partial void AddMap()
	{
		GameObject canvas = Game.canvasMap;
		MapScreen map = canvas.AddComponent<MapScreen>();
		map.cameraMap = Game.mapCamera;
		Game.mapCamera.transform.position = new Vector3(0f, 120f, 0f);
		Game.mapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);  // looks down on the city
		map.playerTransform = Hero.transform;
		map.houseListLocations = Game.GetComponent<PropertyManagmentScript>()._HouseList.Select(h => h.transform).ToArray();
		(map.bikeTransform, map.SkiJetTransform, map.BarrelTransform, map.PickUpTruckTransform) =
			(Place(Game.bikeVisible), Place(Game.boatBikeVisible), Place(Game.barrel), Place(Game.carForBarrelVisible));
		// The places of the buttons: the tank, the lab the barrel goes to (the garage behind door 35), the car garage,
		// the gym's and the fight club's doors, Tuco's (the briefcase handover, door 31) and the dealer's.
		(map.TankTransform, map.LaboratoryTransform, map.GarageCarTransform, map.MmaGymTransform, map.MmaFightClubTransform, map.tucoSalamancaTransform, map.dealer2Transform) =
			(Place("TankNav"), Place("Garage"), Place("CarGarage"), Place("GymDoor"), Place("FightClubDoor"), Place("Door31"), Place("DealerDoor"));
		map.messageBack = Add<Image>("MessageBack", canvas).gameObject;
		for (int i = 1; i <= 9; i++)
			Add<Image>("BubbleIcon" + i, map.messageBack);
		for (int i = 1; i <= 9; i++)
			Add<Text>("BubbleText" + i, map.messageBack);
		Fill(map, canvas);

		MapPad = Add<ETCTouchPad>("MapTouchPad", canvas);
		MapPad.axisX.directTransform = MapPad.axisY.directTransform = Game.mapCamera.transform;
		MapPad.axisY.axisInfluenced = ETCAxis.AxisInfluenced.Y;  // the camera's up is the city's north
		MapPad.axisX.speed = MapPad.axisY.speed = 100f;
		MapPad.onMove.AddListener(v => map.MoveCamera());
		MapPad.onMoveEnd.AddListener(map.MoveCamera);
		ChangeFarOnMap pinch = canvas.AddComponent<ChangeFarOnMap>();
		pinch.cameraMap = Game.mapCamera.GetComponent<Camera>();
		pinch.touchPad = MapPad.gameObject;
		pinch.scriptLang = map;

		// The sports car the developer's button brings first (its count starts at 4), parked as the vehicles are.
		GameObject root = Root("Lamborgini", new Vector3(150f, 0f, 100f), 0f);
		AutoMove car = Nav(root, new Vector3(2f, 1.2f, 4.5f));
		car.isBought = true;
		Game.lamborginiVisible = car.gameObject;
		(car.carFireNav = Obj("CarFire", car.gameObject)).SetActive(false);
		Motor(Game.lamborginiDrive = Drive(root, "LamborginiDrive", new Vector3(2f, 1.2f, 4.5f), car), car);
		root.SetActive(true);
		TestScript test = Obj("DeveloperTest").AddComponent<TestScript>();
		test.gameControl = Game;
		test.playerScript = Hero;
	}

	static Transform Place(GameObject g)
	{
		return g ? g.transform : null;
	}

	static Transform Place(string name)
	{
		return Objects.Find(g => g.name == name).transform;
	}

	// The scene builder for --scene.
	public static Action<int> Named(string name)
	{
		return name == "tutorial" ? Tutorial : name == "db" ? Download : Build;
	}

	static void NewScene()
	{
		Canvases.Clear();
		Objects.Clear();
		Hero = null;
		Game = null;
		player = null;
	}

	// testDB on its own: the download canvas it shows while images are missing.
	static void Download(int index)
	{
		NewScene();
		GameObject canvas = Canvas("CanvasDownload");
		canvas.SetActive(false);
		testDB db = Obj("TestDB").AddComponent<testDB>();
		db.canvasDownload = canvas;
		db.sliderDownload = Add<Slider>("SliderDownload", canvas);
		db.textDownload = Add<Text>("TextDownload", canvas);
	}

	static Transform player, walker;
	static LineRenderer gunLine;
	static Inventory inventory;
	static UICircle circle;

	// The tutorial scripts, each on its own object, over a floor seen from above (the screen's middle
	// is the floor's origin, 50 pixels a unit): the player who moves by the axes, aims at the mouse and shoots with
	// Fire1 at a target, a walker who goes where the floor is clicked, enemies spawned while the game
	// over screen is off, who chase the player, an inventory, a bundle loader, a reaction and a circle.
	static void Tutorial(int index)
	{
		NewScene();
		// The bundle LoadFromFileExample reads from dataPath (the Assets of the engine's working folder): made in the
		// run's data folder, which this scene starts in (Host goes back after the first frames).
		AssetServer.Bundle(Path.Combine(Application.persistentDataPath, "Assets"), "AssetBundles/AssetBundles", 0, "MyObject");
		Directory.SetCurrentDirectory(Application.persistentDataPath);
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 20f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Camera view = cam.AddComponent<Camera>();
		view.orthographic = true;
		view.orthographicSize = 10.8f;  // 50 pixels a unit
		Block("Floor", "Floor", new Vector3(0f, -0.05f, 0f), new Vector3(100f, 0.1f, 100f));
		Block("Target", "Shootable", new Vector3(0f, 0.5f, 5f), Vector3.one);

		GameObject p = Obj("Player");
		player = p.transform;
		p.tag = "Player";
		p.AddComponent<Animator>();
		p.AddComponent<Rigidbody>();
		p.AddComponent<BoxCollider>();
		p.AddComponent<EntityGameMovement>();
		GameObject gun = Obj("GunBarrelEnd", p);
		gun.transform.localPosition = new Vector3(0f, 0.5f, 0.5f);
		gun.AddComponent<ParticleSystem>();
		gunLine = gun.AddComponent<LineRenderer>();
		gun.AddComponent<AudioSource>();
		gun.AddComponent<Light>();
		gun.AddComponent<EntityShooting>();

		GameObject w = Obj("Walker");
		walker = w.transform;
		walker.position = new Vector3(-5f, 0f, 0f);
		EnMovement move = w.AddComponent<EnMovement>();
		move.animator = w.AddComponent<Animator>();
		move.agent = w.AddComponent<NavMeshAgent>();

		GameObject prefabs = Obj("Prefabs");
		prefabs.SetActive(false);
		GameObject enemy = Block("Enemy", "Shootable", Vector3.zero, Vector3.one);
		enemy.transform.SetParent(prefabs.transform);
		enemy.AddComponent<EnemyAI>().Speed = 3f;
		enemy.AddComponent<EnemyHealth>();
		enemy.AddComponent<EntireObjectMovement>();
		EntityManager manager = Obj("EnemyManager").AddComponent<EntityManager>();
		manager.enemy = enemy;
		manager.playerHealth = Obj("PlayerHealth");  // active while the player lives
		manager.spawnPoints = new[] { Obj("SpawnPoint1").transform, Obj("SpawnPoint2").transform };
		manager.spawnPoints[0].position = new Vector3(15f, 0f, 15f);
		manager.spawnPoints[1].position = new Vector3(-15f, 0f, 15f);

		inventory = Obj("Inventory").AddComponent<Inventory>();
		for (int i = 0; i < Inventory.numItemSlots; i++)
			inventory.itemImages[i] = Add<Image>("ItemImage" + (i + 1), inventory.gameObject).gameObject;
		Obj("Key");
		Obj("Coin");
		Obj("BundleLoader").AddComponent<LoadFromFileExample>();
		Obj("Reaction").AddComponent<EReaction>();
		circle = Add<UICircle>("Circle", Canvas("CanvasTutorial"));
		circle.fillPercent = 25;
	}

	static GameObject Block(string name, string layer, Vector3 at, Vector3 size)
	{
		GameObject go = Obj(name);
		go.layer = LayerMask.NameToLayer(layer);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	// A mouse press on the floor is the walker's ground click, as the floor's pointer-click event sends it.
	public static void ClickFloor(Vector2 screen)
	{
		if (walker != null && Physics.Raycast(Camera.main.ScreenPointToRay(screen), out RaycastHit hit, 100f, LayerMask.GetMask("Floor")))
			walker.GetComponent<EnMovement>().OnGroundClick(new PointerEventData(EventSystem.current)
				{ position = screen, pointerCurrentRaycast = new RaycastResult { gameObject = hit.collider.gameObject, worldPosition = hit.point } });
	}

	// For `show`: the map camera while the map is open; the tutorial scene's state.
	public static string ShowMore()
	{
		if (Game != null && Game.canvasMap.activeInHierarchy)
			return "map: camera at " + Xz(Game.mapCamera.transform.position) + ", view " + Dec(Game.mapCamera.GetComponent<Camera>().fieldOfView) + "\n";
		if (player == null)
			return "";
		EnemyAI[] enemies = UnityEngine.Object.FindObjectsOfType<EnemyAI>();
		return "Player: at " + Xz(player.position) + ", facing " + Dec(player.eulerAngles.y) + ", walking " + player.GetComponent<Animator>().GetBool("IsWalking") + "\n"
			+ "Gun: " + (gunLine.GetComponent<AudioSource>().isPlaying ? "last shot to " + Xz(gunLine.GetPosition(1)) : "not fired") + "\n"
			+ "Walker: at " + Xz(walker.position) + "\n"
			+ "Enemies: " + enemies.Length + (enemies.Length > 0 ? ", nearest " + Dec(enemies.Min(e => Vector3.Distance(e.transform.position, player.position))) + " from the player" : "") + "\n"
			+ "Inventory: " + string.Join(", ", inventory.items.Select(i => i == null ? "-" : i.name)) + "\n"
			+ "Circle: " + circle.fillPercent + "%, " + circle.vertices.Count + " vertices\n";
	}

	static string Xz(Vector3 v)
	{
		return "(" + Dec(v.x) + ", " + Dec(v.z) + ")";
	}

	static string Dec(float f)
	{
		return ((float)Math.Round(f, 1) + 0f).ToString("0.#", CultureInfo.InvariantCulture);  // no "-0"
	}
}
