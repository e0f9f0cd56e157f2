/*
 * Drives a laboratory shop screen. It loads laboratory rows from a semicolon-separated text file
 * under the persistent data folder, seeding that file from a bundled resource on first use. It
 * then reuses or downloads an asset bundle of preview textures and lets the player page through,
 * buy and run laboratories. The static _LaboratoryList, the sprite list and laboratoryIDClicked
 * share one index, so row N, sprite N and the buy and map buttons describe the same laboratory.
 * OnEnable starts InstantiateLaboratoryList, which runs DownloadingBar alongside it through the
 * static IsDownloading flag, and production is a timed bar advanced in Update after
 * StartPrepereMethInLaboratory.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class ShopLaboratoryScript : MonoBehaviour
{
	/// <summary>
	/// Preview textures in bundle order; entry i is shown for laboratory row i.
	/// </summary>
	private List<Texture2D> spriteList = new List<Texture2D>();
	public	 RawImage	_image1;
	/// <summary>
	/// Zero-based selected laboratory, static so other screens and GetLaboratoryIDByHouseClicked
	/// can set it before this screen opens; Update also uses it to pick the production reward.
	/// </summary>
	public static int laboratoryIDClicked = 0;
	private int currentSprite;
	public GameObject canvasDownload;
	public Slider sliderDownload;
	private AssetBundle bundle1;
	/// <summary>
	/// Static so the loading coroutine and DownloadingBar read the same flag; DownloadingBar keeps
	/// animating until it turns false.
	/// </summary>
	private static bool IsDownloading = false;
	public GameObject canvasShadow;
	public GameObject needInternetText;
	public GameObject DownloadCancelButton;
	/// <summary>
	/// Appended to persistentDataPath plus "/Raw" for both the list file and the cached bundle
	/// file.
	/// </summary>
	public static string pathLaboratory = "/shop/laboratory_sale/";
	public static string hostAddressLaboratoryAndroid = "http://downloads.example/AssetsBundleLaboratoryAndroid/";
	/// <summary>
	/// Rows of laboratoryList.txt in file order; laboratoryID is the one-based line number.
	/// </summary>
	public static List<LaboratoryDescription> _LaboratoryList = new List<LaboratoryDescription>();
	public Text laboratorySelectedTitle, laboratorySelectedPrice;
	public GameObject myPropertyImage;
	public GameObject buyButton, mapButton;
	public Text buyCanvasTitleText, buyCanvasAddressText, buyCanvasPriceText, buyCanvasMoneyHaveText, buyCanvasYesText, prodeceNeedText;
	public PlayManagment _controlScript;

	public Image		methPrepareImage;
	public bool			IsPreparingMeth;
	/// <summary>
	/// Runs from 0 to 1, growing by 0.02 each quarter-second tick while IsPreparingMeth is set.
	/// </summary>
	private float		MethReadyPercent;
	public Text			drugText;
	public Button		laboratoryButton;
	public AudioSource	bubbleAudio;
	public AudioSource	bonusAudio;

	private string		Resp = "";

	/// <summary>
	/// A value of 2 in MapScreen._MapClickFromStatus marks the list as loaded, so re-enabling skips
	/// the reload until ClickExit sets it back to 0; an idle laboratory gets its bar, button, stash
	/// text and sound reset.
	/// </summary>
	void OnEnable()
	{
		IsDownloading = false;
		if (MapScreen._MapClickFromStatus != 2)
		{
			StartCoroutine(InstantiateLaboratoryList());
			MapScreen._MapClickFromStatus = 2;
		}
		if (!IsPreparingMeth && methPrepareImage)
		{
			methPrepareImage.fillAmount = 0f;
			laboratoryButton.enabled = true;
			drugText.text = MainHero.currentStash.ToString();
			bubbleAudio.Stop();
		}
	}
	/// <summary>
	/// Time of the last progress tick; comparing it with Time.time limits progress to four steps a
	/// second whatever the frame rate.
	/// </summary>
	private float	time;
	void Update()
	{
		// Each tick adds 0.02, so the bar fills after about fifty ticks, roughly 12.5 seconds, and
		// the completion branch runs on the tick after the value reaches 1.
		if (IsPreparingMeth && time + 0.25f < Time.time)
		{
			time = Time.time;
			if (MethReadyPercent >= 1f)
			{
				IsPreparingMeth = false;
				methPrepareImage.fillAmount = 0f;
				laboratoryButton.enabled = true;
				// The reward depends on the selected index: 0 gives 3, 1 gives 20, 2 gives 150,
				// and any other index gives 1.
				if (laboratoryIDClicked == 0)
					MainHero.currentStash += 3;
				else if (laboratoryIDClicked == 1)
					MainHero.currentStash += 20;
				else if (laboratoryIDClicked == 2)
					MainHero.currentStash += 150;
				else
					MainHero.currentStash ++;
				drugText.text = MainHero.currentStash.ToString();
				bubbleAudio.Stop();
				bonusAudio.Play();
				_controlScript.player.GetComponent<MainHero>().SetDrugTextAndIcon();
			}
			else
			{
				methPrepareImage.fillAmount = MethReadyPercent;
				MethReadyPercent += 0.020f;
				// Pitch rises with progress, from 0.7 toward about 1.7.
				bubbleAudio.pitch = 0.7f + MethReadyPercent;
			}
		}
	}


	
	/// <summary>
	/// Rebuilds _LaboratoryList from the text file; a missing file is seeded first by
	/// CreateFileLaboratoryList, and when seeding reports an error the list stays empty.
	/// </summary>
	public static void FillLaboratoryList ()
	{
		_LaboratoryList.Clear();
		
		string		txtName	= "laboratoryList.txt";
		string		fullPath = Application.persistentDataPath + "/Raw" + pathLaboratory + txtName;
		
		// if file not exist - we create it!
		if (!File.Exists(fullPath))
			if (CreateFileLaboratoryList())
				return;
		
		// read string
		StreamReader reader = new StreamReader(fullPath);
		int id = 0;
		while (!reader.EndOfStream)
		{
			// Columns are
			// isBought;laboratoryName;produceQuantity;price;priceName;needObjectName;houseID, the
			// order SaveLaboratoryListToTextData writes.
			string[] str = reader.ReadLine().Split(new char[]{';'});
			
			// Reading stops at the first line with fewer than seven fields, such as the empty last
			// line left by seeding; int.Parse throws on a non-numeric field.
			if (str == null || str.GetLength(0) < 7)
				break;
			
			LaboratoryDescription item = new LaboratoryDescription();
			
			// Incremented before use, so the first row gets ID 1 and callers subtract one to get
			// an index.
			id ++;
			item.laboratoryID = id;
			item.isBought = int.Parse(str[0]);
			item.laboratoryName = str[1];
			item.produceQuantity = int.Parse(str[2]);
			item.price = int.Parse(str[3]);
			item.priceName = str[4];
			item.needObjectName = str[5];
			item.houseID = int.Parse(str[6]);
			
			_LaboratoryList.Add(item);
		}
		reader.Close();
	}


	
	/// <summary>
	/// Returns true on failure. It makes the folder, then copies the bundled resource text into
	/// laboratoryList.txt line by line; any exception, including a missing resource, sets the error
	/// flag.
	/// </summary>
	private static bool CreateFileLaboratoryList()
	{
		string txtName = "laboratoryList.txt";
		string dir = Application.persistentDataPath + "/Raw" + pathLaboratory;
		string path = dir + txtName;
		
		bool IsError = false;
		
		if (IsError == false)
			if (Directory.Exists(dir) == false)
			{
				try
				{
					// dir ends with a slash, so GetDirectoryName returns the folder itself rather
					// than its parent.
					Directory.CreateDirectory(Path.GetDirectoryName(dir));
				}
				catch(Exception e)
				{
					IsError = true;
				}
			}
		
		if (IsError == false)
			if (File.Exists(path) == false)
			{
				try
				{
					File.Create(path).Close();
					
					// create text
					
					TextAsset data = (TextAsset)Resources.Load ("company/shop/laboratory/laboratory_sale/" + "laboratoryList", typeof(TextAsset));
					// Writing each piece split on '\n' with WriteLine leaves a final empty line
					// when the resource ends in a newline, and FillLaboratoryList stops there.
					string[] str = data.text.Split(new char[]{'\n'});
					
					StreamWriter writer = new StreamWriter(path, false);
					foreach (var line in str)
					{
						writer.WriteLine(line);
					}
					writer.Close();
				}
				catch(Exception e)
				{
					IsError = true;
				}
			}
		return IsError;
	}
	
	
	/// <summary>
	/// Overwrites the whole file with the in-memory list; a missing file is seeded first, and
	/// nothing is written if seeding fails.
	/// </summary>
	public static void SaveLaboratoryListToTextData()
	{
		string txtName	= "laboratoryList.txt";
		string fullPath = Application.persistentDataPath + "/Raw" + pathLaboratory + txtName;

		// if file not exist - we create it!
		if (File.Exists(fullPath))
		{
			
		}
		else
			if (CreateFileLaboratoryList())
				return;
		
		// save data
		StreamWriter writer = new StreamWriter(fullPath, false);
		foreach (var laboratory in _LaboratoryList)
		{
			writer.WriteLine	( laboratory.isBought.ToString() + ";" +
			                 	laboratory.laboratoryName + ";" +
			                 	laboratory.produceQuantity.ToString() + ";" +
			                 	laboratory.price.ToString() + ";" +
			                 	laboratory.priceName + ";" +
			                 	laboratory.needObjectName + ";" +
			                 	laboratory.houseID.ToString());
		}
		writer.Close();
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Reloads the list, shows the spinner and waits a quarter second. It then reuses the cached
	/// bundle file or downloads it, loads its textures, and fills the title, price, production text
	/// and buttons for laboratoryIDClicked; a failed download shows the retry text in
	/// needInternetText.
	/// </summary>
	public IEnumerator InstantiateLaboratoryList ()
	{
		FillLaboratoryList ();
		_image1.texture = null;
		if (DownloadCancelButton)
			DownloadCancelButton.SetActive(false);
		IsDownloading = true;
		StartCoroutine(DownloadingBar());
		yield return new WaitForSeconds(0.25f);
		spriteList.Clear();
		currentSprite = laboratoryIDClicked;
		string nameBundle = "laboratory_list";
		string dir = Application.persistentDataPath + "/Raw" + pathLaboratory;
		// Kept in a field so ClickDownloadCancel can delete the partial file.
		tempPath = dir + nameBundle;
		bool IsError = false;

		if (IsError == false)
			if (Directory.Exists(dir) == false)
			{
				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(dir));
				}
				catch(Exception e)
				{
				}
			}
		
		// A bundle file already on disk is reused, so the network is only used when it is absent.
		if (File.Exists(tempPath) == false)
		{
			// if DownloadingBar - never end - user can cancel action
			if (DownloadCancelButton)
				DownloadCancelButton.SetActive(true);
			
			// The handler and request are kept in fields so ClickDownloadCancel can abort them
			// while the transfer is pending.
			handle = new CustomAssetBundleDownloadHandler(tempPath);
			string hostAddress = "";
			hostAddress = hostAddressLaboratoryAndroid + nameBundle;
			request = UnityWebRequestAssetBundle.GetAssetBundle (hostAddress);
			request.downloadHandler = handle;
			yield return request.Send ();
			// A transfer under 100000 bytes counts as failed even with no HTTP or network error,
			// and its file is deleted so the next try downloads again.
			if (!request.isDone
				|| request.isHttpError || request.isNetworkError
				|| request.downloadedBytes < 100000)
			{
				if (request.downloadedBytes < 100000)
					{
					try {File.Delete(tempPath);} catch(Exception e) {}
				}
				IsError = true;
			}
			request.Dispose();
		}
		
		if (IsError == false)
		{
			try
			{
				// If loading yields no bundle, the else branch below deletes the file so a retry
				// fetches a fresh copy.
				bundle1 = AssetBundle.LoadFromFile (tempPath);
			}
			catch(Exception e)
			{
				bundle1 = null;
				IsDownloading = false;
			}
			yield return new WaitForSeconds(0.5f);
			if (bundle1 != null)
			{
				Texture2D[] sprites = bundle1.LoadAllAssets<Texture2D>();
				
				float widthDivide = 1.5f;
				
				for(int i = 0; i < sprites.GetLength(0); i ++)
				{
					spriteList.Add(sprites[i]);
				}
				
				if (spriteList.Count > 0)
				{
					RectTransform rt = _image1.rectTransform;
					// The vertical scale sets the shown aspect to 1.5: a 300 by 200 rect gives 300
					// / 1.5 / 200 = 1, and a 600 by 200 rect gives 2.
					float needScale = rt.rect.width / widthDivide / rt.rect.height;
					rt.localScale = new Vector3 (1f, needScale, 1f);
					
					// laboratoryIDClicked indexes both spriteList and _LaboratoryList, so it must
					// be below both counts.
					_image1.texture = spriteList[currentSprite];


					if (laboratorySelectedTitle)
					{
						laboratorySelectedTitle.text = _LaboratoryList[currentSprite].laboratoryName;
						laboratorySelectedPrice.text = _LaboratoryList[currentSprite].priceName;
						// The text says "done" only for indices 0, 1 and 2 when the matching
						// ShopHouseListClick flag is set; any other index always shows
						// needObjectName.
						if (laboratoryIDClicked == 0 && ShopHouseListClick.IsHaveOwnHouseForLaboratory ||
						    laboratoryIDClicked == 1 && ShopHouseListClick.IsHaveOwnHouseWithGarageForLaboratory ||
						    laboratoryIDClicked == 2 && ShopHouseListClick.IsHaveOwnHouseBigForLaboratory)
							prodeceNeedText.text = "Produce: " + _LaboratoryList[currentSprite].produceQuantity.ToString() + " kg meth a day" + "\n" + "Need to buy: done";
						else
							prodeceNeedText.text = "Produce: " + _LaboratoryList[currentSprite].produceQuantity.ToString() + " kg meth a day" + "\n" + "Need to buy: " + _LaboratoryList[currentSprite].needObjectName;
					}

					
				}
			}
			else
			{
				// delete corrupted file
				try {File.Delete(tempPath);} catch(Exception e) {}
				IsDownloading = false;
			}
			
			currentSprite = laboratoryIDClicked;
			
			if (spriteList.Count > 0)
			{
				_image1.texture = spriteList[currentSprite];
				if (myPropertyImage)
				{
					// An owned laboratory shows the badge and map button; otherwise buying is
					// offered only when the house flag for that index is set.
					if (_LaboratoryList[currentSprite].isBought > 0)
					{
						myPropertyImage.SetActive(true);
						buyButton.SetActive(false);
						mapButton.SetActive(true);
					}
					else
					{
						myPropertyImage.SetActive(false);
						mapButton.SetActive(false);
						if (laboratoryIDClicked == 0 && ShopHouseListClick.IsHaveOwnHouseForLaboratory ||
						    laboratoryIDClicked == 1 && ShopHouseListClick.IsHaveOwnHouseWithGarageForLaboratory ||
						    laboratoryIDClicked == 2 && ShopHouseListClick.IsHaveOwnHouseBigForLaboratory)
							buyButton.SetActive(true);
						else
							buyButton.SetActive(false);
					}
				}
			}
			
			if (DownloadCancelButton)
				DownloadCancelButton.SetActive(false);
			needInternetText.SetActive(false);
		}
		else
		{
			if (DownloadCancelButton)
				DownloadCancelButton.SetActive(false);
			Resp = "Problem with Internet, click here to try again";
			needInternetText.GetComponentInChildren<Text>().text = Resp;
			needInternetText.SetActive(true);
		}
		// Clearing the flag lets DownloadingBar play its last ten steps and hide the download
		// canvas.
		IsDownloading = false;
	}

	/// <summary>
	/// Moves the slider up 0.1 every 0.1 seconds, wrapping to 0 once it reaches 1, while
	/// IsDownloading holds. It then plays ten more 0.05-second steps, half a second in all, before
	/// hiding canvasDownload.
	/// </summary>
	public IEnumerator DownloadingBar()
	{
		canvasDownload.SetActive(true);
		Slider slider = canvasDownload.GetComponentInChildren<Slider>();
		
		slider.value = 0f;
		while (IsDownloading)
		{
			yield return new WaitForSeconds(0.1f);
			if (slider.value >= 1)
				slider.value = 0f;
			else 
				slider.value += 0.1f;
		}
		for (int i = 0; i < 10; i ++)
		{
			if (slider.value >= 1)
				slider.value = 0f;
			else 
				slider.value += 0.1f;
			yield return new WaitForSeconds(0.05f);
		}
		canvasDownload.SetActive(false);
	}

	// click on text - "Problem with Internet, click here to try again"
	public void ClickTryAgain()
	{
		IsDownloading = false;
		if (bundle1 != null) // a bundle still loaded cannot be loaded again
			bundle1.Unload (true);
		StartCoroutine(InstantiateLaboratoryList());
	}
	
	// cancel of wait download of dlc
	private CustomAssetBundleDownloadHandler handle;
	private UnityWebRequest request;
	private string		tempPath="";
	/// <summary>
	/// Only meaningful while a download is pending, since request and handle are set just before it
	/// starts. It clears IsDownloading so the bar closes, removes the partial file and shows the
	/// retry message.
	/// </summary>
	public void ClickDownloadCancel()
	{
		request.Abort();
		handle.Dispose();
		IsDownloading = false;
		// delete file downloaded wrong
		try {File.Delete(tempPath);} catch(Exception e) {}
		Resp = "Problem with Internet, click here to try again";
		needInternetText.GetComponentInChildren<Text>().text = Resp;
		needInternetText.SetActive(true);
	}


	// buttons
	public void ClickButton (bool isRightButton)
	{
		// With no textures loaded there is nothing to page through.
		if (spriteList.Count == 0)
			return;
		if (isRightButton)
			currentSprite ++;
		else
			currentSprite --;
		// The index wraps at both ends: with 3 sprites, right from 2 gives 0 and left from 0 gives
		// 2.
		if (currentSprite >= spriteList.Count)
			currentSprite = 0;
		if (currentSprite < 0)
			currentSprite = spriteList.Count - 1;
		
		// choose laboratory
		laboratoryIDClicked = currentSprite;
		_image1.texture = spriteList[currentSprite];

		// _LaboratoryList needs at least as many rows as spriteList has textures.
		if (_LaboratoryList[laboratoryIDClicked].isBought > 0)
		{
			buyButton.SetActive(false);
			myPropertyImage.SetActive(true);
			mapButton.SetActive(true);
		}
		else
		{
			mapButton.SetActive(false);
			if (laboratoryIDClicked == 0 && ShopHouseListClick.IsHaveOwnHouseForLaboratory ||
			    laboratoryIDClicked == 1 && ShopHouseListClick.IsHaveOwnHouseWithGarageForLaboratory ||
			    laboratoryIDClicked == 2 && ShopHouseListClick.IsHaveOwnHouseBigForLaboratory)
				buyButton.SetActive(true);
			else
				buyButton.SetActive(false);
			myPropertyImage.SetActive(false);
		}
		
		laboratorySelectedTitle.text = _LaboratoryList[currentSprite].laboratoryName;
		laboratorySelectedPrice.text = _LaboratoryList[currentSprite].priceName;
		if (laboratoryIDClicked == 0 && ShopHouseListClick.IsHaveOwnHouseForLaboratory ||
		    laboratoryIDClicked == 1 && ShopHouseListClick.IsHaveOwnHouseWithGarageForLaboratory ||
		    laboratoryIDClicked == 2 && ShopHouseListClick.IsHaveOwnHouseBigForLaboratory)
			prodeceNeedText.text = "Produce: " + _LaboratoryList[currentSprite].produceQuantity.ToString() + " kg meth a day" + "\n" + "Need to buy: done";
		else
			prodeceNeedText.text = "Produce: " + _LaboratoryList[currentSprite].produceQuantity.ToString() + " kg meth a day" + "\n" + "Need to buy: " + _LaboratoryList[currentSprite].needObjectName;
	}
	
	// close laboratory window
	public void ClickExit()
	{
		// Unloading with true also destroys the loaded textures, so spriteList entries are not
		// used again until the next load.
		if (bundle1 != null)
			bundle1.Unload (true);
		
		// Zero makes the next OnEnable reload the list and bundle.
		MapScreen._MapClickFromStatus = 0;
		
		// Leaving during production discards its progress with no reward.
		if (IsPreparingMeth && methPrepareImage)
		{
			IsPreparingMeth = false;
			MethReadyPercent = 0f;
			methPrepareImage.fillAmount = MethReadyPercent;
			bubbleAudio.Stop();
		}
	}
	
	public void ClickBuyLaboratoryFromBuyCamvas()
	{
		// Marks the selected row bought and links it to the house ID returned by
		// PropertyManagmentScript, then rewrites every row so the purchase persists.
		_LaboratoryList[laboratoryIDClicked].isBought = 1;
		_LaboratoryList[laboratoryIDClicked].houseID = PropertyManagmentScript.GetHouseIDForLaboratorySet();
		
		SaveLaboratoryListToTextData();
		
		if (buyButton)
		{
			// isBought was just set to 1, so the first branch is always taken here.
			if (_LaboratoryList[laboratoryIDClicked].isBought > 0)
			{
				buyButton.SetActive(false);
				myPropertyImage.SetActive(true);
				mapButton.SetActive(true);
			}
			else 
			{
				buyButton.SetActive(true);
				myPropertyImage.SetActive(false);
				mapButton.SetActive(false);
			}
		}
		
	}

	// open canvas - Buy?yes/no
	public void ClickBuy()
	{
		_controlScript.ClickBuyLaboratoryCanvas(this);
	}





	/// <summary>
	/// Ignored while a batch is running; the button stays disabled until Update finishes the batch.
	/// </summary>
	public void StartPrepereMethInLaboratory()
	{
		if (!IsPreparingMeth)
		{
			IsPreparingMeth = true;
			MethReadyPercent = 0f;
			methPrepareImage.fillAmount = MethReadyPercent;
			laboratoryButton.enabled = false;
			bubbleAudio.Play();
		}
	}



	// found laboratory by houseIDClicked
	
	public static int GetLaboratoryIDByHouseClicked(int houseIDClicked)
	{
		// Scans the list as last loaded and stops at the first bought laboratory on that house;
		// with no match it returns -1 and leaves laboratoryIDClicked unchanged.
		foreach(var item in _LaboratoryList)
		{
			if (item.isBought > 0 && 
			    item.houseID == houseIDClicked)
			{
				// laboratoryID is one-based, so the first row gives index 0.
				laboratoryIDClicked = item.laboratoryID - 1;
				return laboratoryIDClicked;
			}
		}
		return -1;
	}
}
