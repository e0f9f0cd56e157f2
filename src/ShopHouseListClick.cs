/*
 * Drives the house shop list and detail canvases from a persistent houseList.txt, seeded from a
 * bundled text resource on first use and held in the static _HouseList. The same component serves
 * either canvas: OnEnable fills the list panels when HousePanelList is set and the detail texts
 * when addressText is set. The detail view reads the entry chosen through
 * ClickHouseButtonScript.houseIDClicked, which is one-based. Buying marks the entry and rewrites
 * the whole file at once.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ShopHouseListClick: MonoBehaviour {

    public GameObject CanvasShopHouseList;
    public GameObject CanvasShopHouseInfo;
    public GameObject[] HousePanelList;

    public Text addressText;
    public Text roomsText;
    public Text priceText;
    public GameObject buyButton;
    public GameObject priceTitle;
    public GameObject soldText;
    public Text buyCanvasTitleText;
    public Text buyCanvasAddressText;
    public Text buyCanvasPriceText;
    public Text buyCanvasMoneyHaveText;
    public Text buyCanvasYesText;

    /// <summary>
    /// Entries in file order; entry i is shown on HousePanelList[i] and is looked up as
    /// houseIDClicked minus one.
    /// </summary>
    public static List<HouseDescription> _HouseList = new List<HouseDescription>();

    /// <summary>
    /// houseID is one-based, so the first house is 1 and maps to _HouseList[0].
    /// </summary>
    public void ClickHousePositionInList(int houseID)
    {
        ClickHouseButtonScript.houseIDClicked = houseID;
        CanvasShopHouseInfo.SetActive(true);
        CanvasShopHouseList.SetActive(false);
    }

    public void ClickReturnFromHouseInfo()
    {
        // Fetched before the info canvas is deactivated, since GetComponentInChildren skips
        // inactive objects by default.
        ClickHouseButtonScript houseInfo = CanvasShopHouseInfo.GetComponentInChildren<ClickHouseButtonScript>();
        CanvasShopHouseList.SetActive(true);
        CanvasShopHouseInfo.SetActive(false);
        // Unloads the detail view's bundle together with its loaded assets, then resets the map
        // click status to 0.
        if (houseInfo.bundle != null)
            houseInfo.bundle.Unload(true);
        MapScreen._MapClickFromStatus = 0;
    }

    void OnEnable()
    {
        if (HousePanelList != null)
        {
            FillHouseListByTextData();
        }
        if (addressText != null)
        {
            FillHouseDescriptionByTextData();
        }
        // Sold houses hide the buy button and price and show the sold text instead.
        if (buyButton)
        {
            if (ShopHouseListClick._HouseList[ClickHouseButtonScript.houseIDClicked - 1].isBought > 0)
            {
                buyButton.SetActive(false);
                priceText.gameObject.SetActive(false);
                priceTitle.SetActive(false);
                soldText.SetActive(true);
            }
            else
            {
                buyButton.SetActive(true);
                priceText.gameObject.SetActive(true);
                priceTitle.SetActive(true);
                soldText.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same seeding scheme as the gun list: copies the resource to houseList.txt only when it is
    /// missing and returns true on any failure, including a missing resource.
    /// </summary>
    static bool CreateFileHouseList()
    {
        string fileName = "houseList.txt";
        string pathName = Application.persistentDataPath + "/Raw" + ClickHouseButtonScript.path;
        string filePath = pathName + fileName;
        bool isError = false;
        if (!Directory.Exists(pathName))
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathName));
            }
            catch (System.Exception)
            {
                isError = true;
            }
        }

        if (!File.Exists(filePath))
        {
                try
            {
                File.Create(filePath).Close();
                string[] houses = ((TextAsset)Resources.Load("company/shop/house/house_sale/houseList", typeof(TextAsset))).text.Split('\n');
                StreamWriter sw = new StreamWriter(filePath, false);
                foreach (string s in houses)
                {
                    sw.WriteLine(s);
                }
                sw.Close();
            }
            catch (System.Exception)
            {
                isError= true;
            }   

        }
        return isError;
    }
    /// <summary>
    /// Only ensures the clothes folder exists; returns true if creating it threw.
    /// </summary>
    static bool CreateFileClothesList()
    {
        string fileName = "clothesList.txt";
        string pathName = Application.persistentDataPath + "/Raw" + ShopHouseListClick.pathClothes;
        string filePath = pathName + fileName;
        bool isError = false;
        if (!Directory.Exists(pathName))
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathName));
            }
            catch (System.Exception)
            {
                isError = true;
            }
        }

        return isError;
    }


    
    /// <summary>
    /// Fields per line are isBought;address;rooms;beds;sqrt;price;priceName, with ids numbered from
    /// 1 by line order. Reading stops at the first line with fewer than three fields, such as a
    /// blank trailing line.
    /// </summary>
    public static void FillHouseList()
    {
        _HouseList.Clear();
        string fileName = "houseList.txt";
        string filePath = Application.persistentDataPath + "/Raw" + ClickHouseButtonScript.path + fileName;
        if (!File.Exists(filePath))
        {
            if (CreateFileHouseList()) return;
        }

        StreamReader sr = new StreamReader(filePath);
        int houseCounter = 0;
        while (!sr.EndOfStream)
        {
            string[] record = sr.ReadLine().Split(';');
            if (record == null || record.GetLength(0) < 3)
            {
                break;
            }

            HouseDescription hd = new HouseDescription();
            houseCounter++;
            hd.houseID = houseCounter;
            hd.isBought = (int.Parse(record[0]));
            hd.adderess = record[1];
            hd.rooms = int.Parse(record[2]);
            hd.beds = int.Parse(record[3]);
            hd.sqrt = record[4];
            hd.price = int.Parse(record[5]);
            hd.priceName = record[6];
            _HouseList.Add(hd);
        }
        sr.Close();
    }
    /// <summary>
    /// Requires at least as many houses as panels. Child order matters: texts 0 to 2 take the
    /// address, room line and price, while image 2 and text 3 are shown only for sold houses.
    /// </summary>
    public void FillHouseListByTextData()
    {
        FillHouseList();
        for (int i = 0; i < HousePanelList.GetLength(0); i++)
        {
            Text []texts = HousePanelList[i].GetComponentsInChildren<Text>();
            Image[] images = HousePanelList[i].GetComponentsInChildren<Image>();
            texts[0].text = ShopHouseListClick._HouseList[i].adderess;
            texts[1].text = "beds  bath   sq ft\n  " + ShopHouseListClick._HouseList[i].rooms + "        " + ShopHouseListClick._HouseList[i].beds + "    " + ShopHouseListClick._HouseList[i].sqrt;
            if (ShopHouseListClick._HouseList[i].isBought > 0)
            {
                texts[2].text = "";
                images[2].enabled = true;
                texts[3].enabled = true;
            }
            else
            {
                texts[2].text = "Price $\n"+ ShopHouseListClick._HouseList[i].priceName;
                images[2].enabled = false;
                texts[3].enabled = false;
            }

        }
    }
    /// <summary>
    /// Relies on _HouseList already being filled, which OnEnable does first only when
    /// HousePanelList is set.
    /// </summary>
    public void FillHouseDescriptionByTextData()
    {
        HouseDescription hd = ShopHouseListClick._HouseList[ClickHouseButtonScript.houseIDClicked - 1];
        addressText.text = hd.adderess;
        roomsText.text = "   " + hd.rooms + "      " + hd.beds + "     " + hd.sqrt;
        priceText.text = hd.priceName;
    }

    /**************************Buy Cnavas SSTARTSSSSSSSSSSSSS*********************************/
    public void ClickBuyHouseFromBuyCamvas()
    {
        // Marks the chosen house bought and saves at once, so the purchase survives a restart; the
        // branch below then always shows the sold state.
        ShopHouseListClick._HouseList[ClickHouseButtonScript.houseIDClicked - 1].isBought = 1;
        SaveHouseListToTextData();
        if (buyButton)
        {
            if (ShopHouseListClick._HouseList[ClickHouseButtonScript.houseIDClicked-1].isBought > 0)
            {
                buyButton.SetActive(false);
                priceText.gameObject.SetActive(false);
                priceTitle.SetActive(false);
                soldText.SetActive(true);
            }
            else
            {
                buyButton.SetActive(true);
                priceText.gameObject.SetActive(true);
                priceTitle.SetActive(true);
                soldText.SetActive(false);
            }
        }
    }
    public static bool IsHaveOwnHouseForLaboratory = false;
    public static bool IsHaveOwnHouseWithGarageForLaboratory = false;
    public static bool IsHaveOwnHouseBigForLaboratory= false;
    public static string pathClothes = "/shop/clothes_sale/";
    public static string hostAddressClothesAndroid = "http://bundles.example/AssetsBundleClothesAndroid/clothes";
    /// <summary>
    /// Rewrites the file in the order FillHouseList reads; houseID is not written because it comes
    /// from line position.
    /// </summary>
    public static void SaveHouseListToTextData()
    {
        string fileName = "houseList.txt";
        string filePath = Application.persistentDataPath + "/Raw" + ClickHouseButtonScript.path + fileName;
        if (!File.Exists(filePath))
        {
            if (CreateFileHouseList()) return;
        }

        StreamWriter sw = new StreamWriter(filePath, false);

        foreach (HouseDescription hd in ShopHouseListClick._HouseList)
        {
            string record = hd.isBought + ";"+ hd.adderess + ";" + hd.rooms + ";" + hd.beds + ";" + hd.sqrt + ";" + hd.price + ";" + hd.priceName;

            sw.WriteLine(record);
        }
        sw.Close();
    }
}
