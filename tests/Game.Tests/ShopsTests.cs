/*
 * Drives the five shops, the house and laboratory walks and the dealer through the Play base
 * class, asserting on "show" text, on static hero fields and on the shop list files the game
 * writes under the save folder, Data. Own seeds those files before Start to stand for purchases of
 * an earlier game, copying the shipped lists from the Assets folder near the test sources, and
 * List gives the saved copy's path for reading back after a purchase. Downloads are made to fail
 * by mapping the download host to a closed port or by leaving a broken file in the save folder.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class ShopsTests : Play
{
	// The copy of a shop list in the save folder, as a save of an earlier game leaves it, with the
	// given lines (1-based) bought.
	void Own(string kind, params int[] lines)
	{
		// Every list line begins with a one-character bought flag followed by ';' fields, as the
		// "1;Small Laboratory;3;2000;2,000;a house;0" read back in E4 shows.
		string[] list = File.ReadAllLines(Path.Combine(Shop(), kind, kind + "_sale", kind + "List.txt"));
		foreach (int n in lines)
			list[n - 1] = "1" + list[n - 1].Substring(1);
		Directory.CreateDirectory(Path.Combine(Data, "Raw", "shop", kind + "_sale"));
		// This must run before Start so the game finds the copy when it loads; writing it replaces
		// any copy already there.
		File.WriteAllLines(List(kind), list);
	}

	/// <summary>
	/// CallerFilePath is filled in at compile time with this source file's path, so the shipped
	/// lists are found relative to the test sources whatever the working directory.
	/// </summary>
	static string Shop([System.Runtime.CompilerServices.CallerFilePath] string here = "") => Path.Combine(Path.GetDirectoryName(here), "../../Assets/Resources/company/shop");

	string List(string kind) => Path.Combine(Data, "Raw", "shop", kind + "_sale", kind + "List.txt");

	/// <summary>
	/// Find takes a path below the canvas, and a missing child gives null, so .gameObject throws.
	/// </summary>
	static GameObject On(GameObject canvas, string name) => canvas.transform.Find(name).gameObject;

	/// <summary>
	/// A UI picture keeps its texture on the RawImage and a scene object keeps it on its renderer's
	/// material, so one helper reads both by their texture's name.
	/// </summary>
	static Texture Picture(GameObject go) => go.GetComponent<UnityEngine.UI.RawImage>()?.texture ?? go.GetComponent<Renderer>().sharedMaterial.mainTexture;

	[Fact]
	public void E1_house_list_photos_and_buy_with_just_enough_money_but_not_less()
	{
		Start();
		// The hero's $10 is far below the listed prices, so the first buy attempt below must fail.
		Assert.Contains("Price: Price $ / 150,000", Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseHouseCanvas", "wait 0.5", "show"));
		string info = Do("press CanvasShopHouse ClickHousePositionInList 2", "wait 1.5", "show");
		Assert.Contains("addressText: 27 Harbor Road", info);
		Assert.Contains("_photoCount: 1 / 3", info);
		// The counter goes backward from photo 1 and wraps: 1 / 3 becomes 3 / 3, and the first
		// image slot then shows room3.
		Assert.Contains("_photoCount: 3 / 3", Do("press CanvasShopHouseDescription ClickButton false", "show"));
		Assert.Equal("room3", Picture(On(Scene.Game.canvasShopHouseDescription, "_image1")).name);

		string no = Do("press GameController ClickBuyCanvas CanvasShopHouseDescription", "show");
		Assert.Contains("BuyTitle: Not enough money", no);
		Assert.DoesNotContain("BuyYes", no);  // the Yes button's label is off

		// 8000 is the exact price of this house: the purchase leaves 0, and any less gives the
		// "Not enough money" answer seen above.
		MainHero.currentMoney = 8000;
		Assert.Contains("BuyYes: Yes", Do("press GameController ClickBuyCanvas CanvasShopHouseDescription", "show"));
		Do("press GameController ClickYesBuyCanvas");
		Assert.Equal(0, MainHero.currentMoney);
		// Index 1 is the second line, the house picked at position 2; its flag is now 1.
		Assert.StartsWith("1;27 Harbor Road", File.ReadAllLines(List("house"))[1]);
		Assert.True(Named("House2").activeSelf);
		Assert.True(On(Scene.Game.canvasShopHouseDescription, "soldText").activeSelf);
		Assert.Contains("SoldText: Sold", Do("press CanvasShopHouseDescription ClickReturnFromHouseInfo", "show"));
		NoErrors();
	}

	[Fact]
	public void E1_a_failed_photo_download_offers_try_again()
	{
		Start();
		// The map is static, so the real host is kept and put back in finally, or a failed assert
		// would break the downloads of every later test.
		string host = WebHosts.Map["downloads.example"];
		WebHosts.Map["downloads.example"] = "127.0.0.1:1";  // nothing listens there
		try
		{
			string failed = Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseHouseCanvas",
				"press CanvasShopHouse ClickHousePositionInList 4", "wait 1", "show");
			Assert.Contains("NeedInternetText: Problem with Internet, click here to try again", failed);
			// The failed download leaves no file for this house, so the next attempt cannot take a
			// broken one for a finished download.
			Assert.False(File.Exists(Path.Combine(Data, "Raw", "shop", "house_sale", "house4")));
		}
		finally
		{
			WebHosts.Map["downloads.example"] = host;
		}
		// With the host restored, try again loads the first photo and removes the warning.
		string again = Do("press CanvasShopHouseDescription ClickTryAgain", "wait 1", "show");
		Assert.Contains("_photoCount: 1 / 3", again);
		Assert.DoesNotContain("NeedInternetText", again);
		NoErrors();
	}

	[Fact]
	public void E2_clothes_bought_are_worn_and_still_worn_after_a_restart()
	{
		Start();
		MainHero.currentMoney = 2000;
		// At $2000 the jacket (400) and then the bracelet (1500) can both be bought, and 100 is
		// left.
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseClothesCanvas", "wait 1");
		Assert.Equal("clothes8", Picture(Named("ClothesPicture8")).name);
		Assert.Contains("BuyAddress: Leather Jacket", Do("press CanvasShopClothesDescription ClickButton 2", "press CanvasShopClothesDescription ClickBuy", "wait 0.5", "show"));
		Do("press GameController ClickYesBuyCanvas", "wait 0.5");
		Assert.Equal(1600, MainHero.currentMoney);
		// Button 2 picks the leather jacket, and the wearer field takes 3, the number of the
		// "clothes3" texture the hero then wears.
		Assert.Equal(3, ShopClothesScript.clothesForPlayer);
		Assert.Equal("clothes3", Picture(Named("HeroBody")).name);

		// A simple piece (bracelet, watch) is bought at once and shown on the hero.
		Do("press CanvasShopClothesDescription ClickButton 6", "press CanvasShopClothesDescription ClickBuy", "press GameController ClickYesBuyCanvas");
		Assert.Equal(100, MainHero.currentMoney);
		Assert.True(Scene.Game.GetComponent<PropertyManagmentScript>().goldenBracelet.activeSelf);

		Do("quit");
		Start();
		// The half second gives the restarted scene time to dress the hero again before the
		// texture is read.
		Do("wait 0.5");
		Assert.Equal("clothes3", Picture(Named("HeroBody")).name);
		Assert.True(Scene.Game.GetComponent<PropertyManagmentScript>().goldenBracelet.activeSelf);
		NoErrors();
	}

	// A list bundle left broken in the save folder (an interrupted download) does not load: the page offers "try again".
	[Fact]
	public void E2_a_clothes_list_that_does_not_load_offers_try_again()
	{
		Directory.CreateDirectory(Path.Combine(Data, "Raw", "shop", "clothes_sale"));
		// Written before Start, so the shop finds this file in place of a list bundle and tries to
		// load it.
		File.WriteAllText(Path.Combine(Data, "Raw", "shop", "clothes_sale", "clothes_list"), "not a bundle");
		Start();
		Assert.Contains("NeedInternetText: Problem with Internet, click here to try again",
			Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseClothesCanvas", "wait 1", "show"));
		// Try again must replace the broken file, since the list then shows its pictures.
		Assert.DoesNotContain("NeedInternetText", Do("press CanvasShopClothesDescription ClickTryAgain", "wait 1", "show"));
		Assert.Equal("clothes8", Picture(Named("ClothesPicture8")).name);
		NoErrors();
	}

	// Reopened, the shop shows the bat and offers the bat, whatever was picked before.
	[Fact]
	public void E3_guns_give_the_weapon_or_the_rounds_and_the_shop_reopens_on_the_bat()
	{
		Start();
		MainHero.currentMoney = 1000;
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseGunCanvas", "wait 1");
		// True steps from the bat, where the shop opens, to the pistol.
		Assert.Contains("gunSelectedTitle: Pistol", Do("press CanvasShopGunDescription ClickButton true", "show"));
		Do("press CanvasShopGunDescription ClickBuy", "press GameController ClickYesBuyCanvas");
		Assert.True(MainHero._IsGotPistol);
		// With the pistol owned, its buy button is hidden.
		Assert.False(On(Scene.Game.canvasShopGunDescription, "buyButton").activeSelf);

		int rounds = MainHero.currentBullets;
		// Four steps back from the pistol reach its rounds; the pistol and the rounds cost 550
		// together, 1000 less the 450 checked below.
		Assert.Contains("gunSelectedTitle: Pistol Rounds", Do("press CanvasShopGunDescription ClickButton false", "press CanvasShopGunDescription ClickButton false",
			"press CanvasShopGunDescription ClickButton false", "press CanvasShopGunDescription ClickButton false", "show"));
		Do("press CanvasShopGunDescription ClickBuy", "press GameController ClickYesBuyCanvas");
		Assert.Equal(rounds + 20, MainHero.currentBullets);
		Assert.Equal(450, MainHero.currentMoney);

		// However far the earlier visit went, the reopened page is on the bat again, with its buy
		// button shown.
		Assert.Contains("gunSelectedTitle: Baseball Bat", Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseGunCanvas", "wait 1", "show"));
		Assert.True(On(Scene.Game.canvasShopGunDescription, "buyButton").activeSelf);
		Assert.Contains("BuyAddress: Baseball Bat", Do("press CanvasShopGunDescription ClickBuy", "show"));
		NoErrors();
	}

	// Cancelled while the gun list is on its way, the download stops: "try again" stays and no bundle is kept.
	[Fact]
	public void E3_a_cancelled_gun_list_download_stops_and_offers_try_again()
	{
		Start();
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseGunCanvas");
		GameObject cancel = On(Scene.Game.canvasShopGunDescription, "DownloadCancelButton");
		// Waits one frame at a time, at most 50, until the cancel button appears, so the cancel
		// lands while the request is under way rather than before or after it.
		for (int frame = 0; frame < 50 && !cancel.activeSelf; frame++)
			Do("wait 0");  // a frame at a time, to the one that sends the request
		Do("press CanvasShopGunDescription ClickDownloadCancel", "wait 1");
		Assert.Contains("NeedInternetText: Problem with Internet, click here to try again", Do("show"));
		// No gun_list file is left after the cancel, so the next try downloads the list afresh.
		Assert.False(File.Exists(Path.Combine(Data, "Raw", "shop", "gun_sale", "gun_list")));
		Assert.Contains("gunSelectedTitle: Baseball Bat", Do("press CanvasShopGunDescription ClickTryAgain", "wait 1", "show"));
		NoErrors();
	}

	[Fact]
	public void E4_a_laboratory_is_bought_for_an_owned_house_of_its_tier()
	{
		Own("house", 1);
		Start();
		MainHero.currentMoney = 2000;
		string page = Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseLaboratoryCanvas", "wait 1", "show");
		// Owning house 1 fulfils the first laboratory's condition, so its buy button shows.
		Assert.Contains("Need to buy: done", page);
		Assert.True(On(Scene.Game.canvasShopLaboratoryDescription, "buyButton").activeSelf);
		// The next laboratory needs a house with a garage, which is not owned, so its buy button
		// is hidden.
		Assert.Contains("Need to buy: a house with a garage", Do("press CanvasShopLaboratoryDescription ClickButton true", "show"));
		Assert.False(On(Scene.Game.canvasShopLaboratoryDescription, "buyButton").activeSelf);
		Assert.Contains("laboratorySelectedTitle: Garage Laboratory", Do("press CanvasShopLaboratoryDescription ClickExit",  // reopened on the pick
			"press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseLaboratoryCanvas", "wait 1", "show"));

		// One step back from the Garage Laboratory returns to the Small Laboratory, whose 2000
		// takes all the money.
		Do("press CanvasShopLaboratoryDescription ClickButton false", "press CanvasShopLaboratoryDescription ClickBuy", "press GameController ClickYesBuyCanvas");
		Assert.Equal(0, MainHero.currentMoney);
		Assert.Equal("1;Small Laboratory;3;2000;2,000;a house;0", File.ReadAllLines(List("laboratory"))[0]);  // in house index 0
		NoErrors();
	}

	[Fact]
	public void E5_a_bought_vehicle_is_brought_next_to_the_hero()
	{
		Start();
		MainHero.currentMoney = 150;
		// Starting with exactly $150, the bicycle's price, since the purchase below leaves 0.
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseVehicleCanvas", "wait 0.5");
		Assert.True(Named("ShopVehicleScene").activeSelf);
		// True from the first vehicle wraps to the last of six, the Roadster, whose ShopModel6
		// replaces ShopModel1.
		Assert.Contains("vehicleSelectedTitle: Roadster", Do("press CanvasShopVehicleDescription ChangeVehicle true", "show"));
		Assert.True(Named("ShopModel6").activeSelf);
		Assert.False(Named("ShopModel1").activeSelf);
		Do("press CanvasShopVehicleDescription ChangeVehicle false", "press CanvasShopVehicleDescription ClickBuy", "press GameController ClickYesBuyCanvas");
		Assert.Equal(0, MainHero.currentMoney);
		Assert.StartsWith("1;Bicycle", File.ReadAllLines(List("vehicle"))[0]);

		Do("press GameController ClickPlayGame", "wait 0.5");
		Assert.True(Scene.Hero.iconSetPurchase.activeSelf);
		Do("press MainPlayer ClickSetPurchase", "wait 1");
		Assert.True(Vector3.Distance(Scene.Game.bikeVisible.transform.position, Scene.Hero.transform.position) < 5f);
		// The line's last two fields become 1 and 100 once the vehicle is brought to the hero; the
		// icon is hidden afterwards.
		Assert.EndsWith(";1;100", File.ReadAllLines(List("vehicle"))[0]);  // isActivated
		Assert.False(Scene.Hero.iconSetPurchase.activeSelf);

		// A car is looked for a place farther off: the roadster, the last of the list.
		MainHero.currentMoney = 35000;
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseVehicleCanvas", "wait 0.5",
			"press CanvasShopVehicleDescription ChangeVehicle true", "press CanvasShopVehicleDescription ClickBuy", "press GameController ClickYesBuyCanvas",
			"press GameController ClickPlayGame", "wait 0.5", "press MainPlayer ClickSetPurchase", "wait 1.5");
		Assert.True(Vector3.Distance(Scene.Game.lotusVisible.transform.position, Scene.Hero.transform.position) < 8f);
		// Index 5 is the roadster's line, the sixth.
		Assert.EndsWith(";1;100", File.ReadAllLines(List("vehicle"))[5]);
		// Eight seconds give the boarding time to finish before the parent is checked.
		Do("press MainPlayer ClickAuto", "wait 8");
		Assert.Equal(Scene.Game.lotusDrive.transform, Scene.Hero.transform.parent);  // the player's: it boards
		NoErrors();
	}

	// E4's cooking is done in the owned laboratory, reached from its house.
	[Fact]
	public void E6_an_owned_house_door_opens_the_walk_its_rooms_page_and_its_lab_cooks()
	{
		// Both are owned before Start: house 1 for its door and laboratory 1 for the button in its
		// rooms.
		Own("house", 1);
		Own("laboratory", 1);
		Start();
		Do("press GameController ClickPlayGame", "stick 1 0", "wait 5", "release", "wait 0.1");  // past the dealer's door onto House1's
		Assert.True(Scene.Hero.iconDoor.activeSelf);
		Do("press MainPlayer ClickHouse", "wait 6");
		Assert.True(Scene.Game.canvasWalkPropertyHouse.activeSelf);
		Assert.Equal("room1", Picture(Named("Room")).name);
		// True steps from room1 to room2, the room that shows the laboratory button.
		Do("press CanvasWalkPropertyHouse ClickButton true", "wait 2");
		Assert.Equal("room2", Picture(Named("Room")).name);
		Assert.True(On(Scene.Game.canvasWalkPropertyHouse, "laboratoryButton").activeSelf);

		Do("press CanvasWalkPropertyHouse ClickLaboratory GameController", "wait 1.5", "press CanvasWalkPropertyLaboratory StartPrepereMethInLaboratory", "wait 10");
		Assert.True(Scene.Game.canvasWalkPropertyLaboratory.activeSelf);
		Assert.Equal(0, MainHero.currentStash);
		// The batch is not ready after 10 seconds but is after 14, and gives 3 stash.
		Assert.Contains("drugText: 3", Do("wait 4", "show"));
		Assert.Equal(3, MainHero.currentStash);
		Do("press MainPlayer ClickExitGym false", "wait 1");
		Assert.True(Scene.Game.canvasGame.activeSelf);
		Assert.Equal(new Vector3(35f, 0f, 2f), Scene.Hero.transform.position);  // out, in front of the door
		NoErrors();
	}

	// Play, then walk into the dealer's door with 5 stash.
	void EnterDealerWithFive()
	{
		Start();
		Do("press GameController ClickPlayGame");
		MainHero.currentStash = 5;
		// Three seconds of walking right stop at the dealer's door, short of House1's, which E6
		// reaches in five.
		Do("stick 1 0", "wait 3", "release", "press MainPlayer ClickHouse", "wait 5");  // the dealer's door
	}

	[Fact]
	public void E7_the_dealer_buys_stash_at_100_each()
	{
		EnterDealerWithFive();
		Assert.True(Scene.Game.canvasDealer2.activeSelf);

		// Each true moves one stash to the counter at 100: two moves leave 3 in hand and 200 on
		// offer.
		Assert.Contains("textMoney: 200", Do("press CanvasDealer2 ClickChangeMeth true", "press CanvasDealer2 ClickChangeMeth true", "show"));
		Assert.Equal(3, MainHero.currentStash);
		Do("press CanvasDealer2 ClickChangeMeth false");
		Assert.Equal(4, MainHero.currentStash);
		// Moving all back returns the stash to 5 and the offer to 0; one more false with nothing
		// on the counter changes neither.
		Assert.Contains("textStash: 5", Do("press CanvasDealer2 ClickChangeMethAll false", "press CanvasDealer2 ClickChangeMeth false", "show"));
		Assert.Contains("textMoney: 0", Do("show"));
		Assert.Contains("textMoney: 500", Do("press CanvasDealer2 ClickChangeMethAll true", "show"));
		// Selling all 5 pays 500, which added to the starting 10 makes 510.
		Assert.Contains("textPlayerMoney: 510", Do("press CanvasDealer2 ClickSell", "show"));
		Assert.Equal(0, MainHero.currentStash);
		Assert.Equal(510, MainHero.currentMoney);

		Assert.Contains("MoneyText: $ 510", Do("press CanvasDealer2 ClickExit", "wait 3", "show"));
		Assert.True(Scene.Game.canvasGame.activeSelf);
		NoErrors();
	}

	// Leaving without selling gives back the stash on the counter, on each visit.
	[Fact]
	public void E7_leaving_the_dealer_without_selling_keeps_the_stash()
	{
		EnterDealerWithFive();
		// Two stash were on the counter when the hero left, and both come back.
		Do("press CanvasDealer2 ClickChangeMeth true", "press CanvasDealer2 ClickChangeMeth true", "press CanvasDealer2 ClickExit", "wait 3");
		Assert.Equal(5, MainHero.currentStash);
		Assert.Equal(10, MainHero.currentMoney);

		MainHero.currentStash = 8;  // more stash since
		Scene.Hero.transform.position = Named("DealerDoor").transform.position;
		// Placed on the door directly; the short wait lets the door be noticed before ClickHouse,
		// and the counter then starts from the 8 now held.
		Assert.Contains("textStash: 8", Do("wait 0.2", "press MainPlayer ClickHouse", "wait 5", "show"));
		Do("press CanvasDealer2 ClickChangeMeth true", "press CanvasDealer2 ClickExit", "wait 3");
		Assert.Equal(8, MainHero.currentStash);
		NoErrors();
	}

	// The big house also made the big laboratory buyable; after the reset it no longer is.
	[Fact]
	public void E8_delete_game_brings_every_list_back_to_unbought()
	{
		Own("house", 1, 7);
		Own("clothes", 3, 7);
		Own("laboratory", 1);
		Own("vehicle", 1);
		Own("gun", 2);
		Start();
		Assert.True(Named("House7").activeSelf);
		// Answering yes deletes without opening the question first.
		Do("press GameController ClickRealyWantRemove 1", "wait 1");

		foreach (string kind in new[] { "house", "clothes", "laboratory", "vehicle", "gun" })
			Assert.All(File.ReadAllLines(List(kind)), line => Assert.True(line == "" || line.StartsWith("0;")));
		Assert.False(Named("House7").activeSelf);
		Assert.False(Scene.Game.GetComponent<PropertyManagmentScript>().goldenBracelet.activeSelf);
		Do("press GameController ClickPurchaseCanvas", "press GameController ClickPurchaseLaboratoryCanvas", "wait 1",
			"press CanvasShopLaboratoryDescription ClickButton false");
		Assert.Contains("Need to buy: a big house", Do("show"));
		Assert.False(On(Scene.Game.canvasShopLaboratoryDescription, "buyButton").activeSelf);
		NoErrors();
	}
}
