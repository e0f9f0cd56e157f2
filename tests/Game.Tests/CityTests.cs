using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests : Play
{
	static Transform Hero => Scene.Hero.transform;

	// The hero steps up to the man, 1.2 away and facing him, and strikes (a kick, or the weapon in hand).
	static void Strike(string name, string button = "BeginLegFight")
	{
		Transform man = Named(name).transform;
		for (int i = 0; i < 2; i++)  // again once the man has seen him come and stopped
		{
			Vector3 away = Hero.position - man.position;
			away.y = 0f;
			Hero.position = man.position + away.normalized * 1.2f;
			Hero.LookAt(man);
			Do("wait 0.3");
		}
		Do("press MainPlayer " + button, "wait 1.5");
	}

	static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += 0.1f)
			Do("wait 0.1");
		return done();
	}

	static AutoMove[] Cars(bool all = false) => Scene.Game.trafficCar.carListParentConteiner.GetComponentsInChildren<AutoMove>(all);

	[Fact]
	public void C1_pedestrians_walk_the_sidewalks_near_the_hero_and_are_removed_when_he_is_far()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 8");
		List<PopulationMove> walking = Scene.Game.trafficPeopleCont.currentPeopleList;
		PopulationMove man = walking[0];
		Assert.StartsWith("Walk", man.currentLine.name);
		Assert.True(man.highPolyMesh.activeSelf && !man.lowPolyMesh.activeSelf);  // near: full detail
		Vector3 at = man.transform.position;
		Assert.Contains("walking " + man.name + " on Walk", Do("wait 2", "show"));
		Assert.True(Vector3.Distance(at, man.transform.position) > 2f);

		Hero.position = new Vector3(300f, 0f, 300f);
		Do("wait 5");
		Assert.Empty(walking);
		Assert.False(man.gameObject.activeSelf);
		Assert.True(man.isNowLowPoly);
		Assert.False(man.lowPolyMesh.activeSelf);  // past the visible distance: no mesh shown
		NoErrors();
	}

	// Two sidewalk men who only run, each with a way out, one off any route and one on the sidewalk's: a man killed
	// near them sends both running, the second to his way out.
	[Fact]
	public void C1_sidewalk_men_flee_a_killing_to_their_way_out_with_a_route_or_without()
	{
		Start();
		GameObject fighter = Named("StreetFighter");
		PopulationMove[] men = new PopulationMove[2];
		for (int i = 0; i < 2; i++)
		{
			men[i] = UnityEngine.Object.Instantiate(fighter, fighter.transform.position + new Vector3(3f + 2f * i, 0f, 0f), Quaternion.identity).GetComponent<PopulationMove>();
			men[i].canFight = false;
			men[i].pointsForEscape = new[] { Named("WayPtn3").transform };
		}
		men[1].currentLine = Named("WalkNorth").GetComponent<StrightA>();
		Do("press GameController ClickPlayGame", "wait 0.5");
		for (int i = 0; i < 10 && !fighter.GetComponent<PopulationMove>().isDead; i++)
			Strike("StreetFighter");  // a strike is refused while the hero is hit
		Vector3 way = Named("WayPtn3").transform.position;
		float far = Vector3.Distance(way, men[1].transform.position);
		Do("wait 1");
		Assert.All(men, man => Assert.True(man._IsRunAway && man.CurrentState == 2));
		Assert.True(Vector3.Distance(way, men[1].transform.position) < far - 2f);
		NoErrors();
	}

	[Fact]
	public void C2_traffic_cars_drive_the_lanes_near_the_hero_and_are_removed_out_of_view()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 10");
		AutoMove car = Cars().First(c => c.nav.speed > 0f);
		(StrightA line, int point) = (car.currentRoadLine, car.currentPoint);
		Assert.Contains("driving " + car.name + " on " + line.name, Do("show"));
		Do("wait 2");
		Assert.NotEqual((line, point), (car.currentRoadLine, car.currentPoint));

		Hero.position = new Vector3(300f, 0f, 300f);
		Do("wait 6");
		Assert.Empty(Cars());
		NoErrors();
	}

	[Fact]
	public void Cars_reaching_the_crossing_together_take_turns_and_the_car_behind_stops_at_the_waiting_one()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 0.1");
		Hero.position = new Vector3(300f, 0f, 300f);  // the traffic puts no car of its own
		Do("wait 4");  // the lanes are linked
		AutoMove[] cars = Cars(true);
		StrightA north = Named("NorthIn").GetComponent<StrightA>(), east = Named("EastIn").GetComponent<StrightA>();
		cars[2].SetCarOnRoadLine(north, null);  // no point near the hero: it starts at the lane's first
		Hero.position = new Vector3(-38f, 0f, -48f);  // as far from both lanes: both start 90 before the crossing
		cars[0].SetCarOnRoadLine(north, null);
		cars[1].SetCarOnRoadLine(east, null);
		Hero.position = new Vector3(300f, 0f, 300f);
		Assert.Equal(15f, cars[0].transform.position.z - cars[2].transform.position.z, 1);

		Do("wait 6.8");
		Assert.True(cars[1].transform.position.x > -30f);  // the east car took the crossing
		Assert.Equal(0f, cars[0].nav.speed);                // the north car waits at its lane's end
		Assert.True(cars[0].transform.position.z > -50f);
		Assert.True(cars[2].isAccident);                    // the one behind ran up to it and stands
		Assert.InRange(cars[0].transform.position.z - cars[2].transform.position.z, 3f, 6f);

		Do("wait 3");
		Assert.True(cars[0].nav.speed > 0f && cars[0].transform.position.z > -40f);
		NoErrors();
	}

	[Fact]
	public void C3_killing_an_officer_brings_five_stars_the_police_cars_and_the_helicopter_that_shoots()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 2");
		Strike("PatrolCop");
		Strike("PatrolCop");  // 50 - 35 - 35
		Assert.Contains("police: PatrolCop (dead)\n", Do("show"));
		Assert.Equal(0, MainHero._DangerPolice);

		Do("wait 5");
		Assert.Equal(5, MainHero._DangerPolice);
		Assert.All(Scene.Hero.stars.GetComponentsInChildren<Image>(), star => Assert.Equal(Color.yellow, star.color));
		string police = Do("wait 0.3", "show");
		Assert.Contains("police: PatrolCop (dead), ", police);
		Assert.Contains(", PoliceCarA, PoliceCarFirst; helicopter", police);  // after any officer a traffic police car dropped
		int life = MainHero._LifePoints;  // the officer may have shot him once before he fell
		Assert.True(Until(() => MainHero._LifePoints < life, 10f));
		Assert.Equal(life - 25, MainHero._LifePoints);
		Assert.True(Vector3.Distance(Scene.Hero.helicopter.transform.position, Hero.position) < 30f);
		NoErrors();
	}

	[Fact]
	public void C4_an_officer_patrols_a_policeman_kicked_warns_then_shoots_and_a_bat_blow_on_one_raises_the_level()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 4");
		Assert.True(Named("PatrolCop").GetComponent<CopMove>().currentPoint > 1);  // on his way along the line

		Strike("Policeman");
		Assert.Contains("police: Policeman (arresting), PatrolCop\n", Do("show"));
		Assert.True(Until(() => Scene.Hero.iconArrest.activeSelf, 3f));
		Assert.True(Until(() => MainHero._LifePoints < 100, 10f));  // shot 7 s after the warning
		Assert.Equal(0, MainHero._DangerPolice);

		MainHero._IsGotBat = true;
		Do("press MainPlayer ChangeFightTool true");
		Strike("PatrolCop", "FireSingle");
		Assert.Equal(2, MainHero._DangerPolice);
		NoErrors();
	}

	[Fact]
	public void C4_a_policeman_with_no_magazine_still_warns_then_shoots()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 1");
		Named("Policeman").GetComponent<CopMove>().bulletMag = null;
		Strike("Policeman");
		Hero.position += Hero.forward * -5f;  // in his range, past point-blank
		Assert.True(Until(() => Scene.Hero.iconArrest.activeSelf, 3f));
		Assert.True(Until(() => MainHero._LifePoints < 100, 10f));
		NoErrors();
	}

	[Fact]
	public void Two_stars_from_a_bat_blow_drop_to_one_after_a_minute()
	{
		Start();
		MainHero._IsGotBat = true;
		Do("press GameController ClickPlayGame", "press MainPlayer ChangeFightTool true");
		Strike("StreetFighter", "FireSingle");
		Assert.Equal(2, MainHero._DangerPolice);
		Assert.Equal(new[] { Color.yellow, Color.yellow, Color.gray, Color.gray, Color.gray }, Scene.Hero.stars.GetComponentsInChildren<Image>().Select(s => s.color));
		Hero.position += Hero.forward * -5f;  // out of his reach

		Do("wait 58");  // 59.3 s after the blow
		Assert.Equal(2, MainHero._DangerPolice);
		Do("wait 1.5");
		Assert.Equal(1, MainHero._DangerPolice);
		NoErrors();
	}

	[Fact]
	public void C5_giving_up_to_the_police_costs_the_weapons_then_the_stash_and_money_and_the_mission_steps_back()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 1");
		(MainHero._IsGotPistol, MainHero._LifePoints, MainHero.currentMoney, MainHero.currentStash, PlayManagment._currentWayPoint) = (true, 40, 500, 3, 7);
		Do("press MainPlayer ClickPassToPolice", "wait 6");  // scene 0 is built again and loads the arrest
		string shown = Do("show");
		Assert.Contains("ArrestStash: 3", shown);
		Assert.Contains("ArrestMoney: 500", shown);
		Assert.Contains("ArrestMoney: 0", Do("wait 2.5", "show"));

		shown = Do("wait 12", "show");
		Assert.Contains("MoneyText: $ 0", shown);
		Assert.Contains("hero: life 100, money 0, stash 0, weapon 0, wanted 0, waypoint 4", shown);
		Assert.False(MainHero._IsGotPistol);
		Assert.InRange(Hero.position.x - Named("PointStartAfterArrest").transform.position.x, 5f, 10f);  // walked out of the station
		NoErrors();
	}
}
