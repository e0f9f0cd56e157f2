/*
 * Loads an asset bundle from the data path at start, fetches "MyObject" and all assets, then
 * unloads the bundle; on load failure it logs and stops.
 */
using UnityEngine;

public class LoadFromFileExample : MonoBehaviour
{
    void Start()
    {               
        var myLoadedAssetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/AssetBundles/AssetBundles");
        if (myLoadedAssetBundle == null)
        {
            Debug.Log("Failed to load AssetBundle!");
            return;
        }

        var prefab = myLoadedAssetBundle.LoadAsset<GameObject>("MyObject");
        myLoadedAssetBundle.LoadAllAssets();
        myLoadedAssetBundle.Unload(false); // the loaded assets stay; the bundle can be loaded again
        Debug.Log("Good");
    }
}
