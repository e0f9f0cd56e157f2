/*
 * Fills the game menu: GameMenuString for the title, and the play, options, exit and map labels.
 * Each string is read from its Vocebulary array at index PlayManagment._currentLang, so the
 * language must be set before SetText runs.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class GameScreen : MonoBehaviour {

	public Text mainTitle;
	public Text playGame;
	public Text options;
	public Text exitGame;
	public Text mapGame;

	public void SetText()
	{
		mainTitle.text = Vocebulary.GameMenuString[PlayManagment._currentLang];
		playGame.text = Vocebulary.PlayGameString[PlayManagment._currentLang];
		options.text = Vocebulary.OptionsString[PlayManagment._currentLang];
		exitGame.text = Vocebulary.ExitGameString[PlayManagment._currentLang];
		mapGame.text = Vocebulary.MapGameString[PlayManagment._currentLang];
	}

}
