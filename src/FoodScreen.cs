/*
 * Fills a yes/no dialog: PizzaEatAskString for the title, YesString and NoString for the buttons,
 * all indexed by PlayManagment._currentLang.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class FoodScreen : MonoBehaviour {

	public Text mainTitle;
	public Text yesT;
	public Text noT;

	public void SetText()
	{
		mainTitle.text = Vocebulary.PizzaEatAskString[PlayManagment._currentLang];
		yesT.text = Vocebulary.YesString[PlayManagment._currentLang];
		noT.text = Vocebulary.NoString[PlayManagment._currentLang];
	}
}
