/*
 * Fills the options menu: GameMenuOptionsString for the title, then the language, delete-game and
 * return labels. Each string is looked up in Vocebulary at PlayManagment._currentLang.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class DeleteScreen : MonoBehaviour {

	public Text mainTitle;
	public Text lang;
	public Text deleteGame;
	public Text returnT;

	public void SetText()
	{
		mainTitle.text = Vocebulary.GameMenuOptionsString[PlayManagment._currentLang];
		lang.text = Vocebulary.LanguageString[PlayManagment._currentLang];
		deleteGame.text = Vocebulary.DeleteGameString[PlayManagment._currentLang];
		returnT.text = Vocebulary.ReturnString[PlayManagment._currentLang];
	}
}
