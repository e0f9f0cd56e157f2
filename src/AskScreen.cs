/*
 * Fills a yes/no dialog: the title uses Vocebulary.DeleteGameString, the buttons YesString and
 * NoString, each picked by PlayManagment._currentLang.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class AskScreen : MonoBehaviour {

	public Text mainTitle;
	public Text yesT;
	public Text noT;

	public void SetText()
	{
		mainTitle.text = Vocebulary.DeleteGameString[PlayManagment._currentLang];
		yesT.text = Vocebulary.YesString[PlayManagment._currentLang];
		noT.text = Vocebulary.NoString[PlayManagment._currentLang];
	}
}
