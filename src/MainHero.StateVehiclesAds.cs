/*
 * Holds the hero's shared static state, places a purchased vehicle beside the hero, and handles
 * Appodeal interstitial and rewarded-video events. ArriseVehicle is a coroutine that enables the
 * NavMeshAgent and probes spots ahead, behind and then to the side with NavMesh and physics
 * raycasts, pausing 0.1 s between probes. It moves the chosen vehicle's visible object to the free
 * spot, then disables the agent, marks the vehicle activated, saves the list and recomputes the
 * shop flags that drive iconSetPurchase. The expired, shown and closed interstitial handlers and
 * the finished and closed rewarded handlers call gameControllerScript.ClickStartCanvas and set
 * lastAppodealShow to sec.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener
{

    /// <summary>
    /// These public static fields are shared by every MainHero instance, and any script can change
    /// them; the values written here are only the starting state.
    /// </summary>
    public static bool isRun = false;
    public static bool isJabbing = false;
    public static bool isByDamage = false;
    public static bool isBlocking = false;
    public static bool isNotMovingButtonPressed = false;

    private bool canRun = true;
    private bool canWalk = true;
    public static int _LifePoints = 100;

    /// <summary>
    /// Each firearm has its own ammo counter, starting at 8, 20 and 200 rounds.
    /// </summary>
    public static int currentBullets = 8;
    public static int currentBulletsRifle = 20;
    public static int currentBulletsMachineGan = 200;
    public static int currentMoney = 10;
    public static int currentStash = 0;
    public static int currentStrikePower = 5;
    public static int currentRunPower = 10;
    public static float additionalTime = 0;

    public static int _WeaponState = 0;

    public static bool _IsGotBat = false;
    public static bool _IsGotPistol = false;
    public static bool _IsGotRifle = false;
    public static bool _HaveAutomat = false;

    public static int _DangerPolice = 0;
    public static bool _IsPoliceSuround = false;

    public static bool _CanContinue = false;
    public static bool _IsJabStrikeShootNow = false;

    public static bool _IsBriefCaseInHand = false;
    public static bool _IsBarrelHand = false;
    public static int _HandStrikePowerMulty = 1;
    public static bool _IsBarrelInCar = false;
    public static float _Star2LastTimeSet = 0;
    public static bool _IsTightToRun = false;

    private static Vector2 AimCoordinateFixed = new Vector2(0, 0);
    public static GoalAway AimCoordinate = new GoalAway();
    public static List<GoalAway> AimCoordinateList = new List<GoalAway>();
    public static bool _IsFindingAimForShoot = false;
    public static Vector3 lastPositionCrime = new Vector3(0, 0, 0);
    public static float lastTimeCrime = 0;

    private static float timeLastCrimeMinStopRun = 7f;
    private int levelHealthForMessageHelp = 20;

    private float tmSpeedStart = 6f;
    private float tmSpeedCurrent = 6f;

    public float currentRunEnergyCoefMulty = 1f;

    public static bool _IsHeadStrike = true;
    public static Transform pointForStopCars = null;

    public static bool IsOnBike = false;
    public static bool IsOnBoatBike = false;
    public static bool IsOnMoto = false;
    public static bool IsInKnockout = false;
    public static bool IsInWater = false;
    public static int KickUpMiddleDownIndex = 0;

    /// <summary>
    /// Holds the value of sec at the most recent ad event that the handlers below react to, so it
    /// uses the same units as sec.
    /// </summary>
    public static int lastAppodealShow = 0;

    public static bool _IsCarControll = false;
    public static bool _IsSeatingInCar = false;

    public static bool isReadyFight = false;

    /// <summary>
    /// vehicleType chooses the object: 0 is the bike, 1 and 2 are the two motorcycles, and 3 to 5
    /// are cars. Types 3 and up use larger distances throughout. Any other value places nothing,
    /// but _VehicleList[vehicleType] is still marked activated.
    /// </summary>
    public System.Collections.IEnumerator ArriseVehicle(int vehicleType)
    {
        // Probing starts 4 units ahead of the hero, or 7 for cars.
        float forwardOffset = 4;
        if (vehicleType >= 3)
        {
            forwardOffset = 7;
        }
        float sideOffset = 0;
        // The physics probes hit only objects on the Car and Building layers.
        int layerMask = LayerMask.GetMask("Car", "Building");

        var nav = gameObject.GetComponent<NavMeshAgent>();
        nav.enabled = true;
        // Waits 0.1 s after enabling the agent, before its first NavMesh raycast.
        yield return new WaitForSeconds(0.1f);
        NavMeshHit navHit = new NavMeshHit();
        // NavMeshAgent.Raycast returns true when the straight path from the agent to the candidate
        // spot (raised 0.9) is cut by a NavMesh edge.
        bool isInCollider = nav.Raycast(transform.position + transform.forward * forwardOffset + new Vector3(0, 0.9f, 0), out navHit);
        // The second probe starts 0.5 below bulletPosition and 0.75 behind it, and casts 4.5 units
        // forward looking for a car or building.
        Vector3 directionCar = bulletPosition.transform.position + new Vector3(0, -0.5f, 0) - transform.forward * 0.75f;
        bool isInCar = Physics.Raycast(directionCar, transform.forward, out hitInfo, 4.5f, layerMask); ;
        int count = 0;
        // Cars start the counter at -2, which gives them two extra passes before the side
        // fallback.
        if (vehicleType >= 3)
        {
            count = -2;
        }

        // Each pass moves the spot one unit closer to the hero. If a car or building was in front,
        // the spot jumps behind the hero instead (-2, or -5 for cars) and count gains 2, so fewer
        // passes remain.
        while (isInCollider || isInCar)
        {
            forwardOffset--;
            if (isInCar)
            {
                isInCar = false;
                if (vehicleType >= 3)
                {
                    forwardOffset = -5;
                }
                else
                {
                    forwardOffset = -2;
                }
                count += 2;
            }
            isInCollider = nav.Raycast(transform.position + transform.forward * forwardOffset + new Vector3(0, 0.9f, 0), out navHit);
            // While the spot is ahead, the physics ray origin moves back 0.75 for each unit of
            // offset. At zero or behind, the ray casts 4.5 units backward from the lowered
            // bulletPosition point.
            if (forwardOffset > 0)
            {
                directionCar = bulletPosition.transform.position + new Vector3(0, -0.5f, 0) - transform.forward * forwardOffset * 0.75f;
                isInCar = Physics.Raycast(directionCar, transform.forward * forwardOffset, out hitInfo, 3.5f, layerMask);
            }
            else
            {
                directionCar = bulletPosition.transform.position + new Vector3(0, -0.5f, 0);
                isInCar = Physics.Raycast(directionCar, -transform.forward, out hitInfo, 4.5f, layerMask);
            }

            // Spots too close to the hero are skipped: reaching 2 (cars) or 1 (bikes) jumps
            // straight to -3 or -2 behind.
            if (vehicleType >= 3)
            {
                if (forwardOffset == 2)
                {
                    forwardOffset = -3;
                }
            }
            else
            {
                if (forwardOffset == 1)
                {
                    forwardOffset = -2;
                }
            }

            // Example: a bike blocked only by the NavMesh passes through offsets 3, 2, then 1
            // turned into -2, then -3, -4 and -5, with count going from 1 to 6. The sixth pass
            // therefore takes the side fallback.
            count++;
            if (count > 5)
            {
                // Side fallback: try 4 units to the right (6 for cars). If the NavMesh ray is
                // blocked there, use 4 units to the left without testing it. The loop ends either
                // way, keeping the current forwardOffset.
                if (isInCollider || isInCar)
                {
                    if (vehicleType >= 3)
                    {
                        sideOffset = 6;
                    }
                    else
                    {
                        sideOffset = 4;
                    }

                    isInCollider = nav.Raycast(transform.position + transform.forward * forwardOffset + transform.right * sideOffset + new Vector3(0, 0.9f, 0), out navHit);
                   
                    yield return new WaitForSeconds(0.1f);
                    if (isInCollider)
                    {
                        sideOffset = -4;
                    }
                    break;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

        // Activating the parent shows the vehicle. Both two-wheel branches use the full offsets:
        // the bike sits 0.9 up with a slight -3.5 pitch, and the motorcycles sit 0.65 up, turned
        // -90 from the hero's heading.
        if (vehicleType == 0)
        {
            gameControllerScript.bikeVisible.transform.parent.gameObject.SetActive(true);

            gameControllerScript.bikeVisible.transform.position = transform.position + transform.forward * forwardOffset + transform.right * sideOffset + new Vector3(0, 0.9f, 0);
            gameControllerScript.bikeVisible.transform.rotation = Quaternion.Euler(-3.5f, transform.eulerAngles.y, 0);
        }
        else
        if (vehicleType == 1)
        {
            gameControllerScript.motoVisible.transform.parent.gameObject.SetActive(true);

            gameControllerScript.motoVisible.transform.position = transform.position + transform.forward * forwardOffset + transform.right * sideOffset + new Vector3(0, 0.65f, 0);
            gameControllerScript.motoVisible.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y - 90, 0);

        }else
        if (vehicleType == 2)
        {
            gameControllerScript.motoChopVisible.transform.parent.gameObject.SetActive(true);

            gameControllerScript.motoChopVisible.transform.position = transform.position + transform.forward * forwardOffset + transform.right * sideOffset + new Vector3(0, 0.65f, 0);
            gameControllerScript.motoChopVisible.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y - 90, 0);
        }
        else
        if (vehicleType == 3)
        {
            // The car branches scale both offsets by 0.8, sit 0.2 up and turn -45 from the hero's
            // heading.
            gameControllerScript.pickUpVisible.transform.parent.gameObject.SetActive(true);

            gameControllerScript.pickUpVisible.transform.position = transform.position + transform.forward * forwardOffset * 0.8f + transform.right * sideOffset * 0.8f + new Vector3(0, 0.2f, 0);
            gameControllerScript.pickUpVisible.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y - 45, 0);
        }
        else
        if (vehicleType == 4)
        {
            gameControllerScript.lamborginiVisible.transform.parent.gameObject.SetActive(true);

            gameControllerScript.lamborginiVisible.transform.position = transform.position + transform.forward * forwardOffset * 0.8f + transform.right * sideOffset * 0.8f + new Vector3(0, 0.2f, 0);
            gameControllerScript.lamborginiVisible.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y - 45, 0);
        }
        else
        if (vehicleType == 5)
        {
            gameControllerScript.lotusVisible.transform.parent.gameObject.SetActive(true);

            gameControllerScript.lotusVisible.transform.position = transform.position + transform.forward * forwardOffset * 0.8f + transform.right * sideOffset * 0.8f + new Vector3(0, 0.2f, 0);
            gameControllerScript.lotusVisible.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y - 45, 0);
        }

        // Once the spot is used the agent is disabled again, then the vehicle is marked activated
        // and the list is saved.
        nav.enabled = false;
        VehicleShopScript._VehicleList[vehicleType].isActivated = 1;
        VehicleShopScript.SaveVehicleListToTextData();

        // Both flags are rebuilt from scratch. IsHaveVehicle becomes true if any entry has
        // isBought > 0. IsHaveNotActivatedVehicle becomes true if any bought entry still has
        // isActivated 0.
        VehicleShopScript.IsHaveNotActivatedVehicle = false;
        VehicleShopScript.IsHaveVehicle = false;
        if (VehicleShopScript._VehicleList.Count > 0)
        {
            for (int i = 0; i < VehicleShopScript._VehicleList.Count; i++)
            {
                if (VehicleShopScript._VehicleList[i].isBought > 0)
                {
                    VehicleShopScript.IsHaveVehicle = true;
                    if (VehicleShopScript._VehicleList[i].isActivated == 0)
                    {
                        VehicleShopScript.IsHaveNotActivatedVehicle = true;
                    }
                }
            }
        }
        // The purchase icon stays visible while at least one bought vehicle has not been
        // activated.
        if (VehicleShopScript.IsHaveNotActivatedVehicle)
        {
            iconSetPurchase.SetActive(true);
        }
        else
        {
            iconSetPurchase.SetActive(false);
        }
}
    /// <summary>    
    /// INTERCTITIAL ADS VIEW LOADING//RewardVideosI//INTERCTITIAL VIDEO REVARD / APPODEALL
    /// </summary>
    public void onInterstitialLoaded(bool isPrecache)
    {
    }

    /// <summary>
    /// Calls ClickStartCanvas and then stamps lastAppodealShow with sec. The shown and closed
    /// handlers do the same, so if one ad raises several of these events, both steps repeat.
    /// </summary>
    public void onInterstitialExpired()
    {
        gameControllerScript.ClickStartCanvas();
        lastAppodealShow = sec;
    }

    public void onInterstitialFailedToLoad()
    {
    }

    public void onInterstitialShown()
    {
        gameControllerScript.ClickStartCanvas();
        lastAppodealShow = sec;
    }

    public void onInterstitialClosed()
    {
        // Called when interstitial is closed
        gameControllerScript.ClickStartCanvas();
        lastAppodealShow = sec;
    }

    public void onInterstitialClicked()
    {
        // Called when interstitial has been clicked
    }


    //@@@@@@@@RewardedVideo@@@@@@@
    public void onRewardedVideoLoaded(bool precache)
    {
        // Called when rewarded video is loaded
    }

    public void onRewardedVideoFailedToLoad()
    {
        // Called when rewarded video failed to load due to an error
    }

    public void onRewardedVideoShown()
    {
    }

    /// <summary>
    /// A finished reward and a closed rewarded video take the same two steps as the interstitial
    /// handlers; the reward amount and name are not used.
    /// </summary>
    public void onRewardedVideoFinished(double amount, string name)
    {
        gameControllerScript.ClickStartCanvas();
        lastAppodealShow = sec;
    }

    public void onRewardedVideoClosed(bool finished)
    {
        gameControllerScript.ClickStartCanvas();
        lastAppodealShow = sec;
    }

    public void onRewardedVideoExpired()
    {
        //Called when rewarded video is expired
    }
    //=========RewardedVideo==============

    private string secT = "";
    private string minT = "";

    }
