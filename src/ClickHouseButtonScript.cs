/*
 * Shows photos of the clicked house, taken from an asset bundle cached per house under
 * persistentDataPath and downloaded when the cache file is missing. OnEnable starts
 * InstantiateObject2, which runs DownloadingBar alongside it; the static IsDownloading flag links
 * the two. Photos go either onto materialSprite, through NextRoom's fade and walk animation, or
 * onto the RawImage with a counter. ClickButton steps through them in a loop. A failed or
 * cancelled download deletes the cache file and shows needInternetText; ClickTryAgain retries and
 * ClickExit unloads the bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ClickHouseButtonScript : MonoBehaviour
{
    /// <summary>
    /// Appended to persistentDataPath plus "/Raw" to form the cache folder. The file inside is
    /// named house followed by houseIDClicked.
    /// </summary>
    public static string path = "/shop/house_sale/";
    public RawImage _image1;
    public Text _photoCount;

    private int currentSprite = 0;

    /// <summary>
    /// Static, so it must be set before this object is enabled. It picks the download, the cache
    /// file name and, minus one, the laboratory lookup.
    /// </summary>
    public static int houseIDClicked = 2;

    private List<Texture2D> spriteList = new List<Texture2D>();

    public GameObject canvasDownload;

    public Slider sliderDownload;

    public Text textDownload;

    private static int needDownloadQuantity = 0;

    private static int downloadedQuantity = 0;

    /// <summary>
    /// Shared with DownloadingBar, which keeps animating only while this is true.
    /// </summary>
    private static bool IsDownloading = false;
    public AssetBundle bundle;

    public Material materialSprite;

    public GameObject canvasShadow;

    public MainHero pS;

    private static string hostAddressAndroidPhone = "http://downloads.example/AssetsBundleAt/house_";
    private static string hostAddressAndroidTablet = "http://downloads.example/AssetsBundleApl/house_";

    private string tempPath = "";

    private string Resp = "";

    public GameObject needInternetText;

    public GameObject DownloadCancelButton;

    private CustomAssetBundleDownloadHandler handle;

    private UnityWebRequest request;

    public Material playerMaterial;

    public GameObject laboratoryButton;

    private void OnEnable()
    {
        IsDownloading = false;
        // Any status other than 1 starts a load and sets the status to 1, so enabling the object
        // again skips reloading until something else changes the status.
        if (MapScreen._MapClickFromStatus != 1)
        {
            StartCoroutine(InstantiateObject2());
            MapScreen._MapClickFromStatus = 1;
        }

        if (laboratoryButton)
        {
            // The lookup takes houseIDClicked minus one; a negative result hides the laboratory
            // button.
            if (ShopLaboratoryScript.GetLaboratoryIDByHouseClicked(houseIDClicked - 1) >= 0)
                laboratoryButton.SetActive(true);
            else
                laboratoryButton.SetActive(false);
        }
    }

    public void ClickButton(bool isRightButton)
    {
        if (isRightButton)
            currentSprite++;
        else
            currentSprite--;

        // Wraps in both directions: right past the last photo goes to 0, and left from 0 goes to
        // Count - 1. With an empty list, going left leaves the index at -1, but the Count check
        // below stops it being used.
        if (currentSprite >= spriteList.Count)
            currentSprite = 0;

        if (currentSprite < 0)
            currentSprite = spriteList.Count - 1;

        if (spriteList.Count > 0)
        {
            if(materialSprite != null)
            {
                StartCoroutine(NextRoom());
            }
            else
            {
                _image1.texture = spriteList[currentSprite];
                _photoCount.text = (currentSprite + 1).ToString() + " / " + spriteList.Count.ToString();
            }
        }
    }

    /// <summary>
    /// Snaps the overlay fully transparent, fades it in over 0.75 s and starts the walk animation.
    /// It swaps the material texture at 0.75 s while the screen is covered, fades out from 1.1 s
    /// and returns the hero to Idle at 1.6 s, for about 1.86 s in all.
    /// </summary>
    public IEnumerator NextRoom()
    {
        canvasShadow.SetActive(true);
        canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f, 0, true);
        canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f, 0.75f, true);

        yield return new WaitForSeconds(0.25f);
        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.5f);

        materialSprite.mainTexture = spriteList[currentSprite];

        yield return new WaitForSeconds(0.35f);
        canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f, 0.75f, true);
        yield return new WaitForSeconds(0.5f);

        pS.animControll.SetTrigger("Idle");
        yield return new WaitForSeconds(0.25f);
        canvasShadow.SetActive(false);

        yield return new WaitForSeconds(0.01f);
    }

    public void ClickLaboratory(PlayManagment controllScript)
    {
        StartCoroutine(GoLaboratory(controllScript));
    }

    /// <summary>
    /// Same fade-in and walk as NextRoom, but after 0.75 s it switches menus through controllScript
    /// and clears the overlay at once instead of fading it out.
    /// </summary>
    public IEnumerator GoLaboratory(PlayManagment controllScript)
    {
        canvasShadow.SetActive(true);
        canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f, 0, true);
        canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1f, 0.75f, true);

        yield return new WaitForSeconds(0.25f);
        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.5f);

        controllScript.SwitchToMenuWalkPropertyLaboratory();
        canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0f, 0, true);
        pS.animControll.SetTrigger("Idle");
        canvasShadow.SetActive(false);

        yield return new WaitForSeconds(0.01f);
    }

    public IEnumerator InstantiateObject2()
    {
        if(materialSprite == null)
            _image1.texture = null;

        if (DownloadCancelButton)
            DownloadCancelButton.SetActive(false);

        textDownload.text = "0 / " + needDownloadQuantity.ToString();
        IsDownloading = true;
        // The bar runs alongside this coroutine until IsDownloading is cleared, either at the end
        // here or by a cancel or retry.
        StartCoroutine(DownloadingBar());

        yield return new WaitForSeconds(0.25f);
        needDownloadQuantity = 0;
        downloadedQuantity = 0;
        spriteList.Clear();
        currentSprite = 0;
        string bundleName = "house" + houseIDClicked.ToString();
        string folderPath = Application.persistentDataPath + "/Raw" + path;
        tempPath = folderPath + bundleName;
        if (!Directory.Exists(folderPath))
        {
            needInternetText.GetComponentInChildren<Text>().text = Resp;
            try
            {
                // folderPath ends in a slash, so GetDirectoryName returns the folder itself and
                // CreateDirectory builds the whole chain. Failures are ignored.
                Directory.CreateDirectory(Path.GetDirectoryName(folderPath));
            }
            catch (Exception)
            {
            }
        }
        bool isError = false;
        // An existing cache file is loaded directly with no network request; only a missing one is
        // downloaded.
        if (!File.Exists(tempPath))
        {
            if (DownloadCancelButton)
                DownloadCancelButton.SetActive(true);

            handle = new CustomAssetBundleDownloadHandler(tempPath);

            float aspectRatio = (float)Screen.width / Screen.height;
            string hostAddress;
            // Screens narrower than 1.6 width to height use the tablet host. For example,
            // 2048x1536 at 1.33 does, while 1920x1080 at 1.78 uses the phone host. The house ID is
            // appended to either host.
            if (aspectRatio < 1.6f)
                hostAddress = hostAddressAndroidTablet + houseIDClicked.ToString();
            else
                hostAddress = hostAddressAndroidPhone + houseIDClicked.ToString();

            request = UnityWebRequestAssetBundle.GetAssetBundle(hostAddress);
            request.downloadHandler = handle;
            yield return request.Send();
            // Network or HTTP errors append request.error to Resp, show it and mark the attempt
            // failed.
            if (!request.isDone || request.isHttpError || request.isNetworkError)
            {
                Resp = Resp + "3-" + request.error;
                needInternetText.GetComponentInChildren<Text>().text = Resp;
                isError = true;
            }

            // Any download under 200000 bytes, a failed one included, counts as broken. The cache
            // file is deleted so the next attempt downloads again rather than loading a partial
            // file.
            if(request.downloadedBytes < 200000)
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (Exception) { }

                isError = true;
            }
            request.Dispose();
        }

        if (DownloadCancelButton)
            DownloadCancelButton.SetActive(false);

        if (!isError)
        {
            try
            {
                // If the file loads as no bundle, the else branch below deletes it, so a retry
                // downloads it afresh.
                bundle = AssetBundle.LoadFromFile(tempPath);
            }
            catch (Exception)
            {
                bundle = null;
                IsDownloading = false;
            }

            yield return new WaitForSeconds(0.5f);
            if (bundle != null)
            {
                // Each Texture2D in the bundle becomes one photo, in the order LoadAllAssets
                // returns them.
                foreach (Texture2D texture in bundle.LoadAllAssets<Texture2D>())
                {
                    spriteList.Add(texture);
                }

                if (spriteList.Count > 0)
                {
                    if(materialSprite != null)
                    {
                        materialSprite.mainTexture = spriteList[currentSprite];
                    }
                    else
                    {
                        _image1.texture = spriteList[currentSprite];
                        _photoCount.text = (currentSprite + 1).ToString() + " / " + spriteList.Count.ToString();
                    }
                }
            }
            else
            {
                try
                {
                    File.Delete(tempPath);
                }
                catch (Exception) { }

                IsDownloading = false;
            }

            // Resets to the first photo. The counter reads 1 / Count only in RawImage mode; with a
            // material, or with no photos, it stays at 0 / 0.
            currentSprite = 0;
            if (_photoCount)
                _photoCount.text = "0 / 0";

            if (spriteList.Count > 0)
            {
                if(materialSprite != null)
                {
                    materialSprite.mainTexture = spriteList[currentSprite];
                }
                else
                {
                    _image1.texture = spriteList[currentSprite];
                    _photoCount.text = (currentSprite + 1).ToString() + " / " + spriteList.Count.ToString();
                }
            }

            needInternetText.SetActive(false);
        }
        else
        {
            Resp = "Problem with Internet, click here to try again";
            needInternetText.GetComponentInChildren<Text>().text = Resp;
            needInternetText.SetActive(true);
        }

        // Cleared on success and on failure alike, which lets DownloadingBar finish.
        IsDownloading = false;
    }

    /// <summary>
    /// Moves the slider up in 0.1 steps every 0.1 s while IsDownloading is true, wrapping to 0
    /// after reaching 1. Then it runs ten faster steps every 0.05 s before hiding the canvas, so
    /// the bar stays up about 0.5 s after loading ends.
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
                slider.value = 0;
            else
                slider.value += 0.1f;
        }

        for (int i = 0; i < 10; i++)
        {
            if (slider.value >= 1)
                slider.value = 0;
            else
                slider.value += 0.1f;

            yield return new WaitForSeconds(0.05f);
        }

        canvasDownload.SetActive(false);
    }

    public void ClickTryAgain()
    {
        IsDownloading = false;
        if (bundle != null) // a bundle still loaded cannot be loaded again
            bundle.Unload(true);
        StartCoroutine(InstantiateObject2());
    }

    /// <summary>
    /// Aborts the request and disposes the handler; either may be null if no download has started.
    /// It then deletes the partial cache file and shows the retry message.
    /// </summary>
    public void ClickDownloadCancel()
    {
        if(request != null)
            request.Abort();
        if(handle != null)
            handle.Dispose();

        IsDownloading = false;
        try
        {
            File.Delete(tempPath);
        }
        catch (Exception){ }
        
        Resp = "Problem with Internet, click here to try again";
        needInternetText.GetComponentInChildren<Text>().text = Resp;
        needInternetText.SetActive(true);
    }

    /// <summary>
    /// Unload(true) also destroys the textures taken from the bundle, so it belongs to leaving the
    /// screen, after the photos are no longer shown.
    /// </summary>
    public void ClickExit()
    {
        if (bundle != null)
            bundle.Unload(true);
    }
}
