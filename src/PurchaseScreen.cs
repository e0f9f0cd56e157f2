using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class PurchaseScreen : MonoBehaviour {

	public Text mainTitle;
	public Text restorePurchases;
	public Text purchased;

	public void SetText()
	{
		// The shop pages call this each time they open, so the hub follows _currentLang.
		mainTitle.text = Vocebulary.GameShopString[PlayManagment._currentLang];
		restorePurchases.text = Vocebulary.GameRestorePurchasesString[PlayManagment._currentLang];
		purchased.text = Vocebulary.GamePurchasedString[PlayManagment._currentLang];
	}
}
