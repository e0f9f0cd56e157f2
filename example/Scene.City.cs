// What the city jobs (C1-C5) add to scene 0, west and south of the hero and out of his way: a
// crossing of four car lanes with the traffic (AutoFillOnRoad) and its car pool, a sidewalk loop with
// the pedestrian pool (PassBySet), a policeman standing by and an officer on patrol, the police cars
// of the wanted levels with their officers, the helicopter, and the police station an arrest ends at.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Vehicles.Car;

public static partial class Scene
{
	static partial void AddCity()
	{
		// Lanes 0 run north, 2 east; the two that leave the crossing start within 10 of both that end there.
		GameObject roads = Obj("Roads", city);
		Lane("NorthIn", roads, "WayPoint", 0, new Vector3(-28f, 0f, -150f), new Vector3(-28f, 0f, -45f));
		Lane("NorthOut", roads, "WayPoint", 0, new Vector3(-28f, 0f, -35f), new Vector3(-28f, 0f, 150f));
		Lane("EastIn", roads, "WayPoint", 2, new Vector3(-200f, 0f, -38f), new Vector3(-35f, 0f, -38f));
		StrightA eastOut = Lane("EastOut", roads, "WayPoint", 2, new Vector3(-25f, 0f, -38f), new Vector3(100f, 0f, -38f));
		GameObject walks = Obj("Sidewalks", city);
		Lane("WalkNorth", walks, "PeopleWayPoint", 0, new Vector3(-22f, 0f, -30f), new Vector3(-22f, 0f, 100f));
		Lane("WalkSouth", walks, "PeopleWayPoint", 2, new Vector3(-20f, 0f, 100f), new Vector3(-20f, 0f, -30f));

		GameObject people = Obj("TrafficPeople", city);
		PassBySet passBy = people.AddComponent<PassBySet>();
		passBy.walkLineParent = walks;
		passBy.peopleListParentConteiner = Obj("Pedestrians", people);
		for (int i = 1; i <= 4; i++)
		{
			PopulationMove man = Person("Pedestrian" + i, passBy.peopleListParentConteiner, new Vector3(-21f, 0f, -30f - 2f * i));
			man.isInTraffic = true;
			man.pointsForEscape = new Transform[0];
			man.highPolyMesh = man.GetComponentInChildren<MeshRenderer>().gameObject;
			man.lowPolyMesh = Add<MeshRenderer>("Pedestrian" + i + "Low", man.gameObject).gameObject;
		}

		GameObject cars = Obj("TrafficCars", city);
		AutoFillOnRoad traffic = cars.AddComponent<AutoFillOnRoad>();
		traffic.roadLineParent = roads;
		traffic.peopleListParentConteiner = passBy.peopleListParentConteiner;
		traffic.carListParentConteiner = Obj("CarPool", cars);
		for (int i = 1; i <= 3; i++)
			Car("Car" + i, traffic.carListParentConteiner, false, new Vector3(-100f - 10f * i, 0f, -100f));  // parked apart until pooled

		GameObject police = Obj("Police", city);
		PopulationMove policeman = Person("Policeman", police, new Vector3(32f, 0f, -20f));
		policeman.isPoliceMan = true;
		Arm(policeman.gameObject.AddComponent<CopMove>()).enabled = false;  // until a blow switches him
		Cop("PatrolCop", police, new Vector3(22f, 0f, -20f)).lineList = new[] { Lane("Patrol", police, "PeopleWayPoint", 0, new Vector3(22f, 0f, -20f), new Vector3(22f, 0f, -50f)).gameObject };
		Officers(Car("PoliceCar", traffic.carListParentConteiner, true, new Vector3(-100f, 0f, -100f)), police, 1);
		Hero.policeCarFirstAdditional = Officers(Car("PoliceCarFirst", police, true, new Vector3(60f, 0f, -80f)), police, 2).gameObject;
		Hero.policeCarAdditional = new[] { Officers(Car("PoliceCarA", police, true, new Vector3(-100f, 0f, 60f)), police, 1).gameObject,
			Officers(Car("PoliceCarB", police, true, new Vector3(60f, 0f, 100f)), police, 1).gameObject };
		// The extra police cars come by the road: put on it as the traffic puts its cars (SetCarOnRoadLine, which fills their
		// points), given now what their Starts would take (the agent, the lane's points).
		eastOut.pointList = eastOut.GetComponentsInChildren<AutoTarget>().Select(p => p.transform).ToArray();
		foreach (AutoMove car in police.GetComponentsInChildren<AutoMove>())
		{
			car.nav = car.GetComponent<NavMeshAgent>();
			car.SetCarOnRoadLine(eastOut, null);
		}
		Hero.policeCarFirstAdditional.SetActive(false);  // until the wanted level calls them
		foreach (GameObject car in Hero.policeCarAdditional)
			car.SetActive(false);

		Vertolet helicopter = Obj("Helicopter", city).AddComponent<Vertolet>();
		helicopter.transform.position = new Vector3(20f, 30f, 40f);
		helicopter.speed = 100f;  // it moves one frame's step every 0.2 s: 10 units a second here
		helicopter.gameObject.AddComponent<AudioSource>();  // shot
		helicopter.gameObject.AddComponent<AudioSource>();  // rotor
		helicopter.destinationPlayer = Hero.transform;
		helicopter.pS = Hero;
		helicopter.shootFire = Obj("HelicopterFire", helicopter.gameObject);
		helicopter.bullet = helicopter.bulletPosition = Obj("HelicopterGun", helicopter.gameObject);
		Hero.helicopter = helicopter.gameObject;

		GameObject station = Obj("PoliceStation", city);
		station.transform.position = new Vector3(30f, 0f, -10f);
		Game.policeArrestBackDoor = Obj("PoliceBackDoor", station);
		Game.policeArrestBackDoor.SetActive(false);
		Game.policeArrestDoor = Trigger("PoliceDoor", station, "Untagged", Vector3.zero, Vector3.one).AddComponent<DverGoInside>();
		Game.policeArrestDoor.gameObject.AddComponent<AudioSource>();
		Game.policeArrestDoor.doorOpen = Obj("PoliceDoorLeaf", Game.policeArrestDoor.gameObject).transform;
		Game.policeArrestDoor.backDoor = Game.policeArrestBackDoor.transform;
		Game.policeArrestDoor.gameObject.SetActive(false);
		Game.pointStartAfterArrest = Obj("PointStartAfterArrest", station).transform;
		Game.pointStartAfterArrest.localPosition = new Vector3(0f, 0f, 2f);

		Game.trafficPeopleCont = passBy;
		Game.trafficCar = traffic;
		Game.trafficNotPeople = police;
		passBy.PlayerTransform = traffic.PlayerTransform = Hero.transform;
		passBy.playerScr = traffic.playerScr = Hero;
	}

	// A lane: StrightA over waypoints every 15 units or less from a to b, each a small trigger with
	// the tag; the lists the traffic links lanes by start empty, as the inspector leaves them.
	static StrightA Lane(string name, GameObject parent, string tag, int direction, Vector3 a, Vector3 b)
	{
		StrightA lane = Obj(name, parent).AddComponent<StrightA>();
		lane._DirectionMoving = direction;
		lane._IsMainRoad = tag == "WayPoint" && direction == 0;
		lane.startRoadLineList = new List<StrightA>();
		lane.finishRoadLineList = new List<StrightA>();
		lane.backDirectionRoadLineList = new List<StrightA>();
		int n = Mathf.CeilToInt(Vector3.Distance(a, b) / 15f);
		for (int i = 0; i <= n; i++)
			Trigger("Point" + (i + 1), lane.gameObject, tag, Vector3.Lerp(a, b, (float)i / n), Vector3.one).AddComponent<AutoTarget>();
		return lane;
	}

	// A car on layer Car driven by NavMeshAgent: trigger body, sounds (stop, beep, blow, strike,
	// pass), full and low detail, the fire in front that also looks ahead for the next car, and the
	// radar mark. A car that can be stolen sits with the copy the hero drives under one parent.
	static AutoMove Car(string name, GameObject parent, bool police, Vector3 at)
	{
		GameObject holder = police ? parent : Obj(name, parent);
		GameObject body = Obj(police ? name : name + "Nav", holder);
		body.transform.position = at;
		body.layer = LayerMask.NameToLayer("Car");
		body.AddComponent<NavMeshAgent>().speed = 15f;
		body.AddComponent<Rigidbody>().drag = 200f;  // a push in a crash barely moves it
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2f, 1.5f, 4f);
		for (int i = 0; i < 5; i++)
			body.AddComponent<AudioSource>();
		AutoMove car = body.AddComponent<AutoMove>();
		car.positionPlayer = Hero.transform;
		car._IsPoliceCar = police;
		car._CanBeGanged = !police;
		car._IsHaveWheel = false;
		car.policeManInCar = new GameObject[0];
		car.wayPointToThrowBarrelCarList = new Transform[0];
		car.highPolyMesh = Add<MeshRenderer>(name + "Body", body).gameObject;
		car.lowPolyMesh = Add<MeshRenderer>(name + "Low", body).gameObject;
		car.carFireNav = Obj(name + "Fire", body);
		car.carFireNav.transform.localPosition = new Vector3(0f, 0.5f, 2.5f);
		car.carRadarPoint = Obj(name + "Mark", body);
		car.carRadarPoint.tag = "CarRadarPoint";
		car.carRadarPoint.SetActive(false);
		if (!police)
		{
			GameObject drive = Obj(name + "Drive", holder);
			drive.SetActive(false);
			drive.AddComponent<Rigidbody>();
			drive.AddComponent<BoxCollider>();
			drive.AddComponent<AudioSource>();
			drive.AddComponent<CarController>();
			drive.AddComponent<AutoMainShoufer>().carNavScript = car;
			drive.SetActive(true);  // AutoMove's Start finds it, then switches it off
		}
		return car;
	}

	// The officers a police car drops; they wait off.
	static AutoMove Officers(AutoMove car, GameObject parent, int count)
	{
		car.policeManInCar = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			car.policeManInCar[i] = Cop(car.name + "Officer" + (i + 1), parent, car.transform.position).gameObject;
			car.policeManInCar[i].SetActive(false);
		}
		return car;
	}

	// An officer: body, sounds (shot, "stop!", "freeze!"), blood and a visible mesh.
	static CopMove Cop(string name, GameObject parent, Vector3 at)
	{
		GameObject man = Obj(name, parent);
		man.transform.position = at;
		man.layer = LayerMask.NameToLayer("PeopleWalking");  // the layer a car runs over
		man.AddComponent<Animator>();
		man.AddComponent<NavMeshAgent>();
		man.AddComponent<Rigidbody>();
		man.AddComponent<BoxCollider>();
		for (int i = 0; i < 3; i++)
			man.AddComponent<AudioSource>();
		Add<ParticleSystem>(name + "Blood", man);
		Add<MeshRenderer>(name + "Body", man);
		return Arm(man.AddComponent<CopMove>());
	}

	// His pistol, and in his hand the bullet (tag BulletPolice, light: a shot flies 4 units a step,
	// about 40 in all, so it is 6 long to miss nothing between two steps) and where it returns; the
	// bullet's grandparent is the shooter the hero's blood looks at.
	static CopMove Arm(CopMove cop)
	{
		GameObject man = cop.gameObject;
		string name = man.name;
		cop.lineList = new GameObject[0];
		cop.pistol = Obj(name + "Pistol", man);
		cop.bulletMag = Obj(name + "Mag", man);
		GameObject hand = Obj(name + "Hand", man);
		cop.bulletPosition = Obj(name + "Muzzle", hand);
		cop.bullet = Trigger(name + "Bullet", hand, "BulletPolice", Vector3.zero, new Vector3(0.2f, 0.2f, 6f));
		Rigidbody shot = cop.bullet.AddComponent<Rigidbody>();
		shot.mass = 0.01f;
		shot.isKinematic = true;
		cop.bullet.SetActive(false);  // until he fires
		return cop;
	}

	// For `show`: the people and cars of the traffic, the officers and police cars out, the helicopter.
	public static string ShowCity()
	{
		if (Hero == null || !Game.trafficCar.isActiveAndEnabled)
			return "";
		IEnumerable<string> people = Game.trafficPeopleCont.currentPeopleList.Select(p => p.name + " on " + p.currentLine.name);
		IEnumerable<string> cars = Game.trafficCar.carListParentConteiner.GetComponentsInChildren<AutoMove>().Where(c => c.currentRoadLine)
			.Select(c => c.name + " on " + c.currentRoadLine.name + (c.nav.speed == 0 ? " (waiting)" : ""));
		IEnumerable<string> police = city.GetComponentsInChildren<CopMove>().Where(c => c.enabled)
			.Select(c => c.name + (c.isDead ? " (dead)" : c.isReadyShoot ? " (shooting)" : c.isReadyArrest ? " (arresting)" : ""))
			.Concat(Hero.policeCarAdditional.Append(Hero.policeCarFirstAdditional).Where(c => c.activeSelf).Select(c => c.name));
		return "city: walking " + string.Join(", ", people) + "; driving " + string.Join(", ", cars) + "\npolice: " + string.Join(", ", police)
			+ (Hero.helicopter.activeSelf ? "; helicopter " + Mathf.RoundToInt(Vector3.Distance(Hero.helicopter.transform.position, Hero.transform.position)) + " away" : "") + "\n";
	}
}
