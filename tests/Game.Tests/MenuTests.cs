/*
 * Plays the main menu and the save it writes through the Play base class. Each test calls Start,
 * sends Do a script of presses, stick moves and waits, and checks the text a "show" step returns
 * along with the game's static state. A "quit" followed by another Start is how a test checks what
 * the save carries into the next run, and every test ends with NoErrors.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	// Step 7 is kept as saved in both of LoadGame's GameCode 2 branches (with and without a barrel).
	[Fact]
	public void A2_quit_saves_and_the_next_start_resumes_money_health_time_position_and_step()
	{
		Start();
		// The hero starts with $10 (A1 checks it), so the $5 asserted after the restart is what
		// the food purchase leaves; the stick walk moves the hero off the start point, and the
		// waits add 4 seconds to the clock.
		Do("press GameController ClickPlayGame", "press GameController SetNextWayPoint 7", "press GameController ClickRealyWantFood 1",
			"press MainPlayer TakeDamageFromJabWhileJabbingOrDamage", "stick 1 0", "wait 1", "release", "wait 3");
		Vector3 position = Scene.Hero.transform.position;
		// Set just before the quit, so the restart can only show 15 if the save takes the value
		// held at quit time.
		MainHero.currentBullets = 15;
		Do("quit");

		Start();
		Assert.Contains("playGame: Play game", Do("show"));
		// The 4 seconds waited before the quit plus this 1 second give the 00:05 checked below,
		// which holds only if the clock resumes from the saved time instead of restarting at zero.
		string hud = Do("press GameController ClickPlayGame", "wait 1", "show");
		Assert.Contains("MoneyText: $ 5", hud);
		Assert.Contains("HealthSlider: 0.95", hud);
		Assert.Contains("TimeText: 00:05", hud);
		Assert.Contains("waypoint 7", hud);
		Assert.Equal(15, MainHero.currentBullets);
		Assert.Equal(position, Scene.Hero.transform.position);
		// Guards the position check above: if the walk had not moved the hero from the scene's
		// start, equal positions would pass with no position saved at all.
		Assert.NotEqual(new Vector3(5f, 0f, 5f), position);
		NoErrors();
	}

	// LoadGame's table (GameCode 1 uses it whatever the scene holds): a step inside a mission
	// goes back to the step that starts it, steps 5 and 19 start with the briefcase in hand, and a
	// save at step 0 keeps the scene's defaults.
	[Fact]
	public void Loading_steps_back_to_the_mission_start_gives_the_briefcase_and_ignores_a_step_0_save()
	{
		Start(1);
		Do("press GameController ClickPlayGame", "press GameController SetNextWayPoint 3", "quit");
		Start(1);
		// Step 3 was saved, but the load goes back to 1, the step that starts that mission.
		Assert.Equal(1, PlayManagment._currentWayPoint);

		Do("press GameController ClickPlayGame", "press GameController SetNextWayPoint 5", "quit");
		Start(1);
		Assert.Equal(5, PlayManagment._currentWayPoint);
		Assert.True(MainHero._IsBriefCaseInHand);
		Assert.True(Scene.Hero.briefcase.activeSelf);

		// The damage is taken at step 0, so the full 100 life after the next load shows that a
		// step 0 save is not applied.
		Do("press GameController SetNextWayPoint 0", "press MainPlayer TakeDamageFromJabWhileJabbingOrDamage", "quit");
		Start(1);
		Assert.Equal(100, MainHero._LifePoints);
		NoErrors();
	}

	// The shop lists' reset is ShopsTests' E8.
	[Fact]
	public void A3_delete_game_saves_a_game_over_and_reloads_scene_0_at_the_menu_and_no_only_closes_the_question()
	{
		Start();
		// ClickStartCanvas leaves the running game for the menu, where the options page holds
		// Delete game.
		Do("press GameController ClickPlayGame", "press GameController SetNextWayPoint 7", "stick 1 0", "wait 1", "release", "press GameController ClickStartCanvas");
		Assert.Contains("deleteGame: Delete game", Do("press GameController ClickOptionCanvas", "show"));
		Assert.Contains("yesT: yes", Do("press GameController ClickRemove", "show"));
		// Answer 0 closes the question (no yesT label remains) and stays on the options page
		// without deleting anything.
		string back = Do("press GameController ClickRealyWantRemove 0", "wait 1", "show");
		Assert.DoesNotContain("yesT", back);
		Assert.Contains("deleteGame: Delete game", back);

		// Kept so the check below can see this controller was destroyed; it compares with ==
		// rather than Assert.Null so that UnityEngine.Object's equality, which treats a destroyed
		// object as null, decides.
		PlayManagment before = Scene.Game;
		string menu = Do("press GameController ClickRemove", "press GameController ClickRealyWantRemove 1", "wait 1", "show");
		Assert.True(before == null);
		Assert.Contains("playGame: Play game", menu);
		// The reloaded menu shows the game-over record, with every field at 0.
		Assert.Contains("money 0, stash 0, weapon 0, wanted 0, waypoint 0", menu);

		Start();  // the game-over record is not resumed: the scene's money and place
		Assert.Contains("money 10, stash 0, weapon 0, wanted 0, waypoint 0, at (5.0, 0.0, 5.0)", Do("show"));
		NoErrors();
	}

	[Fact]
	public void A4_language_switches_the_screens_and_the_mission_text_and_comes_back_on_the_next_start()
	{
		Start();
		Assert.Contains("mainTitle: Game language", Do("press GameController ClickOptionCanvasLang", "show"));
		// Each language index sets its own labels; the test reads one label per language, and
		// ClickStartCanvas shows that the menu labels change too.
		Assert.Contains("returnT: Назад", Do("press GameController ClickLanguageSet 1", "show"));
		Assert.Contains("playGame: Jugar", Do("press GameController ClickLanguageSet 2", "press GameController ClickStartCanvas", "show"));
		// The quit in this same script saves with language 2 chosen, which the next Start must
		// bring back.
		Assert.Contains("MissionText: Encuentra la casa", Do("press GameController ClickPlayGame", "wait 1", "show", "quit"));

		Start();
		Assert.Contains("playGame: Jugar", Do("show"));
		NoErrors();
	}

	[Fact]
	public void A4_the_language_screen_opens_in_a_scene_without_the_dealer()
	{
		Start();
		// The language screen must open even when the dealer canvas is missing.
		Scene.Game.canvasDealer2 = null;
		Assert.Contains("mainTitle: Game language", Do("press GameController ClickOptionCanvasLang", "show"));
		NoErrors();
	}

	[Fact]
	public void A5_the_shop_hub_shows_its_texts_and_opens_each_shop_page()
	{
		Start();
		string hub = Do("press GameController ClickPurchaseCanvas", "show");
		Assert.Contains("restorePurchases: Restore purchases", hub);
		Assert.Contains("purchased: Purchased", hub);
		// Each page name is joined into its click method's name; House opens CanvasShopHouse, the
		// others open CanvasShop<page>Description, and each click must also close the hub.
		foreach (string page in new[] { "House", "Clothes", "Gun", "Laboratory", "Vehicle" })
		{
			Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchase" + page + "Canvas");
			Assert.False(Named("CanvasShop").activeSelf);
			Assert.True(Named(page == "House" ? "CanvasShopHouse" : "CanvasShop" + page + "Description").activeSelf);
		}
		// The loop ends on the Vehicle page, so the main camera is off at this point.
		Assert.False(Scene.Game.mainCamera.activeSelf);  // the vehicle page has a camera of its own
		NoErrors();
	}

	[Fact]
	public void A6_exit_from_the_menu_or_the_hero_quits_the_game_with_the_save()
	{
		Start();
		// ExitApp is the hero's exit during play and ClickCloseAllGame is the menu's; each must
		// set Engine.Quitting, and each run begins from a fresh Start.
		Do("press GameController ClickPlayGame", "press GameController SetNextWayPoint 7", "press MainPlayer ExitApp");
		Assert.True(Engine.Quitting);
		Start();
		Do("press GameController ClickCloseAllGame");
		Assert.True(Engine.Quitting);
		NoErrors();
	}
}
