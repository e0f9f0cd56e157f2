/*
 * Runs the clothing shop page. On enable it reads the saved clothes list, then makes sure the
 * preview bundle clothes_list is on disk, downloading it through CustomAssetBundleDownloadHandler
 * when missing, and puts its textures into the thumbnail images. ClickButton then selects an item
 * by list index. Items at indices 0 to 5 are worn on the player's material, and each needs its own
 * bundle file, named by index plus one, before it can be bought or worn; later items go straight
 * to the purchase canvas. The static IsDownloading flag drives the DownloadingBar animation, and
 * the static list, clothesIDClicked and clothesForPlayer are shared with PropertyManagmentScript
 * and the purchase canvas.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class ShopClothesScript : MonoBehaviour
{
    /// <summary>
    /// </summary> описываем канвас
    public RawImage _image1;
    public RawImage[] _listRawImage;
    /// <summary>
    /// The same index is used for spriteList, _listRawImage and _ClothesList.
    /// </summary>
    private int currentSprite; /// отвечает за номер объекта, который сейчас находится в панели просмотра
    private List<Texture2D> spriteList = new List<Texture2D>();

    public GameObject canvasDownload;
    public Slider sliderDownload;

    private AssetBundle bundle1; //одежда назначенная для просмотра
    private AssetBundle bundle2; //для загрузки файлов
    /// <summary>
    /// Path of the preview bundle file; ClickDownloadCancel deletes whatever this holds.
    /// </summary>
    private string tempPath = "";
    /// <summary>
    /// Message text for needInternetText: network errors are appended to it, and the failure
    /// branches replace it with the retry text.
    /// </summary>
    private string Resp = "";

    public GameObject canvasShadow;
    public GameObject needInternetText;
    public GameObject DownloadCancelButton;

    public Text clothesSelectedTitle;
    public Text clothesSelectedPrice;
    /// <summary>
    /// List index of the selected item, not the 1-based clothesID; bundle names and
    /// clothesForPlayer use this value plus one.
    /// </summary>
    public static int clothesIDClicked = 2;

    public GameObject myPropertyImage;
    public GameObject buyButton;

    public Text buyCanvasTitleText;
    public Text buyCanvasAddressText;
    public Text buyCanvasPriceText;
    public Text buyCanvasMoneyHaveText;
    public Text buyCanvasYesText;
    public PlayManagment _controlScript;

    /// <summary>
    /// 1-based number of the worn item and of its bundle file; 0 means none, and
    /// PropertyManagmentScript then uses the default texture.
    /// </summary>
    public static int clothesForPlayer = 0; // для объекта сложной одежды, которая учитывается при инициализации объектов в начальном камвасе
    private CustomAssetBundleDownloadHandler handle;
    private UnityWebRequest request;

    /// <summary>
    /// While this is true, DownloadingBar keeps animating; every path that starts it must set it
    /// back to false, or the bar stays up.
    /// </summary>
    private static bool IsDownloading = false;
    /// <summary>
    /// Filled from the saved file by FillClothesList; list order is the item index everywhere in
    /// this class.
    /// </summary>
    public static List<ClothesDescription> _ClothesList = new List<ClothesDescription>();
    public static string pathClothes = "/shop/clothes_sale/";
    public static string hostAddressClothesAndroid = "http://assets.example/AssetsBundleClothesAndroid/";


    private void OnEnable() /// Со старта на этом объекте слишком много происходит и данные не сохраняли свои переменные - перенес процедуру на OnEnable
    {
        IsDownloading = false;

        StartCoroutine(InstantiateClothesList());
    }

    #region
    public static void FillClothesList()
    {
        // Clearing first means a failed read leaves an empty or partial list, never stale
        // duplicates.
        _ClothesList.Clear();

        string fileName = "clothesList.txt";
        string tempPath = System.IO.Path.Combine(Application.persistentDataPath + "/Raw" + pathClothes, fileName);

        // On first run the file is seeded from the bundled Resources copy; if that fails, the list
        // stays empty.
        if (!System.IO.File.Exists(tempPath))
        {
            if (CreateFileClothesList()) { return; }
        }

        System.IO.StreamReader file = new System.IO.StreamReader(tempPath);
        // Item IDs are 1-based and follow line order, so the first line gets clothesID 1.
        int clothesCounter = 0;
        while (!file.EndOfStream)
        {
            string line = file.ReadLine();
            string[] fields = line.Split(';');
            // Each line has the form isBought;name;price. Reading stops at the first line with
            // fewer than three fields, such as a trailing empty line. A nonnumeric flag or price
            // makes int.Parse throw.
            if (fields != null && fields.GetLength(0) >= 3 )
            {
                ClothesDescription newClothesDesc = new ClothesDescription();
                clothesCounter++;

                newClothesDesc.clothesID = clothesCounter;
                newClothesDesc.isBought = int.Parse(fields[0]);
                newClothesDesc.clothesName = fields[1];
                newClothesDesc.price = int.Parse(fields[2]);

                if (clothesCounter < 7 && newClothesDesc.isBought > 0) { clothesForPlayer = clothesCounter; } // для объекта сложной одежды, которая учитывается при инициализации объектов в начальном камвасе

                _ClothesList.Add(newClothesDesc);
            }
            else // если что-то пошло не так - выходим без сохранения
            {
                break;
            }
        }
        file.Close();
    }

    /// <summary>
    /// Returns true on failure, so callers stop when they get a true result.
    /// </summary>
    private static bool CreateFileClothesList()
    {
        string fileName = "clothesList.txt";
        string folderPath = System.IO.Path.Combine(Application.persistentDataPath + "/Raw" + pathClothes);
        string filePath = System.IO.Path.Combine(folderPath, fileName);

        bool isError = false;

        if (!Directory.Exists(folderPath))
        {
            // folderPath ends in a slash, so GetDirectoryName yields the clothes folder itself.
            try{ Directory.CreateDirectory(System.IO.Path.GetDirectoryName(folderPath)); }catch(System.Exception e){isError = true;}
        }

        if (!System.IO.File.Exists(filePath))
        {
            try
            {
                System.IO.File.Create(filePath).Close();
                // The Resources text is split on newlines and rewritten line by line, so a final
                // newline in it becomes an empty last line, where FillClothesList stops reading.
                string[] str_array = ((TextAsset)Resources.Load("company/shop/clothes/clothes_sale/clothesList", typeof(TextAsset))).text.Split('\n');
                System.IO.StreamWriter file = new System.IO.StreamWriter(filePath, false);
                foreach (string f in str_array)
                {
                    file.WriteLine(f);
                }
                file.Close();
            }
            catch(System.Exception e) { isError = true; }
        }

        return isError;
    }

    /// <summary>
    /// Overwrites the file with the current list in the same isBought;name;price format; IDs are
    /// not stored and are recomputed from line order on the next read.
    /// </summary>
    public static void SaveClothesListToTextData()
    {
        string fileName = "clothesList.txt";
        string tempPath = System.IO.Path.Combine(Application.persistentDataPath + "/Raw" + pathClothes, fileName);

        if (!File.Exists(tempPath))
        {
            if (CreateFileClothesList()) { return; }
        }

        System.IO.StreamWriter file = new System.IO.StreamWriter(tempPath, false);
        foreach (ClothesDescription c in _ClothesList)
        {
            file.WriteLine(c.isBought.ToString() + ";" + c.clothesName +";" + c.price.ToString());
        }
        file.Close();
    }
    #endregion

    public IEnumerator InstantiateClothesList()
    {
        // Reloads the saved list before the first yield, so the purchase flags shown below match
        // the file.
        FillClothesList();

        _image1.texture = null;

        if (DownloadCancelButton != null)
        {
            DownloadCancelButton.SetActive(false);
        }

        // анимация загрузки в начале исполнения метода InstantiateOnStart
        IsDownloading = true;
        // The bar runs until IsDownloading is set to false, either at the end of this coroutine or
        // by a cancel or retry.
        StartCoroutine(DownloadingBar());

        yield return new WaitForSeconds(0.25f); //для того что бы не тормозило когда старт сцены и выводим одновременно еще и массу объектов

        spriteList.Clear();
        currentSprite = 0;

        string bundleName = "clothes_list"; // название бандла, который мы будем загружать с сервера
        string folderPath = System.IO.Path.Combine(Application.persistentDataPath + "/Raw" + pathClothes);
        tempPath = System.IO.Path.Combine(folderPath, bundleName); // получаем путь храниения файла AssetBundle

        if (!Directory.Exists(folderPath))
        {
            needInternetText.GetComponentInChildren<Text>().text = Resp;

            try { Directory.CreateDirectory(System.IO.Path.GetDirectoryName(folderPath)); } catch (System.Exception e) { }
        }

        bool isError = false;

        // The preview bundle is downloaded only when its file is missing. An existing file, even a
        // damaged one, is loaded directly and deleted only if loading yields nothing.
        if(!File.Exists(tempPath))
        {
            if (DownloadCancelButton != null)
            {
                DownloadCancelButton.SetActive(true);
            }

            // The handler writes the response straight to tempPath, so the bundle file exists on
            // disk once the request finishes.
            handle = new CustomAssetBundleDownloadHandler(tempPath); // здесь временно или не временно загружаемый файл

            string hostAddress = "";

            hostAddress = hostAddressClothesAndroid + bundleName;

            request = UnityWebRequestAssetBundle.GetAssetBundle(hostAddress);

            request.downloadHandler = handle;

            // Waits here until the request ends; ClickDownloadCancel may abort it while the cancel
            // button is shown.
            yield return request.Send();

            // Error text is appended, after a 3- prefix, to whatever Resp already held.
            if (!request.isDone || request.isHttpError || request.isNetworkError)
            {
                Resp = Resp + "3-" + request.error;
                needInternetText.GetComponentInChildren<Text>().text = Resp;
                isError =  true;
            }

            // Any download under 200000 bytes, whether it succeeded or not, counts as failed, and
            // its partial file is removed so the next attempt downloads again.
            if (request.downloadedBytes < 200000)
            {
                try { File.Delete(tempPath); } catch (System.Exception e) { } // удаляем файл, который не скачался и выходим из цикла  
                isError = true;
            }
            request.Dispose();
        }

        if (!isError) /// если существует файл или "request.isDone"
        {
            try
            {
                // Both an exception and a null result end in the null branch below.
                bundle1 = AssetBundle.LoadFromFile(tempPath); // обычный способ загруки из файла
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
                bundle1 = null;
                IsDownloading = false;
            }

            yield return new WaitForSeconds(0.5f);

            if (bundle1 == null) // 2 ver - обязательно нужно воспользоваться размером файла - иначе иногда подвисает на ...0% и не скачивает файлы
            {
                try { File.Delete(tempPath); } catch (System.Exception e) { } // удаляем файл, который не скачался и выходим из цикла
                IsDownloading = false;
            }
            else
            {
                Texture2D[] texture2Ds = bundle1.LoadAllAssets<Texture2D>();
                float _scalePic = 0.82f; // для того что бы оставить просвет между объектами

                // Assumes _listRawImage has at least as many images as the bundle has textures,
                // and that _ClothesList has at least one entry.
                for (int i = 0; i < texture2Ds.GetLength(0); i++)
                {
                    spriteList.Add(texture2Ds[i]);

                    _listRawImage[i].texture = texture2Ds[i];

                    RectTransform _imageTempScale = _listRawImage[i].rectTransform;
                    // Each thumbnail is squeezed horizontally to its height times 0.82 over its
                    // width: a rect 100 wide and 120 high gets an x scale of 120 × 0.82 / 100 =
                    // 0.984.
                    float koef = _imageTempScale.rect.height * _scalePic / _imageTempScale.rect.width;
                    _imageTempScale.localScale = new Vector3(koef, 1, 1);

                    /* инвэнтори-подсветка  */
                    Color tempColor;
                    if(currentSprite == i)
                    {
                        if (ColorUtility.TryParseHtmlString("#FDFAD8FF", out tempColor)) { _listRawImage[i].color = tempColor; }
                    }
                    else
                    {
                        if (ColorUtility.TryParseHtmlString("#ECECECFF", out tempColor)) { _listRawImage[i].color = tempColor; }
                    }

                    clothesSelectedTitle.text = _ClothesList[currentSprite].clothesName;
                    clothesSelectedPrice.text = _ClothesList[currentSprite].price.ToString();
                }

                if (spriteList.Count > 0)
                {
                    // меняем пропорции картинки, что бы масштабировалась на экран
                    RectTransform _imageTempInstantiate = _image1.rectTransform;
                    // The main image is stretched vertically by width / 0.82 / height: a 410 by
                    // 500 rect gives 410 / 0.82 = 500, so a y scale of 1.
                    float koef2 = _imageTempInstantiate.rect.width / _scalePic / _imageTempInstantiate.rect.height;
                    _imageTempInstantiate.localScale = new Vector3(1, koef2, 1);

                    _image1.texture = spriteList[currentSprite];
                }
            }

            currentSprite = 0; //иначе count будет пересчитываться и в меньшую и в большую сторону беспорядочно
            if (spriteList.Count > 0)
            {
                _image1.texture = spriteList[currentSprite];
                
                /// выводим сообщение "Уже куплено" если игрок уже покупал это очищение
                if (_ClothesList[currentSprite].isBought > 0)
                {
                    myPropertyImage.SetActive(true);
                }
                else
                {
                    myPropertyImage.SetActive(false);
                }
            }
            if (DownloadCancelButton != null)
            {
                DownloadCancelButton.SetActive(false);
            }
            if (spriteList.Count == 0) // the bundle did not load: offer "try again", as a failed download does
            {
                Resp = "Problem with Internet, click here to try again";
                needInternetText.GetComponentInChildren<Text>().text = Resp;
            }
            // The retry message is visible exactly when no preview texture was loaded.
            needInternetText.SetActive(spriteList.Count == 0);
            // Selecting item 0 also sets the buy or owned button and, if item 0 is owned, checks
            // its bundle.
            ClickButton(0); // подсвечиваем первый элемент -  -начало- ui пагинации
        }
        else // если ошибка
        {
            if (DownloadCancelButton != null)
            {
                DownloadCancelButton.SetActive(false);
            }
            // The retry message replaces any error details collected in Resp.
            Resp = "Problem with Internet, click here to try again";
            needInternetText.GetComponentInChildren<Text>().text = Resp;
            needInternetText.SetActive(true);
        }

        // сбрасываем анимацию загрузки
        IsDownloading = false;
    }

    /// <summary>
    /// Shows the download canvas and cycles its slider from 0 to 1 in 0.1 steps every 0.1 s while
    /// IsDownloading holds, then plays ten faster 0.05 s steps and hides the canvas.
    /// </summary>
    public IEnumerator DownloadingBar()
    {
        canvasDownload.SetActive(true);
        Slider sliderLocal = canvasDownload.GetComponentInChildren<Slider>();
        sliderLocal.value = 0;
        while (IsDownloading)
        {
            yield return new WaitForSeconds(0.1f);
            if (sliderLocal.value >= 1)
            {
                sliderLocal.value = 0;
            }
            else
            {
                sliderLocal.value += 0.1f;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (sliderLocal.value >= 1)
            {
                sliderLocal.value = 0;
            }
            else
            {
                sliderLocal.value += 0.1f;
            }
            yield return new WaitForSeconds(0.05f);
        }
        canvasDownload.SetActive(false);
    }

    /// <summary>
    /// Stops the current bar and reloads the page from scratch; a file deleted by a failed attempt
    /// is downloaded again.
    /// </summary>
    public void ClickTryAgain()
    {
        IsDownloading = false;
        if (bundle1 != null) { bundle1.Unload(true); } // a bundle still loaded cannot be loaded again
        if (bundle2 != null) { bundle2.Unload(true); }

        StartCoroutine(InstantiateClothesList());
    }

    /// <summary>
    /// Relies on request and handle from the download in progress: the cancel button is shown just
    /// before they are created and hidden when the download ends. Disposing the handle closes its
    /// file before the delete.
    /// </summary>
    public void ClickDownloadCancel()
    {
        request.Abort();
        handle.Dispose();
        IsDownloading = false;
        try { File.Delete(tempPath); } catch (System.Exception e) { } // удаляем файл, который не скачался и выходим из цикла

        Resp = "Problem with Internet, click here to try again";
        needInternetText.GetComponentInChildren<Text>().text = Resp;
        needInternetText.SetActive(true);
    }

    public void ClickButton(int id)
    {
        if (spriteList.Count == 0) { return; } // nothing loaded: the page offers "try again"
        currentSprite = id;
        // Other screens read the selection through this static, and purchases act on it.
        clothesIDClicked = currentSprite;

        _image1.texture = spriteList[currentSprite];
        for (int i = 0; i < _listRawImage.GetLength(0); i++)
        {
            // задаем другую подсвеку выбранному объекту
            Color tempColor;
            if (currentSprite == i)
            {
                if (ColorUtility.TryParseHtmlString("#FDFAD8FF", out tempColor)) { _listRawImage[i].color = tempColor; }
            }
            else
            {
                if (ColorUtility.TryParseHtmlString("#ECECECFF", out tempColor)) { _listRawImage[i].color = tempColor; }
            }
        }

        // Example: clicking the third thumbnail sets index 2; if that item is owned, the bundle
        // clothes3 is checked, and it becomes the worn item only when it had to be downloaded.
        if (_ClothesList[clothesIDClicked].isBought > 0)
        {
            buyButton.SetActive(false);

            myPropertyImage.SetActive(true); // выводим "У меня есть" иначе - кнопка "Купить"

            // если это штуки сложной одежды - начало
            if (clothesIDClicked < 6)
            {
                // With false, the coroutine never opens the purchase canvas, and an owned item
                // whose bundle already exists is not reapplied to the player here.
                StartCoroutine(InstantiateObjectClothes(false));
            }
            // если это штуки сложной одежды - конец
        }
        else
        {
            buyButton.SetActive(true);
            myPropertyImage.SetActive(false); // выводим "У меня есть" иначе - кнопка "Купить"
        }

        clothesSelectedTitle.text = _ClothesList[currentSprite].clothesName;
        clothesSelectedPrice.text = _ClothesList[currentSprite].price.ToString();
    }

    /// <summary>
    /// Unload(true) also frees the textures from these bundles, including those still assigned to
    /// the thumbnails.
    /// </summary>
    public void ClickExit()
    {
        if (bundle1 != null){ bundle1.Unload(true); }
        if (bundle2 != null) { bundle2.Unload(true); }
    }

    /// <summary>
    /// Marks the selected item bought and writes the whole list to the file at once.
    /// </summary>
    public void ClickBuyClothesFromBuyCamvas()
    {
        _ClothesList[clothesIDClicked].isBought = 1;

        ShopClothesScript.SaveClothesListToTextData(); //сохраняем данные в файл

        if (buyButton != null)
        {
            if (_ClothesList[clothesIDClicked].isBought > 0)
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

        /// если купили сложную одежду - грузим "bundle"
        if (clothesIDClicked < 6)
        {
            // Converts the list index to a bundle number, so index 0 becomes clothes1, then
            // reloads the player's texture from that file.
            ShopClothesScript.clothesForPlayer = clothesIDClicked + 1;
            StartCoroutine(_controlScript.GetComponent<PropertyManagmentScript>().InstantiateObjectClothes());
        }
    }

    /// <summary>
    /// Items at index 6 and above are simple items that go straight to purchase. Indices 0 to 5
    /// first need their bundle on disk, and the canvas opens only if that succeeds.
    /// </summary>
    public void ClickBuy()
    {
        if (clothesIDClicked > 5)/// для простой одежды
        {
            _controlScript.ClickBuyClothesCanvas(this);
        }
        else /// для сложной одежды
        {
            StartCoroutine(InstantiateObjectClothes(true));
        }
    }

    /// ДЛЯ сложной одежды - начало
    public IEnumerator InstantiateObjectClothes(bool isForBuy)
    {
        // Makes sure the selected item's bundle file, named clothes plus the index plus one,
        // exists, downloading it if needed. With isForBuy it then opens the purchase canvas;
        // otherwise, and only after a fresh download, it makes that item the worn one.
        if (DownloadCancelButton != null){ DownloadCancelButton.SetActive(false); }

        IsDownloading = true;
        bool isLoadFile = false;

        string bundleName = "clothes" + (clothesIDClicked + 1).ToString(); // название бандла, который мы будем загружать с сервера
        string folderPath = System.IO.Path.Combine(Application.persistentDataPath + "/Raw" + pathClothes);
        string tempPath = System.IO.Path.Combine(folderPath, bundleName); // получаем путь храниения файла AssetBundle

        bool isError = false;

        if (!Directory.Exists(folderPath))
        {
            needInternetText.GetComponentInChildren<Text>().text = Resp;

            try { Directory.CreateDirectory(System.IO.Path.GetDirectoryName(folderPath)); } catch (System.Exception e) { isError = true; }
        }

        // The bar and cancel button appear only when a download is needed; an existing file goes
        // straight to the success branch.
        if (!File.Exists(tempPath))
        {
            isLoadFile = true;
            StartCoroutine(DownloadingBar());
            yield return new WaitForSeconds(0.15f);

            if (DownloadCancelButton != null)
            {
                DownloadCancelButton.SetActive(true);
            }

            handle = new CustomAssetBundleDownloadHandler(tempPath);

            string hostAddress = "";

            hostAddress = ShopHouseListClick.hostAddressClothesAndroid + (clothesIDClicked + 1).ToString();

            request = UnityWebRequestAssetBundle.GetAssetBundle(hostAddress);
            request.downloadHandler = handle;
            yield return request.Send();

            if (!request.isDone || request.isHttpError || request.isNetworkError)
            {
                needInternetText.GetComponentInChildren<Text>().text = Resp;
                isError = true;
            }

            // Here the cutoff is 150000 bytes; anything smaller deletes the partial file and
            // counts as a failure.
            if (request.downloadedBytes < 150000)
            {
                try { File.Delete(tempPath); } catch (System.Exception e) { } // удаляем файл, который не скачался и выходим из цикла  
                isError = true;
            }
            request.Dispose();
        }

        if (DownloadCancelButton != null) { DownloadCancelButton.SetActive(false); }

        // Cleared before branching, so the bar finishes whether or not the download worked.
        IsDownloading = false;

        if (isError)
        {
            Resp = "Problem with Internet, click here to try again";
            needInternetText.GetComponentInChildren<Text>().text = Resp;
            needInternetText.SetActive(true);
        }
        else
        {
            needInternetText.SetActive(false);
            // On success the retry message is hidden. No bundle is loaded here;
            // PropertyManagmentScript loads it when it becomes the worn item.
            if(isForBuy)
            {
                _controlScript.ClickBuyClothesCanvas(this);
            }
            else if (isLoadFile)
            {
                ShopClothesScript.clothesForPlayer = clothesIDClicked + 1;
                StartCoroutine(_controlScript.GetComponent<PropertyManagmentScript>().InstantiateObjectClothes());
            }
        }
    }
    /// ДЛЯ сложной одежды - конец
}
