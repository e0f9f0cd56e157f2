using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The hero on foot (B1-B6): the hero starts at (5, 0, 5) facing north with the street fighter 2.2
// ahead, the road and the pond south, the money and the bonus props west, the gunman north-west.
public class OnFootTests : Play
{
	static MainHero Hero => Scene.Hero;
	static Vector3 At => Hero.transform.position;
	static PopulationMove Man(string name) => Named(name).GetComponent<PopulationMove>();
	static bool Playing(string state) => Hero.animControll.GetCurrentAnimatorStateInfo(0).IsName(state);
	static string Alarm => Hero.canvasAlarm.GetComponentInChildren<Text>(true).text;

	void Play()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 0.5");
	}

	// The hero walks into bonus prop `kind` (it is moved onto it) and waits until it is taken.
	static void Take(int kind)
	{
		Hero.transform.position = Named("Bonus" + kind).transform.position;
		Do("wait 1.1");
	}

	// The hero is put back at the start, facing north.
	static void Back()
	{
		Hero.transform.position = new Vector3(5f, 0f, 5f);
		Hero.transform.rotation = Quaternion.identity;
		Do("wait 0.3");
	}

	// Strikes with `button` until the man is down (a strike is refused while the hero is hit).
	static void Beat(PopulationMove man, string button)
	{
		for (int i = 0; i < 20 && man.currentHealth > 0; i++)
			Do("press MainPlayer " + button, "wait 0.5");
	}

	[Fact]
	public void B1_the_stick_walks_runs_and_swims_and_the_pad_turns_its_directions()
	{
		Play();
		Do("stick 0.4 0", "wait 1");
		Assert.True(Playing("Walk"));
		Assert.Equal(5f + 4.2f * 0.4f, At.x, 1);  // 0.7 of the speed, by the push
		Do("stick 1 0", "wait 1");
		Assert.True(Playing("Run") && MainHero.isRun);
		Assert.Equal(6.7f + 6f, At.x, 1);
		Do("stick 0 -1", "wait 2");  // over the road into the pond
		Assert.True(Playing("Swim") && MainHero.IsInWater && !MainHero.isRun);
		float z = At.z;
		Do("wait 1");
		Assert.Equal(z - 1.8f, At.z, 1);  // 0.3 of the speed
		Do("stick 0 1", "wait 3");  // back onto the road
		Assert.False(MainHero.IsInWater);
		Assert.True(Playing("Run"));
		Do("release", "pad 1 0", "wait 1", "release");  // the camera turns 90 degrees right
		Vector3 from = At;
		Do("stick 0 1", "wait 1");
		Assert.Equal(from.x + 6f, At.x, 1);
		Assert.Equal(from.z, At.z, 0);
		NoErrors();
	}

	// Facing east, clear ahead: a second tap during the vault does not vault him again.
	[Fact]
	public void B1_a_tap_on_jump_during_the_vault_does_not_vault_twice()
	{
		Play();
		Hero.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Do("press MainPlayer ClickMoveAbove", "wait 0.1", "press MainPlayer ClickMoveAbove", "wait 1.5");
		Assert.Equal(5f + 2.2f, At.x, 1);  // -0.5 + 0.7 + 0.7 + 1.3
		NoErrors();
	}

	[Fact]
	public void B2_a_long_run_fills_the_bar_the_hero_rests_then_gets_his_speed_back()
	{
		Play();
		Do("stick 1 0", "wait 17");  // 0.015 every 0.25 s at full life
		Assert.InRange(Hero.sliderRun.fillAmount, 0.9f, 1f);
		Do("wait 1");
		Assert.Equal("need rest", Alarm);
		float x = At.x;
		Do("wait 5");
		Assert.Equal(x, At.x);  // the stick is still held
		Do("wait 1.5");
		Assert.Equal("Ready", Alarm);
		x = At.x;
		Do("wait 1");
		Assert.Equal(x + 2f, At.x, 0);  // a third of the speed
		Do("wait 3");
		x = At.x;
		Do("wait 1");
		Assert.True(MainHero.isRun);
		Assert.Equal(x + 6f, At.x, 0);
		NoErrors();
	}

	[Fact]
	public void B2_at_low_life_running_tires_twice_as_fast()
	{
		Play();
		MainHero._LifePoints = 25;
		Do("stick 1 0", "wait 4");
		Assert.InRange(Hero.sliderRun.fillAmount, 0.42f, 0.48f);  // 0.03 a tick
		NoErrors();
	}

	[Fact]
	public void B3_the_fighter_is_beaten_hits_back_blocked_or_not_dies_and_drops_his_loot()
	{
		Play();
		PopulationMove man = Man("StreetFighter");
		Do("press MainPlayer BeginLegFight", "wait 0.1", "press MainPlayer BeginBlock", "wait 3");  // the block follows the kick
		Assert.Equal(100 - 35 * 2, man.currentHealth);  // 35 x (fists + 1) x 2 for a kick
		Assert.Equal(1.4f, Vector3.Distance(At, man.transform.position), 1);  // the hero stepped up
		Assert.True(Playing("Block") && !MainHero.isByDamage);
		Assert.True(MainHero._LifePoints < 100);  // blocked blows still hurt
		Assert.Equal(MainHero._LifePoints / 100f, Hero.healthSlider.value);
		Do("press MainPlayer StopBlock");
		Assert.True(Playing("ReadyFight"));
		Beat(man, "BeginBoxing");
		Assert.True(man.isDead);
		Assert.Equal(1, MainHero._DangerPolice);
		Assert.True(man.moneyPack.activeSelf && man.batForTake.activeSelf && man.bulletMag.activeSelf);
		Do("wait 1.5");
		Assert.Equal(7, man.CurrentState);  // lying dead
		NoErrors();
	}

	[Fact]
	public void B3_a_bat_blow_takes_70_and_raises_the_wanted_level_to_two()
	{
		Play();
		Take(2);
		Back();
		Do("press MainPlayer FireSingle", "wait 1");
		Assert.Equal(100 - 70, Man("StreetFighter").currentHealth);
		Assert.Equal(2, MainHero._DangerPolice);
		Assert.Equal(new[] { Color.yellow, Color.yellow, Color.gray }, Hero.stars.GetComponentsInChildren<Image>().Take(3).Select(i => i.color));
		NoErrors();
	}

	[Fact]
	public void B4_ChangeFightTool_cycles_the_owned_weapons_with_their_icons_and_rounds()
	{
		Play();
		foreach (int kind in new[] { 2, 3, 4, 5 })
			Take(kind);
		string[] icons = { "HandIcon", "BatIcon", "PistolIcon", "RifleIcon", "MachinGunIcon" };
		string[] rounds = { null, null, "18", "30", "130" };  // 8 + 10, 20 + 10, 80 + 50
		for (int state = 0; state <= 4; state++)
		{
			Do("press MainPlayer ChangeFightTool true");
			Assert.Equal(state, MainHero._WeaponState);
			Assert.Equal(new[] { icons[state] }, icons.Where(i => Named(i).activeSelf));
			Assert.Equal(rounds[state] != null, Hero.bulletText.enabled);
			if (rounds[state] != null)
				Assert.Equal(rounds[state], Hero.bulletText.text);
		}
		NoErrors();
	}

	[Fact]
	public void B4_ChangeFightTool_skips_the_weapons_not_owned()
	{
		Play();
		Do("press MainPlayer ChangeFightTool true");
		Assert.Equal(0, MainHero._WeaponState);  // nothing owned: nothing changes
		Take(4);
		Take(2);
		Assert.Equal(1, MainHero._WeaponState);
		Do("press MainPlayer ChangeFightTool true");
		Assert.Equal(3, MainHero._WeaponState);
		Do("press MainPlayer ChangeFightTool true");
		Assert.Equal(0, MainHero._WeaponState);
		NoErrors();
	}

	[Fact]
	public void B4_a_pistol_shot_spends_a_round_and_kills_the_man_in_the_aim()
	{
		Play();
		Take(3);
		Back();
		Assert.True(Hero.pistolAim.activeSelf);
		Do("press MainPlayer FireSingle", "wait 1");
		Assert.Equal("17", Hero.bulletText.text);
		Assert.True(Man("StreetFighter").isDead);
		Assert.Equal(3, MainHero._DangerPolice);
		Take(5);
		Do("press MainPlayer FireSingle", "wait 0.5");  // the machine gun fires only held
		Assert.Equal(130, MainHero.currentBulletsMachineGan);
		for (int i = 0; i < 10; i++)
			Do("press MainPlayer FireAuto", "wait 0.2");
		Assert.Equal(120, MainHero.currentBulletsMachineGan);
		NoErrors();
	}

	[Fact]
	public void B4_with_no_rounds_the_trigger_only_clicks()
	{
		Play();
		Take(3);
		MainHero.currentBullets = 0;
		Do("press MainPlayer FireSingle", "wait 0.1");
		Assert.True(Hero.shootEmptyAudio.isPlaying);
		Assert.False(MainHero._IsJabStrikeShootNow);
		Assert.False(Man("StreetFighter").isDead);
		float z = At.z;
		Do("stick 0 -1", "wait 1", "release");
		Assert.True(At.z < z - 1f);  // the stick walks him as before the pull
		NoErrors();
	}

	[Fact]
	public void B5_walking_into_money_adds_it_and_moves_the_waypoint()
	{
		Play();
		string seen = Do("stick -1 0", "wait 1", "show");
		Assert.Contains("MoneyText: $ 110", seen);
		Assert.Contains("MissionText: Find dealer home", seen);
		Assert.Equal(1, PlayManagment._currentWayPoint);
		Assert.False(Named("MoneyPickup").activeSelf);
		NoErrors();
	}

	[Fact]
	public void B5_each_bonus_kind_gives_what_it_says()
	{
		Play();
		Take(1);
		Assert.Equal(125, MainHero._LifePoints);
		Take(2);
		Assert.True(MainHero._IsGotBat && MainHero._WeaponState == 1 && Hero.bat.activeSelf);
		Take(3);
		Assert.True(MainHero._IsGotPistol && MainHero._WeaponState == 2 && MainHero.currentBullets == 18);
		Take(4);
		Assert.True(MainHero._IsGotRifle && MainHero._WeaponState == 3 && MainHero.currentBulletsRifle == 30);
		Take(5);
		Assert.True(MainHero._HaveAutomat && MainHero._WeaponState == 4 && MainHero.currentBulletsMachineGan == 130);
		Take(6);
		Assert.Equal((28, 50, 180), (MainHero.currentBullets, MainHero.currentBulletsRifle, MainHero.currentBulletsMachineGan));
		Assert.Equal("180", Hero.bulletText.text);
		Take(7);
		Assert.Equal(140, MainHero._LifePoints);
		Assert.Equal(1f, Hero.healthSlider.value);  // a full bar
		Assert.False(Named("Bonus7").activeSelf);
		NoErrors();
	}

	[Fact]
	public void B5_the_loot_of_the_fallen_is_picked_up_money_bat_magazine_and_pistol()
	{
		Play();
		PopulationMove man = Man("StreetFighter");
		Beat(man, "BeginLegFight");
		Do("wait 1", "stick 0 1", "wait 0.3", "release", "wait 0.5");  // onto what he dropped
		Assert.Contains("MoneyText: $ 60", Do("show"));
		Assert.True(MainHero._IsGotBat);
		Assert.False(man.bulletMag.activeSelf);
		Assert.Equal(8, MainHero.currentBullets);  // no gun owned: the magazine is lost
		PopulationMove gunman = Man("Gunman");
		Hero.transform.position = gunman.transform.position - new Vector3(0f, 0f, 1.4f);
		Do("wait 0.3");
		Beat(gunman, "BeginLegFight");
		Do("wait 1", "stick 0 1", "wait 0.2", "release", "wait 0.3");
		Assert.True(MainHero._IsGotPistol && !gunman.isHavePistol);
		Assert.Equal(8 + 20, MainHero.currentBullets);
		NoErrors();
	}

	[Fact]
	public void B6_blows_lower_life_low_life_shows_the_hospital_hint_and_a_knockout_gets_up_at_20()
	{
		Play();
		MainHero._LifePoints = 24;
		Do("stick 0 0.3", "wait 0.5", "release");  // a step, into his reach
		for (int i = 0; i < 40 && MainHero._LifePoints > 20; i++)
			Do("wait 0.25");
		Assert.Contains("HelpText: Health is low, go to hospital (see on map)", Do("show"));
		for (int i = 0; i < 80 && !MainHero.IsInKnockout; i++)
			Do("wait 0.25");
		Assert.True(MainHero._LifePoints < 0 && Playing("Dead"));
		Assert.Equal("Knockout", Alarm);
		Do("wait 9.5");
		for (int i = 0; i < 100 && MainHero.IsInKnockout; i++)
			Do("wait 0.02");
		Assert.Equal(20, MainHero._LifePoints);
		Assert.Equal(0.2f, Hero.healthSlider.value);
		NoErrors();
	}

	// Low on life, the hero blocks the fighter's blows until they knock him out.
	[Fact]
	public void B6_blows_taken_while_blocking_knock_the_hero_out()
	{
		Play();
		MainHero._LifePoints = 10;
		Do("press MainPlayer BeginLegFight", "wait 0.1", "press MainPlayer BeginBlock");
		for (int i = 0; i < 40 && MainHero._LifePoints >= 0; i++)
			Do("wait 0.25");
		Do("wait 0.1");
		Assert.True(MainHero.IsInKnockout && Playing("Dead"));
		Assert.Equal("Knockout", Alarm);
		NoErrors();
	}

	// A police car (it cannot be stolen) drives into the hero standing on its lane: 10 off, he
	// slips with the stick off, and gets up again.
	[Fact]
	public void B6_a_police_car_running_into_the_hero_costs_10_and_he_gets_up()
	{
		Play();
		Hero.transform.position = new Vector3(-28f, 0f, -100f);
		AutoMove car = Named("PoliceCar").GetComponent<AutoMove>();
		car.SetCarOnRoadLine(Named("NorthIn").GetComponent<StrightA>(), null);
		for (int i = 0; i < 100 && MainHero._LifePoints == 100; i++)
			Do("wait 0.1");
		Assert.Equal(90, MainHero._LifePoints);
		Assert.Equal(0.9f, Hero.healthSlider.value);
		Assert.True(Playing("Slip") && !Hero.joystickScript.enabled);
		Do("wait 0.6");
		Assert.True(Hero.joystickScript.enabled && !MainHero.isJabbing);
		NoErrors();
	}

	// The same with 10 life left: the hit that takes the last 10 kills him.
	[Fact]
	public void B6_a_car_hit_that_takes_the_last_life_kills_the_hero()
	{
		Play();
		MainHero._LifePoints = 10;
		Hero.transform.position = new Vector3(-28f, 0f, -100f);
		Named("PoliceCar").GetComponent<AutoMove>().SetCarOnRoadLine(Named("NorthIn").GetComponent<StrightA>(), null);
		for (int i = 0; i < 100 && MainHero._LifePoints == 10; i++)
			Do("wait 0.1");
		Do("wait 1");
		Assert.True(MainHero._CanContinue && Playing("Dead"));
		Assert.Equal(1, PlayerPrefs.GetInt("_isGameOver"));
		NoErrors();
	}

	[Fact]
	public void B6_shot_dead_by_the_gunman_the_game_is_over_and_scene_0_starts_again()
	{
		Play();
		PopulationMove gunman = Man("Gunman");
		Hero.transform.position = gunman.transform.position - new Vector3(0f, 0f, 1.4f);
		Do("wait 0.3", "press MainPlayer BeginLegFight", "wait 0.2");  // he draws his pistol
		MainHero._LifePoints = 20;
		for (int i = 0; i < 40 && !MainHero._CanContinue; i++)
			Do("wait 0.25");
		Assert.True(Playing("Dead"));
		Assert.Equal(1, PlayerPrefs.GetInt("_isGameOver"));
		Do("wait 11.3");
		Assert.True(Hero.canvasGameOver.activeSelf);
		Do("wait 5.5");
		Assert.NotSame(gunman, Man("Gunman"));  // a new scene
		string seen = Do("show");
		Assert.Contains("playGame: Play game", seen);
		Assert.Contains("hero: life 100, money 0", seen);
		NoErrors();
	}
}
