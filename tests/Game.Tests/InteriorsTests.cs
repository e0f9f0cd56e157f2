// Interiors and missions (F1-F6): doors, the boss's talks and the mission steps, the storyline 1
// cutscenes, the gym, the fight club, the hospital and the pizza.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InteriorsTests : Play
{
	void Begin(int game = 2)
	{
		Start(game);
		Do("press GameController ClickPlayGame", "wait 1");
	}

	// The hero steps onto that object's spot; physics sends the trigger messages in the next frame.
	static void Go(string name)
	{
		Scene.Hero.transform.position = Named(name).transform.position;
		Do("wait 0.1");
	}

	// What `show` prints, every half second for that long.
	static string Watch(float seconds)
	{
		string seen = "";
		for (float t = 0; t < seconds; t += 0.5f)
			seen += Do("wait 0.5", "show");
		return seen;
	}

	static void RadarOn(int wayPoint)
	{
		Assert.Equal(wayPoint, PlayManagment._currentWayPoint);
		Assert.Equal(Named("WayPtn" + (wayPoint + 1)).transform.position, Named("TargetRadarPoint").transform.position);
		Assert.True(Named("ArrowFinalDoor" + (wayPoint + 1)).activeSelf);
	}

	[Fact]
	public void F1_a_door_shows_its_icon_and_ClickHouse_goes_in_then_back_to_the_city()
	{
		Begin();
		Go("Door1");
		Assert.Contains("prompt: DoorIcon", Do("show"));
		Go("Door1In");
		Assert.DoesNotContain("prompt:", Do("show"));

		Go("Door1");
		Do("press MainPlayer ClickHouse", "wait 5");  // he steps back to the door's step, clear of its trigger, first
		Assert.False(Named("CityLow").activeSelf);
		Assert.True(Named("BossHouse").activeSelf);
		Assert.Equal(Named("BossHouse").transform.position, Scene.Hero.transform.position);
		Assert.False(Scene.Game.canvasGame.activeSelf);
		Do("wait 22");
		Assert.True(Named("CityLow").activeSelf);
		Assert.False(Named("BossHouse").activeSelf);
		Assert.Equal(Named("Door1In").transform.position, Scene.Hero.transform.position);
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	// The boss's talk doors 32 and 37, each moved off the spot the talk doors share.
	[Fact]
	public void F1_walking_away_from_talk_door_32_or_37_takes_its_icon_down()
	{
		Begin();
		foreach (int n in new[] { 32, 37 })
		{
			Do("press GameController SetNextWayPoint " + (n - 1));
			Named("Door" + n).transform.position += new Vector3(0f, 0f, 20f);
			Go("Door" + n);
			Assert.Contains("prompt: DoorIcon", Do("show"));
			Go("Door" + n + "In");
			Assert.DoesNotContain("prompt:", Do("show"));
			Assert.Null(Scene.Hero.doorForComeIn);
		}
		NoErrors();
	}

	// From inside: the fight club's exit puts the hero out at once; the gym's offers the door, and
	// CloseDoorHouse closes it behind him.
	[Fact]
	public void F1_an_exit_door_puts_the_hero_outside_and_one_numbered_0_offers_the_door_to_close()
	{
		Begin();
		Go("FightClubDoor");
		Do("press MainPlayer ClickHouse", "wait 5");
		Go("FightClubDoorExit");
		Assert.True(Named("CityLow").activeSelf);
		Assert.False(Named("FightClub").activeSelf);
		Assert.Equal(Named("FightClubDoorIn").transform.position, Scene.Hero.transform.position);

		Go("GymDoor");
		Do("press MainPlayer ClickHouse", "wait 5");
		Go("GymDoorExit");
		Assert.True(Scene.Hero.iconDoor.activeSelf);  // on the HUD, which the gym hides
		Do("press MainPlayer CloseDoorHouse", "wait 3");
		Assert.True(Named("CityLow").activeSelf);
		Assert.False(Named("Gym").activeSelf);
		Assert.Equal(Named("GymDoorIn").transform.position, Scene.Hero.transform.position);
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	[Fact]
	public void F2_the_boss_pays_and_hands_out_stashes_and_a_stash_drop_counts_one_down()
	{
		Begin();
		Do("press GameController SetNextWayPoint 4");  // the first three stashes dropped
		Go("Door5");
		Do("press MainPlayer ClickHouse");
		string talk = Watch(26);
		Assert.Contains("MessageName: -Well done. You earned $ 100. Take another 5 packs.", talk);
		string hud = Do("show");
		Assert.Contains("MoneyText: $ 110", hud);
		Assert.Contains("StashText: 5", hud);
		RadarOn(5);

		Go("Door6");
		Assert.Contains("prompt: DrugHideIcon", Do("show"));
		Do("press MainPlayer ClickDrug");
		Assert.Contains("MessageText: So. Stash place 1", Watch(9));
		Assert.Contains("StashText: 4", Do("show"));
		RadarOn(6);
		NoErrors();
	}

	[Fact]
	public void F2_a_boss_without_an_animator_still_talks_and_lets_the_hero_out()
	{
		Begin();
		UnityEngine.Object.Destroy(Named("BossAtHome").GetComponent<Animator>());
		Go("Door1");
		Assert.Contains("MoneyText: $ 60", Do("press MainPlayer ClickHouse", "wait 27", "show"));
		RadarOn(1);
		Assert.Equal(Named("Door1In").transform.position, Scene.Hero.transform.position);
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	[Fact]
	public void F2_the_briefcase_handover_then_the_barrel_carried_to_the_garage_where_the_boss_calls()
	{
		Begin();
		Do("press GameController SetNextWayPoint 30");
		Go("Door31");
		Assert.Contains("prompt: BriefcaseIcon", Do("show"));
		Do("press MainPlayer ClickBag");
		Assert.Contains("MessageText: -Hello, Tuco! Here drugs in briefcase! Put here.", Watch(12));
		Assert.True(MainHero._IsBriefCaseInHand);
		RadarOn(31);

		Go("Door32");
		Do("press MainPlayer ClickHouse", "wait 27");  // the boss takes the case and sets out the barrel
		Assert.False(MainHero._IsBriefCaseInHand);
		Assert.Contains("MoneyText: $ 5010", Do("show"));
		Assert.True(Named("MethBarrel").activeInHierarchy);
		Assert.Equal(Named("WayPtn34").transform.position, Named("MethBarrel").transform.position);
		RadarOn(32);

		Do("press GameController SetNextWayPoint 34");  // at the garage without the barrel
		Go("Door35");
		Assert.Contains("HelpText: Need deliver Barrel with raw-mat to here!", Do("show"));
		Assert.True(Named("CityLow").activeSelf);

		Do("press GameController SetNextWayPoint 33");  // the pick-up driven to the barrel
		Go("MethBarrel");
		Assert.Contains("prompt: BarrelIcon", Do("show"));
		Do("press MainPlayer ClickMeth", "wait 2");
		Assert.True(MainHero._IsBarrelHand);
		RadarOn(34);
		Go("Door35");
		Assert.Contains("MessageText: -I delivered barrel of raw-mat to laboratory.", Watch(45));
		Assert.False(MainHero._IsBarrelHand);
		Assert.False(Named("MethBarrel").activeInHierarchy);
		Assert.Equal(Named("Door35In").transform.position, Scene.Hero.transform.position);
		RadarOn(35);
		NoErrors();
	}

	// In a scene with no car mark at hand the mission radar's one marker points at the target.
	[Fact]
	public void F2_with_no_car_mark_the_radar_marker_points_at_the_mission_target()
	{
		Begin();
		ScannerSearch radar = Scene.Hero.GetComponentInChildren<ScannerSearch>();
		radar.switchDistance = 10f;  // the marker 10 from the hero toward its target
		Named("CarRadarPoint").SetActive(false);
		Do("press MainPlayer SetRadarPoint", "press GameController SetNextWayPoint 4", "wait 0.5");
		Vector3 toTarget = Named("TargetRadarPoint").transform.position - radar.helpTransform.position;
		Assert.Equal(radar.transform.position + 10f * toTarget.normalized, GameObject.Find("targetPrefab(Clone)").transform.position);
		NoErrors();
	}

	// The barrel put in the pick-up and taken out again goes along with the hero, and down where he
	// sets it.
	[Fact]
	public void F2_a_barrel_taken_back_out_of_the_car_is_set_down_where_the_hero_stands()
	{
		Begin();
		Scene.Hero.barralList.SetActive(true);  // as the boss's talk at waypoint 31 shows it
		Go("MethBarrel");
		Do("press MainPlayer ClickMeth", "wait 2");
		Vector3 car = Named("CarNav").transform.position;
		Scene.Hero.transform.position = car + new Vector3(0f, 0f, -4f);
		Do("wait 2", "press MainPlayer ClickMeth", "wait 10");
		Assert.True(MainHero._IsBarrelInCar);
		Do("press MainPlayer ClickMeth", "wait 6");
		Assert.True(MainHero._IsBarrelHand);
		Scene.Hero.transform.position = car + new Vector3(0f, 0f, -30f);
		Do("wait 1", "press MainPlayer ClickMeth", "wait 3");
		Assert.False(MainHero._IsBarrelHand);
		Assert.True(Vector3.Distance(Scene.Hero.transform.position, Named("MethBarrel").transform.position) < 2f);
		NoErrors();
	}

	// Storyline 1: the hero is let into the dealer's house by its door, then the cutscene runs as a
	// caller would start it.
	[Theory]
	[InlineData("Talking1", "MessageText: -Hey, Tony, hundred years have not seen!", 1)]
	[InlineData("Talking2", "MessageText: To knockout dealer and his friend, and take his money", 2)]
	[InlineData("Talking4", "MessageText: -Hi! I'm from Tony, have a conversation!", 6)]
	[InlineData("Talking9", "MessageText: -I killed all at the meeting, Tony!", 15)]
	[InlineData("Talking10", "MessageText: Take money in cabinet of boss", 16)]
	[InlineData("Talking12", "MessageText: -Hello! I'm from Tony, brought the drugs!", 20)]
	[InlineData("Talking14", "MessageText: Take the money in the back room", 22)]
	[InlineData("Talking21", "MessageText: Find Hugh Johnson", 36)]
	public void F3_a_storyline_1_cutscene_shows_its_lines_and_moves_to_its_waypoint(string talk, string line, int next)
	{
		Begin(1);
		Do("press DealerHouseDoor SetOffHouse MainPlayer", "wait 1");
		Assert.True(Named("DealerHouse").activeSelf);
		Assert.Equal("", Do("press GameController " + talk + " DealerHouse DealerHouse DealerHouseDoorIn DealerHouse CityLow DoorCameras"));
		Assert.Contains(line, Watch(45));
		RadarOn(next);
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	// A gym session: each swing kicked at the bag that bag number gives; what `show` printed.
	static string Gym(Func<int, int> kick)
	{
		Go("GymDoor");
		Do("press MainPlayer ClickHouse");
		string seen = "", count = "";
		for (int i = 0; i < 700; i++)
		{
			Do("wait 0.1");
			string now = Named("kickCountText").GetComponent<Text>().text;
			if (now != count && now != "" && now != "20")
				Do("press MainPlayer BeginLegFightInGym " + kick(GymTrainScript.CurrentBagBox));
			count = now;
			if (i % 5 == 0)
				seen += Do("show");
		}
		return seen;
	}

	[Fact]
	public void F4_the_gym_counts_kicks_on_the_marked_bag_and_raises_the_strike_power_by_the_accuracy()
	{
		Begin();
		string seen = Gym(bag => bag - 1);
		Assert.Contains("countDownText: Fight", seen);
		Assert.Contains("kickSuccessCountText: 20", seen);
		Assert.Contains("textAccuracy: 100 %", seen);
		Assert.Contains("textStrikeValue: 10", seen);
		Assert.Equal(10, MainHero.currentStrikePower);
		Assert.Equal(Named("GymDoorIn").transform.position, Scene.Hero.transform.position);
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	[Fact]
	public void F4_kicks_at_another_bag_do_not_count()
	{
		Begin();
		string seen = Gym(bag => bag % 3);
		Assert.Contains("textAccuracy: 0 %", seen);
		Assert.DoesNotContain("kickSuccessCountText", seen);
		Assert.Equal(5, MainHero.currentStrikePower);
		NoErrors();
	}

	// The hero leaves by the exit button as the middle bag swings out: it hangs where it hung.
	[Fact]
	public void F4_leaving_mid_swing_puts_the_bag_back()
	{
		Begin();
		Transform bag = Named("PunchBag").transform.Find("BagMiddle");
		Vector3 at = bag.position;
		Go("GymDoor");
		Do("press MainPlayer ClickHouse");
		for (int i = 0; i < 3000 && !(GymTrainScript.CurrentBagBox == 2 && bag.position != at); i++)
			Do("wait 0.02");
		Do("press MainPlayer ClickExitGym true", "wait 2");
		Assert.False(Named("Gym").activeSelf);
		Assert.Equal(at, bag.position);
		NoErrors();
	}

	// Into the fight club with 70 life; punching or not, until the fight is over.
	static string FightClub(bool punch)
	{
		MainHero._LifePoints = 70;
		Go("FightClubDoor");
		Do("press MainPlayer ClickHouse");
		FighterScript fighter = Named("Fighter").GetComponent<FighterScript>();
		string seen = "";
		for (int i = 0; i < 90 && !Scene.Game.canvasGame.activeSelf || i < 5; i++)
		{
			if (punch && !fighter.isDead)
				Do("press MainPlayer BeginStrikeInFightGym Fighter");
			seen += Do("wait 1", "show");
		}
		return seen;
	}

	[Fact]
	public void F5_beating_the_fighter_pays_500()
	{
		Begin();
		string seen = FightClub(true);
		Assert.Contains("sliderEnemyHealth: 0.5", seen);
		Assert.Contains("countDownText: Victory", seen);
		Assert.Contains("textAccuracy: + $500", seen);
		Assert.Equal(510, MainHero.currentMoney);
		Assert.Equal(Named("FightClubDoorIn").transform.position, Scene.Hero.transform.position);
		NoErrors();
	}

	[Fact]
	public void F5_a_knockout_ends_the_fight_in_defeat_and_the_fight_leaves_the_hero_as_he_came()
	{
		Begin();
		string seen = FightClub(false);
		Assert.Contains("AlarmText: Knockout", seen);
		Assert.Contains("countDownText: Defeat", seen);
		Assert.Equal(10, MainHero.currentMoney);
		Assert.Equal(70, MainHero._LifePoints);
		Assert.Equal(Named("FightClubDoorIn").transform.position, Scene.Hero.transform.position);
		NoErrors();
	}

	[Fact]
	public void F6_the_hospital_heals_to_100_when_asked_and_not_otherwise()
	{
		Begin();
		MainHero._LifePoints = 30;
		Assert.Contains("mainTitle: We will cure you, if you watch the video", Do("press GameController SwitchToMenuHospitalYesNo", "show"));
		Do("press GameController ClickRealyWantClicnic 0");
		Assert.Equal(30, MainHero._LifePoints);
		Do("press GameController SwitchToMenuHospitalYesNo", "press GameController ClickRealyWantClicnic 1", "wait 0.5");
		Assert.Equal(100, MainHero._LifePoints);
		Assert.Contains("HealthSlider: 1", Do("show"));
		NoErrors();
	}

	// Through the pizza door: what the pizza screen shows, then what eating (or trying to) shows.
	static string Pizza()
	{
		Go("PizzaDoor");
		Do("press MainPlayer ClickHouse", "wait 5");
		return Do("show", "press GameController ClickRealyWantFood 1", "wait 0.5", "show");
	}

	[Fact]
	public void F6_a_pizza_costs_5_for_20_life_and_without_money_there_is_none()
	{
		Begin();
		MainHero._LifePoints = 50;
		string first = Pizza();
		Assert.Contains("mainTitle: Cost of pizza 5 $", first);
		Assert.Contains("MoneyText: $ 5", first);
		Assert.Equal(70, MainHero._LifePoints);
		Pizza();
		Assert.Equal(0, MainHero.currentMoney);
		Assert.Equal(90, MainHero._LifePoints);
		Assert.Contains("MessageText: No money", Pizza());
		Assert.Equal(90, MainHero._LifePoints);
		Do("wait 3");
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	[Fact]
	public void F6_without_money_in_a_scene_without_the_shadow_canvas_play_goes_on()
	{
		Start();
		Scene.Game.canvasShadow = null;
		Do("press GameController ClickPlayGame", "wait 1");
		MainHero.currentMoney = 0;
		Assert.Contains("MessageText: No money", Pizza());
		Do("wait 3");
		Assert.True(Scene.Game.canvasGame.activeSelf);
		Assert.False(Scene.Game.canvasMessage.activeSelf);
		NoErrors();
	}
}
