using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour {

	public Text mainTitle;
	public Text eng;
	public Text rus;
	public Text esp;
	public Text returnT;

	public void SetText()
	{
		// The three language names read the same in every language; only the title and return change.
		mainTitle.text = Vocebulary.GameLanguageString[PlayManagment._currentLang];
		eng.text = Vocebulary.GameLanguageEngString[PlayManagment._currentLang];
		rus.text = Vocebulary.GameLanguageRusString[PlayManagment._currentLang];
		esp.text = Vocebulary.GameLanguageEspString[PlayManagment._currentLang];
		returnT.text = Vocebulary.ReturnString[PlayManagment._currentLang];
	}
}
