// Jobs D1-D9: the vehicles the hero takes, played through the example's scene and input.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehiclesTests : Play
{
	/// <summary>
	/// Reads the icon's Image.enabled, not whether its object is active; a name with no Image
	/// throws.
	/// </summary>
	static bool Icon(string name) => Named(name).GetComponent<Image>().enabled;

	// Play, then (moved) beside a vehicle, take it.
	void Board(string vehicle = "Car")
	{
		// Each call starts a new scene, so a test can board two vehicles in turn.
		Start();
		Do("press GameController ClickPlayGame", "wait 1");
		// Three units east of the vehicle is well within the 20 at which the radar marks it; the 2
		// seconds let the radar pick it before ClickAuto, and the 9 let the boarding finish.
		Scene.Hero.transform.position = Named(vehicle + "Nav").transform.position + new Vector3(3f, 0f, 0f);
		Do("wait 2", "press MainPlayer ClickAuto", "wait 9");
	}

	// Brings something in front of the driven vehicle, for it to drive into.
	static void Ahead(string name, float distance)
	{
		// _CarGangedForDrive is the driven vehicle, so this is only valid after boarding.
		Transform car = Scene.Hero._CarGangedForDrive.transform;
		Named(name).transform.position = car.position + car.forward * distance;
	}

	[Fact]
	public void D1_the_radar_marks_the_nearest_vehicle_within_20_with_its_icon()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 1");
		foreach (var (vehicle, icon) in new[] { ("Car", "CarIcon"), ("Bike", "BikeIcon"), ("Moto", "MotoIcon"), ("BoatBike", "BoatBikeIcon") })
		{
			Scene.Hero.transform.position = Named(vehicle + "Nav").transform.position + new Vector3(3f, 0f, 0f);
			Do("wait 2");
			// Where(Icon) keeps the enabled icons, so exactly the nearest vehicle's icon must be
			// on and the others off.
			Assert.Equal(new[] { icon }, new[] { "CarIcon", "BikeIcon", "MotoIcon", "BoatBikeIcon" }.Where(Icon));
			Assert.Equal(Named(vehicle + "Nav"), Scene.Hero._CarGangedNav);
			Assert.Contains(Named(vehicle + "Radar"), AutoScanner.trackedObjects);
		}
		NoErrors();
	}

	// A scene without the boat bike's icon: the moto is still marked, taken and left.
	[Fact]
	public void D1_without_the_boat_bike_icon_the_moto_is_marked_taken_and_left()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 1");
		// The radar and boarding must work without this icon.
		Scene.Hero.iconBoatBike = null;
		Scene.Hero.transform.position = Named("MotoNav").transform.position + new Vector3(3f, 0f, 0f);
		Do("wait 2");
		Assert.True(Icon("MotoIcon"));
		Assert.Equal(Named("MotoNav"), Scene.Hero._CarGangedNav);
		Do("press MainPlayer ClickAuto", "wait 9");
		Assert.True(MainHero._IsCarControll && MainHero.IsOnMoto);
		Do("press MainPlayer ClickAuto", "wait 2");
		Assert.False(MainHero._IsCarControll);
		Assert.True(Icon("MotoIcon"));
		NoErrors();
	}

	[Fact]
	public void D2_ClickAuto_boards_the_parked_car_and_leaves_it_where_it_stopped()
	{
		Board();
		GameObject nav = Named("CarNav"), drive = Named("CarDrive");
		Assert.True(MainHero._IsCarControll);
		// While the car is driven its parked object is hidden and the hero rides on the drive
		// object.
		Assert.False(nav.activeSelf);
		Assert.Equal(drive.transform, Scene.Hero.transform.parent);
		Assert.True(Icon("Forward"));
		Assert.True(Scene.Game._backActionCar.isPlaying);
		// Two seconds of pedal, then the brake and four seconds to come to rest, so the stopped
		// position is fixed before the hero gets out.
		Do("press MainPlayer AutoMoveForward true", "wait 2", "press MainPlayer AutoMoveForward false", "press MainPlayer StopAuto", "wait 4");
		Vector3 stopped = drive.transform.position;
		Do("press MainPlayer ClickAuto", "wait 3");
		Assert.False(MainHero._IsCarControll);
		Assert.True(nav.activeSelf);
		Assert.False(drive.activeSelf);
		// The car moved more than 20 along x, and the parked object takes the place where it
		// stopped.
		Assert.True(stopped.x > 20f);
		Assert.Equal(stopped, nav.transform.position);
		Assert.Null(Scene.Hero.transform.parent);
		NoErrors();
	}

	// Shot dead by the helicopter while driving: the game is over and scene 0 starts again.
	[Fact]
	public void D2_killed_at_the_wheel_the_game_is_over_and_scene_0_starts_again()
	{
		Board();
		GameObject nav = Named("CarNav");
		MainHero._LifePoints = 20;
		// Low life and wanted level 5 bring the helicopter, which the loop waits for for at most
		// 30 seconds.
		MainHero._DangerPolice = 5;
		for (int i = 0; i < 60 && !MainHero._CanContinue; i++)
			Do("wait 0.5");
		Assert.True(MainHero._CanContinue);
		Assert.True(nav.activeSelf);
		// Eighteen more seconds let the game-over screen lead to scene 0.
		Do("wait 18");
		Assert.NotSame(nav, Named("CarNav"));  // a new scene
		Assert.Contains("playGame: Play game", Do("show"));
		Do("press GameController ClickPlayGame", "wait 1", "stick 1 0", "wait 1", "release");
		Assert.False(MainHero._IsCarControll);
		Assert.True(Scene.Hero.transform.position.x > 8f);  // on foot from (5, 0, 5)
		NoErrors();
	}

	// The drag that brakes the car as the hero gets out is taken off again.
	[Fact]
	public void D2_the_car_left_keeps_the_drag_it_had()
	{
		Board();
		Rigidbody body = Named("CarDrive").GetComponent<Rigidbody>();
		Do("press MainPlayer AutoMoveForward true", "wait 2", "press MainPlayer AutoMoveForward false", "press MainPlayer StopAuto", "wait 4");
		// Read after the car has stopped, so the same drag must remain once the braking while
		// getting out is over.
		float drag = body.drag;
		Do("press MainPlayer ClickAuto", "wait 3");
		Assert.False(MainHero._IsCarControll);
		Assert.Equal(drag, body.drag);
		NoErrors();
	}

	[Fact]
	public void D2_driving_into_water_forces_the_hero_out_swimming_and_leaves_the_car_floating()
	{
		Board();
		Ahead("Water", 20f);
		// The stick drives forward into the water placed 20 ahead.
		Do("stick 0 1", "wait 6");
		Assert.False(MainHero._IsCarControll);
		Assert.True(Named("CarNav").GetComponent<AutoMove>().isCarInWater);
		Assert.True(Scene.Hero.animControll.GetCurrentAnimatorStateInfo(0).IsName("Swim"));
		NoErrors();
	}

	[Fact]
	public void D3_the_pedals_and_the_car_joystick_drive_the_car_and_the_speed_text_shows_it()
	{
		Board();
		Transform car = Named("CarDrive").transform;
		Do("press MainPlayer AutoMoveForward true", "wait 2");
		Assert.Matches(@"CarSpeedText: [1-9]\d* km/h", Do("show"));
		Do("stick 1 0", "wait 1", "release");
		// The car faces east, 90 degrees, and the right stick turns it past 100.
		Assert.InRange(car.eulerAngles.y, 100f, 180f);  // it ran east, it turns right
		Do("press MainPlayer AutoMoveForward false", "press MainPlayer StopAuto", "wait 4");
		Assert.Contains("CarSpeedText: 0 km/h", Do("show"));
		float x = car.position.x;
		// Reverse with the stick back must move the car more than half a unit toward lower x.
		Do("press MainPlayer CycleStop false", "press MainPlayer AutoMoveReverse", "stick 0 -1", "wait 1");
		Assert.True(car.position.x < x - 0.5f);
		NoErrors();
	}

	[Fact]
	public void D3_the_bicycle_rides_on_its_own_joystick_and_its_pedals_stop_on_release()
	{
		Board("Bike");
		Assert.True(MainHero.IsOnBike);
		Assert.True(Named("BikeCanvas").activeSelf);
		Transform bike = Named("BikeDrive").transform;
		Vector3 start = bike.position;
		Do("stick 0.5 1", "wait 2");
		// Vertical follows the stick's forward axis, 1 here, and drops to 0 on release.
		Assert.Equal(1f, Scene.Hero.controlHubScript.Vertical);
		Assert.True(Scene.Hero.controlHubScript.bikeSpeed > 1f);
		Assert.True(Vector3.Distance(start, bike.position) > 2f);
		Do("release");
		Assert.Equal(0f, Scene.Hero.controlHubScript.Vertical);
		Do("press MainPlayer ClickAuto", "wait 2");
		Assert.False(MainHero._IsCarControll);
		// Getting off leaves the parked bicycle where the ridden one stopped.
		Assert.Equal(bike.position, Named("BikeNav").transform.position);
		NoErrors();
	}

	[Fact]
	public void D3_the_moto_leans_on_AutoMoveLeftRight_and_the_boat_bike_plays_its_turns_and_tricks()
	{
		Board("Moto");
		Assert.True(MainHero.IsOnMoto);
		Transform moto = Named("MotoDrive").transform;
		Vector3 start = moto.position;
		Do("press MotoDrive AutoMoveLeftRight -1", "stick 0 1", "wait 1");
		// A lean of -1 turns the steer to 330 degrees, that is -30, and tilts the frame 15; both
		// are checked to one decimal.
		Assert.Equal(330f, Named("Steer").transform.localRotation.eulerAngles.z, 1);
		Assert.Equal(15f, Named("Frame").transform.localRotation.eulerAngles.z, 1);
		Assert.True(Vector3.Distance(start, moto.position) > 2f);

		Board("BoatBike");
		Assert.True(MainHero.IsOnBoatBike);
		Animator boat = Named("BoatBikeModel").GetComponent<Animator>();
		Do("press BoatBikeDrive AutoMoveLeftRight 1");
		Assert.True(boat.GetCurrentAnimatorStateInfo(0).IsName("Right"));
		// The second press of the trick plays the second trick.
		Do("press BoatBikeDrive ClickSaltoCycle", "press BoatBikeDrive ClickSaltoCycle");
		Assert.True(boat.GetCurrentAnimatorStateInfo(0).IsName("Fun2"));
		NoErrors();
	}

	[Fact]
	public void D3_the_boat_bike_is_held_back_on_the_road_and_runs_free_again_off_it()
	{
		Board("BoatBike");
		Transform boat = Named("BoatBikeDrive").transform;
		Rigidbody body = boat.GetComponent<Rigidbody>();
		(Vector3 water, float drag) = (boat.position, body.drag);
		boat.position = Named("Road").transform.position;
		Do("wait 0.2");
		// On the road the boat's drag is raised to 10; off it, the mass is 3000 and the drag is
		// back to what it was on the water.
		Assert.Equal(10f, body.drag);
		boat.position = water;
		Do("wait 0.2");
		Assert.Equal(3000f, body.mass);
		Assert.Equal(drag, body.drag);
		NoErrors();
	}

	[Fact]
	public void D4_fuel_drops_while_driving_warns_at_a_quarter_and_the_car_stops_when_empty()
	{
		Board();
		AutoMainShoufer car = Named("CarDrive").GetComponent<AutoMainShoufer>();
		Slider slider = Named("FuelSlider").GetComponent<Slider>();
		Do("wait 8");  // the warning waits for 20 s of game time, as it waits 20 s between repeats
		// Just above the quarter, so two seconds of driving cross it and bring the warning.
		car._fuelQuantity = 0.26f;
		Do("press MainPlayer AutoMoveForward true", "wait 2");
		Assert.InRange(car._fuelQuantity, 0f, 0.25f);
		// The slider lies between the new fuel level and the level set, lagging behind the fuel.
		Assert.InRange(slider.value, car._fuelQuantity, 0.26f);
		Assert.Contains("HelpText: Gasoline empty, drive to gas station", Do("show"));
		car._fuelQuantity = 0.001f;
		Do("wait 0.5", "press MainPlayer AutoMoveForward false", "wait 3");
		// The fuel stops at 0 and does not go negative, and the pedal then gives no speed.
		Assert.Equal(0f, car._fuelQuantity);
		Assert.Contains("CarSpeedText: 0 km/h", Do("press MainPlayer AutoMoveForward true", "wait 2", "show"));
		NoErrors();
	}

	[Fact]
	public void D5_crashes_wreck_the_car_throw_the_hero_out_and_the_wreck_is_reset_after_30_s()
	{
		Board();
		AutoMove car = Named("CarNav").GetComponent<AutoMove>();
		car.currentCarHealth = 40;
		Ahead("Wall", 50f);
		// The crash at this speed takes 20 of the car's 40, and the damaged mesh replaces the
		// whole one.
		Do("press MainPlayer AutoMoveForward true", "wait 4");  // over 70 on the speed text: 20
		Assert.Equal(20, car.currentCarHealth);
		Assert.True(car.carMesh2Drive.activeSelf);
		Assert.False(car.carMeshDrive.activeSelf);
		Ahead("Wall", 20f);
		Do("wait 1");
		// The second crash takes the remaining 20 and more: the health goes to -1 and the car
		// burns.
		Assert.Equal(-1, car.currentCarHealth);
		Assert.True(car.carFireNav.activeSelf);
		Do("wait 5");
		Assert.False(MainHero._IsCarControll);
		Assert.True(car.gameObject.activeSelf);
		// Five seconds after the wreck the hero is out; 26 more make over 30, when the wreck is
		// reset to 100 with its whole mesh and no fire.
		Do("wait 26");
		Assert.Equal(100, car.currentCarHealth);
		Assert.True(car.carMeshNav.activeSelf);
		Assert.False(car.carFireNav.activeSelf);
		NoErrors();
	}

	[Fact]
	public void D6_running_over_a_pedestrian_knocks_him_down_dead_and_raises_the_wanted_level_to_2_and_knocks_an_officer_down()
	{
		Board();
		PopulationMove man = Object.FindObjectsOfType<PopulationMove>().First();
		Ahead(man.name, 6f);
		// Two wanted levels follow at once; the pedestrian is dead two seconds later.
		Do("press MainPlayer AutoMoveForward true", "wait 1", "press MainPlayer AutoMoveForward false");  // under 30 on the speed text
		Assert.Equal(2, MainHero._DangerPolice);
		Do("wait 2");
		Assert.True(man.isDead);
		CopMove cop = Named("PatrolCop").GetComponent<CopMove>();
		Ahead(cop.name, 6f);
		Do("press MainPlayer AutoMoveForward true", "wait 1", "press MainPlayer AutoMoveForward false");
		// A downed officer's BoxCollider is off.
		Assert.False(cop.GetComponent<BoxCollider>().enabled);  // knocked down
		NoErrors();
	}

	[Fact]
	public void D7_the_tank_shell_blows_up_a_car_and_a_felled_pole_stands_again_at_the_next_mission_step()
	{
		Board("Tank");
		Assert.True(AutoMainShoufer.isInTankNow);
		AutoMove car = Named("CarNav").GetComponent<AutoMove>();
		Do("press MainPlayer ClickFireT34", "wait 1");
		// The shell leaves the car at -1, burning, with a Rigidbody on its roof, and raises the
		// wanted level to 3.
		Assert.Equal(-1, car.currentCarHealth);
		Assert.True(car.carFireNav.activeSelf);
		Assert.NotNull(car.GetComponent<AutoBoom>().roof.GetComponent<Rigidbody>());
		Assert.Equal(3, MainHero._DangerPolice);
		Do("press MainPlayer AutoMoveForward true", "wait 2");  // over the pole and past it
		Assert.False(Named("Pole").activeSelf);
		Assert.NotNull(GameObject.Find("PoleFallen(Clone)"));
		// Moving on to the next mission step puts the pole back and removes the fallen copy.
		Do("press GameController SetNextWayPoint 1", "wait 0.1");
		Assert.True(Named("Pole").activeSelf);
		Assert.Null(GameObject.Find("PoleFallen(Clone)"));
		NoErrors();
	}

	[Fact]
	public void D7_a_police_car_the_shell_blew_up_gets_its_body_back_in_place_when_the_traffic_puts_it_on_a_lane()
	{
		Board("Tank");
		AutoMove police = Named("PoliceCar").GetComponent<AutoMove>();  // a police car built to blow up: a body and four wheels
		AutoBoom boom = police.gameObject.AddComponent<AutoBoom>();
		boom.isPoliceCar = police.isCanBlow = true;
		boom.body = new GameObject("PoliceCarBlownBody");
		boom.body.AddComponent<BoxCollider>().enabled = false;
		boom.body.transform.SetParent(police.transform, false);
		boom.body.transform.localPosition = new Vector3(0f, 0.4f, 0.3f);
		boom.wheelList = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			boom.wheelList[i] = new GameObject("PoliceCarWheel" + i, typeof(AutoTurnBottom), typeof(CapsuleCollider));
			boom.wheelList[i].transform.SetParent(police.transform, false);
		}
		// Fifteen units along z from the tank, for the shell to hit.
		police.transform.position = Named("TankDrive").transform.position + new Vector3(0f, 0f, 15f);
		police.gameObject.SetActive(true);
		Do("wait 0.1", "press MainPlayer ClickFireT34", "wait 1");
		Assert.Equal(-1, police.currentCarHealth);
		Assert.NotEqual(new Vector3(0f, 0.4f, 0.3f), boom.body.transform.localPosition);
		police.SetCarOnRoadLine(Named("EastOut").GetComponent<StrightA>(), null);
		// Putting the car on a lane returns the body to the local position it had before the
		// blast.
		Assert.Equal(new Vector3(0f, 0.4f, 0.3f), boom.body.transform.localPosition);
		NoErrors();
	}

	[Fact]
	public void D8_the_gas_station_asks_and_fills_the_tank()
	{
		Board();
		// Board has already spent 12 seconds (1, 2 and 9), so 4 more pass the 15-second opening.
		Do("wait 4");  // the station opens 15 s into the game, as 15 s after a visit
		Ahead("GasStation", 10f);
		Do("press MainPlayer AutoMoveForward true", "wait 1.5", "press MainPlayer AutoMoveForward false");
		string ask = Do("show");
		Assert.Contains("mainTitle: We fill the car, if you watch the video", ask);
		// Entering the station stops the car at GasStationOut while the question is shown.
		Assert.Equal(Named("GasStationOut").transform.position, Named("CarDrive").transform.position);
		Do("press GameController ClickRealyWantPetrolium 1", "wait 0.5");
		// Answer 1 fills the tank to 1, checked to two decimals, and the hero keeps driving.
		Assert.Equal(1f, Named("CarDrive").GetComponent<AutoMainShoufer>()._fuelQuantity, 2);
		Assert.True(MainHero._IsCarControll);
		Assert.Contains("CarSpeedText", Do("show"));
		NoErrors();
	}

	[Fact]
	public void D9_the_garage_buys_the_car_driven_in_for_its_cost_times_its_health()
	{
		Board();
		// Health 80 sets the price: the money checked after selling is the $10 at the start plus
		// 800.
		Named("CarNav").GetComponent<AutoMove>().currentCarHealth = 80;
		Ahead("CarGarage", 8f);
		Do("press MainPlayer AutoMoveForward true", "wait 1", "press MainPlayer AutoMoveForward false", "press MainPlayer StopAuto", "wait 1");
		Assert.True(Scene.Hero.iconGarageCar.activeSelf);
		// Twenty-two seconds let the sale finish and the hero get out.
		Do("press MainPlayer ClickGarage", "wait 22");
		Assert.Equal(10 + 800, MainHero.currentMoney);
		Assert.False(MainHero._IsCarControll);
		NoErrors();
	}

	[Fact]
	public void ClickAuto_takes_nothing_beyond_20_nor_a_wreck_and_from_the_water_only_the_boat_bike()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 1", "press MainPlayer ClickAuto", "wait 1");
		// The start point is over 20 from every vehicle, so nothing is taken.
		Assert.False(MainHero._IsSeatingInCar);  // the start is over 20 from every vehicle
		AutoMove car = Named("CarNav").GetComponent<AutoMove>();
		Scene.Hero.transform.position = car.transform.position + new Vector3(0f, 0f, -4f);
		// At 4 units but wrecked, the car is not taken either.
		car.currentCarHealth = -1;
		Do("wait 2", "press MainPlayer ClickAuto", "wait 1");
		Assert.False(MainHero._IsSeatingInCar);
		car.currentCarHealth = 100;
		// With the hero in the water the car is refused; only the boat bike is then taken.
		MainHero.IsInWater = true;
		Do("press MainPlayer ClickAuto", "wait 1");
		Assert.False(MainHero._IsSeatingInCar);
		Scene.Hero.transform.position = Named("BoatBikeNav").transform.position + new Vector3(3f, 0f, 0f);
		Do("wait 2", "press MainPlayer ClickAuto", "wait 6");
		Assert.True(MainHero._IsCarControll && MainHero.IsOnBoatBike);
		NoErrors();
	}

	[Fact]
	public void D5_a_pistol_shot_at_a_parked_car_takes_15()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 1");
		AutoMove car = Named("CarNav").GetComponent<AutoMove>();
		// Seven units behind the car, for the pistol to hit it.
		Scene.Hero.transform.position = car.transform.position + new Vector3(0f, 0f, -7f);
		MainHero._IsGotPistol = true;
		Do("press MainPlayer ChangeFightTool true", "wait 1", "press MainPlayer FireSingle", "wait 1");
		// One pistol shot takes 15 of 100.
		Assert.Equal(85, car.currentCarHealth);
		NoErrors();
	}

	[Fact]
	public void D7_the_tank_crushes_the_car_it_drives_into()
	{
		Board("Tank");
		AutoMove car = Named("CarNav").GetComponent<AutoMove>();
		// Four seconds forward bring the tank onto the parked car, which is crushed to -1 with its
		// roof loose and raises the wanted level to 3, as a shell does.
		Do("press MainPlayer AutoMoveForward true", "wait 4");
		Assert.Equal(-1, car.currentCarHealth);
		Assert.Equal(3, MainHero._DangerPolice);
		Assert.NotNull(car.GetComponent<AutoBoom>().roof.GetComponent<Rigidbody>());
		NoErrors();
	}
}
