// Shops and property (jobs E1-E8): the shop pages with their scripts, the shared buy dialog, the
// owned houses' doors and the walk pages of a house and its laboratory, the dealer's door and page,
// and the hero's clothes.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static Dictionary<string, object> shopRefs;
	static GameObject shopBlocks;  // the part of the city these doors hide while the hero is inside

	static partial void AddShops()
	{
		shopBlocks = Obj("CityBlocks", city);
		PropertyManagmentScript property = Game.GetComponent<PropertyManagmentScript>();
		GameObject buy = Game.canvasBuy;
		shopRefs = new Dictionary<string, object> { ["_controlScript"] = Game, ["pS"] = Hero, ["canvasShadow"] = Game.canvasShadow,
			["CanvasShopHouseList"] = Game.canvasShopHouse, ["CanvasShopHouseInfo"] = Game.canvasShopHouseDescription,
			["gameControllerScript"] = Game, ["playerScript"] = Hero };
		foreach (string t in new[] { "Title", "Address", "Price", "MoneyHave", "Yes" })
			shopRefs["buyCanvas" + t + "Text"] = Add<Text>("Buy" + t, buy);
		((Text)shopRefs["buyCanvasYesText"]).text = "Yes";

		// The house list: a panel for each line of houseList (texts address, rooms, price, sold; images panel, photo, sold).
		Game.canvasShopHouse.SetActive(false);
		ShopHouseListClick list = Game.canvasShopHouse.AddComponent<ShopHouseListClick>();
		list.CanvasShopHouseList = Game.canvasShopHouse;
		list.CanvasShopHouseInfo = Game.canvasShopHouseDescription;
		list.HousePanelList = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			GameObject panel = list.HousePanelList[i] = Add<Image>("HousePanel" + (i + 1), Game.canvasShopHouse).gameObject;
			Add<Text>("Address", panel);
			Add<Text>("Rooms", panel);
			Add<Text>("Price", panel);
			Add<Image>("Photo", panel);
			Add<Image>("Sold", panel);
			Add<Text>("SoldText", panel).text = "Sold";
		}
		ShopPage(Game.canvasShopHouseDescription, new[] { typeof(ShopHouseListClick), typeof(ClickHouseButtonScript) }, "materialSprite", "laboratoryButton");
		ShopClothesScript clothes = (ShopClothesScript)ShopPage(Game.canvasShopClothesDescription, new[] { typeof(ShopClothesScript) })[0];
		clothes._listRawImage = new RawImage[8];
		for (int i = 0; i < 8; i++)
			clothes._listRawImage[i] = Add<RawImage>("ClothesPicture" + (i + 1), Game.canvasShopClothesDescription);
		ShopPage(Game.canvasShopGunDescription, new[] { typeof(ShopGunScript) });
		ShopPage(Game.canvasShopLaboratoryDescription, new[] { typeof(ShopLaboratoryScript) }, "methPrepareImage");

		// The vehicle page shows the six models on a stand, under a camera of its own.
		GameObject stand = Obj("ShopVehicleScene");
		stand.SetActive(false);
		stand.AddComponent<Camera>();
		shopRefs["shopVehicleScene"] = stand;
		shopRefs["pointStandVehicle"] = Obj("VehicleStand", stand).transform;
		GameObject[] models = new GameObject[6];
		for (int i = 0; i < 6; i++)
			models[i] = Obj("ShopModel" + (i + 1), stand);
		shopRefs["_listVehicle"] = models;
		ShopPage(Game.canvasShopVehicleDescription, new[] { typeof(VehicleShopScript) });

		// An owned house: its door (House1..9 are switched on by CheckHouseList), the rooms inside,
		// the walk pages of the house and of its laboratory.
		GameObject inside = Obj("OwnedHouseInside");
		inside.transform.position = new Vector3(-100f, 0f, -100f);
		inside.SetActive(false);
		MeshRenderer room = Add<MeshRenderer>("Room", inside);
		room.sharedMaterial = new Material(Shader.Find("Standard"));
		shopRefs["materialSprite"] = room.sharedMaterial;
		GameObject[] houses = property._HouseList;
		for (int i = 0; i < houses.Length; i++)
		{
			houses[i].transform.position = new Vector3(35f + 10f * i, 0f, 5f);  // a row east, past the dealer
			DverGoInside door = ShopDoor("HouseDoor" + (i + 1), houses[i], inside);
			door.IsPropertyHouseDoor = true;
			door.propertyHouseID = i + 1;
		}
		ShopPage(Game.canvasWalkPropertyHouse, new[] { typeof(ClickHouseButtonScript) }, "_image1", "_photoCount");
		ShopPage(Game.canvasWalkPropertyLaboratory, new[] { typeof(ShopLaboratoryScript) });

		// The dealer: a door in the city and the page where stash is sold.
		GameObject dealer = Obj("Dealer", city);
		dealer.transform.position = new Vector3(23f, 0f, 5f);  // east of the hero's start
		ShopDoor("DealerDoor", dealer, null).IsDealer2Door = true;
		Game.canvasDealer2.AddComponent<AudioSource>();
		Game.canvasDealer2.AddComponent<AudioSource>();
		ShopPage(Game.canvasDealer2, new[] { typeof(Dealer2SellScript) });

		// The hero's clothes: the texture of his body's material, the bracelet and the watch.
		SkinnedMeshRenderer body = Add<SkinnedMeshRenderer>("HeroBody", Hero.gameObject);
		body.sharedMaterial = property.playerMaterial = new Material(Shader.Find("Standard"));
		property.goldenBracelet = Obj("GoldenBracelet", Hero.gameObject);
		property.watchWristle = Obj("WristWatch", Hero.gameObject);
	}

	// A page's scripts on its canvas (switched off): the shared references (shopRefs) by field name, a download
	// bar and a "try again" text of its own, and placeholders under the canvas for the rest but keep.
	static Component[] ShopPage(GameObject canvas, System.Type[] types, params string[] keep)
	{
		canvas.SetActive(false);
		GameObject download = Obj("Download", canvas);
		download.SetActive(false);
		Add<Slider>("DownloadSlider", download);
		shopRefs["canvasDownload"] = download;
		shopRefs["needInternetText"] = Panel("NeedInternet", canvas, "NeedInternetText");
		Component[] scripts = new Component[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			scripts[i] = canvas.AddComponent(types[i]);
			foreach (FieldInfo f in types[i].GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (shopRefs.TryGetValue(f.Name, out object v) && f.FieldType.IsInstanceOfType(v) && System.Array.IndexOf(keep, f.Name) < 0)
					f.SetValue(scripts[i], v);
			Fill(scripts[i], canvas, keep);
		}
		return scripts;
	}

	// A door trigger of the city into the building inside (DverGoInside), entered with ClickHouse.
	static DverGoInside ShopDoor(string name, GameObject parent, GameObject inside)
	{
		GameObject d = Obj(name, parent);
		d.AddComponent<BoxCollider>().isTrigger = true;
		d.AddComponent<AudioSource>();
		DverGoInside door = d.AddComponent<DverGoInside>();
		door.doorNumberInGameMission = 0;  // not a mission door
		door.controlScript = Game;
		door.city = shopBlocks;
		door.house = inside;
		door.doorOpen = Obj("DoorOpen", d).transform;
		door.backDoor = Obj("BackDoor", d).transform;
		door.pointInDoorOpen = d.transform;
		door.pointIn = Obj("PointIn", d).transform;  // back out, in front of the door
		door.pointIn.localPosition = new Vector3(0f, 0f, -3f);
		door.pointOut = Obj("PointOut", inside ?? d).transform;
		door.cameraPoints = new[] { Obj("CameraPoint1", d).transform, Obj("CameraPoint2", d).transform };
		door.cameraPoints1 = new[] { door.cameraPoints[0] };
		return door;
	}
}
