// Interiors and missions (jobs F1-F6): a door on each mission waypoint, the boss's house behind the
// door of his talks (all at one spot) and the garage behind door 35, the barrel mission, the gym
// with its punching bag, the fight club with its fighter, the pizza door, and the storyline 1
// dealer's house whose people and briefcases the cutscenes look up by name. Each interior stands
// just behind its door, switched off until entered.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scene
{
	static partial void AddInteriors()
	{
		GameObject cityLow = Objects.Find(g => g.name == "CityLow") ?? Obj("CityLow", city);  // hidden while the hero is inside
		GameObject cameras = Obj("DoorCameras");
		Transform[] cams = new Transform[4];
		for (int i = 0; i < cams.Length; i++)
		{
			cams[i] = Obj("DoorCamera" + i, cameras).transform;
			cams[i].position = new Vector3(2f * i, 2f, -4f);
		}
		GameObject talkCamera = Add<Camera>("TalkCamera", null).gameObject;
		talkCamera.SetActive(false);
		if (Game.trafficPeopleCont == null)  // the talks clear the pedestrians: none without the city's traffic
		{
			GameObject people = Obj("NoPeople", placeholders);
			people.SetActive(false);
			Game.trafficPeopleCont = people.AddComponent<PassBySet>();
		}

		GameObject House(string name)
		{
			GameObject house = Obj(name);
			house.SetActive(false);
			return house;
		}
		DverGoInside Door(string name, Vector3 at, int number, GameObject house)
		{
			GameObject go = Obj(name);
			go.transform.position = at;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(3f, 2f, 3f);
			go.AddComponent<AudioSource>();
			DverGoInside door = go.AddComponent<DverGoInside>();
			door.doorNumberInGameMission = number;
			door.controlScript = Game;
			door.city = cityLow;
			door.house = house;
			door.doorOpen = Obj(name + "Leaf", go).transform;
			door.backDoor = Obj(name + "Back", go).transform;
			door.pointInDoorOpen = Obj(name + "Step", go).transform;  // before the leaf, clear of the trigger (the hero is 0.5 round)
			door.pointInDoorOpen.localPosition = new Vector3(0f, 0f, -2.5f);
			door.pointIn = Obj(name + "In", go).transform;  // outside, clear of the trigger
			door.pointIn.localPosition = new Vector3(0f, 0f, -3f);
			if (house != null)
			{
				door.pointOut = house.transform;  // inside
				house.transform.position = at + new Vector3(0f, 0f, 6f);
			}
			door.cameraPoints = door.cameraPoints1 = cams;
			door.cameraTalk = talkCamera;
			return door;
		}
		// Coming near shows the boss (TriggerPoint): his talks, at home or on the phone from the
		// garage, take his animator from the active objects.
		void Yard(DverGoInside door)
		{
			GameObject yard = Obj(door.name + "Yard");
			yard.transform.position = door.transform.position + new Vector3(0f, 0f, 2f);
			BoxCollider zone = yard.AddComponent<BoxCollider>();
			zone.isTrigger = true;
			zone.size = new Vector3(8f, 4f, 14f);
			TriggerPoint show = yard.AddComponent<TriggerPoint>();
			show.objectStart = Game.personForDialod;
			show.canBeDisenabled = true;
		}

		// Door n on WayPtn n: stashes, the briefcase handovers (31, 36), the garage (35) and the
		// boss's talks, whose waypoints are all at his house.
		GameObject boss = House("BossHouse"), garage = House("Garage");
		Game.personForDialod = Add<Animator>("BossAtHome", boss).gameObject;
		int[] talks = { 1, 5, 11, 19, 30, 32, 37 };
		for (int n = 1; n <= 37; n++)
		{
			Transform point = Game._lDoors[n - 1].transform.parent;
			if (Array.IndexOf(talks, n) > 0)
				point.position = Game._lDoors[0].transform.parent.position;
			DverGoInside door = Door("Door" + n, point.position, n, n == 35 ? garage : Array.IndexOf(talks, n) >= 0 ? boss : null);
			if (n == 1 || n == 35)
				Yard(door);
		}
		GameObject gym = House("Gym"), club = House("FightClub");
		DverGoInside gymDoor = Door("GymDoor", new Vector3(0f, 0f, 60f), 0, gym), clubDoor = Door("FightClubDoor", new Vector3(20f, 0f, 60f), 0, club);
		gymDoor.IsGymDoor = clubDoor.IsFightClubDoor = true;
		Door("PizzaDoor", new Vector3(40f, 0f, 60f), 0, House("Pizzeria")).IsPizzaDoor = true;

		// A way out from inside (isIn off, to pointOut in front of the entrance); on foot a door 0
		// answers only as a gym or fight club door. With its leaf it offers the door (CloseDoorHouse),
		// without one walking in goes straight out.
		void Exit(DverGoInside entrance, bool leaf)
		{
			DverGoInside exit = Door(entrance.name + "Exit", entrance.house.transform.position + new Vector3(-4f, 0f, 0f), 0, null);
			exit.transform.SetParent(entrance.house.transform, true);
			exit.isIn = false;
			exit.IsGymDoor = entrance.IsGymDoor;
			exit.IsFightClubDoor = entrance.IsFightClubDoor;
			exit.house = entrance.house;
			exit.pointOut = entrance.pointIn;
			if (!leaf)
				exit.doorOpen = null;
		}
		Exit(gymDoor, true);
		Exit(clubDoor, false);

		// The barrel mission (the hero's barralList), shown from the boss's talk at waypoint 31: the
		// pick-up parked for it (its driving is the vehicles' part) and the barrel.
		Hero.barralList = Obj("BarrelMission");
		Hero.barralList.SetActive(false);
		GameObject pickUp = Obj("BarrelPickUp", Hero.barralList);
		pickUp.AddComponent<NavMeshAgent>();
		pickUp.AddComponent<AutoMove>().enabled = false;
		Game.barrel = Obj("MethBarrel", Hero.barralList);
		Game.barrel.tag = "Barrel";
		Game.barrel.AddComponent<BoxCollider>();
		Game.barrel.AddComponent<Rigidbody>();

		// The gym's and the fight club's screens, each run by a GymTrainScript in its house.
		GymTrainScript Ring(string name, GameObject house, GameObject canvas, bool fightClub)
		{
			GameObject go = Obj(name, house);
			BoxCollider box = go.AddComponent<BoxCollider>();  // where the hero's strike meets the swinging bag
			box.isTrigger = true;
			for (int i = 0; i < 9; i++)
				go.AddComponent<AudioSource>();  // read by index
			GymTrainScript ring = go.AddComponent<GymTrainScript>();
			ring.boxCollider = box;
			ring.isFightClub = fightClub;
			ring.pS = Hero;
			ring.joystick = Add<ETCJoystick>(name + "Joystick", canvas);
			ring.joystick.onMove.AddListener(ring.ActionHandler);
			ring.textStrikeValue = Add<Text>("textStrikeValue", canvas).gameObject;
			ring.textRunValue = Add<Text>("textRunValue", canvas).gameObject;
			ring.textAccuracy = Add<Text>("textAccuracy", canvas).gameObject;
			ring.sliderStrike = Add<Slider>("sliderStrike", canvas).gameObject;
			ring.sliderRun = Add<Slider>("sliderRun", canvas).gameObject;
			ring.bagBox1 = Obj("BagUp", go);
			ring.bagBox2 = Obj("BagMiddle", go);
			ring.bagBox3 = Obj("BagDown", go);
			Fill(ring, canvas);
			return ring;
		}
		Ring("PunchBag", gym, Game.canvasGym, false);
		GameObject fighter = Obj("Fighter", club);
		fighter.tag = "Enemy";
		fighter.AddComponent<Rigidbody>();
		fighter.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 4f);  // the body, as far as the hero's strike reaches
		SphereCollider jab = fighter.AddComponent<SphereCollider>();  // the fighter's strike
		jab.isTrigger = true;
		jab.radius = 2f;
		fighter.AddComponent<Animator>();
		for (int i = 0; i < 3; i++)
			fighter.AddComponent<AudioSource>();
		FighterScript fighterScript = fighter.AddComponent<FighterScript>();
		fighterScript.playerScript = Hero;
		fighterScript.destinationPlayer = Hero.transform;
		fighterScript.gymScript = Ring("FightRing", club, Game.canvasFightClub, true);
		fighterScript.startEnemyPosition = Obj("FighterStart", club).transform;
		fighterScript.startEnemyPosition.localPosition = new Vector3(0f, 0f, 4f);
		fighterScript.startEnemyPosition.rotation = Quaternion.Euler(0f, 180f, 0f);  // facing the hero
		Fill(fighterScript, Game.canvasFightClub);
		Hero.canvasAlarmFightClub.transform.SetParent(Game.canvasFightClub.transform, false);  // the knockout alert shows over the fight

		// Storyline 1: the dealer's house of the cutscenes, entered by its door's SetOffHouse.
		GameObject dealer = House("DealerHouse");
		Door("DealerHouseDoor", new Vector3(60f, 0f, 60f), 0, dealer);
		Add<Animator>("man_gangsterBatHouse3", dealer);
		Add<Animator>("man_gangsterPistolHouse3", dealer);
		Obj("BriefcaseHouse3_In", dealer);
		Obj("BriefcaseHouse3_Out", dealer);
		Add<MoneyTake>("Money", dealer);
	}
}
