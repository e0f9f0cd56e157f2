/*
 * Switches the game between its world view and a set of full-screen panels by turning scene
 * objects on and off, and runs one confirm-purchase dialog shared by five kinds of shop item. Each
 * ClickPurchase or SwitchToMenu method hides the player, the city, the map view and most other
 * panels, then turns on its own target panel; each method touches a slightly different set, so any
 * object a method does not list keeps its current state. The ClickBuy*Canvas methods store
 * BuyCanvasType and the calling shop script, fill canvasBuy from the item that shop's static
 * selection points at, and show the dialog. ClickYesBuyCanvas then reads BuyCanvasType to charge
 * that same item and hand the purchase back to the stored script, so a ClickBuy call must come
 * before it. The balance used throughout is the static MainHero.currentMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;





public partial class PlayManagment : MonoBehaviour {

	/// <summary>
	/// Shows the general shop panel. Unlike the category methods below, it checks canvasShadow,
	/// canvasMap and canvasShopHouse for null first, so it also runs in a scene where the map and
	/// property panels are not assigned; when one of those is missing, its whole group of toggles
	/// is skipped.
	/// </summary>
	public void ClickPurchaseCanvas(){
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (true);
		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}

		// When a map exists, the map view is closed and mainCamera is switched back on while
		// mapCamera goes off.
		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mainCamera.SetActive (true);
			mapCamera.SetActive (false);
			cityMap.SetActive (false);
			// _zomb is optional even when the map is present, so it keeps its own null check
			// inside the map group.
			if (_zomb != null) {
				_zomb.SetActive (false);
			}
			mapCurrentLocation.SetActive (false);
			mapAimLocation.SetActive (false);
			canvasHospitalYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			canvasPizzaYesNo.SetActive (false);
		}
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGameOver.SetActive (false);

		// GetComponent gives null when no PurchaseScreen is attached, and Unity's object-to-bool
		// test treats that as false; the component is looked up once to test and again to call
		// SetText.
		if (canvasShop.GetComponent<PurchaseScreen> ()) {
			canvasShop.GetComponent<PurchaseScreen> ().SetText ();
		}
	}

	/// <summary>
	/// Opens the house listing. This method and the other category methods use canvasShadow,
	/// canvasMap, _zomb excepted, and every property panel without null checks, so all of those
	/// references must be assigned in the scene or the call stops with an exception partway through
	/// its toggles.
	/// </summary>
	public void ClickPurchaseHouseCanvas(){
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		// Only the listing panel is turned on here; every category description panel and the buy
		// dialog are forced off, so a half-finished purchase dialog does not stay open over the
		// list.
		canvasShopHouse.SetActive (true);
		canvasShopHouseDescription.SetActive (false);
		canvasShopClothesDescription.SetActive (false);
		canvasShopGunDescription.SetActive (false);
		canvasShopLaboratoryDescription.SetActive (false);
		canvasShopVehicleDescription.SetActive (false);
		canvasWalkPropertyHouse.SetActive (false);
		canvasWalkPropertyLaboratory.SetActive (false);
		canvasBuy.SetActive (false);

		canvasShadow.SetActive (false);

		canvasMap.SetActive (false);
		mainCamera.SetActive (true);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		if (_zomb != null) {
			_zomb.SetActive (false);
		}
		mapCurrentLocation.SetActive (false);
		mapAimLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		
		
		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGameOver.SetActive (false);

		// canvasShop was hidden a few lines up, but GetComponent also finds components on inactive
		// objects, so its PurchaseScreen text is still refreshed.
		if (canvasShop.GetComponent<PurchaseScreen> ()) {
			canvasShop.GetComponent<PurchaseScreen> ().SetText ();
		}
	}

	/// <summary>
	/// The clothes category has no listing panel of its own in this method:
	/// canvasShopClothesDescription is the panel made visible and canvasShopHouse is turned off.
	/// </summary>
	public void ClickPurchaseClothesCanvas(){
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		canvasShopHouse.SetActive (false);
		canvasShopClothesDescription.SetActive (true);
		canvasShopGunDescription.SetActive (false);
		canvasShopLaboratoryDescription.SetActive (false);
		canvasShopVehicleDescription.SetActive (false);
		canvasShopHouseDescription.SetActive (false);
		canvasWalkPropertyHouse.SetActive (false);
		canvasWalkPropertyLaboratory.SetActive (false);
		canvasBuy.SetActive (false);

		canvasShadow.SetActive (false);

		canvasMap.SetActive (false);
		mainCamera.SetActive (true);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		if (_zomb != null) {
			_zomb.SetActive (false);
		}
		mapCurrentLocation.SetActive (false);
		mapAimLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		
		
		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGameOver.SetActive (false);

		if (canvasShop.GetComponent<PurchaseScreen> ()) {
			canvasShop.GetComponent<PurchaseScreen> ().SetText ();
		}
	}

	/// <summary>
	/// Same layout as the clothes method, with the gun description as the one visible shop panel.
	/// </summary>
	public void ClickPurchaseGunCanvas(){
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		canvasShopHouse.SetActive (false);
		canvasShopGunDescription.SetActive (true);
		canvasShopLaboratoryDescription.SetActive (false);
		canvasShopVehicleDescription.SetActive (false);
		canvasShopClothesDescription.SetActive (false);
		canvasShopHouseDescription.SetActive (false);
		canvasWalkPropertyHouse.SetActive (false);
		canvasWalkPropertyLaboratory.SetActive (false);
		canvasBuy.SetActive (false);

		canvasShadow.SetActive (false);

		canvasMap.SetActive (false);
		mainCamera.SetActive (true);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		if (_zomb != null) {
			_zomb.SetActive (false);
		}
		mapCurrentLocation.SetActive (false);
		mapAimLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		
		
		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGameOver.SetActive (false);

		if (canvasShop.GetComponent<PurchaseScreen> ()) {
			canvasShop.GetComponent<PurchaseScreen> ().SetText ();
		}
	}

	/// <summary>
	/// Same layout again, with the laboratory description as the visible panel.
	/// </summary>
	public void ClickPurchaseLaboratoryCanvas(){
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		canvasShopHouse.SetActive (false);
		canvasShopGunDescription.SetActive (false);
		canvasShopLaboratoryDescription.SetActive (true);
		canvasShopVehicleDescription.SetActive (false);
		canvasShopClothesDescription.SetActive (false);
		canvasShopHouseDescription.SetActive (false);
		canvasWalkPropertyHouse.SetActive (false);
		canvasWalkPropertyLaboratory.SetActive (false);
		canvasBuy.SetActive (false);

		canvasShadow.SetActive (false);

		canvasMap.SetActive (false);
		mainCamera.SetActive (true);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		if (_zomb != null) {
			_zomb.SetActive (false);
		}
		mapCurrentLocation.SetActive (false);
		mapAimLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		
		
		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGameOver.SetActive (false);

		if (canvasShop.GetComponent<PurchaseScreen> ()) {
			canvasShop.GetComponent<PurchaseScreen> ().SetText ();
		}
	}

	/// <summary>
	/// Same layout, with the vehicle description as the visible panel.
	/// </summary>
	public void ClickPurchaseVehicleCanvas(){
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		canvasShopHouse.SetActive (false);
		canvasShopGunDescription.SetActive (false);
		canvasShopLaboratoryDescription.SetActive (false);
		canvasShopVehicleDescription.SetActive (true);
		canvasShopClothesDescription.SetActive (false);
		canvasShopHouseDescription.SetActive (false);
		canvasWalkPropertyHouse.SetActive (false);
		canvasWalkPropertyLaboratory.SetActive (false);
		canvasBuy.SetActive (false);

		canvasShadow.SetActive (false);
		
		canvasMap.SetActive (false);
		// Here mainCamera is set inactive together with mapCamera, whereas the other purchase
		// methods switch mainCamera on.
		mainCamera.SetActive (false);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		if (_zomb != null) {
			_zomb.SetActive (false);
		}
		mapCurrentLocation.SetActive (false);
		mapAimLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		
		
		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGameOver.SetActive (false);

		if (canvasShop.GetComponent<PurchaseScreen> ()) {
			canvasShop.GetComponent<PurchaseScreen> ().SetText ();
		}
	}


	/// <summary>
	/// Prepares the confirm dialog for a house. BuyCanvasType 0 tells ClickYesBuyCanvas which list
	/// to charge from, and the passed script is kept in _ShopHouseListClick so the purchase can be
	/// finished on it later.
	/// </summary>
	public void ClickBuyCanvas(ShopHouseListClick _shopHouseListClick){
		BuyCanvasType = 0; 
		_ShopHouseListClick = _shopHouseListClick;
		// houseIDClicked is one-based: an ID of 3 reads _HouseList[2]. It must therefore lie
		// between 1 and the list's count, otherwise the index falls outside the list.
		_ShopHouseListClick.buyCanvasAddressText.text = ShopHouseListClick._HouseList [ClickHouseButtonScript.houseIDClicked - 1].adderess;
		_ShopHouseListClick.buyCanvasPriceText.text = ShopHouseListClick._HouseList [ClickHouseButtonScript.houseIDClicked - 1].priceName;
		_ShopHouseListClick.buyCanvasMoneyHaveText.text =  "$"+ MainHero.currentMoney.ToString();
		// The Yes control is enabled only when the balance covers the price. With a price of 500
		// and 400 in hand, 500 > 400 disables it and the title shows the NotEnoughMoney entry for
		// _currentLang; with exactly 500 in hand the test is false and the Buy title is shown.
		if (ShopHouseListClick._HouseList [ClickHouseButtonScript.houseIDClicked - 1].price > MainHero.currentMoney) {
			_ShopHouseListClick.buyCanvasYesText.enabled = false;
			_ShopHouseListClick.buyCanvasTitleText.text = Vocebulary.NotEnoughMoney[_currentLang];
		} else {
			_ShopHouseListClick.buyCanvasYesText.enabled = true;
			_ShopHouseListClick.buyCanvasTitleText.text = Vocebulary.Buy[_currentLang];
		}
		// The dialog is shown only after all its texts are set, so it never appears with the
		// previous item's values.
		canvasBuy.SetActive (true);
	}

	/// <summary>
	/// Clothes use BuyCanvasType 1, and clothesIDClicked is used directly as a zero-based index,
	/// unlike the one-based house ID.
	/// </summary>
	public void ClickBuyClothesCanvas(ShopClothesScript _shopClothesScript){
		BuyCanvasType = 1; 
		_ShopClothesScript = _shopClothesScript;
		_ShopClothesScript.buyCanvasAddressText.text = ShopClothesScript._ClothesList[ShopClothesScript.clothesIDClicked].clothesName;
		// The price line shows the raw numeric price, while the house, laboratory and vehicle
		// dialogs show the item's priceName text.
		_ShopClothesScript.buyCanvasPriceText.text = ShopClothesScript._ClothesList[ShopClothesScript.clothesIDClicked].price.ToString();
		_ShopClothesScript.buyCanvasMoneyHaveText.text =  "$"+ MainHero.currentMoney.ToString();
		// Same affordability rule as for houses: buying is allowed when price is less than or
		// equal to currentMoney.
		if (ShopClothesScript._ClothesList [ShopClothesScript.clothesIDClicked].price > MainHero.currentMoney) {
			_ShopClothesScript.buyCanvasYesText.enabled = false;
			_ShopClothesScript.buyCanvasTitleText.text = Vocebulary.NotEnoughMoney[_currentLang];
		} else {
			_ShopClothesScript.buyCanvasYesText.enabled = true;
			_ShopClothesScript.buyCanvasTitleText.text = Vocebulary.Buy[_currentLang];
		}
		canvasBuy.SetActive (true);
	}

	/// <summary>
	/// Guns use BuyCanvasType 2 and the zero-based gunIDClicked; like clothes, the price line is
	/// the raw number.
	/// </summary>
	public void ClickBuyGunCanvas(ShopGunScript _shopGunScript){
		BuyCanvasType = 2; 
		_ShopGunScript = _shopGunScript;
		_ShopGunScript.buyCanvasAddressText.text = ShopGunScript._GunList[ShopGunScript.gunIDClicked].gunName;
		_ShopGunScript.buyCanvasPriceText.text = ShopGunScript._GunList[ShopGunScript.gunIDClicked].price.ToString();
		_ShopGunScript.buyCanvasMoneyHaveText.text =  "$"+ MainHero.currentMoney.ToString();
		if (ShopGunScript._GunList [ShopGunScript.gunIDClicked].price > MainHero.currentMoney) {
			_ShopGunScript.buyCanvasYesText.enabled = false;
			_ShopGunScript.buyCanvasTitleText.text = Vocebulary.NotEnoughMoney[_currentLang];
		} else {
			_ShopGunScript.buyCanvasYesText.enabled = true;
			_ShopGunScript.buyCanvasTitleText.text = Vocebulary.Buy[_currentLang];
		}
		canvasBuy.SetActive (true);
	}

	/// <summary>
	/// Laboratories use BuyCanvasType 3 and the zero-based laboratoryIDClicked, showing priceName
	/// on screen while comparing the numeric price.
	/// </summary>
	public void ClickBuyLaboratoryCanvas(ShopLaboratoryScript _shopLaboratoryScript){
		BuyCanvasType = 3; 
		_ShopLaboratoryScript = _shopLaboratoryScript;
		_ShopLaboratoryScript.buyCanvasAddressText.text = ShopLaboratoryScript._LaboratoryList[ShopLaboratoryScript.laboratoryIDClicked].laboratoryName;
		_ShopLaboratoryScript.buyCanvasPriceText.text = ShopLaboratoryScript._LaboratoryList[ShopLaboratoryScript.laboratoryIDClicked].priceName;
		_ShopLaboratoryScript.buyCanvasMoneyHaveText.text =  "$"+ MainHero.currentMoney.ToString();
		if (ShopLaboratoryScript._LaboratoryList [ShopLaboratoryScript.laboratoryIDClicked].price > MainHero.currentMoney) {
			_ShopLaboratoryScript.buyCanvasYesText.enabled = false;
			_ShopLaboratoryScript.buyCanvasTitleText.text = Vocebulary.NotEnoughMoney[_currentLang];
		} else {
			_ShopLaboratoryScript.buyCanvasYesText.enabled = true;
			_ShopLaboratoryScript.buyCanvasTitleText.text = Vocebulary.Buy[_currentLang];
		}
		canvasBuy.SetActive (true);
	}

	/// <summary>
	/// Vehicles use BuyCanvasType 4 and VehicleShopScript._selectedVehicle as the index into
	/// _VehicleList.
	/// </summary>
	public void ClickBuyVehicleCanvas(VehicleShopScript _shopVehicleScript){
		BuyCanvasType = 4; 
		_VehicleShopScript = _shopVehicleScript;
		_VehicleShopScript.buyCanvasAddressText.text = VehicleShopScript._VehicleList[VehicleShopScript._selectedVehicle].vehicleName;
		_VehicleShopScript.buyCanvasPriceText.text = VehicleShopScript._VehicleList[VehicleShopScript._selectedVehicle].priceName;
		_VehicleShopScript.buyCanvasMoneyHaveText.text =  "$"+ MainHero.currentMoney.ToString();
		if (VehicleShopScript._VehicleList [VehicleShopScript._selectedVehicle].price > MainHero.currentMoney) {
			_VehicleShopScript.buyCanvasYesText.enabled = false;
			_VehicleShopScript.buyCanvasTitleText.text = Vocebulary.NotEnoughMoney[_currentLang];
		} else {
			_VehicleShopScript.buyCanvasYesText.enabled = true;
			_VehicleShopScript.buyCanvasTitleText.text = Vocebulary.Buy[_currentLang];
		}
		canvasBuy.SetActive (true);
	}

	/// <summary>
	/// Closing the dialog leaves BuyCanvasType and the stored shop script unchanged; the next
	/// ClickBuy call overwrites them.
	/// </summary>
	public void ClickExitBuyCanvas(){
		canvasBuy.SetActive (false);
	}

	/// <summary>
	/// Completes the purchase chosen by the last ClickBuy*Canvas call. The item is looked up again
	/// through the shop's static selection rather than being stored, so that selection must still
	/// point at the item shown in the dialog. A BuyCanvasType outside 0 to 4 buys nothing but still
	/// plays the bonus sound and closes the dialog.
	/// </summary>
	public void ClickYesBuyCanvas(){
		if (BuyCanvasType == 0) {
			// The price is subtracted only when it does not exceed the balance: a price of 500
			// against 800 leaves 300, so this step cannot push currentMoney below zero.
			if (ShopHouseListClick._HouseList [ClickHouseButtonScript.houseIDClicked - 1].price <= MainHero.currentMoney) {
				MainHero.currentMoney -= ShopHouseListClick._HouseList [ClickHouseButtonScript.houseIDClicked - 1].price;
			}
			// The stored house script finishes the purchase, then CheckHouseList is called on the
			// PropertyManagmentScript found on this same GameObject, so that component must be
			// attached here.
			_ShopHouseListClick.ClickBuyHouseFromBuyCamvas ();
			GetComponent<PropertyManagmentScript> ().CheckHouseList ();
		} else if (BuyCanvasType == 1) {
			if (ShopClothesScript._ClothesList[ShopClothesScript.clothesIDClicked].price <= MainHero.currentMoney) {
				MainHero.currentMoney -= ShopClothesScript._ClothesList[ShopClothesScript.clothesIDClicked].price;
			}
			// Clothes follow the house pattern, ending with CheckClothesList on the same
			// PropertyManagmentScript.
			_ShopClothesScript.ClickBuyClothesFromBuyCamvas ();
			GetComponent<PropertyManagmentScript> ().CheckClothesList ();
		} else if (BuyCanvasType == 2) {
			if (ShopGunScript._GunList[ShopGunScript.gunIDClicked].price <= MainHero.currentMoney) {
				MainHero.currentMoney -= ShopGunScript._GunList[ShopGunScript.gunIDClicked].price;
			}
			// Guns and laboratories are finished by their shop script alone, with no
			// PropertyManagmentScript list check afterwards.
			_ShopGunScript.ClickBuyGunFromBuyCamvas ();
		} else if (BuyCanvasType == 3) {
			if (ShopLaboratoryScript._LaboratoryList[ShopLaboratoryScript.laboratoryIDClicked].price <= MainHero.currentMoney) {
				MainHero.currentMoney -= ShopLaboratoryScript._LaboratoryList[ShopLaboratoryScript.laboratoryIDClicked].price;
			}
			_ShopLaboratoryScript.ClickBuyLaboratoryFromBuyCamvas ();
		} else if (BuyCanvasType == 4) {
			if (VehicleShopScript._VehicleList[VehicleShopScript._selectedVehicle].price <= MainHero.currentMoney) {
				MainHero.currentMoney -= VehicleShopScript._VehicleList[VehicleShopScript._selectedVehicle].price;
			}
			_VehicleShopScript.ClickBuyVehicleFromBuyCamvas ();
			// A vehicle purchase also turns on the iconSetPurchase object held by the MainHero
			// component on the player object.
			player.GetComponent<MainHero> ().iconSetPurchase.SetActive (true);
		}
		// The sound and the closing of the dialog run after whichever branch was taken.
		_bonusAudio.Play ();
		canvasBuy.SetActive (false);
	}

	/// <summary>
	/// Opens the hospital yes/no prompt. The background loop for the current mode is stopped first:
	/// _backActionCar while MainHero._IsCarControll is set, _backAction on foot.
	/// </summary>
	public void SwitchToMenuHospitalYesNo(){

		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}

		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}

		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mainCamera.SetActive (true);
			mapCamera.SetActive (false);
			cityMap.SetActive (false);
			mapCurrentLocation.SetActive (false);
			canvasPizzaYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			// The hospital prompt is turned on inside the canvasMap block, so it becomes visible
			// only in scenes where canvasMap is assigned; the other two prompts are forced off
			// first so only one shows.
			canvasHospitalYesNo.SetActive (true);
		}
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		// The place menus hide canvasGame as well, which the purchase methods above do not touch.
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasGameOver.SetActive (false);

		// If a ClinicTalk component is attached, it refreshes the prompt text after the panel has
		// been turned on.
		if (canvasHospitalYesNo.GetComponent<ClinicTalk> ()) {
			canvasHospitalYesNo.GetComponent<ClinicTalk> ().SetText ();
		}
	}

	/// <summary>
	/// Opens the pizza yes/no prompt, with the same audio stop and the same null-guarded groups as
	/// the hospital prompt.
	/// </summary>
	public void SwitchToMenuPizzaYesNo(){

		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}

		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mainCamera.SetActive (true);
			mapCamera.SetActive (false);
			cityMap.SetActive (false);
			mapCurrentLocation.SetActive (false);
			canvasHospitalYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			// As with the hospital, the pizza prompt is turned on only when canvasMap is assigned.
			canvasPizzaYesNo.SetActive (true);
		}
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasGameOver.SetActive (false);

		// A FoodScreen component, when attached, refreshes the prompt text.
		if (canvasPizzaYesNo.GetComponent<FoodScreen> ()) {
			canvasPizzaYesNo.GetComponent<FoodScreen> ().SetText ();
		}
	}

	/// <summary>
	/// Opens the gym. Unlike the hospital, pizza and dealer menus, this leaves player and city in
	/// their current state, and inside the map block it turns mainCamera off rather than on.
	/// </summary>
	public void SwitchToMenuGym(){

		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}

		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mainCamera.SetActive (false);
			mapCamera.SetActive (false);
			cityMap.SetActive (false);
			mapCurrentLocation.SetActive (false);
			canvasHospitalYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			canvasPizzaYesNo.SetActive (false);
		}
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}

		// The gym panel is turned on only after both null-guarded groups have hidden the map and
		// property panels.
		canvasGym.SetActive (true);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		canvasGameOver.SetActive (false);

	}

	/// <summary>
	/// Opens the fight club with the same toggles as the gym, differing only in which panel is on;
	/// player and city are not changed here either.
	/// </summary>
	public void SwitchToMenuFightClub(){

		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}

		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mainCamera.SetActive (false);
			mapCamera.SetActive (false);
			cityMap.SetActive (false);
			mapCurrentLocation.SetActive (false);
			canvasHospitalYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			canvasPizzaYesNo.SetActive (false);
		}
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (true);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		canvasGameOver.SetActive (false);
		
	}

	/// <summary>
	/// Opens the second dealer menu. Like the gym it turns mainCamera off inside the map block, but
	/// like the hospital and pizza prompts it also hides player and city.
	/// </summary>
	public void SwitchToMenuDealer2(){

		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		if (canvasShadow) {
			canvasShadow.SetActive (false);
		}

		if (canvasMap != null) {
			canvasMap.SetActive (false);
			mainCamera.SetActive (false);
			mapCamera.SetActive (false);
			cityMap.SetActive (false);
			mapCurrentLocation.SetActive (false);
			canvasHospitalYesNo.SetActive (false);
			canvasGasStationYesNo.SetActive (false);
			canvasPizzaYesNo.SetActive (false);
		}
		if (canvasShopHouse != null) {
			canvasShopHouse.SetActive (false);
			canvasShopHouseDescription.SetActive (false);
			canvasShopClothesDescription.SetActive (false);
			canvasShopGunDescription.SetActive (false);
			canvasShopLaboratoryDescription.SetActive (false);
			canvasShopVehicleDescription.SetActive (false);
			canvasBuy.SetActive (false);
			canvasWalkPropertyHouse.SetActive (false);
			canvasWalkPropertyLaboratory.SetActive (false);
		}

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		// Only canvasDealer2 is on among the place panels, so a gym or fight-club panel left open
		// is closed.
		canvasDealer2.SetActive (true);
		canvasYesNo.SetActive (false);
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		player.SetActive (false);
		city.SetActive (false);
		canvasGameOver.SetActive (false);
		
	}

	/// <summary>
	/// Opens the house walk-through. There are no null guards here, so the map, camera and every
	/// property panel must be assigned; mainCamera is turned off, and player and city are left as
	/// they are.
	/// </summary>
	public void SwitchToMenuWalkPropertyHouse(){

		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		canvasMap.SetActive (false);
		mainCamera.SetActive (false);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		mapCurrentLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		canvasShopHouse.SetActive (false);
		canvasShopHouseDescription.SetActive (false);
		canvasShopClothesDescription.SetActive (false);
		canvasShopGunDescription.SetActive (false);
		canvasShopLaboratoryDescription.SetActive (false);
		canvasShopVehicleDescription.SetActive (false);
		canvasBuy.SetActive (false);
		// Only the house walk-through panel is on; the laboratory walk-through and the buy dialog
		// are forced off.
		canvasWalkPropertyHouse.SetActive (true);
		canvasWalkPropertyLaboratory.SetActive (false);

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		canvasGameOver.SetActive (false);
		
	}

	/// <summary>
	/// The laboratory walk-through also hides canvasWalkPropertyHouse, the panel it is opened from.
	/// </summary>
	public void SwitchToMenuWalkPropertyLaboratory(){

		// Audio is stopped the same way as in the other place menus, and apart from which
		// walk-through panel is on, the toggles match those of the house walk-through method.
		if (MainHero._IsCarControll) {
			_backActionCar.Stop ();
		} else {
			_backAction.Stop ();
		}
		canvasMessage.SetActive (false);
		canvasOptions.SetActive (false);
		canvasOptionsLang.SetActive (false);
		canvasShop.SetActive (false);

		canvasMap.SetActive (false);
		mainCamera.SetActive (false);
		mapCamera.SetActive (false);
		cityMap.SetActive (false);
		mapCurrentLocation.SetActive (false);
		canvasHospitalYesNo.SetActive (false);
		canvasGasStationYesNo.SetActive (false);
		canvasPizzaYesNo.SetActive (false);
		canvasShopHouse.SetActive (false);
		canvasShopHouseDescription.SetActive (false);
		canvasShopClothesDescription.SetActive (false);
		canvasShopGunDescription.SetActive (false);
		canvasShopLaboratoryDescription.SetActive (false);
		canvasShopVehicleDescription.SetActive (false);
		canvasBuy.SetActive (false);
		canvasWalkPropertyHouse.SetActive (false);
		// The laboratory walk-through is the only property panel left on, with the shop
		// descriptions and the buy dialog all off.
		canvasWalkPropertyLaboratory.SetActive (true);

		canvasGym.SetActive (false);
		canvasFightClub.SetActive (false);
		canvasDealer2.SetActive (false);
		canvasYesNo.SetActive (false);
		// As in the other place menus, canvasGame, canvasMenu and canvasGameOver are hidden last,
		// after the target panel is already on.
		canvasGame.SetActive (false);
		canvasMenu.SetActive (false);
		canvasGameOver.SetActive (false);
		
	}


}
