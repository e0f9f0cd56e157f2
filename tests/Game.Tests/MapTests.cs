/*
 * Tests that run the game through the script commands of Play. Each test calls Start, sends
 * commands to Do (press, wait, pad, touch, mouse, show and others), then checks the text that Do
 * returns or the scene objects directly, and ends with NoErrors. The map tests use OpenMap to get
 * from the menu into play and onto the map, then check the map camera's ground position, its field
 * of view, the bubbles and where the back button leads. The G2 tests change the house image
 * folder, the house list and the host table on disk, then start again to check the download
 * counter. The G3 to G5 tests cover the developer test button, the tutorial scene and the timed
 * ad.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class MapTests : Play
{
	/// <summary>
	/// The map's zoom is this camera's field of view, which show prints as "view N".
	/// </summary>
	static Camera MapCamera => Scene.Game.mapCamera.GetComponent<Camera>();

	/// <summary>
	/// Only x and z are compared, so the camera high above the map can be checked against objects
	/// on the ground.
	/// </summary>
	static Vector2 Xz(GameObject g) => new Vector2(g.transform.position.x, g.transform.position.z);

	// The map from the menu, after a moment of play (the city's cars have started with the hero about).
	static string OpenMap() => Do("press GameController ClickPlayGame", "wait 0.1", "press GameController ClickStartCanvas", "press GameController ClickMapCanvas", "wait 1.1");

	[Fact]
	public void G1_the_map_opens_on_the_hero_zooms_pans_centres_shows_the_mission_bubble_pinches_and_closes()
	{
		Start();
		// Opening the map before Play and coming back must not log errors; later steps rely on
		// NoErrors staying clean.
		Do("press GameController ClickMapCanvas", "wait 1.1", "press GameController ClickStartCanvas");  // from the menu, before Play
		NoErrors();
		OpenMap();
		Assert.Contains("returnT: Return", Do("show"));
		// On opening, the map camera sits right over the hero.
		Assert.Equal(Xz(Scene.Hero.gameObject), Xz(Scene.Game.mapCamera));
		// SetMinus widens the view by 10 and SetPlus narrows it by 10; the 0.4 s wait lets the
		// change finish before show reads it.
		Assert.Contains("view 70", Do("press CanvasMap SetMinus", "wait 0.4", "show"));
		Assert.Contains("view 60", Do("press CanvasMap SetPlus", "wait 0.4", "show"));
		// Six seconds of the pad held at (1, 1) is long enough to reach the right and top bounds,
		// where the camera stops.
		Assert.Contains("camera at (500, 50)", Do("pad 1 1", "wait 6", "release", "show"));
		Do("press CanvasMap SetTankTransformLocation", "wait 1.1");
		Assert.Equal(Xz(Named("TankNav")), Xz(Scene.Game.mapCamera));
		Do("press CanvasMap ClickGoalPosition", "wait 1.1");
		Assert.Equal(Xz(Named("WayPtn1")), Xz(Scene.Game.mapCamera));
		Assert.Contains("BubbleText2: Go to the house", Do("press CanvasMap ClickIcon 2", "show"));

		// A two-finger spread zooms in past the 60 that the buttons allow, from 60 down to 50.
		Assert.Contains("view 50", Do("touch 900 540 -10 0 1100 540 10 0", "wait 0.02", "show"));  // fingers 180 apart, then 200
		// The map pad hides while two fingers are down; an empty touch lifts them and brings it
		// back.
		Assert.False(Scene.MapPad.gameObject.activeSelf);
		Do("touch", "wait 0.02");
		Assert.True(Scene.MapPad.gameObject.activeSelf);

		Do("press CanvasMap SetMinus", "wait 0.4", "press CanvasMap ExitMenu", "press GameController ClickStartCanvas");
		// From 50, the last SetMinus gives 50 + 10 = 60, and leaving the map keeps that value.
		Assert.Equal(60f, MapCamera.fieldOfView);
		Assert.False(Scene.Game.canvasMap.activeSelf);
		Assert.Contains("playGame: Play game", Do("show"));
		NoErrors();
	}

	// The view goes 60..150 by 10; the left pan bound is a tenth of the right one, the bottom one
	// HeightDown; zoomed out, the right bound narrows by 1.1.
	[Fact]
	public void Zoom_and_pan_stay_within_their_bounds()
	{
		Start();
		OpenMap();
		Do("press CanvasMap SetPlus", "wait 0.4");
		Assert.Equal(60f, MapCamera.fieldOfView);
		// At view 60 the right bound is 500, so the left one is -500 / 10 = -50; the bottom one is
		// -400.
		Assert.Contains("camera at (-50, -400)", Do("pad -1 -1", "wait 5", "release", "show"));

		Do("press CanvasMap SetMinus", "wait 0.4", "pad 1 0", "wait 6", "release");
		// At view 70 the right bound is 500 / 1.1, about 454.545, checked to 3 decimals.
		Assert.Equal(500f / 1.1f, Scene.Game.mapCamera.transform.position.x, 3);
		// Nine more steps from 70 would give 160, but the view stops at 150.
		for (int i = 0; i < 9; i++)
			Do("press CanvasMap SetMinus", "wait 0.4");
		Assert.Equal(150f, MapCamera.fieldOfView);
		NoErrors();
	}

	// Opened from a house's page, the map centres on that house, gives no bubbles, and its back
	// button returns to the page.
	[Fact]
	public void The_map_from_a_house_page_shows_that_house_and_goes_back_to_the_page()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 0.1", "press GameController ClickStartCanvas");
		// Goes through the shop to house 3's page; the map is opened from there.
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseHouseCanvas", "press CanvasShopHouse ClickHousePositionInList 3", "wait 0.5");
		// The icon is pressed so the test can check that no bubble appears.
		Do("press GameController ClickMapHouseBuyCanvas", "wait 1.1", "press CanvasMap ClickIcon 2");
		Assert.Equal(Xz(Named("House3")), Xz(Scene.Game.mapCamera));
		Assert.False(Scene.Game.canvasMap.GetComponent<MapScreen>().messageBack.activeSelf);
		Assert.False(Named("targetLocation").activeSelf);

		// On this map, ClickStartCanvas acts as the back button and returns to the house page, not
		// to the game.
		Do("press GameController ClickStartCanvas");
		Assert.True(Scene.Game.canvasShopHouseDescription.activeSelf);
		Assert.False(Scene.Game.canvasMap.activeSelf);
		NoErrors();
	}

	// The bubble of the target toggles, code 0 closes it, and at a stash step it tells the stash
	// mission.
	[Fact]
	public void The_target_bubble_toggles_and_tells_the_mission_of_the_step()
	{
		Start();
		OpenMap();
		GameObject bubble = Scene.Game.canvasMap.GetComponent<MapScreen>().messageBack;
		Do("press CanvasMap ClickIcon 2");
		Assert.True(bubble.activeSelf);
		Do("press CanvasMap ClickIcon 2");
		Assert.False(bubble.activeSelf);
		// Icon 1 opens its bubble and code 0 closes any bubble that is open.
		Do("press CanvasMap ClickIcon 1", "press CanvasMap ClickIcon 0");
		Assert.False(bubble.activeSelf);

		// Leaves the map, moves the mission to step 1 and opens the map again, so the bubble text
		// must follow the new step.
		Do("press GameController ClickStartCanvas", "press GameController SetNextWayPoint 1", "press GameController ClickMapCanvas", "wait 1.1");
		Assert.Contains("BubbleText2: " + Vocebulary.Mission4String[0], Do("press CanvasMap ClickIcon 2", "show"));
		NoErrors();
	}

	[Fact]
	public void G2_testDB_downloads_the_missing_house_images_showing_done_of_total_and_nothing_when_none_is_missing()
	{
		// With every image removed, the next start has to download all of them.
		foreach (string image in Directory.GetFiles(HouseArray.pathImage, "*.jpg", SearchOption.AllDirectories))
			File.Delete(image);
		Start(2, "db");
		Do("wait 1");
		// After one second all 27 images are on disk, and the counter shows done over total.
		Assert.Equal(27, Directory.GetFiles(HouseArray.pathImage, "*.jpg", SearchOption.AllDirectories).Length);
		Assert.Equal("27 / 27", Named("TextDownload").GetComponent<Text>().text);
		Assert.False(Named("CanvasDownload").activeSelf);

		Start(2, "db");
		// A second start finds nothing missing, so the counter text stays empty.
		Assert.Equal("", Named("TextDownload").GetComponent<Text>().text);
		NoErrors();
	}

	// A failed download writes no image, so the next start fetches it; a house line still without its image folder is passed over.
	[Fact]
	public void G2_a_failed_image_download_leaves_the_image_missing_and_a_seven_field_house_line_is_passed_over()
	{
		Start(2, "db");  // the working folder and the asset server
		// The house list and the host entry are saved first so that finally can restore both, even
		// when an assert fails.
		string db = "Assets/Resources/db/house.txt", houses = File.ReadAllText(db), host = WebHosts.Map["downloads.example"];
		try
		{
			// The added line has seven fields; it must be passed over without changing the total.
			File.AppendAllText(db, "10;3 Oak Lane;9000;3;2;1200;0\n");
			foreach (string image in Directory.GetFiles(HouseArray.pathImage, "*.jpg", SearchOption.AllDirectories))
				File.Delete(image);
			// Pointing the host at a port where nothing listens makes every request fail.
			WebHosts.Map["downloads.example"] = "127.0.0.1:1";  // nothing listens there
			Start(2, "db");
			Do("wait 1");
			// Failed downloads leave no files, not even empty ones.
			Assert.Empty(Directory.GetFiles(HouseArray.pathImage, "*.jpg", SearchOption.AllDirectories));
			WebHosts.Map["downloads.example"] = host;
			Start(2, "db");
			Do("wait 1");
			// With the host restored, the start after the failure fetches all 27 again; the added
			// line adds nothing to the total.
			Assert.Equal("27 / 27", Named("TextDownload").GetComponent<Text>().text);
		}
		finally
		{
			File.WriteAllText(db, houses);
			WebHosts.Map["downloads.example"] = host;
		}
		NoErrors();
	}

	[Fact]
	public void G3_ClickTest_brings_the_sports_car_next_to_the_hero()
	{
		Start();
		Do("press GameController ClickPlayGame", "press DeveloperTest ClickTest", "wait 0.2");
		Transform hero = Scene.Hero.transform;
		// The car is placed 5.6 in front of the hero and 0.2 above him.
		Assert.Equal(hero.position + hero.forward * 5.6f + new Vector3(0f, 0.2f, 0f), Scene.Game.lamborginiVisible.transform.position);
		NoErrors();
	}

	[Fact]
	public void G4_the_tutorial_player_shoots_with_Fire1_aims_at_the_mouse_and_moves_by_the_axes()
	{
		Start(2, "tutorial");
		Assert.Contains("Player: at (0, 0), facing 0, walking False\nGun: not fired", Do("mouse 960 790 false", "wait 0.1", "show"));  // 5 up
		Assert.Contains("Gun: last shot to (0, 4.5)", Do("button Fire1 true", "wait 0.1", "button Fire1 false", "show"));  // the target's face
		Assert.Contains("facing 90", Do("mouse 1500 540 false", "wait 0.1", "show"));  // the pointer 10.8 right of the player
		Assert.Contains("Gun: last shot to (100.5, 0)", Do("button Fire1 true", "wait 0.1", "button Fire1 false", "show"));  // a miss: the full range
		// One second of the vertical axis moves the player 6 along z.
		Assert.Contains("Player: at (0, 6), facing 119.1, walking True", Do("axis Vertical 1", "wait 1", "show"));
		NoErrors();
	}

	[Fact]
	public void G4_enemies_spawn_while_the_game_is_on_and_chase_the_player_and_the_walker_goes_to_the_clicked_floor()
	{
		Start(2, "tutorial");
		Assert.Contains("Enemies: 0", Do("show"));
		// The first enemy appears within three seconds.
		Assert.Contains("Enemies: 1", Do("wait 3", "show"));
		Transform enemy = UnityEngine.Object.FindObjectOfType<EnemyAI>().transform;
		Assert.False(enemy.GetComponent<EnemyHealth>().enabled);  // EntireObjectMovement's first frame, then the collider
		Assert.False(enemy.GetComponent<BoxCollider>().enabled);
		float distance = enemy.position.magnitude;
		Do("wait 1");
		// The player is at the origin, so the distance to the enemy is its position's length; it
		// closes by 3 in one second.
		Assert.Equal(distance - 3f, enemy.position.magnitude, 2);
		// Turning off the health object counts as the player being dead, and spawning stops.
		Named("PlayerHealth").SetActive(false);
		Assert.Contains("Enemies: 1", Do("wait 3", "show"));  // none spawned once the player is dead

		Assert.Contains("Walker: at (5, 3)", Do("mouse 1210 690 true", "wait 4", "show"));
		NoErrors();
	}

	[Fact]
	public void G4_the_public_calls_inventory_bundle_conditions_and_circle()
	{
		Start(2, "tutorial");

		// The inventory has four slots; empty ones show as "-".
		Assert.Contains("Inventory: Key, Coin, -, -", Do("press Inventory AddItem Key", "press Inventory AddItem Coin", "show"));
		Assert.Contains("Inventory: Key, Coin, Key, Key", Do("press Inventory AddItem Key", "press Inventory AddItem Key", "press Inventory AddItem Coin", "show"));  // full: dropped
		Assert.Contains("Inventory: -, Coin, Key, Key", Do("press Inventory RemoveItem Key", "show"));  // the first only
		ConditionCollection conditions = new ConditionCollection();
		// An empty collection reports true; once it has a reaction object, the same check reports
		// false.
		Assert.True(conditions.CheckAndReact());
		conditions.reactionCollection = Named("Reaction");
		Assert.False(conditions.CheckAndReact());
		Assert.Contains("Circle: 25%, 360 vertices", Do("show"));  // 90 degrees, 4 vertices each
		Named("Circle").GetComponent<UICircle>().fillPercent = 100;
		// The frame waited after setting fillPercent lets the circle rebuild before show counts
		// 1444 vertices.
		Assert.Contains("Circle: 100%, 1444 vertices", Do("wait 0.02", "show"));
		NoErrors();
	}

	// The first ad comes at 30 s (a multiple of 10 between 20 and 100) and marks 100.
	[Fact]
	public void G5_the_timed_ad_at_30_s_finds_no_ad_loaded_and_play_goes_on()
	{
		Start();
		Do("press GameController ClickPlayGame", "wait 29.5");
		// At 29.5 s no ad has been tried yet.
		Assert.Equal(0, MainHero.lastAppodealShow);
		Do("wait 2");
		Assert.Equal(100, MainHero.lastAppodealShow);
		// 29.5 + 2 + 10 = 41.5 s shows as 00:41, so the clock kept running even with no ad shown.
		Assert.Contains("TimeText: 00:41", Do("wait 10", "show"));
		NoErrors();
	}
}
