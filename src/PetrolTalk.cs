using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class PetrolTalk : MonoBehaviour {

	public Text mainTitle;
	public Text yesT;
	public Text noT;

	public void SetText()
	{
		// Same yes/no layout as ClinicTalk, with the gas station prompt as the title.
		mainTitle.text = Vocebulary.GasStationAskString[PlayManagment._currentLang];
		yesT.text = Vocebulary.YesString[PlayManagment._currentLang];
		noT.text = Vocebulary.NoString[PlayManagment._currentLang];
	}
}
