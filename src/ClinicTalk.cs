/*
 * Fills a yes/no dialog: HospitalCureAskString for the title, YesString and NoString for the
 * buttons, all indexed by PlayManagment._currentLang.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.UI;

public class ClinicTalk : MonoBehaviour {

	public Text mainTitle;
	public Text yesT;
	public Text noT;

	public void SetText()
	{
		mainTitle.text = Vocebulary.HospitalCureAskString[PlayManagment._currentLang];
		yesT.text = Vocebulary.YesString[PlayManagment._currentLang];
		noT.text = Vocebulary.NoString[PlayManagment._currentLang];
	}
}
