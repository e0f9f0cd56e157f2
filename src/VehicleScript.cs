/*
 * Runs a vehicle shop: rows come from vehicleList.txt in the persistent data folder, seeded from a
 * bundled resource on first use, and each is shown as the matching model in _listVehicle. The
 * static _selectedVehicle indexes both _listVehicle and _VehicleList, so the two must share an
 * order and the list needs at least as many rows as there are models. Purchases and deletions
 * rewrite the whole file through SaveVehicleListToTextData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// One parsed row of vehicleList.txt; vehicleID is the one-based line number.
/// </summary>
public class VehicleDescription : MonoBehaviour
{
    public int isBought;
    public int vehicleID;
    public int price;
    public int isActivated;
    public int startHealth;
	public string vehicleName = "";
	public string priceName = "";
	public string description = "";
}

public class VehicleShopScript : MonoBehaviour
{
	public GameObject[] _listVehicle;
	public Transform pointStandVehicle;
	public Text vehicleSelectedTitle, vehicleSelectedPrice, vehicleSelectedDescription;
	public GameObject myPropertyImage;
	public GameObject buyButton;
	public Text buyCanvasTitleText, buyCanvasAddressText, buyCanvasPriceText, buyCanvasMoneyHaveText, buyCanvasYesText;
	public PlayManagment _controlScript;
	public GameObject shopVehicleScene;

	/// <summary>
	/// Static, so the selection is kept when the shop is closed and reopened.
	/// </summary>
	public static int _selectedVehicle = 0;
	public static List<VehicleDescription> _VehicleList = new List<VehicleDescription>();

	public static string pathVehicle = "/shop/vehicle_sale/";
	public static bool IsHaveVehicle = false;
	public static bool IsHaveNotActivatedVehicle = false;
	
	void OnEnable()
	{
		shopVehicleScene.SetActive (true);
		FillVehicleList ();
		SetVisibleSelectedVehicle ();
	}
	/// <summary>
	/// Turns the shown model one degree per frame, so the spin speed follows the frame rate.
	/// </summary>
	void Update()
	{
		_listVehicle [_selectedVehicle].transform.Rotate(0f, 1f, 0f);

	}
	/// <summary>
	/// Resets every model's rotation before hiding the shop scene.
	/// </summary>
	void OnDisable()
	{
		foreach (var item in _listVehicle)
		{
			item.transform.rotation = new Quaternion();
		}
		shopVehicleScene.SetActive (false);
	}


	// ===============================
	// for button "<", ">"
	public void ChangeVehicle (bool isLeftClick)
	{
		// The index wraps: with 4 models, left from 0 goes to 3 and right from 3 goes to 0.
		if (isLeftClick)
		{
			_selectedVehicle --;
			if (_selectedVehicle < 0)
				_selectedVehicle = _listVehicle.GetLength(0) - 1;
		}
		else 
		{
			_selectedVehicle ++;
			if (_selectedVehicle > _listVehicle.GetLength(0) - 1)
				_selectedVehicle = 0;
		}
		SetVisibleSelectedVehicle ();
	}
	/// <summary>
	/// Shows only the selected model, placed at pointStandVehicle, and resets the rotation of the
	/// rest. It fills the title, price and description from the row at the same index, and an owned
	/// vehicle shows the badge in place of the buy button.
	/// </summary>
	private void SetVisibleSelectedVehicle()
	{
		for (int c = 0; c < _listVehicle.GetLength(0); c ++)
		{
			if (c == _selectedVehicle)
				_listVehicle[c].SetActive(true);
			else
			{
				_listVehicle[c].SetActive(false);
				_listVehicle[c].transform.rotation = new Quaternion();
			}
		}
		_listVehicle [_selectedVehicle].transform.position = pointStandVehicle.position;
		
		vehicleSelectedTitle.text = _VehicleList[_selectedVehicle].vehicleName;
		vehicleSelectedPrice.text = "$ " + _VehicleList[_selectedVehicle].priceName;
		vehicleSelectedDescription.text = _VehicleList[_selectedVehicle].description;
		if (_VehicleList[_selectedVehicle].isBought > 0)
		{
			buyButton.SetActive(false);
			myPropertyImage.SetActive(true);
		}
		else 
		{
			buyButton.SetActive(true);
			myPropertyImage.SetActive(false);
		}
		
	}




	/// <summary>
	/// Reloads _VehicleList; a missing file is seeded first, and on a seeding error the list stays
	/// empty.
	/// </summary>
	public static void FillVehicleList ()
	{
		_VehicleList.Clear();
		
		string		txtName	= "vehicleList.txt";
		string		fullPath = Application.persistentDataPath + "/Raw" + pathVehicle + txtName;
		
		// if file not exist - we create it!
		if (!File.Exists(fullPath))
			if (CreateFileVehicleList())
				return;
		
		// read string
		StreamReader reader = new StreamReader(fullPath);
		int id = 0;
		while (!reader.EndOfStream)
		{
			// Columns are
			// isBought;vehicleName;price;priceName;description;isActivated;startHealth, the order
			// SaveVehicleListToTextData writes; the empty last line left by seeding has one field
			// and ends reading.
			string[] str = reader.ReadLine().Split(new char[]{';'});
			
			if (str == null || str.GetLength(0) < 3)
				break;
			
			VehicleDescription item = new VehicleDescription();

			id ++;
			item.vehicleID = id;
			item.isBought = int.Parse(str[0]);
			item.vehicleName = str[1];
			item.price = int.Parse(str[2]);
			item.priceName = str[3];
			item.description = str[4];
			item.isActivated = int.Parse(str[5]);
			item.startHealth = int.Parse(str[6]);
			
			_VehicleList.Add(item);
		}
		reader.Close();
	}
	
	
	
	/// <summary>
	/// Returns true on failure. After making the folder it copies the bundled resource text into
	/// vehicleList.txt line by line, and any exception sets the error flag.
	/// </summary>
	private static bool CreateFileVehicleList()
	{
		string txtName = "vehicleList.txt";
		string dir = Application.persistentDataPath + "/Raw" + pathVehicle;
		string path = dir + txtName;
		
		bool IsError = false;

		
		if (IsError == false)
			if (Directory.Exists(dir) == false)
			{
				try
				{
					// dir ends with a slash, so GetDirectoryName yields the folder itself.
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
					var sr = File.Create(path);
					sr.Close();
					
					// create text
					
					TextAsset data = (TextAsset)Resources.Load ("company/shop/vehicle/" + "vehicle_sale" + "/vehicleList", typeof(TextAsset));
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
	/// Overwrites the file with the in-memory list; nothing is written if seeding a missing file
	/// fails.
	/// </summary>
	public static void SaveVehicleListToTextData()
	{
		string txtName	= "vehicleList.txt";
		string fullPath = Application.persistentDataPath + "/Raw" + pathVehicle + txtName;
		
		// if file not exist - we create it!
		if (File.Exists(fullPath))
		{
			
		}
		else
			if (CreateFileVehicleList())
				return;
		
		// save data
		StreamWriter writer = new StreamWriter(fullPath, false);
		foreach (var line in _VehicleList)
		{
			writer.WriteLine	( line.isBought.ToString() + ";" +
			                 	line.vehicleName + ";" +
			                 	line.price.ToString() + ";" +
			                 	line.priceName + ";" +
			                 	line.description + ";" +
			                 	line.isActivated.ToString() + ";" +
			                 	line.startHealth.ToString());
		}
		writer.Close();
	}


	/// <summary>
	/// Marks the selected vehicle bought, saves every row, then swaps the buy button for the owned
	/// badge.
	/// </summary>
	public void ClickBuyVehicleFromBuyCamvas()
	{
		_VehicleList[_selectedVehicle].isBought = 1;
		
		SaveVehicleListToTextData();
		
		if (buyButton)
		{
			if (_VehicleList[_selectedVehicle].isBought > 0)
			{
				buyButton.SetActive(false);
				myPropertyImage.SetActive(true);
			}
			else 
			{
				buyButton.SetActive(true);
				myPropertyImage.SetActive(false);
			}
		}
		
	}
	/// <summary>
	/// vehicleID is one-based, so ID 1 clears row 0. Reloading first applies the change to the rows
	/// now on disk, and reloading after saving leaves the list matching the file.
	/// </summary>
	public static void DeleteVehicleFromScene(int vehicleID)
	{
		FillVehicleList ();
		_VehicleList[vehicleID - 1].isBought = 0;
		_VehicleList[vehicleID - 1].isActivated = 0;
		SaveVehicleListToTextData();
		FillVehicleList ();
	}
	// open canvas - Buy?yes/no
	public void ClickBuy()
	{
		_controlScript.ClickBuyVehicleCanvas(this);
	}
}
