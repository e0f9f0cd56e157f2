/*
 * Finds the house images with no local .jpg file, shows a progress canvas if there are any, then
 * starts one coroutine per missing file to download and save it. Both loops over houseArray build
 * the same file names with the same check, so the total shown equals the number of coroutines
 * started. Each coroutine updates the shared static counters and the "done / total" text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class testDB : MonoBehaviour {

    public GameObject canvasDownload;
    public Slider sliderDownload;
    public Text textDownload;

    private static int needDownloadQuantity;
    private static int downloadedQuantity;

    public HouseArray houseArray = new HouseArray();

    void Start () {
        houseArray.Test();
        // Static counters outlive this instance, so they are reset before counting.
        needDownloadQuantity = 0;
        downloadedQuantity = 0;

        foreach (var house in houseArray) {
            foreach (var image in house.houseImageList) {
                if (image != null && image.Length > 0) {
                    // Entries are "name;address": "front;address" with houseImagePath "Images"
                    // gives file "Images/front.jpg".
                    var imageData = image.Split(new char[] { ';' });
                    string fileName = house.houseImagePath + "/" + imageData[0] + ".jpg";
                    string url = imageData[1];
                    if (!File.Exists(fileName)) {
                        needDownloadQuantity += 1;
                    }
                }
            }
        }
        if (needDownloadQuantity > 0) {
            textDownload.text = "0 / " + needDownloadQuantity.ToString();
            canvasDownload.SetActive(true);
        }

        foreach (var house in houseArray) {
            foreach (var image in house.houseImageList) {
                if (image != null && image.Length > 0) {
                    var imageData = image.Split(new char[] { ';' });
                    string fileName = house.houseImagePath + "/" + imageData[0] + ".jpg";
                    string url = imageData[1];
                    if (!File.Exists(fileName)) {
                        StartCoroutine(DownLoadImageFromURL(url, house, fileName));
                    }
                }
            }
        }
    }
	
	void Update () {
		
	}

    IEnumerator DownLoadImageFromURL(string url, House house, string imgName)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;
            // A failed download writes nothing, so the image is still missing at the next start.
            if (string.IsNullOrEmpty(www.error)) {
                File.WriteAllBytes(imgName, www.bytes);
            }
            // Failed downloads are counted too, so the canvas still closes when every request has
            // ended.
            downloadedQuantity += 1;
            textDownload.text = downloadedQuantity.ToString() + " / " + needDownloadQuantity.ToString();
            Debug.Log(downloadedQuantity);
            // With a total of 3, the canvas hides when the third request ends.
            if (needDownloadQuantity - downloadedQuantity <= 0) {
                canvasDownload.SetActive(false);
            }
        }
    }

}
