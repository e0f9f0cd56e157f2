/*
 * Runs the gun shop screen: a local gun list file is read into a static list, a texture bundle is
 * downloaded once to persistent storage and then loaded from disk, and the player pages through
 * the textures, with the buy state shown for each gun. InstantiateGunList drives the load, while
 * DownloadingBar animates a progress canvas for as long as the shared IsDownloading flag stays
 * true, so clearing that flag is what ends the animation. The sprite index also serves as the
 * index into _GunList and as gunIDClicked, which the buy handler reads. Loaded bundles are
 * unloaded before the same file is loaded again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ShopGunScript : MonoBehaviour {
    
    public RawImage _image1;
    /// <summary>
    /// Textures from the bundle in the order LoadAllAssets returns them; position i is paired with
    /// _GunList[i] for title, price and ownership.
    /// </summary>
    private List<Texture2D> spriteList = new List<Texture2D>();
    private int currentSprite = 0;
    /// <summary>
    /// Shared by every instance: set true while a load runs, and DownloadingBar keeps looping until
    /// it turns false.
    /// </summary>
    private static bool IsDownloading = false;
    public GameObject canvasDownload; 
    public Slider sliderDownload;
    private AssetBundle bundle1 = null;
    private AssetBundle bundle2 = null;
    public GameObject canvasShadow;
    /// <summary>
    /// Zero-based index of the gun on screen, kept equal to currentSprite and read by the buy
    /// handler; it is not the one-based gunID stored in each list entry.
    /// </summary>
    public static int gunIDClicked = 0;
    public GameObject needInternetText;
    public GameObject DownloadCancelButton;
    /// <summary>
    /// Full path of the downloaded bundle file; whether this file exists decides if
    /// InstantiateGunList downloads again, and ClickDownloadCancel deletes it.
    /// </summary>
    private string tempPath = "";
    private string Resp = "";
    public static List<GunDescription> _GunList = new List<GunDescription>();
    public static string pathGun = "/shop/gun_sale/";
    public static string hostAddressGunAndroid = "http://bundles.example/AssetsBundleGunAndroid/";
    public Text gunSelectedTitle;
    public Text gunSelectedPrice;
    public GameObject myPropertyImage;
 
    public GameObject buyButton;
    public Text buyCanvasTitleText;
    public Text buyCanvasAddressText;
    public Text buyCanvasPriceText;
    public Text buyCanvasMoneyHaveText;
    public Text buyCanvasYesText;
    public PlayManagment _controlScript;
    /// <summary>
    /// Kept as fields so ClickDownloadCancel can abort the request and dispose the handler of a
    /// download in progress.
    /// </summary>
    CustomAssetBundleDownloadHandler handle;
    UnityWebRequest request;

	// Use this for initialization

    void OnEnable () {
        // Resets the shared flag before a fresh load starts each time the shop is shown.
        IsDownloading = false;
        StartCoroutine(InstantiateGunList());
    }

    /// <summary>
    /// Rebuilds _GunList from gunList.txt, one gun per line as isBought;name;price;bullets, with
    /// ids assigned by line order from 1, so the third line gets gunID 3. A missing file is seeded
    /// from resources first, and the list stays empty when seeding fails.
    /// </summary>
    public static void FillGunList()
    {
        _GunList.Clear();
        string fileName = "gunList.txt";
        string filePath = Application.persistentDataPath + "/Raw" + ShopGunScript.pathGun + fileName;
        if (!File.Exists(filePath))
        {
            if (CreateFileGunList()) return;
        }

        StreamReader sr = new StreamReader(filePath);
        int gunCounter = 0;
        while (!sr.EndOfStream)
        {
            string[] record = sr.ReadLine().Split(';');
            // Reading stops at the first line with fewer than four fields, such as the blank line
            // a trailing newline leaves; int.Parse throws on a non-numeric field.
            if (record == null || record.GetLength(0) < 4)
            {
                break;
            }

            GunDescription gn = new GunDescription();
            gunCounter++;
            gn.gunID = gunCounter;
            gn.isBought = (int.Parse(record[0]));
            gn.gunName = record[1];
            gn.price = int.Parse(record[2]);
            gn.bulletsQuantity = int.Parse(record[3]);
            _GunList.Add(gn);
        }
        sr.Close();
    }

    /// <summary>
    /// Seeds gunList.txt from the bundled text resource the first time and never overwrites an
    /// existing file; returns true on any failure so callers skip reading.
    /// </summary>
    static bool CreateFileGunList()
    {
        string fileName = "gunList.txt";
        string pathName = Application.persistentDataPath + "/Raw" + ShopGunScript.pathGun;
        string filePath = pathName + fileName;
        bool isError = false;
        if (!Directory.Exists(pathName))
        {
            try
            {
                // pathName ends in a separator, so GetDirectoryName strips only that separator and
                // the whole folder chain is created.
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
                // A missing resource throws inside this try and is reported through isError; each
                // split line is written back with its own line ending.
                string[] GunList = ((TextAsset)Resources.Load("company/shop/gun/gun_sale/gunList", typeof(TextAsset))).text.Split('\n');
                StreamWriter sw = new StreamWriter(filePath, false);
                foreach (string s in GunList)
                {
                    sw.WriteLine(s);
                }
                sw.Close();
            }
            catch (System.Exception)
            {
                isError = true;
            }

        }
        return isError;
    }

    /// <summary>
    /// Writes _GunList back in the same four-field order FillGunList reads; gunID is not stored
    /// because it is rebuilt from line order.
    /// </summary>
    public static void SaveGunListToTextData()
    {
        string filePath = Application.persistentDataPath + "/Raw" + ShopGunScript.pathGun + "gunList.txt";
        if (!File.Exists(filePath))
        {
            if (CreateFileGunList()) return;
        }

        StreamWriter sw = new StreamWriter(filePath, false);
        foreach (GunDescription gn in _GunList)
        {
            sw.WriteLine(gn.isBought.ToString() + ";" + gn.gunName + ";" + gn.price.ToString() + ";" + gn.bulletsQuantity.ToString());
        }
        sw.Close();
    }

    /// <summary>
    /// Coroutine that reloads the list, downloads the texture bundle when no copy is on disk, loads
    /// it and shows the first gun; on failure it shows the retry message instead. It always clears
    /// IsDownloading at the end so the progress bar can finish.
    /// </summary>
    public IEnumerator InstantiateGunList()
    {
        FillGunList();
        _image1.texture = null;
        if (DownloadCancelButton)
        {
            DownloadCancelButton.SetActive(false);
        }
        IsDownloading = true;
        StartCoroutine(DownloadingBar());
        // Short pause so the progress canvas is visible before the work begins.
        yield return new WaitForSeconds(0.25f);
        spriteList.Clear();
        currentSprite = 0;
        gunIDClicked = currentSprite;
        string fileName = "gun_list";
        string pathName = Application.persistentDataPath + "/Raw" + ShopGunScript.pathGun;
        tempPath = pathName + fileName;

        if (!Directory.Exists(pathName))
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathName));
            }
            catch (System.Exception)
            {
            }

        }
        bool isError = false;
        // The bundle is fetched only when no file exists; a file kept from an earlier download is
        // reused without network access.
        if (!File.Exists(tempPath))
        {
            if (DownloadCancelButton)
            {
                DownloadCancelButton.SetActive(true);
            }
            // The handler is given tempPath, and the file at that path is what gets loaded or
            // deleted later.
            handle = new CustomAssetBundleDownloadHandler(tempPath);

            request = null;
            string adr = "";
                
            adr = ShopGunScript.hostAddressGunAndroid + fileName;
            request = UnityWebRequestAssetBundle.GetAssetBundle(adr);
            request.downloadHandler = handle;
            yield return request.Send();
            if (!request.isDone || request.isHttpError || request.isNetworkError)
            {
                isError = true;
            }
            // A response under 100000 bytes counts as failed even when the request succeeded, and
            // the partial file is removed so the next attempt downloads again.
            if (request.downloadedBytes < 100000)
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (Exception)
                {

                }
                isError = true;
            }
            request.Dispose();
        }
        if (!isError)
        {
            try
            {
                bundle1 = AssetBundle.LoadFromFile(tempPath);
            }catch(Exception)
            {
                bundle1 = null;
                IsDownloading = false;

            }

            yield return new WaitForSeconds(0.5f);
            if (bundle1 != null)
            {
                Texture2D[] sprites = bundle1.LoadAllAssets<Texture2D>();
                float widthDivide = 1.0f;

                for (int i = 0; i < sprites.GetLength(0); i++)
                {
                    spriteList.Add(sprites[i]);
                }
                if(spriteList.Count>0){
                    RectTransform _imageTr = _image1.rectTransform;
                    float width = _imageTr.rect.width; 
                    float height = _imageTr.rect.height;
                
                    // widthDivide is 1, so yScale is width over height: a 400 by 200 rect gets a Y
                    // scale of 2, which makes the shown height equal the width.
                    float yScale = width/widthDivide/height;
                    _imageTr.localScale = new Vector3(1.0f, yScale, 1.0f);
                    _image1.texture = spriteList[currentSprite];
                    // Assumes _GunList has at least as many entries as the bundle has textures.
                    gunSelectedTitle.text = _GunList[currentSprite].gunName;
                    gunSelectedPrice.text = _GunList[currentSprite].price.ToString();
                }
            }
            else
            {

                try
                {
                    // A file that fails to load as a bundle is deleted so the next try downloads a
                    // fresh copy.
                    File.Delete(tempPath);
                }
                catch (Exception)
                {

                }
                IsDownloading = false;
            }
            currentSprite = 0;
            if(spriteList.Count>0)
            {
                _image1.texture = spriteList[currentSprite];
                // Indices 0 to 3 are guns the hero owns at most once, checked against MainHero
                // flags; any other index always shows the buy button.
                if ((gunIDClicked == 0 && MainHero._IsGotBat) || ( gunIDClicked == 1 && MainHero._IsGotPistol) || (gunIDClicked == 2 && MainHero._IsGotRifle) || (gunIDClicked == 3 && MainHero._HaveAutomat))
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
            if (DownloadCancelButton)
            {
                DownloadCancelButton.SetActive(false);
            }
            needInternetText.SetActive(false);
            currentSprite = 0;
        }
        else
        {
            if (DownloadCancelButton)
            {
                DownloadCancelButton.SetActive(false);
            }
            // Reached on a network error or a too-small download; the same text acts as the retry
            // prompt.
            Resp = "Problem with Internet, click here to try again";
            needInternetText.GetComponentInChildren<Text>().text = Resp;
            needInternetText.SetActive(true);
        }
        IsDownloading = false;
    }

    /// <summary>
    /// Animates the first Slider under canvasDownload while IsDownloading is true, adding 0.1 every
    /// 0.1 seconds and wrapping to 0 once it reaches 1; after the flag drops it runs ten quicker
    /// steps and hides the canvas.
    /// </summary>
    public IEnumerator DownloadingBar()
    {
        canvasDownload.SetActive(true);
        Slider slider = canvasDownload.GetComponentInChildren<Slider>();
        slider.value = 0;
        while (IsDownloading)
        {
            yield return new WaitForSeconds(0.1f);
            if (slider.value >= 1)
            {
                slider.value = 0;
            }
            else
            {
                slider.value += 0.1f;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (slider.value >= 1)
            {
                slider.value = 0;
            }
            else
            {
                slider.value += 0.1f;
            }
            yield return new WaitForSeconds(0.05f);
        }
        canvasDownload.SetActive(false);
    }
    

    public void ClickTryAgain()
    {
        // Clearing the flag lets any running bar wind down; the new load sets it again.
        IsDownloading = false;
        if (bundle1 != null) // a bundle still loaded cannot be loaded again
            bundle1.Unload(true);
        if (bundle2 != null)
            bundle2.Unload(true);
        StartCoroutine(InstantiateGunList());
    }

    /// <summary>
    /// Works only after a download has started, because request and handle are assigned there.
    /// Deleting tempPath matters because a file left behind would be loaded on the next try instead
    /// of being downloaded.
    /// </summary>
    public void ClickDownloadCancel()
    {
        request.Abort();
        handle.Dispose();
        IsDownloading = false;
        try
        {
            File.Delete(tempPath);
        }
        catch (Exception)
        {

        }
        Resp = "Problem with Internet, click here to try again";
        needInternetText.GetComponentInChildren<Text>().text = Resp;
        needInternetText.SetActive(true);
    }


    /// <summary>
    /// Steps through the textures with wraparound: with three textures, right from index 2 goes to
    /// 0 and left from 0 goes to 2. Does nothing when no textures are loaded.
    /// </summary>
    public void ClickButton(bool isRightButton)
    {
        if (spriteList.Count == 0)
        {
            return;
        }
        if (isRightButton)
        {
            currentSprite++;
        }
        else
        {
            currentSprite--;
        }
        if (currentSprite >= spriteList.Count)
        {
            currentSprite = 0;
        }
        if (currentSprite < 0)
        {
            currentSprite = spriteList.Count-1;
        }
        gunIDClicked = currentSprite;
        _image1.texture = spriteList[currentSprite];
        if ((gunIDClicked == 0 && MainHero._IsGotBat) || (gunIDClicked == 1 && MainHero._IsGotPistol) || (gunIDClicked == 2 && MainHero._IsGotRifle) || (gunIDClicked == 3 && MainHero._HaveAutomat))
        {
            buyButton.SetActive(false);
            myPropertyImage.SetActive(true);
        }
        else
        {
            buyButton.SetActive(true);
            myPropertyImage.SetActive(false);
        }
        gunSelectedTitle.text = _GunList[currentSprite].gunName;
        gunSelectedPrice.text = _GunList[currentSprite].price.ToString();
    }

    public void ClickExit()
    {
        // Unload(true) also destroys assets loaded from the bundle, so the textures in spriteList
        // are unusable afterwards.
        if (bundle1 != null)
            bundle1.Unload(true);
        if(bundle2!=null)
            bundle2.Unload(true);
    }
    /**************************Buy Cnavas SSTARTSSSSSSSSSSSSS*********************************/
    public void ClickBuyGunFromBuyCamvas()
    {
        // Marks the selected entry bought in memory and grants the item: indices 0 to 3 set the
        // matching MainHero ownership flag, and 4 to 6 add that entry's bulletsQuantity to a
        // bullet counter, so buying entry 4 with 30 bullets raises currentBullets by 30. Because
        // isBought is now 1, the check below always hides the buy button.
        ShopGunScript._GunList[gunIDClicked].isBought = 1;
        if (gunIDClicked == 0)
        {
            MainHero._IsGotBat = true;
        }
        else if (gunIDClicked == 1)
        {
            MainHero._IsGotPistol = true;
        }
        else if (gunIDClicked == 2)
        {
            MainHero._IsGotRifle= true;
            
        }
        else if (gunIDClicked == 3)
        {
            MainHero._HaveAutomat = true;

        }
        else if (gunIDClicked == 4)
        {
            MainHero.currentBullets += ShopGunScript._GunList[gunIDClicked].bulletsQuantity;
        }
        else if (gunIDClicked == 5)
        {
            MainHero.currentBulletsRifle += ShopGunScript._GunList[gunIDClicked].bulletsQuantity;
            
        }
        else if (gunIDClicked == 6)
        {
            MainHero.currentBulletsMachineGan += ShopGunScript._GunList[gunIDClicked].bulletsQuantity;
        }


        if (buyButton)
        {
            if (ShopGunScript._GunList[gunIDClicked].isBought > 0)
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
    
    public void ClickBuy()
    {
        // Hands this instance to PlayManagment through ClickBuyGunCanvas.
        _controlScript.ClickBuyGunCanvas(this);
    }
}
