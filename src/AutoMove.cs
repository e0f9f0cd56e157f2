/*
 * Drives a traffic vehicle's NavMeshAgent along the waypoint lists of StrightA road lines, then on
 * to a following line when each one ends. The script also reacts to collisions with the player and
 * other cars, tracks damage, runs the police chase and officer launch, and switches between
 * high-poly, low-poly and hidden meshes by distance to the player. SetCarOnRoadLine places the car
 * and assigns the waypoint array before it can drive. After that, OnTriggerEnter moves the target
 * to the next waypoint and Update, throttled to 0.1 s and 0.5 s ticks, steers, recovers and swaps
 * meshes. Cars share crossroads through the static CrossRoadBusy list, keyed by each car's _ID,
 * and they read and write MainHero's static flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Vehicles.Car;





/// <summary>
/// Start expects a NavMeshAgent, at least five AudioSources in a fixed order, a Rigidbody and a
/// BoxCollider on this object. A gangable car that is not a bike or boat also needs a CarController
/// somewhere under its parent.
/// </summary>
public class AutoMove : MonoBehaviour
{
    [HideInInspector]
    public int _ID;
    public NavMeshAgent nav;
    /// <summary>
    /// Waypoints of currentRoadLine. They are assigned only in SetCarOnRoadLine and when
    /// OnTriggerEnter moves the car onto the next line.
    /// </summary>
    private Transform[] points;
    [HideInInspector]
    public StrightA currentRoadLine;
    /// <summary>
    /// Used once, when the current line ends, and then cleared. Later lines are picked at random
    /// from finishRoadLineList.
    /// </summary>
    public StrightA currentNextRoadLine;
    private AutoTurnBottom[] wheels;

    /// <summary>
    /// Index of the waypoint the agent is heading to. It advances only when a trigger with that
    /// waypoint's name, under the current line, is entered.
    /// </summary>
    public int currentPoint = 0;
    public int currentLine = 0;
    public GameObject _CarParentList;
    [HideInInspector]
    public bool _IsOnCross = false;
    public int _DirectionMoving = 0; //  0 - forward 1 - roundtrip
    public Transform positionPlayer;
    public bool _IsBeenGengedBefore = false;
    [HideInInspector]
    public bool _IsOnRadarShown = false;
    /// <summary>
    /// While this is true (and the car is not a bike, boat or moto), Update keeps the agent
    /// disabled, so the car stays parked for the player.
    /// </summary>
    public bool _IsReadyForGanged = false;
    public GameObject _CarForDrive = null;
    public Transform[] wayPointToThrowBarrelCarList;
    [HideInInspector]
    public Transform[] wayPointToSeatCarList = new Transform[5];
    public bool _IsPoliceCar = false;
    /// <summary>
    /// Makes the police car stop and release its officers only once. It is cleared when the player
    /// is more than 100 away or when LaunchBackPoliceManInCar runs.
    /// </summary>
    bool _IsPoliceCarStopedBeforePlayer = false;
    public GameObject[] policeManInCar = null;
    [HideInInspector]
    public int _ZoneNumber = 0;
    public bool isInShootingZone = false;
    public Transform _PointExitCar;
    /// <summary>
    /// Starts at 100. SetDamage swaps meshes below 75 and 35, and any result at or below zero is
    /// clamped to -1.
    /// </summary>
    public int currentCarHealth = 100;
    public float sittingMultyForHieght = 1f;
    public bool needBadeOffsetOnBridgeAngle = true;

    public GameObject carMeshDrive; // car as lowpolymesh on drive
    public GameObject carMeshNav; // car as lowpolymesh on nav
    public GameObject carMesh1Drive; // car as lowpolymesh on drive
    public GameObject carMesh2Drive; // car as lowpolymesh on drive
    public GameObject carMesh1Nav; // car as lowpolymesh on nav
    public GameObject carMesh2Nav; // car as lowpolymesh on nav
    public GameObject carFireNav; // fire as lowpolymesh on nav

    /// <summary>
    /// These sources are taken by index from GetComponents in Start: 0 stop, 1 beep, 2 blow, 3
    /// strike, 4 pass.
    /// </summary>
    AudioSource carStrike;
    AudioSource carStop;
    [HideInInspector]
    public AudioSource carBlow;
    AudioSource carBeep;
    AudioSource carPass;
    public GameObject carRadarPoint;

    public bool _IsCarForMission = false;
    public GameObject highPolyMesh;
    public GameObject lowPolyMesh;
    /// <summary>
    /// True means the high-poly mesh is not the one shown. Combined with isVisibleLowPoly false, it
    /// means both meshes are hidden.
    /// </summary>
    public bool isNowLowPoly = true;
    public bool isVisibleLowPoly = true;
    public Transform parentList;




    /// <summary>
    /// Static, so it is shared by every car. It is the far limit for showing any mesh, and it is
    /// also the radius SetCarOnRoadLine uses to pick the start waypoint.
    /// </summary>
    public static float distanceStartVisibleMesh = 80f;
    public float distanceStartHighMesh = 60f;
    /// <summary>
    /// Overwritten in Start with the agent's inspector speed. That speed is restored at up-speed
    /// waypoints and on ungang, and a third of it is used when leaving an accident.
    /// </summary>
    float _SpeedNavStart = 15f;
    /// <summary>
    /// Time at which health reached zero. Update resets or removes the wreck 30 s later.
    /// </summary>
    float timeOutOfCar = 0f;
    GameObject driver; //это то кого мы переслаждаем
    public GameObject secondDriver; //это явление меня из second driver bone
    Vector3 positionDriver;
    Quaternion rotationDriver;
    /// <summary>
    /// The aim entry this car last added to MainHero.AimCoordinateList. Update compares it with
    /// MainHero.AimCoordinate to decide whether a jab strike hit this car.
    /// </summary>
    GoalAway lastAimCoordinate = new GoalAway();

    Camera RadarCarCamera; // какая камера редаров поиска машин
    public bool _CanBeGanged = true; //есть ли у машины водитель и могут ли ее угнать
    public bool _IsHaveWheel = true; //есть ли у нее колеса которые надо поворачивать при повороте
    /// <summary>
    /// Set when the crossroad at the end of a line is held by another car. Update then rechecks
    /// every 1.5 s and will not resume driving while it is set.
    /// </summary>
    bool IsWaitWhileCrossRoadBusy = false;
    public bool IsOnCrossRoad = false;
    StrightA crossRoad = null;
    /// <summary>
    /// lastTimeAccident and timeWaitInAccident together time the pause after a collision. Depending
    /// on the cause, the wait is 2, 3, 5 or 7 seconds.
    /// </summary>
    float lastTimeAccident = 0f;
    float lastTimeCrossWait = 0f;
    float timeWaitInAccident = 8f;
    /// <summary>
    /// After an accident the car moves on only when this transform is more than 15 units away. It
    /// starts as the car itself (or a seat waypoint) and is replaced by whatever the car hit.
    /// </summary>
    Transform positionWayPointInFront;
    public bool isAccident = false;
    public bool isCanBlow = false;
    public bool isTank = false;
    public bool isBike = false;
    public bool isBoatBike = false;
    public bool isMoto = false;
    public bool isBought = false;
    /// <summary>
    /// Agent base offset from Start. OnTriggerEnter shifts it on steep waypoints and restores it on
    /// flat ones.
    /// </summary>
    float baseOffsetNavDefault = 0f;
    public bool isCarInWater = false; //для катеров если то уничтожаем лодку если она уедет под воду
    public bool isCanCarryBarrel = false;
    public int CostMoney = 1000;
    public int boughtVehicleID = 0;

    /// <summary>
    /// Last value written to the wheel scripts' enabled flag. It starts true so that the
    /// SetWheelScriplts(false) call in Start really disables them.
    /// </summary>
    bool isWheelsStopped = true;



    #region OnEnableConfiguration
    void OnEnable()
    {
    }

    /// <summary>
    /// Hides the fire effect so that a car enabled again does not appear burning until SetDamage
    /// shows it.
    /// </summary>
    void OnDisable()
    {
        if (carFireNav != null)
        {
            carFireNav.SetActive(false);
        }
    }
    #endregion OnEnableConfiguration

    /// <summary>
    /// Releases every crossroad reserved under this _ID and clears the wait and accident states. A
    /// car reused later therefore does not block traffic or stay frozen.
    /// </summary>
    public void SetInActive()
    {
        GoOutCrossRoad();
        crossRoad = null;
        IsWaitWhileCrossRoadBusy = false;
        isAccident = false;
    }

    private void Start()
    {
        // secondDriver must be assigned whenever a ShoferAnimation child exists. Its local pose is
        // saved so that SetNotReadyForGang can seat it again.
        if (GetComponentInChildren<ShoferAnimation>() != null)
        {
            driver = GetComponentInChildren<ShoferAnimation>().gameObject;
            positionDriver = secondDriver.transform.localPosition;
            rotationDriver = secondDriver.transform.localRotation;
        }
        _IsBeenGengedBefore = false;
        nav = GetComponent<NavMeshAgent>();
        baseOffsetNavDefault = nav.baseOffset;
        _SpeedNavStart = nav.speed;


        // With no low-poly mesh, the cached renderer stays null, IsVisibleCarInCamera returns
        // false, and Update skips all mesh switching.
        if (lowPolyMesh != null)
        {
            lowMeshRenderer = lowPolyMesh.GetComponentInChildren<MeshRenderer>();
            if (isNowLowPoly)
            {
                lowPolyMesh.SetActive(true);
                highPolyMesh.SetActive(false);
            }
            else
            {
                highPolyMesh.SetActive(true);
                lowPolyMesh.SetActive(false);
            }
        }

        if (_CanBeGanged)
        {
            // Found by object name. A scene without a RadarCarCamera object stops Start here for
            // gangable cars.
            RadarCarCamera = GameObject.Find("RadarCarCamera").GetComponent<Camera>();

        }
        if (_IsHaveWheel)
        {
            // Wheel scripts start disabled. Update turns them on only when the car moves near the
            // player.
            wheels = GetComponentsInChildren<AutoTurnBottom>();
            SetWheelScriplts(false);
        }
        if (_CanBeGanged)
        {
            // Bikes and boats keep the _CarForDrive set in the inspector. Other gangable cars take
            // the CarController object from their parent's hierarchy. In both cases the drivable
            // object stays hidden until the player takes the car.
            if (!isBike && !isBoatBike)
            {
                _CarForDrive = transform.parent.GetComponentInChildren<CarController>().gameObject;

            }
            _CarForDrive.SetActive(false);
        }
        else
        {

            _CarForDrive = null;
        }

        // GetComponentsInChildren includes this object at index 0, so j == 1 is the first child in
        // depth-first order. It becomes positionWayPointInFront only if it is also tagged
        // WayPointToSeat.
        Transform[] objectList = GetComponentsInChildren<Transform>();
        int i = 0;
        positionWayPointInFront = transform;
        for (int j = 0; j < objectList.GetLength(0); j++)
        {
            if (objectList[j].gameObject.tag == "WayPointToSeat")
            {
                if (i < 5)
                {
                    wayPointToSeatCarList[i] = objectList[j];
                    i++;
                }
                if (j == 1)
                {
                    positionWayPointInFront = objectList[j];
                }
            }
        }
        // Officers stay hidden until LaunchPoliceManFromCar places them beside the car.
        if (policeManInCar != null)
        {
            foreach (GameObject policeObj in policeManInCar)
            {
                policeObj.SetActive(false);
            }
        }
        carStop = GetComponents<AudioSource>()[0];
        carBeep = GetComponents<AudioSource>()[1];
        carBlow = GetComponents<AudioSource>()[2];
        carStrike = GetComponents<AudioSource>()[3];
        carPass = GetComponents<AudioSource>()[4];

        // A mission car counts as ready for the player from the start, so Update never lets its
        // agent drive.
        if (_IsCarForMission)
        {
            _IsReadyForGanged = true;
        }
		if(isBike || isBoatBike || isMoto)
		{
			// Two-wheelers and boats hide their OpenDver child once PlayManagment._currentWayPoint
			// is above zero.
			if(GetComponentInChildren<OpenDver>() != null && PlayManagment._currentWayPoint > 0)
			{
				GetComponentInChildren<OpenDver>().gameObject.SetActive(false);
			}
		}
    }

    // Update is called once per frame
    void Update()
    {
        // The body runs at most once every 0.1 s. time is reset at the end of each pass and on
        // each early return.
        if (time + 0.1f < Time.time)
        {
            // While MainHero._CanContinue is set, agents are halted and no other behaviour runs.
            if (MainHero._CanContinue)
            {
                if (!isBike && !isBoatBike)
                {
                    if (nav.isActiveAndEnabled)
                    {
                        nav.isStopped = true;
                    }
                }
                time = Time.time;
                return;
            }
            // This distance to the player drives the gang, police, sound and mesh decisions below.
            // The 0.5 s tick recomputes it.
            distance1 = Vector3.Distance(transform.position, positionPlayer.position);
			
			
			// Car following: a 10-unit ray from carFireNav on LayerCar looks for a car ahead. If
			// that car is on a line with the same _ID, its speed is copied. For example, a car
			// ahead at speed 0 makes this one stop and, below 1, stop its wheels. carFireNav must
			// exist for these car types.
			if(!isBike && !isBoatBike && !isTank && !isMoto && !_IsOnCross && nav.enabled && nav.speed > 0)
			{
				if(Physics.Raycast(carFireNav.transform.position, carFireNav.transform.forward, out hitInfo, 10f, LayerCar) && hitInfo.collider != null)
				{
					if(hitInfo.collider.gameObject != gameObject)
					{
						carAhead = hitInfo.collider.gameObject.GetComponent<AutoMove>();
						if(carAhead != null)
						{
							if(carAhead.currentRoadLine && carAhead.currentRoadLine._ID == currentRoadLine._ID)
							{
								nav.speed = carAhead.nav.speed;
								if(nav.speed < 1)
								{
									SetWheelScriplts(false);
								}
							}
						}
					}
					
				}
			}

            if (currentCarHealth > 0 && MainHero._WeaponState > 1)
            {
                // The 15 damage applies only when the aim MainHero chose is the position this car
                // registered, and only at a positive distance. The flag is cleared so only one car
                // takes the strike.
                if (MainHero._IsJabStrikeShootNow && MainHero.AimCoordinate.position3d == lastAimCoordinate.position3d && MainHero.AimCoordinate.distance > 0f)
                {
                    MainHero._IsJabStrikeShootNow = false;
                    SetDamage(15);
                }
            }
            if (_CanBeGanged)
            {
                if (_IsReadyForGanged && !isBike && !isBoatBike && !isMoto)
                {
                    // Thirty seconds after the wreck, a bought car is removed from the scene. Any
                    // other car is restored to full traffic state.
                    if (currentCarHealth <= 0 && timeOutOfCar + 30f < Time.time)
                    {
                        if (isBought)
                        {
                            SetOutOfPurchase();
                        }
                        else
                        {
                            // isAccident is cleared before the call because SetNotReadyForGang
                            // does nothing while it is set.
                            isAccident = false;
                            SetNotReadyForGang();
                            nav.enabled = true;
                            nav.isStopped = false;

                        }
                    }
                    else
                    {
                        if (currentCarHealth > 0 && !isBought)
                        {
                            // With a visible driver, the car drives off when the player is more
                            // than 15 away, or more than 5 away and the IsBehindPoint test with 5
                            // passes. Without a driver, it drives off only beyond 80.
                            if (driver != null && driver.activeSelf)
                            {
                                if ((distance1 > 5f && AutoFillOnRoad.IsBehindPoint(positionPlayer, transform, 5)) || distance1 > 15f)
                                {
                                    isAccident = false;
                                    SetNotReadyForGang();
                                    nav.enabled = true;
                                    nav.isStopped = false;
                                }
                            }
                            else if (distance1 > 80f)
                            {
                                SetNotReadyForGang();
                                isAccident = false;
                                nav.enabled = true;
                                nav.isStopped = false;
                            }
                        }

                    }
                }
            }
            // Police branch, entered when the car is in the shooting zone or danger is 2 or more.
            // It ends with its own mesh switching and returns, skipping the normal driving, sounds
            // and accident recovery below.
            if (_IsPoliceCar)
            {
                if (isInShootingZone || MainHero._DangerPolice >= 2)
                {
                    if (!MainHero._IsCarControll)
                    {
                        if (!_IsPoliceCarStopedBeforePlayer)
                        {
                            // At danger 3 or more the car chases the player at speed 10. Inside 35
                            // units it stops and starts unloading officers.
                            if (currentCarHealth > 0 && MainHero._DangerPolice >= 3)
                            {
                                if (nav.enabled && nav.isActiveAndEnabled)
                                {
                                    nav.isStopped = false;
                                    nav.destination = positionPlayer.position;
                                    nav.speed = 10f;
                                    if (distance1 < 35f)
                                    {
                                        nav.isStopped = true;
                                        _IsPoliceCarStopedBeforePlayer = true;
                                        StartCoroutine(LaunchPoliceManFromCar());

                                    }
                                }
                            }
                            else if (currentCarHealth > 0 && MainHero._DangerPolice >= 2)
                            {
                                // At danger 2 the stop distance shrinks to 15. Farther away the
                                // car goes back to its route and leaves the shooting zone.
                                if (distance1 < 15f && nav.isOnNavMesh)
                                {
                                    nav.isStopped = true;
                                    _IsPoliceCarStopedBeforePlayer = true;
                                    StartCoroutine(LaunchPoliceManFromCar());

                                }
                                else if (currentRoadLine)
                                {
                                    nav.isStopped = false;
                                    nav.destination = points[currentPoint].position;
                                    isInShootingZone = false;
                                }
                            }
                        }
                        else
                        {
                            // Once stopped, the car waits until the player is more than 100 away.
                            // It then recalls its officers and, below danger 3, rejoins its route
                            // at speed 12.
                            if (distance1 > 100)
                            {
                                _IsPoliceCarStopedBeforePlayer = false;
                                LaunchBackPoliceManInCar();
                                if (currentCarHealth > 0 && MainHero._DangerPolice < 3)
                                {
                                    if (currentRoadLine)
                                    {
                                        isInShootingZone = false;
                                        nav.isStopped = false;
                                        nav.destination = points[currentPoint].position;
                                        nav.speed = 12f;
                                    }
                                }
                            }
                        }
                    }
                    else if (currentCarHealth > 0 && MainHero._IsCarControll && !isAccident) //полица едет за игроком по открытой местности
                    {
                        nav.isStopped = false;
                        nav.destination = positionPlayer.position;
                        nav.speed = 12f;
                    }
                    // Same distance rules as the mesh switching in the normal path, repeated here
                    // because this branch returns before reaching it.
                    if (lowPolyMesh != null)
                    {
                        if (distance1 < distanceStartHighMesh)
                        {
                            if (isNowLowPoly || !highPolyMesh.activeSelf)
                            {
                                highPolyMesh.SetActive(true);
                                lowPolyMesh.SetActive(false);
                                isNowLowPoly = false;
                            }
                        }
                        else if (isNowLowPoly)
                        {
                            if (distance1 < distanceStartVisibleMesh)
                            {
                                if (!isVisibleLowPoly)
                                {
                                    if (!isCanBlow || (isCanBlow && currentCarHealth > 0))
                                    {
                                        lowPolyMesh.SetActive(true);
                                        highPolyMesh.SetActive(false);
                                        isNowLowPoly = true;
                                    }
                                    isVisibleLowPoly = true;
                                }
                            }
                            else if (isVisibleLowPoly)
                            {
                                lowPolyMesh.SetActive(false);
                                highPolyMesh.SetActive(false);
                                isNowLowPoly = true;
                                isVisibleLowPoly = false;
                            }
                        }
                        else
                        {
                            if (!isCanBlow || (isCanBlow && currentCarHealth > 0))
                            {
                                lowPolyMesh.SetActive(true);
                                highPolyMesh.SetActive(false);
                            }
                            isNowLowPoly = true;
                        }
                    }
                    time = Time.time;
                    return;
                }
            }
            if (!_IsPoliceCar || (_IsPoliceCar && !isInShootingZone))
            {
                // A car waiting for the player has its agent stopped and then disabled, so physics
                // and the player's own car take over.
                if (_IsReadyForGanged && !isBike && !isBoatBike && !isMoto)
                {
                    if (nav.enabled)
                    {
                        nav.isStopped = true;
                        nav.enabled = false;
                    }
                }
                else
                {
                    // Otherwise the car keeps steering to the current waypoint, but only while it
                    // is healthy, has a road line and is neither waiting at a crossroad nor in an
                    // accident.
                    if (currentCarHealth > 0 && currentRoadLine != null && !IsWaitWhileCrossRoadBusy && !isAccident)
                    {
                        nav.enabled = true;
                        nav.isStopped = false;
                        if(currentPoint < points.GetLength(0))
						{
							nav.destination = points[currentPoint].position;
						}
                        
                    }
                }

                // Slower 0.5 s tick for effects near the player. The distance is refreshed here
                // because the player may have moved since the start of the pass.
                if (time1 + 0.5f < Time.time)
                {
                    time1 = Time.time;
                    distance1 = Vector3.Distance(transform.position, positionPlayer.position);
                    if (distance1 < 20f)
                    {
                        if (currentCarHealth > 0 && !_IsCarForMission && !_IsReadyForGanged && !isTank)
                        {
                            // Horn within 15 units, at most once every 2.5 s. The pass sound plays
                            // within 20 units, at most every 3 s, and only while the player is not
                            // seated in a car.
                            if (distance1 < 15f && timeLastBeep + 2.5f < time1)
                            {
                                carBeep.Play();
                                timeLastBeep = time1;
                            }
                        }
                        if (!isAccident && currentCarHealth > 0 && !_IsCarForMission && !_IsReadyForGanged && !isTank && !MainHero._IsSeatingInCar)
                        {

                            if (timeLastPassPlay + 3f < time1)
                            {
                                carPass.Play();
                                timeLastPassPlay = time1;
                            }

                        }
                        if (!isAccident)
                        {
                            // Wheels spin again only outside 5 units and while the agent has a
                            // positive speed.
                            if (_IsHaveWheel && !_IsReadyForGanged && currentCarHealth > 0 && !isTank && nav.speed > 0)
                            {
                                if (distance1 > 5)
                                {
                                    SetWheelScriplts(true);
                                }
                            }
                        }

                        if (currentCarHealth > 0)
                        {
                            // Shown once per approach: _IsOnRadarShown stops the radar point and
                            // camera from being switched on every tick while the player stays
                            // within 20.
                            if (_CanBeGanged && !MainHero._IsSeatingInCar && !_IsOnRadarShown && !MainHero._IsCarControll)
                            {
                                carRadarPoint.SetActive(true);
                                RadarCarCamera.enabled = true;
                                _IsOnRadarShown = true;
                                if (positionPlayer != null)
                                {
                                    positionPlayer.gameObject.GetComponent<MainHero>().SetRadarCarPoint(true);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Beyond 20 units the wheel scripts are disabled and any radar point this
                        // car showed is hidden.
                        SetWheelScriplts(false);
                        if (_CanBeGanged && _IsOnRadarShown && !MainHero._IsCarControll)
                        {
                            _IsOnRadarShown = false;
                            carRadarPoint.SetActive(false);
                            if (positionPlayer)
                            {
                                try
                                {
                                    positionPlayer.gameObject.GetComponent<MainHero>().SetRadarCarPoint(true);
                                }
                                catch (System.Exception)
                                { }
                            }
                        }
                    }
                    // Every 1.5 s the blocked crossroad is checked again. Once it is free, the car
                    // reserves it, creeps on at speed 6 and leaves the waiting state.
                    if (IsWaitWhileCrossRoadBusy && lastTimeCrossWait + 1.5f < Time.time)
                    {
                        lastTimeCrossWait = Time.time;
                        if (!IsCrossRoadBusy(crossRoad))
                        {
                            GoInCrossRoad(crossRoad);
                            if (nav.isOnNavMesh)
                            {
                                nav.isStopped = false;
                                nav.speed = 6f;
                            }

                            IsWaitWhileCrossRoadBusy = false;
                            IsOnCrossRoad = true;
                        }
                    }
                    // Checked each time the accident wait runs out. A wrecked car only stops. A
                    // living car resumes at a third of its start speed (15 gives 5) only if the
                    // obstacle is more than 15 away and a 3-unit ray ahead is clear. Otherwise the
                    // timer restarts and another full wait follows.
                    if (isAccident && lastTimeAccident + timeWaitInAccident < Time.time && !MainHero._IsSeatingInCar)
                    {
                        if (currentCarHealth <= 0)
                        {
                            if (nav.isActiveAndEnabled)
                            {
                                nav.isStopped = true;
                            }
                            isAccident = false;
                        }
                        else if (Vector3.Distance(positionWayPointInFront.position, transform.position) > 15f && !Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), transform.forward + new Vector3(0, 0.5f, 0), out hitInfo, 3f))
                        {
                            nav.speed = _SpeedNavStart / 3;
                            nav.acceleration = 30f;
                            isAccident = false;
                            SetWheelScriplts(true);
                        }
                        lastTimeAccident = Time.time;
                    }
                }
                // Below distanceStartHighMesh (60) the high-poly mesh shows. From there up to
                // distanceStartVisibleMesh (80) the low-poly mesh shows, and beyond that both are
                // hidden. For example, moving from 50 to 70 swaps to low poly and to 90 hides the
                // car. A blowable wreck keeps its current meshes; only the flags change.
                if (lowPolyMesh != null)
                {
                    if (distance1 < distanceStartHighMesh)
                    {
                        if (isNowLowPoly || !highPolyMesh.activeSelf)
                        {
                            highPolyMesh.SetActive(true);
                            lowPolyMesh.SetActive(false);
                            isNowLowPoly = false;
                        }
                    }
                    else
                    {
                        if (!isNowLowPoly)
                        {
                            if (!isCanBlow || (isCanBlow && currentCarHealth > 0))
                            {
                                lowPolyMesh.SetActive(true);
                                highPolyMesh.SetActive(false);
                                if (carFireNav.activeSelf)
                                {
                                    carFireNav.SetActive(false);
                                }
                            }
                            isNowLowPoly = true;
                        }
                        else
                        {
                            if (distance1 < distanceStartVisibleMesh)
                            {
                                if (!isVisibleLowPoly)
                                {
                                    if (!isCanBlow || (isCanBlow && currentCarHealth > 0))
                                    {
                                        lowPolyMesh.SetActive(true);
                                        highPolyMesh.SetActive(false);
                                        if (carFireNav.activeSelf)
                                        {
                                            carFireNav.SetActive(false);
                                        }
                                        isNowLowPoly = true;
                                    }
                                    isVisibleLowPoly = true;
                                }
                            }
                            else
                            {
                                if (isVisibleLowPoly)
                                {
                                    lowPolyMesh.SetActive(false);
                                    highPolyMesh.SetActive(false);
                                    if (carFireNav.activeSelf)
                                    {
                                        carFireNav.SetActive(false);
                                    }
                                    isNowLowPoly = true;
                                    isVisibleLowPoly = false;
                                }
                            }
                        }
                    }
                }
            }
            time = Time.time;
        }
    }

    /// <summary>
    /// Shared by the following ray, the accident-ahead ray and the trigger logic. Each cast
    /// overwrites it.
    /// </summary>
    RaycastHit hitInfo;
    AutoMove carAhead;
    float time = 0f;
    float time1 = 0f;
    /// <summary>
    /// Last measured distance to the player, also used as the aim distance when this car registers
    /// as a target.
    /// </summary>
    public float distance1 = 0f;
    float timeLastBeep = 0f;
    float timeLastPassPlay = 0f;
    public float timeLastInvisible;
    public float timeArise;
    public float timeLastRemove;

    private void OnTriggerEnter(Collider other)
    {
        // A waypoint counts only if its name matches the current target and its AutoTarget's
        // parent is the current line's object. Any other waypoint is ignored.
        if (other.gameObject.tag == "WayPoint")
        {
            if (!_IsPoliceCar || (!isInShootingZone && _IsPoliceCar))
            {
                if (!_IsCarForMission && currentRoadLine != null && currentPoint < points.GetLength(0) && other.name == points[currentPoint].name)
                {

                    AutoTarget targetObject = other.gameObject.GetComponent<AutoTarget>();
                    if (targetObject && targetObject.transform.parent.gameObject.Equals(currentRoadLine.gameObject))
                    {
                        // Speed markers: a low-speed marker sets 9 before an action point, and an
                        // up-speed marker restores the start speed.
                        if (targetObject._IsLowSpeedBeforeAction)
                        {
                            nav.speed = 9f;
                        }
                        else if (targetObject._IsUpSpeed)
                        {
                            nav.speed = _SpeedNavStart;
                        }
                        // Reaching index 0 of a line while a crossroad is held starts
                        // CrossRoadPass, which releases the reservation half a second later.
                        if (currentPoint == 0 && crossRoad != null)
                        {
                            StartCoroutine(CrossRoadPass());
                        }

                        currentPoint++;
                        // Pitches both meshes to the waypoint's angleCarDrive and keeps their yaw.
                        // The base offset follows the slope: above 6 it drops by 0.22, below -6 it
                        // rises by 0.1, and otherwise it returns to default. For example, an angle
                        // of 10 gives default minus 0.22.
                        highPolyMesh.transform.rotation = Quaternion.Euler(targetObject.angleCarDrive, highPolyMesh.transform.eulerAngles.y, 0);
                        if (lowPolyMesh)
                        {
                            lowPolyMesh.transform.rotation = highPolyMesh.transform.rotation;
                        }
                        if (targetObject.angleCarDrive > 6 && needBadeOffsetOnBridgeAngle)
                        {
                            nav.baseOffset = baseOffsetNavDefault - 0.22f;
                        }
                        else if (targetObject.angleCarDrive < -6 && needBadeOffsetOnBridgeAngle)
                        {
                            nav.baseOffset = baseOffsetNavDefault + 0.1f;
                        }
                        else
                        {
                            nav.baseOffset = baseOffsetNavDefault;
                        }
                        // End of the line: the index wraps to 0 and the preset next line is taken
                        // if there is one, otherwise a random finish line. With no finish lines,
                        // the same points are driven again.
                        if (currentPoint >= points.GetLength(0))
                        {
                            currentPoint = 0;
                            IsOnCrossRoad = true;
                            int countFinishList = currentRoadLine.finishRoadLineList.Count;
                            if (countFinishList > 0)
                            {
                                if(currentNextRoadLine != null)
                                {
                                    currentRoadLine = currentNextRoadLine;
                                    currentNextRoadLine = null;
                                }
                                else
                                {
                                    currentRoadLine = currentRoadLine.finishRoadLineList[Random.Range(0, countFinishList)];
                                }
                                points = currentRoadLine.pointList;
                            }
                            // The front wheels aim at the first point of the new line.
                            TurnWheels(points[currentPoint], true);
                            // The crossroad belongs to the last waypoint of the line. If another
                            // car holds it, this car brakes hard to speed 0 and Update polls it.
                            // Otherwise the car reserves it and drives straight through.
                            if (IsCrossRoadBusy(targetObject.CrossRoadObject))
                            {
                                crossRoad = targetObject.CrossRoadObject;
                                IsWaitWhileCrossRoadBusy = true;
                                lastTimeCrossWait = Time.time;
                                nav.acceleration = 2000;
                                nav.speed = 0;
                                nav.isStopped = true;
                                SetWheelScriplts(false);
                                timeWaitInAccident = 3f;
                                lastTimeAccident = Time.time;

                            }
                            else
                            {
                                GoInCrossRoad(targetObject.CrossRoadObject);
                                crossRoad = targetObject.CrossRoadObject;

                            }

                        }
                        else
                        {
                            TurnWheels(null, true);
                        }
                        _DirectionMoving = currentRoadLine._DirectionMoving;
                        return;
                    }
                    return;
                }

            }
        }
        // Contact with the player, unless the player is in a tank: the agent gets a huge negative
        // speed and is then disabled, which freezes the car and remembers the player as the
        // obstacle to clear.
        if (!isAccident && other.gameObject.tag == "Player" && !AutoMainShoufer.isInTankNow)
        {
            lastTimeAccident = Time.time;
            isAccident = true;
            nav.acceleration = 5000f;
            nav.speed = -100f;
            nav.enabled = false;
            SetWheelScriplts(false);
            positionWayPointInFront = other.gameObject.transform;
            if (MainHero._IsCarControll)
            {

                // A collider's ToString includes its type, so this matches a CapsuleCollider. The
                // damage goes to the player's current car through SetDamageByOtherCar, not to this
                // one.
                if (other.ToString().Contains("Capsule"))
                {
                    StartCoroutine(SetDamageByOtherCar(other, 10, false, true));

                }
                else if (_IsPoliceCar && isInShootingZone)
                {
                    // Police in the shooting zone ram the player's car from behind for 30 damage.
                    nav.acceleration = 10f;
                    StartCoroutine(SetDamageByOtherCar(other, 30, true, true));

                }
                else
                {
                    isAccident = true;
                    timeWaitInAccident = 2f;
                    lastTimeAccident = Time.time;
                }
            }
            else
            {
                if (!_IsCarForMission && !isTank)
                {
                    carStop.Play();
                }
            }
            // Player on foot against a capsule: a gangable car becomes ready and registers itself
            // with MainHero unless the player is already seated. Otherwise the player is pushed
            // forward and gets the crash reaction.
            if (!MainHero._IsCarControll && other.ToString().Contains("Capsule"))
            {
                if (_CanBeGanged)
                {
                    _IsReadyForGanged = true;
                    if (!MainHero._IsSeatingInCar)
                    {
                        other.gameObject.GetComponent<MainHero>()._CarGangedForDrive = _CarForDrive;
                        other.gameObject.GetComponent<MainHero>()._CarGangedNav = gameObject;
                    }
                }
                else
                {
                    other.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 100, ForceMode.Acceleration);
                    GameObject.Find("MainPlayer").GetComponent<MainHero>().CrashPeopleWithAuto();
                    if (gameObject.activeInHierarchy)
                    {
                        timeWaitInAccident = 7f;
                        lastTimeAccident = Time.time;
                    }
                }
            }
            else
            {
                if (MainHero.IsOnBike)
                {
                    GameObject.Find("MainPlayer").GetComponent<MainHero>().CrashPeopleWithAuto();
                }
                // Any other player contact gives a 7 s pause. A player on a bike also gets the
                // crash reaction.
                timeWaitInAccident = 7f;
                lastTimeAccident = Time.time;
            }
        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("Car") && nav.speed > 0)
        {

            AutoMove otherCar = other.gameObject.GetComponent<AutoMove>();
            // Normal cars stop with a strong backward push. A tank puts the other car into a 5 s
            // accident. Hitting a car already in an accident waits 5 s, and otherwise 2 s.
            if (!otherCar.isBike && !otherCar.isMoto && !isBought)
            {
                if (nav.enabled)
                {
                    nav.isStopped = true;
                }
                lastTimeAccident = Time.time;
                isAccident = true;
                nav.acceleration = 5000f;
                nav.speed = -100f;
                nav.enabled = false;
                SetWheelScriplts(false);
                GetComponent<Rigidbody>().AddForce(transform.forward * -10000000, ForceMode.Acceleration);
                if (isTank)
                {
                    otherCar.timeWaitInAccident = 5f;
                    otherCar.isAccident = true;

                }
                else if (otherCar.isAccident)
                {
                    timeWaitInAccident = 5f;
                }
                else
                {
                    timeWaitInAccident = 2f;
                }
                lastTimeAccident = Time.time;
                positionWayPointInFront = other.gameObject.transform;

            }
            else
            {
                // A bike or moto, or any hit from a bought car, is moved 1.5 units to this car's
                // right and aligned with it instead of causing an accident.
                otherCar.transform.position += transform.right * 1.5f;
                otherCar.transform.rotation = transform.rotation;
            }
        }
        else
        {
            // A player bullet touching a visible, high-poly, healthy car during the aim search
            // registers this car as a target. lastAimCoordinate keeps the entry for the jab-strike
            // check in Update.
            if (!isNowLowPoly && MainHero._IsFindingAimForShoot)
            {
                if (MainHero._IsFindingAimForShoot || MainHero._IsJabStrikeShootNow)
                {
                    if (currentCarHealth > 0)
                    {
                        if (other.gameObject.tag == "BulletPlayer")
                        {
                            if (GetComponentInChildren<Renderer>().isVisible)
                            {
                                lastAimCoordinate = new GoalAway(transform.position, distance1, false, false);
                                MainHero.AimCoordinateList.Add(lastAimCoordinate);
                            }
                        }
                    }
                }
            }
            // Player in a tank against a blowable car: a side trigger always stops the car for 5
            // s, and the front trigger does so only when the IsBehindPoint test with 13.75 fails.
            if (MainHero._IsCarControll && AutoMainShoufer.isInTankNow && isCanBlow)
            {
                if (!isAccident)
                {
                    if (other.gameObject.tag == "TankTrigger")
                    {
                        bool isContinue = true;
                        if (other.gameObject.name.Contains("LeftTrigger") || other.gameObject.name.Contains("RightTrigger")) { isContinue = false; }
                        if ((isContinue && !AutoFillOnRoad.IsBehindPoint(other.transform, transform, 13.75f)) || !isContinue)
                        {
                            lastTimeAccident = Time.time;
                            isAccident = true;
                            nav.speed = 0;
                            SetWheelScriplts(false);
                            nav.acceleration = 10000f;
                            isAccident = true;
                            timeWaitInAccident = 5f;
                            lastTimeAccident = Time.time;
                            positionWayPointInFront = other.gameObject.transform;
                        }
                    }
                }
                if (other.gameObject.tag == "Player")
                {
                    // SetDamage clamps health to -1, so a wreck never passes this check, while a
                    // car at any positive health gets the tank accident.
                    if (currentCarHealth >= 0)
                    {
                        StartCoroutine(GetComponent<AutoBoom>().GetAccidentWithTank(other.gameObject.GetComponent<Rigidbody>()));
                        positionWayPointInFront = other.gameObject.transform;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when the value equals the cached one, so repeated calls from Update stay cheap.
    /// Otherwise it sets every AutoTurnBottom's enabled flag.
    /// </summary>
    void SetWheelScriplts(bool value)
    {
        if (_IsHaveWheel)
        {
            if (isWheelsStopped != value)
            {
                isWheelsStopped = value;
                foreach (AutoTurnBottom wheel in wheels)
                {
                    wheel.enabled = value;
                }
            }
        }
    }

    /// <summary>
    /// Waits one second, then places each living officer alternately 1.5 units right and left on
    /// world X, with a 0.7 s gap after every slot, dead or alive. Three living officers land at
    /// +1.5, -1.5, +1.5.
    /// </summary>
    public IEnumerator LaunchPoliceManFromCar() //высылаем ментов из машины через определеное время
    {
        float dist = 0f;
        yield return new WaitForSeconds(1f);
        CopMove._IsPoliceLaunchedFromCar = true;
        foreach (GameObject policeObj in policeManInCar)
        {
            CopMove policeMan = policeObj.GetComponent<CopMove>();

            if (!policeMan.isDead)
            {
                if (dist == 1.5f)
                {
                    dist = -1.5f;
                }
                else
                {
                    dist = 1.5f;
                }
                policeObj.transform.position = transform.position + new Vector3(dist, 0, 0);
                policeObj.SetActive(true);
            }
            yield return new WaitForSeconds(0.7f);
        }
    }

    /// <summary>
    /// Resets each officer's state, hides them all and clears the global launch flag, so a later
    /// stop can launch them again. policeManInCar must be set.
    /// </summary>
    public void LaunchBackPoliceManInCar()
    {
        foreach (GameObject policeObj in policeManInCar)
        {
            CopMove policeMan = policeObj.GetComponent<CopMove>();
            policeMan.isDead = false;
            policeMan.isReadyShoot = false;
            policeMan.isReadyArrest = false;
            policeMan.lastTimeFreezSay = 0f;
            policeMan.isArrestAudioPlayed = false;
            policeObj.SetActive(false);
        }
        CopMove._IsPoliceLaunchedFromCar = false;
        _IsPoliceCarStopedBeforePlayer = false;
    }

    /// <summary>
    /// Health 100 hit by 15 gives 85 and intact meshes, 60 shows stage 1 and 30 shows stage 2. At 0
    /// or less, health becomes -1, fire shows, the agent stops and the 30 s wreck timer starts.
    /// Stage swapping needs every carMesh field set whenever carMeshDrive is.
    /// </summary>
    public void SetDamage(int damage)
    {
        currentCarHealth -= damage;
        if (currentCarHealth <= 0)
        {
            currentCarHealth = -1;
            if (carFireNav != null)
            {
                carFireNav.SetActive(true);
            }
            timeOutOfCar = Time.time;
            if (nav.isActiveAndEnabled)
            {
                nav.isStopped = true;
            }
        }
        else if (currentCarHealth < 35)
        {
            if (carMeshDrive != null)
            {
                carMeshDrive.SetActive(false);
                carMesh1Drive.SetActive(false);
                carMesh2Drive.SetActive(true);
                carMeshNav.SetActive(false);
                carMesh1Nav.SetActive(false);
                carMesh2Nav.SetActive(true);
            }
            if (carFireNav != null)
            {
                carFireNav.SetActive(false);
            }
        }
        else if (currentCarHealth < 75)
        {
            if (carMeshDrive != null)
            {
                carMeshDrive.SetActive(false);
                carMesh1Drive.SetActive(true);
                carMesh2Drive.SetActive(false);
                carMeshNav.SetActive(false);
                carMesh1Nav.SetActive(true);
                carMesh2Nav.SetActive(false);
            }
            if (carFireNav != null)
            {
                carFireNav.SetActive(false);
            }
        }
        else
        {
            if (carMeshDrive != null)
            {
                carMeshDrive.SetActive(true);
                carMesh1Drive.SetActive(false);
                carMesh2Drive.SetActive(false);
                carMeshNav.SetActive(true);
                carMesh1Nav.SetActive(false);
                carMesh2Nav.SetActive(false);
            }
            if (carFireNav != null)
            {
                carFireNav.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Damages the player's current car (_CarGangedNav), not this one. With an impulse, the camera
    /// follow distance and height grow 1.5 times and wall detection is off for 0.5 s; they are then
    /// divided back.
    /// </summary>
    public IEnumerator SetDamageByOtherCar(Collider other, int damage, bool isFromBack, bool needImpuls)
    {
        MainHero playerS = GameObject.Find("MainPlayer").GetComponent<MainHero>();
        playerS._CarGangedNav.GetComponent<AutoMove>().SetDamage(damage);
        if (needImpuls)
        {
            playerS.joystickCarScript.enableWallDetection = false;
            playerS.joystickCarScript.followDistance *= 1.5f;
            playerS.joystickCarScript.followHeight *= 1.5f;
            if (damage > 0)
            {
                // A hit from behind pushes the player's car forward 50000. A frontal hit pushes it
                // 5000, and this car is pushed along the other's forward with drag lowered to 0.1
                // for 0.5 s, then restored to 200.
                if (isFromBack)
                {
                    carStrike.Play();
                    other.gameObject.GetComponentInParent<Rigidbody>().AddForce(transform.forward * 50000, ForceMode.Acceleration);
                }
                else
                {
                    carStrike.Play();
                    other.gameObject.GetComponentInParent<Rigidbody>().AddForce(transform.forward * 5000f, ForceMode.Acceleration);
                    GetComponent<Rigidbody>().drag = 0.1f;
                    GetComponent<Rigidbody>().AddForce(other.transform.forward * 5000f, ForceMode.Acceleration);
                    yield return new WaitForSeconds(0.5f);
                    GetComponent<Rigidbody>().drag = 200;
                }
            }
            yield return new WaitForSeconds(0.5f);
            playerS.joystickCarScript.followDistance /= 1.5f;
            playerS.joystickCarScript.followHeight /= 1.5f;
            playerS.joystickCarScript.enableWallDetection = true;
        }
        // If that hit wrecked the player's car while the player still controls it, ClickAuto is
        // called and the blow sound plays.
        if (playerS._CarGangedNav.GetComponent<AutoMove>().currentCarHealth <= 0 && MainHero._IsCarControll)
        {
            playerS.ClickAuto();
            carBlow.Play();
        }
        yield return null;
    }

    public void SetNotReadyForGang()
    {
        // Does nothing during an accident, so callers must clear isAccident first.
        if (isAccident)
        {
            return;
        }
        _IsReadyForGanged = false;
        if (IsOnCrossRoad)
        {
            // Speed 10 on a crossroad and the start speed elsewhere, with acceleration 150,
            // undoing the extreme values set during accidents and waits.
            nav.speed = 10f;
        }
        else
        {
            nav.speed = _SpeedNavStart;
        }
        nav.acceleration = 150f;

        currentCarHealth = 100;
        // The mesh reset is guarded by carMesh1Nav, yet it also touches carFireNav and the other
        // stage meshes, so those must be assigned together.
        if (carMesh1Nav != null)
        {
            carFireNav.SetActive(false);
            carMesh1Nav.SetActive(false);
            carMesh1Drive.SetActive(false);
            carMesh2Nav.SetActive(false);
            carMesh2Drive.SetActive(false);
            carMeshNav.SetActive(true);
            carMeshDrive.SetActive(true);
        }
        TurnWheels(null, false);

        // Marking the car as high-poly and visible makes the next Update re-run the distance rules
        // and show the correct mesh.
        isNowLowPoly = false;
        isVisibleLowPoly = true;

        if (driver != null && secondDriver != null)
        {
            driver.SetActive(true);
            secondDriver.SetActive(true);
            secondDriver.transform.localPosition = positionDriver;
            secondDriver.transform.localRotation = rotationDriver;
            secondDriver.GetComponent<Animator>().SetTrigger("Drive");
        }
        if (_CanBeGanged)
        {
			if(!isBike && !isBoatBike)
			{
				_IsOnRadarShown = false;
				// The drivable car's fuel is reset to 0.75 each time the car rejoins traffic.
				_CarForDrive.GetComponent<AutoMainShoufer>()._fuelQuantity = 0.75f;
			}
            
        }

        IsWaitWhileCrossRoadBusy = false;
        crossRoad = null;
        if (isCanBlow)
        {
            GetComponent<AutoBoom>().BackFromBlow();
        }
    }

    public void SetOutOfPurchase()
    {
        // Removes the whole parent vehicle and deletes it from the shop list. _VehicleList is
        // indexed by boughtVehicleID - 1, so bought IDs start at 1.
        gameObject.transform.parent.gameObject.SetActive(false);
        VehicleShopScript.DeleteVehicleFromScene(boughtVehicleID);
        currentCarHealth = VehicleShopScript._VehicleList[boughtVehicleID - 1].startHealth;
    }

    /// <summary>
    /// Puts the car on a line near the player. The search starts at index 1 and takes the point
    /// before the first one within 80 of the player, but never lower than 1. If no point is close,
    /// currentPoint keeps its old value, at most this line's last point.
    /// </summary>
    public void SetCarOnRoadLine(StrightA roadLineScript, StrightA nextStrightA)
    {
        // A null line does nothing. Otherwise the car is reset to a healthy, ungangged traffic
        // state before it is placed.
        if (roadLineScript)
        {
            isCarInWater = false;
            GetComponent<BoxCollider>().enabled = true;
            enabled = true;
            GetComponent<Rigidbody>().drag = 200;
            SetNotReadyForGang(); //ungang car is route

            if (_CanBeGanged)
            {
                // Tank status comes from the drivable car, and fuel below 0.75 is raised to 0.75.
                isTank = _CarForDrive.GetComponent<AutoMainShoufer>().isTank;
                if (_CarForDrive.GetComponent<AutoMainShoufer>()._fuelQuantity < 0.75f)
                {
                    _CarForDrive.GetComponent<AutoMainShoufer>()._fuelQuantity = 0.75f;
                }
            }

            currentCarHealth = 100;
            // The agent is off while the transform is moved to the waypoint and is switched back
            // on afterwards, so it starts from the new position.
            nav.enabled = false; //set new points
            currentRoadLine = roadLineScript;
            currentNextRoadLine = nextStrightA;
            points = roadLineScript.pointList;
            _DirectionMoving = currentRoadLine._DirectionMoving;
            for (int i = 1; i < points.GetLength(0); i++)
            {
                if (Vector3.Distance(points[i].position, positionPlayer.position) <= distanceStartVisibleMesh)
                {
                    if (i > 1)
                    {
                        currentPoint = i - 1;
                    }
                    else
                    {
                        currentPoint = 1;
                    }
                    break;
                }
            }

            // A stale index from a longer previous line is clamped. For example, an old index of
            // 12 on an 8-point line becomes 7.
            if (currentPoint < points.GetLength(0))
            {
                transform.position = points[currentPoint].position;
            }
            else
            {
                currentPoint = points.GetLength(0) - 1;
                transform.position = points[currentPoint].position;
            }
            nav.enabled = true;
            gameObject.SetActive(true);
            IsWaitWhileCrossRoadBusy = false;
            crossRoad = null;
            // Faces the next waypoint, or the player when placed on the last one.
            if (currentPoint + 1 < points.GetLength(0))
            {
                transform.LookAt(points[currentPoint + 1]);
            }
            else
            {
                transform.LookAt(positionPlayer);
            }
            if (nav.isActiveAndEnabled)
            {
                nav.isStopped = false;
            }
            else
            {
                nav.enabled = true;
                nav.isStopped = false;
            }
            // Lines with five or fewer points are driven at 9 instead of the start speed.
            if (currentRoadLine.pointList.GetLength(0) > 5)
            {
                nav.speed = _SpeedNavStart;
            }
            else
            {
                nav.speed = 9f;
            }
        }
    }

    /// <summary>
    /// Taken from the low-poly mesh in Start. Renderer.isVisible is true when any camera renders
    /// it, so it says nothing about the high-poly mesh.
    /// </summary>
    MeshRenderer lowMeshRenderer;
    public bool IsVisibleCarInCamera()
    {
        if (lowMeshRenderer && lowMeshRenderer.isVisible)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shared by every car. Each reservation adds one entry, so the same crossroad can appear
    /// several times. LayerCar is the mask for the following ray, and at 0 that ray hits nothing.
    /// </summary>
    public static List<StrightA> CrossRoadBusy = new List<StrightA>();
    public static int LayerCar = 0;
    /// <summary>
    /// Stamps the crossroad with this car's _ID and records it. The last car to stamp a crossroad
    /// is its owner. A null crossroad is ignored.
    /// </summary>
    public void GoInCrossRoad(StrightA crossRoadObject)
    {
        if (crossRoadObject != null)
        {
            crossRoadObject.carIDOnCrossRoad = _ID;
            CrossRoadBusy.Add(crossRoadObject);

        }
    }
    public void GoOutCrossRoad()
    {
        // Walks backwards so that RemoveAt does not skip the next entry. Entries whose crossroad
        // was later stamped by another car are left in place.
        for (int i = CrossRoadBusy.Count - 1; i >= 0; i--)
        {
            if (CrossRoadBusy[i].carIDOnCrossRoad == _ID)
            {
                CrossRoadBusy.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Busy only when the list holds a crossroad with the same _ID that is stamped by another car.
    /// A destroyed entry or a null argument ends the search with false, so a null crossroad never
    /// blocks.
    /// </summary>
    public bool IsCrossRoadBusy(StrightA crossRoadObject)
    {
        foreach (StrightA item in CrossRoadBusy)
        {
            if (!item || !crossRoadObject)
            {
                return false;
            }
            if (item._ID == crossRoadObject._ID)
            {
                if (_ID != crossRoadObject.carIDOnCrossRoad)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The half-second delay lets the car clear the junction before the reservation is released and
    /// the crossroad flags reset.
    /// </summary>
    public IEnumerator CrossRoadPass()
    {
        yield return new WaitForSeconds(0.5f);
        IsOnCrossRoad = false;
        if (crossRoad != null)
        {
            GoOutCrossRoad();
            crossRoad = null;
        }
        IsWaitWhileCrossRoadBusy = false;
    }

    /// <summary>
    /// Acts only when there are exactly four wheel scripts. Front wheels look at the given point,
    /// or with none are turned back to angle 0, optionally with a delay.
    /// </summary>
    void TurnWheels(Transform watchPoint, bool withDelay)
    {
        if (_IsHaveWheel)
        {
            if (wheels != null && wheels.GetLength(0) == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (wheels[i]._IsFrontWheel)
                    {
                        if (watchPoint)
                        {
                            wheels[i].transform.LookAt(watchPoint);
                        }
                        else
                        {
                            wheels[i].TurnLeftRightWheel(0, withDelay);
                        }
                    }
                }
            }
        }
    }
	
	//is have mesh on this point
    public bool IsOnMeshArrise(Vector3 targetPos)
    {
        NavMeshHit hit = new NavMeshHit();
        // NavMeshAgent.Raycast traces along the navmesh from the agent to targetPos. It returns
        // true when an edge blocks the straight path and false when the point is reachable in a
        // line.
        return nav.Raycast(targetPos, out hit);
    }
}
