/*
 * Syncs scene objects with the saved shop data, at scene start and on demand. Each Check method
 * reloads a shop's static list and turns the matching scene objects on or off by list index, so
 * each scene array must line up one-to-one with its saved list. The house and vehicle checks also
 * recompute shared static flags on their shop classes. The player's worn clothing is shown by
 * loading the bundle for ShopClothesScript.clothesForPlayer and putting its first texture on
 * playerMaterial, with playerTextureDefault as the fallback. The Delete methods clear the purchase
 * flags, save the lists and refresh the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropertyManagmentScript : MonoBehaviour
{
    /// <summary>
    /// </summary> обустройство домика и его учет
    public GameObject[] _HouseList;

    /// <summary>
    /// </summary> обустройство одежды (утановка определенных предметов - сложных)
    public GameObject goldenBracelet;
    public GameObject watchWristle;
    /// <summary>
    /// Bundle holding the worn clothing texture; Unload(true) in UnloadBundle and on quit also
    /// releases that texture.
    /// </summary>
    private AssetBundle bundle; // для подгрузки текстур сложной одежды

    /// <summary>
    /// </summary> обустройство машин
    public GameObject[] _VehicleList;

    /// <summary>
    /// </summary> обустройство перса
    public MainHero playerScript;
    public Material playerMaterial;
    public Texture2D playerTextureDefault;

    // Start is called before the first frame update
    void Start()
    {
        CheckHouseList();
        // Must run before the clothesForPlayer check below, because FillClothesList, called
        // inside, is what sets that value from the saved file.
        CheckClothesList();

        // для использования в методе "FillPlayerBeds" класса "PlayerBedScript" -начало- что бы тарабанило последним после инициализации липтов
        ShopLaboratoryScript.FillLaboratoryList();// -конец-

        CheckVehicleList();

        /// для одежды сложной
        if (ShopClothesScript.clothesForPlayer == 0)
        {
            playerMaterial.mainTexture = playerTextureDefault;
        }
        else
        {
            // A nonzero value is the 1-based number of the bundle file to load; for example, 3
            // loads the file named clothes3.
            StartCoroutine(InstantiateObjectClothes()); // -конец-
        }
    }



    /// <summary>
    /// меняем состояние домов с сцене, в соответствии с параметрами внутри List и обновляем параметры класса ShopHouseListClick
    /// </summary>
    #region 
    public void CheckHouseList()
    {
        // Flags are cleared first so they reflect only what this pass finds. A bought house at
        // list index 3 or higher also counts as having a garage, and one at index 6 or higher as
        // big, so buying index 4 sets the first two flags but not the third.
        ShopHouseListClick.IsHaveOwnHouseForLaboratory = false;
        ShopHouseListClick.IsHaveOwnHouseWithGarageForLaboratory = false;
        ShopHouseListClick.IsHaveOwnHouseBigForLaboratory = false;
        ShopHouseListClick.FillHouseList();

        if (ShopHouseListClick._HouseList.Count > 0)
        {
            for (int i = 0; i < ShopHouseListClick._HouseList.Count; i++)
            {
                if(ShopHouseListClick._HouseList[i].isBought > 0)
                {
                    // Assumes the scene _HouseList has at least as many entries as the saved list,
                    // matched by index.
                    _HouseList[i].SetActive(true);
                    ShopHouseListClick.IsHaveOwnHouseForLaboratory = true;

                    if (i > 2)
                    {
                        ShopHouseListClick.IsHaveOwnHouseWithGarageForLaboratory = true;
                    }
                    if (i > 5)
                    {
                        ShopHouseListClick.IsHaveOwnHouseBigForLaboratory = true;
                    }
                }
                else
                {
                    _HouseList[i].SetActive(false);
                }
            }
        }
        else
        {
            // With no saved data, every scene house is hidden.
            for (int i = 0; i < _HouseList.GetLength(0); i++)
            {
                _HouseList[i].SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// Returns the index of the first bought house that suits the tier in
    /// ShopLaboratoryScript.laboratoryIDClicked: tier 0 takes any bought house, tier 1 needs index
    /// 3 or higher, tier 2 needs index 6 or higher. Example: bought houses at 1 and 4 give 1 for
    /// tier 0 and 4 for tier 1. Returns 0 when nothing matches, the same as a match at index 0, and
    /// reads the list as already filled without reloading it.
    /// </summary>
    public static int GetHouseIDForLaboratorySet()
    {
        if (ShopHouseListClick._HouseList.Count > 0)
        {
            for (int i = 0; i < ShopHouseListClick._HouseList.Count; i++)
            {
                if (ShopHouseListClick._HouseList[i].isBought > 0)
                {
                    if (ShopLaboratoryScript.laboratoryIDClicked == 0)
                    {
                        return i;
                    }
                    else if(ShopLaboratoryScript.laboratoryIDClicked == 1 && i > 2)
                    {
                        return i;
                    }
                    else if (ShopLaboratoryScript.laboratoryIDClicked == 2 && i > 5)
                    {
                        return i;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// меняем состояние одежды с сцене, в соответствии с параметрами внутри List и обновляем параметры класса ShopClothesScript
    /// </summary>
    #region
    public void CheckClothesList()
    {
        // Only the items at list indices 6 and 7 have scene objects here, so a non-empty saved
        // list must hold at least eight entries.
        ShopClothesScript.FillClothesList();

        if (ShopClothesScript._ClothesList.Count > 0)
        {
            /// clothesList[6]; "goldenBracelet"
            if (ShopClothesScript._ClothesList[6].isBought > 0)
            {
                goldenBracelet.SetActive(true);
            }
            else
            {
                goldenBracelet.SetActive(false);
            }
            /// clothesList[7]; "watchWristle"
            if (ShopClothesScript._ClothesList[7].isBought > 0)
            {
                watchWristle.SetActive(true);
            }
            else
            {
                watchWristle.SetActive(false);
            }
        }
        else
        {
            goldenBracelet.SetActive(false);
            watchWristle.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Удаление покупок в магазинах для "testing or main (app store, google play)" версий
    /// </summary> 
    #region
    public void DeleteAllBoughtHouseList()
    {
        // Reloads first so the reset runs over the current saved list, then saves it and reapplies
        // it to the scene.
        ShopHouseListClick.FillHouseList();

        foreach (HouseDescription hD in ShopHouseListClick._HouseList)
        {
            hD.isBought = 0;
        }

        ShopHouseListClick.SaveHouseListToTextData();
        CheckHouseList();
    }

    public void DeleteAllBoughtClothesList()
    {
        ShopClothesScript.FillClothesList();

        foreach (ClothesDescription cD in ShopClothesScript._ClothesList)
        {
            cD.isBought = 0;
        }

        ShopClothesScript.SaveClothesListToTextData();
        CheckClothesList();
    }

    public void DeleteAllBoughtGunList()
    {
        ShopGunScript.FillGunList();

        foreach (GunDescription gD in ShopGunScript._GunList)
        {
            gD.isBought = 0;
        }

        ShopGunScript.SaveGunListToTextData();
        // Gun and laboratory lists have no scene objects here, so after saving they are only
        // reloaded from the file.
        ShopGunScript.FillGunList();
    }

    public void DeleteAllLaboratoryList()
    {
        ShopLaboratoryScript.FillLaboratoryList();

        foreach (LaboratoryDescription lD in ShopLaboratoryScript._LaboratoryList)
        {
            lD.isBought = 0;
        }

        /* в конце удаления сохраняем List в файл */
        ShopLaboratoryScript.SaveLaboratoryListToTextData();
        ShopLaboratoryScript.FillLaboratoryList();
    }

    public void DeleteAllBoughtVehicleList()
    {
        VehicleShopScript.FillVehicleList();

        foreach (VehicleDescription vD in VehicleShopScript._VehicleList)
        {
            vD.isBought = 0;
            vD.isActivated = 0;
        }

        VehicleShopScript.SaveVehicleListToTextData();
        CheckVehicleList();
    }
    #endregion

    /// <summary>
    /// /Instantiate Object Clothes после инициализации претекстур на стартовой видео заставке
    /// </summary>
    #region
    public IEnumerator InstantiateObjectClothes()
    {
        // Any failure along the way, whether a missing file, a null bundle, an exception or a
        // bundle without textures, ends with the default texture on the player.
        bool isError = false;
        bundle = null;

        try
        {
            string tempBundleName = "clothes" + ShopClothesScript.clothesForPlayer.ToString();
            // Example: clothesForPlayer 3 reads the file clothes3 under persistentDataPath/Raw.
            // Nothing is downloaded here, so a missing file just means the default texture.
            string tempPath = Application.persistentDataPath + "/Raw" + ShopHouseListClick.pathClothes + tempBundleName;

            if (System.IO.File.Exists(tempPath))
            {
                bundle = AssetBundle.LoadFromFile(tempPath);
            }

            if (bundle == null) { isError = true; }
        }
        catch (System.Exception e) { isError = true; }

        yield return new WaitForSeconds(0.25f); //для того что бы не тормозило когда старт сцены и выводим одновременно еще и массу объектов

        //заменяем претекстуры
        if (isError == false)
        {
            try
            {
                // Takes the first Texture2D in the bundle; an empty result throws on [0] and is
                // caught as an error.
                Texture2D clothTexture = bundle.LoadAllAssets<Texture2D>()[0];
                playerMaterial.mainTexture = clothTexture;
            }
            catch (System.Exception e) { isError = true; }
        }

        if (isError == true) { playerMaterial.mainTexture = playerTextureDefault; }
    }
    #endregion

    /// <summary>
    /// меняем состояние машин с сцене, в соответствии с параметрами внутри List и обновляем параметры класса VehicleShopScript
    /// </summary>
    #region
    public void CheckVehicleList()
    {
        // Follows the same pattern as houses: flags are cleared, the list is reloaded and scene
        // vehicles are shown by index. IsHaveVehicle marks any purchase, and
        // IsHaveNotActivatedVehicle marks any purchase whose isActivated is still 0.
        VehicleShopScript.IsHaveNotActivatedVehicle = false;
        VehicleShopScript.IsHaveVehicle = false;
        VehicleShopScript.FillVehicleList();

        if (VehicleShopScript._VehicleList.Count > 0)
        {
            for (int i = 0; i < VehicleShopScript._VehicleList.Count; i++)
            {
                if (VehicleShopScript._VehicleList[i].isBought > 0)
                {
                    _VehicleList[i].SetActive(true);
                    VehicleShopScript.IsHaveVehicle = true;

                    if (VehicleShopScript._VehicleList[i].isActivated == 0)
                    {
                        VehicleShopScript.IsHaveNotActivatedVehicle = true;
                    }
                }
                else
                {
                    _VehicleList[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < _VehicleList.GetLength(0); i++)
            {
                _VehicleList[i].SetActive(false);
            }
        }

        /// Если есть не активированные машины - показываем подарок для игрока
        if (VehicleShopScript.IsHaveNotActivatedVehicle)
        {
            // This method only ever turns the gift icon on; nothing here hides it again.
            playerScript.iconSetPurchase.SetActive(true);
        }
    }
    #endregion

    private void OnApplicationQuit()
    {
        if (bundle != null)
        {
            bundle.Unload(true);
        }
    }

    public void UnloadBundle()
    {
        if (bundle != null)
        {
            bundle.Unload(true);
        }
    }
}
