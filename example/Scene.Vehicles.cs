// The vehicles the hero can take (jobs D1-D9): a parked car, a bicycle, a moto, a boat bike and a
// tank, each a navigation copy (AutoMove, parked, ready to be taken) beside a drive copy that
// boarding switches on; and what they meet: water, a wall, a pole, the gas station and the garage.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public static partial class Scene
{
	static partial void AddVehicles()
	{
		Obj("WaypointTargetObject", Hero.cameraPoint.gameObject).transform.localPosition = new Vector3(0f, 2f, -4f);
		foreach (string button in new[] { "Forward", "Reverse", "Break", "CarExit" })
			Add<Image>(button, Hero.canvasControl).tag = "CarControl";
		Add<Image>("FireTank", Hero.canvasControl).tag = "TankControl";
		Hero.bikeCanvas = Obj("BikeCanvas", Hero.canvasControl);
		ETCJoystick pedals = Add<ETCJoystick>("JoystickBike", Hero.bikeCanvas);
		pedals.onMove.AddListener(Hero.MoveCycleCanvas);
		pedals.onMoveEnd.AddListener(() => Hero.CycleStop(true));
		Hero.controlHubScript = Obj("BikeControls", city).AddComponent<controlHub>();

		// The car: its drive copy has the engine, the fuel and the HUD speed text.
		GameObject root = Root("Car", new Vector3(40f, 0f, 15f), 90f);
		AutoMove car = Nav(root, new Vector3(2f, 1.5f, 4f));
		GameObject drive = Drive(root, "CarDrive", new Vector3(2f, 1.5f, 4f), car);
		Motor(drive, car);
		Add<DverMove>("CarDoor", drive);
		Game.carForBarrelVisible = car.gameObject;  // the pick-up for the barrel mission
		Game.carForBarrelDrive = drive;
		car.isCanCarryBarrel = car.isCanBlow = true;
		car.carFireNav = Obj("CarFire", car.gameObject);
		car.carFireNav.SetActive(false);
		car.lowPolyMesh = Add<MeshRenderer>("LowPoly", car.gameObject).gameObject;
		car.carMeshNav = Obj("Mesh", car.highPolyMesh);
		car.carMesh1Nav = Obj("Mesh1", car.highPolyMesh);
		car.carMesh2Nav = Obj("Mesh2", car.highPolyMesh);
		car.carMeshDrive = Obj("Mesh", drive);
		car.carMesh1Drive = Obj("Mesh1", drive);
		car.carMesh2Drive = Obj("Mesh2", drive);
		foreach (GameObject damaged in new[] { car.carMesh1Nav, car.carMesh2Nav, car.carMesh1Drive, car.carMesh2Drive })
			damaged.SetActive(false);
		AutoBoom boom = car.gameObject.AddComponent<AutoBoom>();
		GameObject[] parts = new GameObject[6];
		for (int i = 0; i < 6; i++)
			(parts[i] = Obj("Part" + i, car.highPolyMesh)).AddComponent<BoxCollider>().enabled = false;
		(boom.roof, boom.doorLeft, boom.doorRight, boom.hood, boom.body, boom.bumperB) = (parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
		boom.wheelList = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			boom.wheelList[i] = Add<AutoTurnBottom>("Wheel" + i, car.highPolyMesh).gameObject;
			boom.wheelList[i].AddComponent<CapsuleCollider>().enabled = false;
		}
		boom.driver = Obj("Driver", car.highPolyMesh);
		root.SetActive(true);

		// The bicycle: the physics plug-in's bike, one level deeper than its navigation copy.
		root = Root("Bike", new Vector3(60f, 0f, -10f), 0f);
		AutoMove bike = Nav(root, new Vector3(0.5f, 1f, 2f), 2);
		bike.isBike = true;
		bike.isBought = true;  // the shop's (E5), as each vehicle it sells
		Game.bikeDrive = bike._CarForDrive = Drive(Obj("BikeRig", root), "BikeDrive", new Vector3(0.5f, 1f, 2f), bike);
		Game.bikeVisible = bike.gameObject;
		bike._CarForDrive.AddComponent<bicycle_code>().outsideControls = Hero.controlHubScript;
		bike._CarForDrive.AddComponent<Cycle>().player = Hero;
		root.SetActive(true);

		(Game.motoVisible, Game.motoDrive) = Moto("Moto", 75f, "");

		// The boat bike: its model's animator plays the turns and the tricks.
		root = Root("BoatBike", new Vector3(90f, 0f, -10f), 0f);
		AutoMove boat = Nav(root, new Vector3(1f, 1f, 3f), 2);
		boat.isBoatBike = true;
		Game.boatBikeVisible = boat.gameObject;
		Game.boatBikeDrive = boat._CarForDrive = drive = Drive(root, "BoatBikeDrive", new Vector3(1f, 1f, 3f), boat);
		drive.AddComponent<AudioSource>();  // water loop
		drive.AddComponent<AudioSource>();  // water stop
		AutoMainShoufer shoufer = Motor(drive, boat);
		shoufer.isBoatBike = true;
		shoufer.startWaterFall = Add<ParticleSystem>("WaterTrail", drive);
		Add<Animator>("BoatBikeModel", drive);
		root.SetActive(true);

		// The tank: the shell (BigFire) sits in the barrel, whose -up is the turret's forward.
		root = Root("Tank", new Vector3(40f, 0f, -25f), 0f);
		AutoMove tank = Nav(root, new Vector3(3f, 2f, 6f));
		tank.isTank = true;
		drive = Drive(root, "TankDrive", new Vector3(3f, 2f, 6f), tank);
		drive.GetComponent<Rigidbody>().mass = 30000f;  // the shot's kick (an impulse of 3000) only rocks it
		Motor(drive, tank).isTank = true;
		GameObject turret = Obj("Turret", drive);
		GameObject barrel = Obj("Barrel", turret);
		barrel.transform.localPosition = new Vector3(0f, 0.5f, 3f);
		barrel.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		GameObject shell = Obj("Shell", barrel);
		shell.AddComponent<Rigidbody>();
		shell.AddComponent<BoxCollider>().size = new Vector3(0.3f, 3f, 0.3f);
		shell.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 6f);  // the blast
		foreach (BoxCollider c in shell.GetComponents<BoxCollider>())
			c.isTrigger = true;
		shell.AddComponent<AudioSource>();
		shell.AddComponent<AudioSource>();
		BigFire fire = shell.AddComponent<BigFire>();
		fire.tankBody = drive.GetComponent<Rigidbody>();
		fire.tankHeadObject = turret;
		fire.blowObject = Obj("Blast", barrel);
		fire.tankMuzzle = Obj("Muzzle", barrel);
		root.SetActive(true);

		// The shop's other vehicles (E5): the chopper, the pick-up and the roadster, parked like the moto and the car.
		(Game.motoChopVisible, Game.motoChopDrive) = Moto("MotoChop", 105f, "Chop");
		foreach (string name in new[] { "PickUp", "Lotus" })
		{
			root = Root(name, new Vector3(name == "PickUp" ? 120f : 135f, 0f, -10f), 0f);
			AutoMove parked = Nav(root, new Vector3(2f, 1.5f, 4f));
			parked.isBought = true;
			(parked.carFireNav = Obj(name + "Fire", parked.gameObject)).SetActive(false);
			drive = Drive(root, name + "Drive", new Vector3(2f, 1.5f, 4f), parked);
			Motor(drive, parked);
			if (name == "PickUp")
				(Game.pickUpVisible, Game.pickUpDrive) = (parked.gameObject, drive);
			else
				(Game.lotusVisible, Game.lotusDrive) = (parked.gameObject, drive);
			root.SetActive(true);
		}

		// What the vehicles meet, in a row north of the car (a left turn and then straight on).
		Zone("Water", new Vector3(180f, 0f, 120f), new Vector3(20f, 2f, 20f), false).layer = LayerMask.NameToLayer("Water");
		Zone("Wall", new Vector3(140f, 0f, 110f), new Vector3(20f, 4f, 1f), false).layer = LayerMask.NameToLayer("Building");
		Zone("PlaneGrass", new Vector3(180f, -2f, 100f), new Vector3(20f, 0.1f, 20f));  // the bank, for a bike in the water (Cycle)
		GameObject pole = Zone("Pole", new Vector3(40f, 0f, -19f), new Vector3(0.3f, 4f, 0.3f));
		pole.AddComponent<MeshRenderer>();
		pole.AddComponent<PillarFall>().rigidPole = Obj("PoleFallen", city);  // the falling pole's model
		PetroliumTake gas = Zone("GasStation", new Vector3(60f, 0f, 110f), new Vector3(20f, 3f, 4f)).AddComponent<PetroliumTake>();
		gas.gameScript = Game;
		gas.outPoint = Obj("GasStationOut", gas.gameObject).transform;
		gas.outPoint.localPosition = new Vector3(0f, 0f, 8f);

		// The garage that buys a car driven in (TalkingCar_1 with the boss, personForDialog3).
		GameObject door = Zone("CarGarage", new Vector3(100f, 0f, 110f), new Vector3(20f, 3f, 2f));
		door.AddComponent<AudioSource>();
		DverGoInside garage = door.AddComponent<DverGoInside>();
		garage.IsGarageDoor = true;
		garage.doorNumberInGameMission = 0;
		garage.controlScript = Game;
		garage.city = Obj("CityLow", city);
		garage.house = Obj("GarageHouse", city);
		garage.house.SetActive(false);
		garage.cameraPoints = garage.cameraPoints1 = new[] { Obj("GarageCamera", door).transform };
		Fill(garage, door);
		Game.personForDialog3 = Obj("Boss", garage.house);
		Add<Animator>("BossModel", Game.personForDialog3);
	}

	// For `show`: the vehicle the radar marks for the hero (and its icon), or the one he drives.
	public static string ShowVehicle()
	{
		if (Hero == null || Hero._CarGangedNav == null)
			return "";
		AutoMove nav = Hero._CarGangedNav.GetComponent<AutoMove>();
		AutoMainShoufer motor = Hero._CarGangedForDrive ? Hero._CarGangedForDrive.GetComponent<AutoMainShoufer>() : null;
		GameObject icon = new[] { Hero.iconBike, Hero.iconMoto, Hero.iconBoatBike, Hero.iconCar }.First(i => i.GetComponent<Image>().enabled || i == Hero.iconCar);
		return "vehicle: " + nav.name + (MainHero._IsCarControll ? " (driving)" : "") + ", health " + nav.currentCarHealth
			+ (motor ? ", fuel " + motor._fuelQuantity.ToString("0.##", CultureInfo.InvariantCulture) : "") + ", icon " + icon.name + "\n";
	}

	// A vehicle's root, built switched off so that its scripts wake with their references set.
	static GameObject Root(string name, Vector3 position, float heading)
	{
		GameObject root = Obj(name, city);
		root.transform.position = position;
		root.transform.rotation = Quaternion.Euler(0f, heading, 0f);
		root.SetActive(false);
		return root;
	}

	// The navigation copy: parked and ready to be taken, with its radar point, the five seat points
	// around it (3 is the driver's door) and the exit point.
	static AutoMove Nav(GameObject root, Vector3 size, int colliders = 1)
	{
		GameObject nav = Obj(root.name + "Nav", root);
		nav.layer = LayerMask.NameToLayer("Car");
		nav.AddComponent<Rigidbody>().isKinematic = true;
		for (int i = 0; i < colliders; i++)
			nav.AddComponent<BoxCollider>().size = size;
		nav.AddComponent<NavMeshAgent>();
		for (int i = 0; i < 5; i++)
			nav.AddComponent<AudioSource>();  // stop, beep, blow, strike, pass
		AutoMove move = nav.AddComponent<AutoMove>();
		move.positionPlayer = Hero.transform;
		move._IsReadyForGanged = true;
		move.carRadarPoint = Obj(root.name + "Radar", nav);
		move.carRadarPoint.tag = "CarRadarPoint";
		move.highPolyMesh = Add<MeshRenderer>(root.name + "HighPoly", nav).gameObject;  // what the scripts level on getting out
		float x = size.x / 2f + 1f, z = size.z / 2f + 1f;
		Vector3[] seats = { new Vector3(x, 0f, z), new Vector3(0f, 0f, z), new Vector3(-x, 0f, z), new Vector3(-x, 0f, 0.3f), new Vector3(-x, 0f, -z) };
		move.wayPointToThrowBarrelCarList = new Transform[5];  // the same ring, for the barrel
		for (int i = 0; i < 5; i++)
		{
			GameObject seat = Obj("SeatPoint" + i, nav);
			seat.tag = "WayPointToSeat";
			seat.transform.localPosition = seats[i];
			move.wayPointToThrowBarrelCarList[i] = seat.transform;
		}
		move._PointExitCar = Obj("ExitPoint", nav).transform;
		move._PointExitCar.localPosition = new Vector3(-x - 0.5f, 0f, 0.3f);
		return move;
	}

	// The drive copy, tagged as the player's: what the hero sits in, parented, while driving.
	// A moto: steered by the car joystick; the bars and the body lean on AutoMoveLeftRight.
	// Gives its navigation copy and its drive copy.
	static (GameObject, GameObject) Moto(string name, float x, string parts)
	{
		GameObject root = Root(name, new Vector3(x, 0f, -10f), 0f);
		AutoMove moto = Nav(root, new Vector3(0.6f, 1f, 2f), 2);
		moto.isMoto = true;
		moto.isBought = true;
		GameObject drive = Drive(root, name + "Drive", new Vector3(0.6f, 1f, 2f), moto);
		AutoMainShoufer shoufer = Motor(drive, moto);
		shoufer.isMoto = true;
		shoufer.TurnSteer = Obj(parts + "Steer", drive);
		shoufer.TurnBike = Obj(parts + "Frame", drive);
		root.SetActive(true);
		return (moto.gameObject, drive);
	}

	static GameObject Drive(GameObject parent, string name, Vector3 size, AutoMove nav)
	{
		GameObject drive = Obj(name, parent);
		drive.tag = "Player";
		drive.transform.position = nav.transform.position;
		drive.transform.rotation = nav.transform.rotation;
		drive.AddComponent<Rigidbody>().drag = 0.1f;
		drive.AddComponent<BoxCollider>().size = size;
		BoxCollider feel = drive.AddComponent<BoxCollider>();  // what it runs into: walls, water, people
		feel.size = size;
		feel.isTrigger = true;
		drive.AddComponent<AudioSource>();  // crash
		return drive;
	}

	static AutoMainShoufer Motor(GameObject drive, AutoMove nav)
	{
		drive.AddComponent<CarController>();
		drive.AddComponent<CarUserControl>();
		drive.AddComponent<CarAudio>();
		AutoMainShoufer shoufer = drive.AddComponent<AutoMainShoufer>();
		shoufer.carNavScript = nav;
		shoufer.door = Obj("Door", drive);
		shoufer.door.SetActive(false);
		shoufer.accidentParticles = Add<ParticleSystem>("Smoke", drive);
		if (!nav.isMoto && !nav.isTank)
			shoufer.carSppedText = Hero.carSppedText.GetComponent<Text>();  // the HUD shows it for the cars and the boat bike
		return shoufer;
	}

	static GameObject Zone(string name, Vector3 position, Vector3 size, bool trigger = true)
	{
		GameObject go = Obj(name, city);
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}
}
