/*
 * Persists a single Hero snapshot through Unity's PlayerPrefs and rebuilds it on demand. The
 * shared static list savedGames is the hand-off point: callers fill element 0 before Save, and
 * Load replaces the list's contents with one freshly read Hero. Each Hero field is stored under a
 * key spelled exactly like the field: floats with SetFloat, ints with SetInt, strings with
 * SetString, and bools as the ints 1 and 0. Save and Load must stay in step key for key, because a
 * key written under one spelling and read under another just yields the type's default on load.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static holder with no instance state; everything it touches lives in savedGames and in
/// PlayerPrefs, so it is shared by every caller in the process.
/// </summary>
public static class StoreScene {
    public const string FileName = "/savegameltd.gd";
    /// <summary>
    /// Only index 0 is read or written by Save and Load; any further entries are ignored by Save
    /// and discarded by Load's Clear. Because the list is static and mutable, a caller that kept a
    /// reference to savedGames[0] from before a Load holds an object that is no longer in the list.
    /// </summary>
    public static List <Hero> savedGames = new List <Hero> ();
    /// <summary>
    /// Copies the persisted fields of savedGames[0] into PlayerPrefs and then flushes the store,
    /// overwriting whatever an earlier Save wrote under the same keys.
    /// </summary>
    public static void Save () {
        // With an empty list there is nothing to index, so Save returns before touching
        // PlayerPrefs; previously saved values stay as they were and no flush happens.
        if (savedGames.Count == 0) {
            return;
        }
        // Strings are stored unchanged; on Load a missing key comes back as PlayerPrefs' default
        // for strings.
        PlayerPrefs.SetString ("name", savedGames[0].name);
        PlayerPrefs.SetString ("namePrefab", savedGames[0].namePrefab);
        // Camera sensitivity on both axes, read back without a fallback, so a Load before any Save
        // yields 0 for each.
        PlayerPrefs.SetFloat ("_cameraSensX", savedGames[0]._cameraSensX);
        PlayerPrefs.SetFloat ("_cameraSensY", savedGames[0]._cameraSensY);
        // Position is split into three float keys because PlayerPrefs has no vector type; Load
        // simply fills the same three Hero fields again.
        PlayerPrefs.SetFloat ("_x", savedGames[0]._x);
        PlayerPrefs.SetFloat ("_y", savedGames[0]._y);
        PlayerPrefs.SetFloat ("_z", savedGames[0]._z);
        // Orientation is stored as four components x, y, z and w, each under its own key; all four
        // are written together so the restored values come from one snapshot.
        PlayerPrefs.SetFloat ("_xRot", savedGames[0]._xRot);
        PlayerPrefs.SetFloat ("_yRot", savedGames[0]._yRot);
        PlayerPrefs.SetFloat ("_zRot", savedGames[0]._zRot);
        PlayerPrefs.SetFloat ("_wRot", savedGames[0]._wRot);

        // Vehicle positions use three keys each, following the pattern _x, _y, _z plus the vehicle
        // suffix, e.g. _xBike, _yBike, _zBike. Adding a vehicle means adding the same three lines
        // here and in Load.
        PlayerPrefs.SetFloat ("_xBike", savedGames[0]._xBike);
        PlayerPrefs.SetFloat ("_yBike", savedGames[0]._yBike);
        PlayerPrefs.SetFloat ("_zBike", savedGames[0]._zBike);
        PlayerPrefs.SetFloat ("_xMoto", savedGames[0]._xMoto);
        PlayerPrefs.SetFloat ("_yMoto", savedGames[0]._yMoto);
        PlayerPrefs.SetFloat ("_zMoto", savedGames[0]._zMoto);
        PlayerPrefs.SetFloat ("_xMotoChop", savedGames[0]._xMotoChop);
        PlayerPrefs.SetFloat ("_yMotoChop", savedGames[0]._yMotoChop);
        PlayerPrefs.SetFloat ("_zMotoChop", savedGames[0]._zMotoChop);
        PlayerPrefs.SetFloat ("_xPickUp", savedGames[0]._xPickUp);
        PlayerPrefs.SetFloat ("_yPickUp", savedGames[0]._yPickUp);
        PlayerPrefs.SetFloat ("_zPickUp", savedGames[0]._zPickUp);
        PlayerPrefs.SetFloat ("_xLamborgini", savedGames[0]._xLamborgini);
        PlayerPrefs.SetFloat ("_yLamborgini", savedGames[0]._yLamborgini);
        PlayerPrefs.SetFloat ("_zLamborgini", savedGames[0]._zLamborgini);
        PlayerPrefs.SetFloat ("_xLotus", savedGames[0]._xLotus);
        PlayerPrefs.SetFloat ("_yLotus", savedGames[0]._yLotus);
        PlayerPrefs.SetFloat ("_zLotus", savedGames[0]._zLotus);
        // Vehicle rotations use four keys each, _xRot to _wRot plus the suffix; the order of these
        // groups differs from Load's, which does not matter since every value is looked up by key.
        PlayerPrefs.SetFloat ("_xRotBike", savedGames[0]._xRotBike);
        PlayerPrefs.SetFloat ("_yRotBike", savedGames[0]._yRotBike);
        PlayerPrefs.SetFloat ("_zRotBike", savedGames[0]._zRotBike);
        PlayerPrefs.SetFloat ("_wRotBike", savedGames[0]._wRotBike);

        PlayerPrefs.SetFloat ("_xRotPickUp", savedGames[0]._xRotPickUp);
        PlayerPrefs.SetFloat ("_yRotPickUp", savedGames[0]._yRotPickUp);
        PlayerPrefs.SetFloat ("_zRotPickUp", savedGames[0]._zRotPickUp);
        PlayerPrefs.SetFloat ("_wRotPickUp", savedGames[0]._wRotPickUp);

        PlayerPrefs.SetFloat ("_xRotLamborgini", savedGames[0]._xRotLamborgini);
        PlayerPrefs.SetFloat ("_yRotLamborgini", savedGames[0]._yRotLamborgini);
        PlayerPrefs.SetFloat ("_zRotLamborgini", savedGames[0]._zRotLamborgini);
        PlayerPrefs.SetFloat ("_wRotLamborgini", savedGames[0]._wRotLamborgini);

        PlayerPrefs.SetFloat ("_xRotLotus", savedGames[0]._xRotLotus);
        PlayerPrefs.SetFloat ("_yRotLotus", savedGames[0]._yRotLotus);
        PlayerPrefs.SetFloat ("_zRotLotus", savedGames[0]._zRotLotus);
        PlayerPrefs.SetFloat ("_wRotLotus", savedGames[0]._wRotLotus);

        PlayerPrefs.SetFloat ("_xRotMoto", savedGames[0]._xRotMoto);
        PlayerPrefs.SetFloat ("_yRotMoto", savedGames[0]._yRotMoto);
        PlayerPrefs.SetFloat ("_zRotMoto", savedGames[0]._zRotMoto);
        PlayerPrefs.SetFloat ("_wRotMoto", savedGames[0]._wRotMoto);

        PlayerPrefs.SetFloat ("_xRotMotoChop", savedGames[0]._xRotMotoChop);
        PlayerPrefs.SetFloat ("_yRotMotoChop", savedGames[0]._yRotMotoChop);
        PlayerPrefs.SetFloat ("_zRotMotoChop", savedGames[0]._zRotMotoChop);
        PlayerPrefs.SetFloat ("_wRotMotoChop", savedGames[0]._wRotMotoChop);

        // The boat bike keeps its position and rotation side by side, seven keys in all.
        PlayerPrefs.SetFloat ("_xBoatBike", savedGames[0]._xBoatBike);
        PlayerPrefs.SetFloat ("_yBoatBike", savedGames[0]._yBoatBike);
        PlayerPrefs.SetFloat ("_zBoatBike", savedGames[0]._zBoatBike);
        PlayerPrefs.SetFloat ("_xRotBoatBike", savedGames[0]._xRotBoatBike);
        PlayerPrefs.SetFloat ("_yRotBoatBike", savedGames[0]._yRotBoatBike);
        PlayerPrefs.SetFloat ("_zRotBoatBike", savedGames[0]._zRotBoatBike);
        PlayerPrefs.SetFloat ("_wRotBoatBike", savedGames[0]._wRotBoatBike);

        // Barrel and car barrel follow the same seven-key layout: three position floats, then four
        // rotation floats.
        PlayerPrefs.SetFloat ("_xBarrel", savedGames[0]._xBarrel);
        PlayerPrefs.SetFloat ("_yBarrel", savedGames[0]._yBarrel);
        PlayerPrefs.SetFloat ("_zBarrel", savedGames[0]._zBarrel);
        PlayerPrefs.SetFloat ("_xRotBarrel", savedGames[0]._xRotBarrel);
        PlayerPrefs.SetFloat ("_yRotBarrel", savedGames[0]._yRotBarrel);
        PlayerPrefs.SetFloat ("_zRotBarrel", savedGames[0]._zRotBarrel);
        PlayerPrefs.SetFloat ("_wRotBarrel", savedGames[0]._wRotBarrel);

        PlayerPrefs.SetFloat ("_xCarBarrel", savedGames[0]._xCarBarrel);
        PlayerPrefs.SetFloat ("_yCarBarrel", savedGames[0]._yCarBarrel);
        PlayerPrefs.SetFloat ("_zCarBarrel", savedGames[0]._zCarBarrel);
        PlayerPrefs.SetFloat ("_xRotCarBarrel", savedGames[0]._xRotCarBarrel);
        PlayerPrefs.SetFloat ("_yRotCarBarrel", savedGames[0]._yRotCarBarrel);
        PlayerPrefs.SetFloat ("_zRotCarBarrel", savedGames[0]._zRotCarBarrel);
        PlayerPrefs.SetFloat ("_wRotCarBarrel", savedGames[0]._wRotCarBarrel);

        // The only float here outside the camera and transform data.
        PlayerPrefs.SetFloat ("_additionalTime", savedGames[0]._additionalTime);

        // Counters and indices go through SetInt, which stores 32-bit ints; on Load each of these
        // reads back 0 when its key is absent.
        PlayerPrefs.SetInt ("_health", savedGames[0]._health);
        PlayerPrefs.SetInt ("_fireCount", savedGames[0]._fireCount);
        PlayerPrefs.SetInt ("_levelNumber", savedGames[0]._levelNumber);
        PlayerPrefs.SetInt ("_currentPlanet", savedGames[0]._currentPlanet);

        PlayerPrefs.SetInt ("_moneyCount", savedGames[0]._moneyCount);
        PlayerPrefs.SetInt ("_bulletCount", savedGames[0]._bulletCount);
        PlayerPrefs.SetInt ("_bulletCountRifle", savedGames[0]._bulletCountRifle);
        PlayerPrefs.SetInt ("_currentStar", savedGames[0]._currentStar);
        PlayerPrefs.SetInt ("_stashCount", savedGames[0]._stashCount);
        PlayerPrefs.SetInt ("_stashCountMission", savedGames[0]._stashCountMission);

        // These two are the only ints Load reads with a non-zero fallback (5 and 10), so a fresh
        // install starts with those values instead of 0.
        PlayerPrefs.SetInt ("_currentStrikePower", savedGames[0]._currentStrikePower);
        PlayerPrefs.SetInt ("_currentRunPower", savedGames[0]._currentRunPower);

        // Written back from the Hero as is; Save itself never increments it, so any counting has
        // to happen on the Hero before Save is called.
        PlayerPrefs.SetInt ("_countLaunchGame", savedGames[0]._countLaunchGame);

        PlayerPrefs.SetInt ("_currentLang", savedGames[0]._currentLang);

        // PlayerPrefs has no bool type, so each flag is encoded as 1 for true and 0 for false;
        // Load turns any value above 0 back into true.
        if (savedGames[0]._isGameOver == true) {
            PlayerPrefs.SetInt ("_isGameOver", 1);
        } else {
            PlayerPrefs.SetInt ("_isGameOver", 0);
        }

        if (savedGames[0]._isWaitScene == true) {
            PlayerPrefs.SetInt ("_isWaitScene", 1);
        } else {
            PlayerPrefs.SetInt ("_isWaitScene", 0);
        }

        if (savedGames[0]._isRatingClicked == true) {
            PlayerPrefs.SetInt ("_isRatingClicked", 1);
        } else {
            PlayerPrefs.SetInt ("_isRatingClicked", 0);
        }

        if (savedGames[0]._IsStartGameMenu == true) {
            PlayerPrefs.SetInt ("_IsStartGameMenu", 1);
        } else {
            PlayerPrefs.SetInt ("_IsStartGameMenu", 0);
        }

        if (savedGames[0]._IsFirstStartScene == true) {
            PlayerPrefs.SetInt ("_IsFirstStartScene", 1);
        } else {
            PlayerPrefs.SetInt ("_IsFirstStartScene", 0);
        }

        if (savedGames[0]._IsBriefCaseInHand == true) {
            PlayerPrefs.SetInt ("_IsBriefCaseInHand", 1);
        } else {
            PlayerPrefs.SetInt ("_IsBriefCaseInHand", 0);
        }

        if (savedGames[0]._IsBarrelInCar == true) {
            PlayerPrefs.SetInt ("_IsBarrelInCar", 1);
        } else {
            PlayerPrefs.SetInt ("_IsBarrelInCar", 0);
        }

        if (savedGames[0]._IsBarrelInHand == true) {
            PlayerPrefs.SetInt ("_IsBarrelInHand", 1);
        } else {
            PlayerPrefs.SetInt ("_IsBarrelInHand", 0);
        }

        if (savedGames[0]._isActive == true) {
            PlayerPrefs.SetInt ("_isActive", 1);
        } else {
            PlayerPrefs.SetInt ("_isActive", 0);
        }

        if (savedGames[0]._isOnBike == true) {
            PlayerPrefs.SetInt ("_isOnBike", 1);
        } else {
            PlayerPrefs.SetInt ("_isOnBike", 0);
        }

        if (savedGames[0]._isOnMoto == true) {
            PlayerPrefs.SetInt ("_isOnMoto", 1);
        } else {
            PlayerPrefs.SetInt ("_isOnMoto", 0);
        }

        if (savedGames[0]._isOnBoatBike == true) {
            PlayerPrefs.SetInt ("_isOnBoatBike", 1);
        } else {
            PlayerPrefs.SetInt ("_isOnBoatBike", 0);
        }

        if (savedGames[0]._isInWater == true) {
            PlayerPrefs.SetInt ("_isInWater", 1);
        } else {
            PlayerPrefs.SetInt ("_isInWater", 0);
        }

        if (savedGames[0]._isCarController == true) {
            PlayerPrefs.SetInt ("_isCarController", 1);
        } else {
            PlayerPrefs.SetInt ("_isCarController", 0);
        }

        if (savedGames[0]._IsArrested == true) {
            PlayerPrefs.SetInt ("_IsArrested", 1);
        } else {
            PlayerPrefs.SetInt ("_IsArrested", 0);
        }

        if (savedGames[0]._IsGotBat == true) {
            PlayerPrefs.SetInt ("_IsGotBat", 1);
        } else {
            PlayerPrefs.SetInt ("_IsGotBat", 0);
        }

        if (savedGames[0]._IsGotPistol == true) {
            PlayerPrefs.SetInt ("_IsGotPistol", 1);
        } else {
            PlayerPrefs.SetInt ("_IsGotPistol", 0);
        }

        if (savedGames[0]._IsAdsDisabled == true) {
            PlayerPrefs.SetInt ("_IsAdsDisabled", 1);
        } else {
            PlayerPrefs.SetInt ("_IsAdsDisabled", 0);
        }

        // Unity otherwise keeps the Set calls in memory until the application quits; calling Save
        // here writes them out so a crash after this point does not lose them.
        PlayerPrefs.Save ();

    }
    /// <summary>
    /// Rebuilds savedGames from PlayerPrefs so that afterwards it holds exactly one Hero whose
    /// persisted fields come from storage or from the getter's default.
    /// </summary>
    public static void Load () {
        // Clearing first guarantees the new Hero lands at index 0, which every line below and
        // every Save relies on; without it repeated Loads would append, and index 0 would keep the
        // old object.
        savedGames.Clear ();
        // Whatever the Hero constructor or field initializers set is overwritten below for each
        // field read here, so those initial values do not survive even when the key is missing;
        // only a field not read below keeps them.
        Hero newGame = new Hero ();
        savedGames.Add (newGame);
        // Each value is fetched by its own key, so lines can be reordered freely as long as the
        // key strings stay the same.
        savedGames[0].name = PlayerPrefs.GetString ("name");
        savedGames[0].namePrefab = PlayerPrefs.GetString ("namePrefab");

        savedGames[0]._cameraSensX = PlayerPrefs.GetFloat ("_cameraSensX");
        savedGames[0]._cameraSensY = PlayerPrefs.GetFloat ("_cameraSensY");

        // With no save present all three position floats read as 0, giving the position (0, 0, 0).
        savedGames[0]._x = PlayerPrefs.GetFloat ("_x");
        savedGames[0]._y = PlayerPrefs.GetFloat ("_y");
        savedGames[0]._z = PlayerPrefs.GetFloat ("_z");

        // A missing save yields all four components as 0, unlike the identity rotation, whose w is
        // 1.
        savedGames[0]._xRot = PlayerPrefs.GetFloat ("_xRot");
        savedGames[0]._yRot = PlayerPrefs.GetFloat ("_yRot");
        savedGames[0]._zRot = PlayerPrefs.GetFloat ("_zRot");
        savedGames[0]._wRot = PlayerPrefs.GetFloat ("_wRot");

        savedGames[0]._xBike = PlayerPrefs.GetFloat ("_xBike");
        savedGames[0]._yBike = PlayerPrefs.GetFloat ("_yBike");
        savedGames[0]._zBike = PlayerPrefs.GetFloat ("_zBike");

        savedGames[0]._xMoto = PlayerPrefs.GetFloat ("_xMoto");
        savedGames[0]._yMoto = PlayerPrefs.GetFloat ("_yMoto");
        savedGames[0]._zMoto = PlayerPrefs.GetFloat ("_zMoto");

        savedGames[0]._xMotoChop = PlayerPrefs.GetFloat ("_xMotoChop");
        savedGames[0]._yMotoChop = PlayerPrefs.GetFloat ("_yMotoChop");
        savedGames[0]._zMotoChop = PlayerPrefs.GetFloat ("_zMotoChop");

        savedGames[0]._xPickUp = PlayerPrefs.GetFloat ("_xPickUp");
        savedGames[0]._yPickUp = PlayerPrefs.GetFloat ("_yPickUp");
        savedGames[0]._zPickUp = PlayerPrefs.GetFloat ("_zPickUp");

        savedGames[0]._xLamborgini = PlayerPrefs.GetFloat ("_xLamborgini");
        savedGames[0]._yLamborgini = PlayerPrefs.GetFloat ("_yLamborgini");
        savedGames[0]._zLamborgini = PlayerPrefs.GetFloat ("_zLamborgini");

        savedGames[0]._xLotus = PlayerPrefs.GetFloat ("_xLotus");
        savedGames[0]._yLotus = PlayerPrefs.GetFloat ("_yLotus");
        savedGames[0]._zLotus = PlayerPrefs.GetFloat ("_zLotus");

        savedGames[0]._xRotBike = PlayerPrefs.GetFloat ("_xRotBike");
        savedGames[0]._yRotBike = PlayerPrefs.GetFloat ("_yRotBike");
        savedGames[0]._zRotBike = PlayerPrefs.GetFloat ("_zRotBike");
        savedGames[0]._wRotBike = PlayerPrefs.GetFloat ("_wRotBike");

        savedGames[0]._xRotMoto = PlayerPrefs.GetFloat ("_xRotMoto");
        savedGames[0]._yRotMoto = PlayerPrefs.GetFloat ("_yRotMoto");
        savedGames[0]._zRotMoto = PlayerPrefs.GetFloat ("_zRotMoto");
        savedGames[0]._wRotMoto = PlayerPrefs.GetFloat ("_wRotMoto");

        savedGames[0]._xRotMotoChop = PlayerPrefs.GetFloat ("_xRotMotoChop");
        savedGames[0]._yRotMotoChop = PlayerPrefs.GetFloat ("_yRotMotoChop");
        savedGames[0]._zRotMotoChop = PlayerPrefs.GetFloat ("_zRotMotoChop");
        savedGames[0]._wRotMotoChop = PlayerPrefs.GetFloat ("_wRotMotoChop");

        savedGames[0]._xRotPickUp = PlayerPrefs.GetFloat ("_xRotPickUp");
        savedGames[0]._yRotPickUp = PlayerPrefs.GetFloat ("_yRotPickUp");
        savedGames[0]._zRotPickUp = PlayerPrefs.GetFloat ("_zRotPickUp");
        savedGames[0]._wRotPickUp = PlayerPrefs.GetFloat ("_wRotPickUp");

        savedGames[0]._xRotLamborgini = PlayerPrefs.GetFloat ("_xRotLamborgini");
        savedGames[0]._yRotLamborgini = PlayerPrefs.GetFloat ("_yRotLamborgini");
        savedGames[0]._zRotLamborgini = PlayerPrefs.GetFloat ("_zRotLamborgini");
        savedGames[0]._wRotLamborgini = PlayerPrefs.GetFloat ("_wRotLamborgini");

        savedGames[0]._xRotLotus = PlayerPrefs.GetFloat ("_xRotLotus");
        savedGames[0]._yRotLotus = PlayerPrefs.GetFloat ("_yRotLotus");
        savedGames[0]._zRotLotus = PlayerPrefs.GetFloat ("_zRotLotus");
        savedGames[0]._wRotLotus = PlayerPrefs.GetFloat ("_wRotLotus");

        // Boat bike, barrel and car barrel are read in the same position-then-rotation order in
        // which Save writes them.
        savedGames[0]._xBoatBike = PlayerPrefs.GetFloat ("_xBoatBike");
        savedGames[0]._yBoatBike = PlayerPrefs.GetFloat ("_yBoatBike");
        savedGames[0]._zBoatBike = PlayerPrefs.GetFloat ("_zBoatBike");
        savedGames[0]._xRotBoatBike = PlayerPrefs.GetFloat ("_xRotBoatBike");
        savedGames[0]._yRotBoatBike = PlayerPrefs.GetFloat ("_yRotBoatBike");
        savedGames[0]._zRotBoatBike = PlayerPrefs.GetFloat ("_zRotBoatBike");
        savedGames[0]._wRotBoatBike = PlayerPrefs.GetFloat ("_wRotBoatBike");

        savedGames[0]._xBarrel = PlayerPrefs.GetFloat ("_xBarrel");
        savedGames[0]._yBarrel = PlayerPrefs.GetFloat ("_yBarrel");
        savedGames[0]._zBarrel = PlayerPrefs.GetFloat ("_zBarrel");
        savedGames[0]._xRotBarrel = PlayerPrefs.GetFloat ("_xRotBarrel");
        savedGames[0]._yRotBarrel = PlayerPrefs.GetFloat ("_yRotBarrel");
        savedGames[0]._zRotBarrel = PlayerPrefs.GetFloat ("_zRotBarrel");
        savedGames[0]._wRotBarrel = PlayerPrefs.GetFloat ("_wRotBarrel");

        savedGames[0]._xCarBarrel = PlayerPrefs.GetFloat ("_xCarBarrel");
        savedGames[0]._yCarBarrel = PlayerPrefs.GetFloat ("_yCarBarrel");
        savedGames[0]._zCarBarrel = PlayerPrefs.GetFloat ("_zCarBarrel");
        savedGames[0]._xRotCarBarrel = PlayerPrefs.GetFloat ("_xRotCarBarrel");
        savedGames[0]._yRotCarBarrel = PlayerPrefs.GetFloat ("_yRotCarBarrel");
        savedGames[0]._zRotCarBarrel = PlayerPrefs.GetFloat ("_zRotCarBarrel");
        savedGames[0]._wRotCarBarrel = PlayerPrefs.GetFloat ("_wRotCarBarrel");

        savedGames[0]._additionalTime = PlayerPrefs.GetFloat ("_additionalTime");

        // Integer reads without a second argument fall back to 0, e.g. a first Load gives _health
        // 0 and _moneyCount 0.
        savedGames[0]._health = PlayerPrefs.GetInt ("_health");
        savedGames[0]._fireCount = PlayerPrefs.GetInt ("_fireCount");
        savedGames[0]._levelNumber = PlayerPrefs.GetInt ("_levelNumber");
        savedGames[0]._currentPlanet = PlayerPrefs.GetInt ("_currentPlanet");

        savedGames[0]._moneyCount = PlayerPrefs.GetInt ("_moneyCount");
        savedGames[0]._bulletCount = PlayerPrefs.GetInt ("_bulletCount");
        savedGames[0]._bulletCountRifle = PlayerPrefs.GetInt ("_bulletCountRifle");
        savedGames[0]._currentStar = PlayerPrefs.GetInt ("_currentStar");
        savedGames[0]._stashCount = PlayerPrefs.GetInt ("_stashCount");
        savedGames[0]._stashCountMission = PlayerPrefs.GetInt ("_stashCountMission");

        // Explicit fallbacks: if these keys were never written, strike power becomes 5 and run
        // power 10; once Save has run they hold whatever the Hero carried, even 0.
        savedGames[0]._currentStrikePower = PlayerPrefs.GetInt ("_currentStrikePower", 5);
        savedGames[0]._currentRunPower = PlayerPrefs.GetInt ("_currentRunPower", 10);
        // Reads back exactly what Save stored; nothing here adds to the count.
        savedGames[0]._countLaunchGame = PlayerPrefs.GetInt ("_countLaunchGame");

        savedGames[0]._currentLang = PlayerPrefs.GetInt ("_currentLang");

        // Decoding is a greater-than-zero test, so 1 becomes true, while 0, a negative number or
        // an absent key becomes false; a key set to 2 by other code would still read true.
        if (PlayerPrefs.GetInt ("_isGameOver") > 0) {
            savedGames[0]._isGameOver = true;
        } else {
            savedGames[0]._isGameOver = false;
        }

        if (PlayerPrefs.GetInt ("_isWaitScene") > 0) {
            savedGames[0]._isWaitScene = true;
        } else {
            savedGames[0]._isWaitScene = false;
        }

        if (PlayerPrefs.GetInt ("_isRatingClicked") > 0) {
            savedGames[0]._isRatingClicked = true;
        } else {
            savedGames[0]._isRatingClicked = false;
        }

        if (PlayerPrefs.GetInt ("_IsStartGameMenu") > 0) {
            savedGames[0]._IsStartGameMenu = true;
        } else {
            savedGames[0]._IsStartGameMenu = false;
        }

        if (PlayerPrefs.GetInt ("_IsFirstStartScene") > 0) {
            savedGames[0]._IsFirstStartScene = true;
        } else {
            savedGames[0]._IsFirstStartScene = false;
        }

        if (PlayerPrefs.GetInt ("_IsBriefCaseInHand") > 0) {
            savedGames[0]._IsBriefCaseInHand = true;
        } else {
            savedGames[0]._IsBriefCaseInHand = false;
        }

        // Read before _IsBarrelInCar here, although Save writes them the other way round; harmless
        // because each flag has its own key.
        if (PlayerPrefs.GetInt ("_IsBarrelInHand") > 0) {
            savedGames[0]._IsBarrelInHand = true;
        } else {
            savedGames[0]._IsBarrelInHand = false;
        }

        if (PlayerPrefs.GetInt ("_IsBarrelInCar") > 0) {
            savedGames[0]._IsBarrelInCar = true;
        } else {
            savedGames[0]._IsBarrelInCar = false;
        }

        if (PlayerPrefs.GetInt ("_isActive") > 0) {
            savedGames[0]._isActive = true;
        } else {
            savedGames[0]._isActive = false;
        }

        if (PlayerPrefs.GetInt ("_isOnBike") > 0) {
            savedGames[0]._isOnBike = true;
        } else {
            savedGames[0]._isOnBike = false;
        }

        if (PlayerPrefs.GetInt ("_isOnMoto") > 0) {
            savedGames[0]._isOnMoto = true;
        } else {
            savedGames[0]._isOnMoto = false;
        }

        if (PlayerPrefs.GetInt ("_isOnBoatBike") > 0) {
            savedGames[0]._isOnBoatBike = true;
        } else {
            savedGames[0]._isOnBoatBike = false;
        }

        if (PlayerPrefs.GetInt ("_isInWater") > 0) {
            savedGames[0]._isInWater = true;
        } else {
            savedGames[0]._isInWater = false;
        }

        if (PlayerPrefs.GetInt ("_isCarController") > 0) {
            savedGames[0]._isCarController = true;
        } else {
            savedGames[0]._isCarController = false;
        }

        if (PlayerPrefs.GetInt ("_IsArrested") > 0) {
            savedGames[0]._IsArrested = true;
        } else {
            savedGames[0]._IsArrested = false;
        }

        if (PlayerPrefs.GetInt ("_IsGotBat") > 0) {
            savedGames[0]._IsGotBat = true;
        } else {
            savedGames[0]._IsGotBat = false;
        }

        if (PlayerPrefs.GetInt ("_IsGotPistol") > 0) {
            savedGames[0]._IsGotPistol = true;
        } else {
            savedGames[0]._IsGotPistol = false;
        }

        // Last flag read; a new flag added to Hero needs a matching if/else in both Save and Load,
        // or it will keep the new Hero's initial value instead of the saved one.
        if (PlayerPrefs.GetInt ("_IsAdsDisabled") > 0) {
            savedGames[0]._IsAdsDisabled = true;
        } else {
            savedGames[0]._IsAdsDisabled = false;
        }
    }
}
