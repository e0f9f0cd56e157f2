/*
 * Simulates one pedestrian: a numeric state picked from the player's distance, weapon and vehicle
 * status and this person's own arming is turned into Animator triggers and NavMeshAgent
 * destinations. Update reruns that decision about every 0.15 s, and SetCurrentAnimation applies
 * the state every 0.08 s. OnTriggerEnter receives hits from the player's fists, bullets, running
 * body and tank, and sends them through damage coroutines into TakeDead and SetDead, and later
 * into RestartFromDeadToLife. Static fields shared by every instance carry a common alarm
 * (needRun), the last strike's details and the list of live targets, which OnEnable and OnDisable
 * keep up to date. Walking follows the Transform points of a StrightA line, advanced by WayPoint
 * triggers, and SetOnRoadLine places a person on a line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

/// <summary>
/// CurrentState values as handled here: 0 idle, 1 walk the route, 2 run, 3 fight or aim stance, 4
/// phone talk, 5 strike or shot in progress, 6 dying, 7 lying dead, 8 stunned, 9, 10, 13 and 15
/// group idle animations, and 777 a transient value used while standing back up.
/// </summary>
public class PopulationMove : MonoBehaviour {
    //нахождение на дорогах - several types

    [HideInInspector]
    public int _ID;

    /// <summary>
    /// Fetched in Start; SetCurrentAnimation returns at once while it is null, so no animation runs
    /// before Start.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// Fetched in Start, or earlier by SetOnRoadLine when that runs first; AccidentByCar and
    /// TakeDamageFromBlow disable it, and states 1 and 2 enable it again.
    /// </summary>
    private NavMeshAgent nav;
    /// <summary>
    /// Must be assigned: every decision, escape choice and route placement reads its position, and
    /// police-level changes call GetComponent&lt;MainHero&gt;() on its GameObject.
    /// </summary>
    public Transform destinationPlayer;

    public int CurrentState = 0;
    /// <summary>
    /// Copied into startHealth in Start and restored on revival; a value below -200 marks a kill by
    /// aimed shot, which changes how far away the player must be before the body revives.
    /// </summary>
    public int currentHealth = 100;
    public bool canFight = true;
    public bool isMale = true;
    /// <summary>
    /// Becomes false when both meshes are hidden beyond distanceStartVisibleMesh, so the low mesh
    /// can be shown again on return into that band.
    /// </summary>
    public bool isVisibleLowPoly = true;

    /// <summary>
    /// Optional; when present it is disabled in Start and enabled only for the 0.25 s hit window in
    /// SetJab and SetKnifeStrike, which both need it to exist.
    /// </summary>
    private SphereCollider jabSphereCollider;
    /// <summary>
    /// Disabled on death so the body no longer blocks or collides, and enabled again on revival.
    /// </summary>
    private BoxCollider bodyBoxCollider;
    /// <summary>
    /// First ParticleSystem found in the children in Start; it plays on head-strike deaths.
    /// </summary>
    private ParticleSystem bloodParticleSystem;

    public GameObject[] lineList;

    /// <summary>
    /// Route waypoints. Start fills it from GetComponentsInChildren&lt;Transform&gt;() of
    /// currentLine, which also returns the line's own Transform; later route changes and
    /// SetOnRoadLine use the line's pointList instead.
    /// </summary>
    private Transform[] points;
    /// <summary>
    /// Only element 0 is read, by GetPointForEscape for sidewalk people.
    /// </summary>
    public Transform[] pointsForEscape;
    /// <summary>
    /// Index into points of the waypoint being walked to; it wraps or moves to another line in
    /// OnTriggerEnter.
    /// </summary>
    public int currentPoint = 0;

    /// <summary>
    /// The line being walked; currentNextLine, when set, is taken once the end of this line is
    /// reached and is then cleared, after which a random finish line is picked.
    /// </summary>
    public StrightA currentLine;
    public StrightA currentNextLine;

    //если полицейский без оружия - нужно создать сфере колайдер
    public bool isPoliceMan = false;
    public bool isGangster = false;

    /// <summary>
    /// Route walkers fall back to state 1 instead of startAnimationState when calm, and escape
    /// along road lines rather than to pointsForEscape.
    /// </summary>
    public bool isInTraffic = false;

    /// <summary>
    /// When not in traffic and above 0, Start uses it as the initial state, and it is the calm
    /// fallback state in every branch of the decision.
    /// </summary>
    public int startAnimationState = 1;
    /// <summary>
    /// Only the value 11 has an effect: gangster idle then plays Yelling instead of Talk1.
    /// </summary>
    public int defaultIdleAnimationState = 3;

    [HideInInspector]
    public int _ZoneNumber;
    [HideInInspector]
    public bool isInShootingZone = false;
    /// <summary>
    /// Shown when the person dies and hidden again on revival or when disabled while dead.
    /// </summary>
    public GameObject moneyPack;

    /// <summary>
    /// The AudioSources below are taken by index from this GameObject in Start: 0 serves both
    /// strike and shot, 1 and 2 pain, 3 insult, 4 help if present, and 5 only for armed people.
    /// </summary>
    private AudioSource strikeAudio;
    private AudioSource painAudio;
    private AudioSource pain2Audio;
    private AudioSource insultAudio;
    public AudioClip[] insultAudioList;
    private AudioSource helpAudio;
    
    private AudioSource shootAudio;
    private AudioSource notMoveAudio;

    /// <summary>
    /// Deaths counted across all persons; every third one sets the police level to 2 in SetDead and
    /// resets the count.
    /// </summary>
    public static int _CountStrikedByHandMan = 0;

    /// <summary>
    /// Level-of-detail bands: closer than 55 m the high mesh shows; between 55 and 57 m the low
    /// mesh shows; farther out, both meshes are hidden unless the player is seated in a car.
    /// </summary>
    public static float distanceStartHighMesh = 55;
    public static float distanceStartVisibleMesh = 57; //то что можно рассмотреть в зеркале заднего вида

    /// <summary>
    /// Shared alarm raised by any death, tank contact or blow; while set, nearby unarmed people
    /// flee and armed ones chase. Each Start resets it to false.
    /// </summary>
    public static bool needRun = false;
    public static float distanceStartRunAway = 10;
    
    /// <summary>
    /// Set once this person has started fleeing or chasing; it keeps state 2 until the alarm clears
    /// or the person disarms.
    /// </summary>
    public bool _IsRunAway = false;
    private int startHealth = 10;

    public GameObject highPolyMesh;
    public GameObject lowPolyMesh;
    public bool isNowLowPoly = false;
    /// <summary>
    /// Agent speed read in Start; walking uses it unchanged, and running multiplies it by 1.75 for
    /// gunmen or 3 for others.
    /// </summary>
    float speedCurrent;

    public GameObject knife;
    public GameObject pistol;
    public GameObject machineGun;
    /// <summary>
    /// Muzzle flash shown for 0.05 s per machine-gun shot with a random roll and scale.
    /// </summary>
    public GameObject machineGunMuzzle;

    /// <summary>
    /// A single reused projectile; SetShoot launches it and then moves it back to bulletPosition
    /// and hides it again.
    /// </summary>
    public GameObject bullet;
    /// <summary>
    /// Muzzle transform: the start point and direction of the building raycast and the spot the
    /// bullet is reset to.
    /// </summary>
    public GameObject bulletPosition;
    private bool isWallBeforeBullet = false;

    /// <summary>
    /// The magazine pickup is shown on death only when this count is above zero.
    /// </summary>
    public int bulletsMagCount = 0;
    public GameObject bulletMag;
    public GameObject pistolForTake;
    public GameObject machineGunForTake;
    public GameObject batForTake;

    public bool isHaveBite = false;
    public bool isHavePistol = false;
    public bool isHaveMachineGun = false;
    public bool isPistolReady = false;
    public bool isHaveKnife = false;

    public bool isWaitingBeforeMove = false;

    /// <summary>
    /// Hostile-mode flags: once set, the person aims or holds a knife and chases the player instead
    /// of fleeing or idling; they are cleared on revival or by
    /// SetGangsterNotReadyForAttackPlayerAfterKnockout.
    /// </summary>
    public bool isReadyShoot = false;
    public bool isReadyKnife = false;
    
    public static bool _IsStartShootingTrigger = false;
    public static bool _IsStartCatch = false;

    private Rigidbody rigid;

    /// <summary>
    /// Throttle timestamps for the 0.08 s animation refresh and the 0.15 s decision in Update.
    /// </summary>
    private float timeLastAnimation = 0f;
    private float timeLastDecision = 0f;
    /// <summary>
    /// Cached distance to the player, refreshed at each decision; SetCurrentAnimation and the
    /// strike coroutines read this cached value.
    /// </summary>
    public float distance = 0f;

    /// <summary>
    /// Cheap movement signature (x + z of the player's position): the person turns to face the
    /// player only when it differs from the last decision, and 0 is treated as not yet measured.
    /// </summary>
    private float mainPlayerLastPosition = 0f;
    private float mainPlayerCurrentPosition = 0f;

    /// <summary>
    /// Direction along the route: true advances currentPoint, false walks it backwards toward the
    /// line's start.
    /// </summary>
    private bool isFronGo = true;

    private RaycastHit hitInfo;

    /// <summary>
    /// Time of the last counted waypoint trigger; the stuck-on-waypoint check in Update waits 1.5 s
    /// after it.
    /// </summary>
    private float lastTimeWayPointEnter = 0;

    public bool isTalking = false;
    public bool isNaked = false;

    public bool isDead = false;

    /// <summary>
    /// Set by SetDead; revival in state 7 may happen 20 s later.
    /// </summary>
    private float timeDead;
    /// <summary>
    /// The aim candidate this person last registered; a shot kills only when MainHero.AimCoordinate
    /// holds the same position.
    /// </summary>
    private GoalAway lastAimCoordinate = new GoalAway();

    private float lastTimeInsult; //звук оскорбления

    /// <summary>
    /// Range for opening fire; 1.5 times it bounds the aim stance, 3 times it bounds disarming, and
    /// it also scales the bullet force in SetShoot.
    /// </summary>
    public float distanceStartShoot = 25;
    public float timeWaitTalkInIdleForGangster = 4;
    /// <summary>
    /// Start time of the last idle or group animation, shared by every idle state; 0 means none has
    /// played yet, which lets the first trigger fire at once.
    /// </summary>
    private float lastTimeStartAnimation;
    public static bool _IsHeadStrike = true; //при ударе от бокса наносит удар по голове

    /// <summary>
    /// Set by SetJab (0 or 10) and SetKnifeStrike (30) just before the hit window; shared by all
    /// persons.
    /// </summary>
    public static int _WeaponStrike = 0; //питык 10 //нож30
    public static int _StrikePower = 0;

    /// <summary>
    /// In group idle states, isMainState alternates between the first and the second trigger;
    /// isMainIdleState alternates gangster idle between Idle and Yelling or Talk1.
    /// </summary>
    private bool isMainState = false;
    private bool isMainIdleState = false;
    /// <summary>
    /// Every living, enabled person; entries are added by AddToAim and removed on death or disable.
    /// </summary>
    public static List<PopulationMove> _listPersonActive = new List<PopulationMove>();

    /// <summary>
    /// Null when there is no lowPolyMesh, and IsVisibleCarInCamera then returns false.
    /// </summary>
    private MeshRenderer lowMeshRenderer;//меш рендерер для видимости можно ли рассмотреть машину в зеркале заднего вида

    public float timeLastInvisible = 0;
    public float timeArise = 0;
    public float timeLastRemove = 0;

    void OnEnable() {
       // Re-registers as a target whenever the component or GameObject is enabled; AddToAim itself
       // skips people with no health left.
       AddToAim();
    }

    void OnDisable() {
       RemoveFromAim();
        // Disabling while dying or lying dead resets the person to a living, calm state, so the
        // next enable starts clean instead of waiting for RestartFromDeadToLife.
        if (CurrentState == 6 || CurrentState == 7) {
            isDead = false;
            currentHealth = startHealth;
            bloodParticleSystem.Stop();
            rigid.isKinematic = false;
            bodyBoxCollider.enabled = true;
            if (isTalking) {
                CurrentState = 4;
            } else {
                CurrentState = 1;
            }
            if (moneyPack != null) {
                moneyPack.SetActive(false);
            }

            // Dropped weapons go back into the hand only if they were dropped, which activeSelf on
            // the pickup shows.
            if (pistolForTake != null && isHavePistol && pistolForTake.activeSelf) {
                pistolForTake.SetActive(false);
                pistol.SetActive(true);
            }
            if (machineGunForTake != null && isHaveMachineGun && machineGunForTake.activeSelf) {
                machineGunForTake.SetActive(false);
                machineGun.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Linear scan comparing hash codes so repeated enables do not add this person twice; people
    /// with health of 0 or less are never added.
    /// </summary>
    void AddToAim() {
        bool isContain = false;
        foreach (PopulationMove populationMove in _listPersonActive) {
            if (populationMove.GetHashCode() == GetHashCode()) {
                isContain = true;
                break;
            }
        }

        if (!isContain && currentHealth > 0) {
            _listPersonActive.Add(this);
        }
    }

    /// <summary>
    /// Scans from the end and removes only the first match found, which is enough because AddToAim
    /// prevents duplicates.
    /// </summary>
    void RemoveFromAim() {
        for (int i = _listPersonActive.Count - 1; i >= 0; i--) {
            if (_listPersonActive[i].GetHashCode() == GetHashCode()) {
                _listPersonActive.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Resets the shared alarm, caches components and hides all weapons and pickups before choosing
    /// the initial state and applying it.
    /// </summary>
    void Start() {
        rigid = GetComponent<Rigidbody>();

        _IsRunAway = false;
        if (isTalking) {
            CurrentState = 4;
        } else {
            CurrentState = 1;
        }

        // Every person that starts clears the alarm shared by all instances.
        needRun = false;

        // Whatever health the Inspector set becomes the value restored on revival and by
        // SetOnRoadLine.
        startHealth = currentHealth;

        anim = GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
        speedCurrent = nav.speed;

        // The magazine stays hidden until TakeDead or TakeDamageFromBlow shows it.
        if (bulletMag != null && bulletsMagCount > 0) {
            bulletMag.SetActive(false);
        }
        if (pistolForTake != null) {
            pistolForTake.SetActive(false);
        }
        if (batForTake != null) {
            batForTake.SetActive(false);
        }
        if (pistol != null) {
            pistol.SetActive(false);
        }
        if (bullet != null) {
            bullet.SetActive(false);
        }
        if (knife != null) {
            knife.SetActive(false);
        }

        // The strike collider is optional here, but SetJab and SetKnifeStrike use it without a
        // check.
        if (GetComponent<SphereCollider>()) {
            jabSphereCollider = GetComponent<SphereCollider>();
            jabSphereCollider.enabled = false;
        }

        // The initial mesh follows isNowLowPoly; after this the distance check in Update drives
        // the swap.
        if (lowPolyMesh != null) {
            lowMeshRenderer = lowPolyMesh.GetComponentInChildren<MeshRenderer>();

            if (isNowLowPoly) {
                lowPolyMesh.SetActive(true);
                highPolyMesh.SetActive(false);
            } else {
                highPolyMesh.SetActive(true);
                lowPolyMesh.SetActive(false);
            }
        }

        bodyBoxCollider = GetComponent<BoxCollider>();
        bodyBoxCollider.enabled = true;

        if (GetComponentsInChildren<ParticleSystem>().GetLength(0) > 0) {
               bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
               bloodParticleSystem.Stop();
        }

        // Only done when a line was assigned in the Inspector; SetOnRoadLine replaces points later
        // with pointList.
        if (currentLine)
		   points = currentLine.GetComponentsInChildren<Transform>();

        if (moneyPack != null) {
            moneyPack.SetActive(false);
        }


        // Needs at least four AudioSources; the fifth is optional and an IndexOutOfRangeException
        // simply leaves helpAudio null; the sixth is read only for pistol or machine-gun carriers.
        strikeAudio = GetComponents<AudioSource>()[0];
        shootAudio = GetComponents<AudioSource>()[0];

		painAudio = GetComponents<AudioSource>()[1];
		pain2Audio = GetComponents<AudioSource>()[2];
		insultAudio = GetComponents<AudioSource>()[3];
        try {
            helpAudio = GetComponents<AudioSource>()[4];
        } catch (System.Exception) {
            helpAudio = null;
        }

        if (isHavePistol || isHaveMachineGun) {
            notMoveAudio = GetComponents<AudioSource>()[5];
        } 

	    // Static (non-traffic) people start in their configured animation state rather than 1 or
	    // 4.
	    if (!isInTraffic && startAnimationState > 0) {
	   	    CurrentState = startAnimationState;
	   	}

        // Applies the chosen state at once instead of waiting for the first 0.08 s tick.
        SetCurrentAnimation();
	}
	
	// Update is called once per frame
    void Update() {
        // While MainHero._CanContinue is set, every person is frozen in idle and no decision runs.
        if (MainHero._CanContinue) {
            CurrentState = 0;
            SetCurrentAnimation();
            return;
        }

	    if (timeLastAnimation + 0.08f < Time.time) {
            SetCurrentAnimation();
            timeLastAnimation = Time.time;
        }

	    // AI decisions run about every 0.15 s; timeLastAnimation is also reset there so the
	    // animation refresh does not run right after.
	    if (timeLastDecision + 0.15f < Time.time) {
            // Passes for all sidewalk people and for traffic walkers only once a route has been
            // assigned.
            if (!isInTraffic || (points != null && isInTraffic)) {
                distance = Vector3.Distance(transform.position, destinationPlayer.position);
                // States 5 to 8 (attacking, dying, lying dead, stunned) are owned by coroutines,
                // so no new decision overrides them; only state 7 gets its own revival check
                // below.
                if (CurrentState < 5 || CurrentState > 8) {
                    timeLastDecision = Time.time;
                    timeLastAnimation = timeLastDecision;
                
                    // Summing x and z gives a quick signature of the player's position to tell
                    // whether the player moved since the last decision.
                    mainPlayerCurrentPosition = destinationPlayer.position.x + destinationPlayer.position.z;


                    // Unarmed fighters: ordinary people who can fight, and gangsters only while
                    // the alarm is up and the player holds a weapon above level 1 or is in a tank.
                    if (canFight && !isHavePistol && !isHaveKnife && !isHaveMachineGun && (!isGangster || (needRun && (MainHero._WeaponState > 1 || AutoMainShoufer.isInTankNow)))) { //если может драться - драка стоя на базе
                        // Flees once per alarm when the player is armed or in a tank and within
                        // distanceStartRunAway; the help scream follows after 0.5 s.
                        if (needRun && (AutoMainShoufer.isInTankNow || MainHero._WeaponState > 1) && distance < distanceStartRunAway && pointsForEscape != null && !_IsRunAway) {
                            Transform escapePoint = GetPointForEscape(destinationPlayer.position);
                            if (escapePoint != null) {
                                nav.destination = escapePoint.position;
                                nav.stoppingDistance = 0f;
                            }
                            CurrentState = 2;
                            _IsRunAway = true;
                            if (helpAudio != null) {
                                StartCoroutine(StartScreemHelp());
                            }
                        } else if (!MainHero._IsCarControll && distance < 1.8f && !isPoliceMan && !MainHero.IsInKnockout) {
                            // Turns only if the player moved and is not mid-strike, so a person
                            // being struck keeps the facing the blow gave.
                            if (!MainHero._IsJabStrikeShootNow && mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
                                transform.LookAt(destinationPlayer.position +
                                new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                            }

                            // SetJab sets state 5 itself and returns to 3 when done; it does
                            // nothing if a strike is already running.
                            StartCoroutine(SetJab());
                        } else if (!MainHero._IsCarControll && distance < 2f && !isPoliceMan && !MainHero.IsInKnockout) {
                            CurrentState = 3;
                            if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
                                transform.LookAt(destinationPlayer.position +
                                new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                            }
                        } else if (!MainHero._IsCarControll && distance < 2.5f && !MainHero.IsInKnockout) {
                            CurrentState = 0;
                            if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
                                transform.LookAt(destinationPlayer.position +
                                new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                            }
                        } else if (MainHero._IsCarControll && distance < 8f) {
                            CurrentState = 0;
                        } else if (_IsRunAway) {
                            CurrentState = 2;
                        } else {
                            if (isTalking) {
                                CurrentState = 4;
                            } else if (!isInTraffic) {
                                CurrentState = startAnimationState;
                            } else {
                                CurrentState = 1;
                            }
                        }
                    } else {

                        // People who cannot fight and carry nothing: they only flee, or stand idle
                        // facing a player closer than 1.5 m.
                        if (!canFight && !isHavePistol && !isHaveKnife && !isHaveMachineGun) { //если только бегать
                            if (needRun && distance < distanceStartRunAway && pointsForEscape != null && !_IsRunAway) {
                                Transform escapePoint = GetPointForEscape(destinationPlayer.position);

                                if (escapePoint != null) {
                                    nav.destination = escapePoint.position;
                                    nav.stoppingDistance = 0f;
                                }
                                CurrentState = 2;
                                _IsRunAway = true;

                                if (helpAudio != null) {
                                    StartCoroutine(StartScreemHelp());
                                }
                            } else {
                                if (_IsRunAway) {
                                    CurrentState = 2;
                                } else if (!MainHero._IsCarControll && distance < 1.5f && !MainHero.IsInKnockout) {
                                    // Also turns when the person was walking, running or in the
                                    // stance (states 1 to 3), even if the player is standing
                                    // still.
                                    if ((!MainHero._IsJabStrikeShootNow && mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) || (CurrentState > 0 && CurrentState < 4)) {
                                        transform.LookAt(destinationPlayer.position +
                                        new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                                    }
                                    CurrentState = 0;
                                } else if (MainHero._IsCarControll && distance < 8f) {
                                    CurrentState = 0;
                                } else {
                                    if (isTalking) {
                                        CurrentState = 4;
                                    } else if (!isInTraffic) {
                                        CurrentState = startAnimationState;
                                    } else {
                                        CurrentState = 1;
                                    }
                                }
                            }
                        } else if (isHavePistol || isHaveMachineGun) {

                            if (isReadyShoot) { //если стоит настроение на стрельбу из пистолета или МГ

                                // Shooting stops while MainHero.IsInWater is set.
                                if (distance < distanceStartShoot && !MainHero.IsInWater) {
                                    isWallBeforeBullet = false;
                                    // Beyond 3 m, a ray from the muzzle along its current facing
                                    // (the facing left by the previous decision, since LookAt
                                    // comes after) that first hits the Building layer blocks the
                                    // shot; within 3 m the person always fires.
                                    if (distance > 3 && Physics.Raycast(bulletPosition.transform.position, bulletPosition.transform.forward, out hitInfo, distanceStartShoot) && (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Building"))) {
                                        isWallBeforeBullet = true;
                                    }

                                    if (!isWallBeforeBullet) {
                                        nav.isStopped = true;
                                        transform.LookAt(destinationPlayer.position +
                                        new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                                        // The agent is stopped and the person faces the player
                                        // before SetShoot, which ignores the call while another
                                        // shot or strike is in progress.
                                        StartCoroutine(SetShoot());
                                    } else if (_IsRunAway) {
                                        CurrentState = 2;
                                    } else {
                                        if (isTalking) {
                                            CurrentState = 4;
                                        } else if (!isInTraffic) {
                                            CurrentState = startAnimationState;
                                        } else {
                                            CurrentState = 1;
                                        }
                                    }
                                } else {
                                    // With distanceStartShoot at 25, the stance holds out to 37.5
                                    // m, the person disarms beyond 75 m once its low mesh is off
                                    // every camera, and between those distances it chases in state
                                    // 2.
                                    if (distance < distanceStartShoot * 3/2 && (!_IsRunAway || MainHero.IsInWater)) {
                                        CurrentState = 3;
                                        if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
                                            transform.LookAt(destinationPlayer.position +
                                            new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                                        }
                                    } else if (distance > distanceStartShoot*3 && !IsVisibleCarInCamera()) {
                                        if (isTalking) {
                                            CurrentState = 4;
                                        } else if (!isInTraffic) {
                                            CurrentState = startAnimationState;
                                        } else {
                                            CurrentState = 1;
                                        }
                                        // Disarming hides the pistol and bullet and ends the
                                        // chase, returning the person to its calm state.
                                        isReadyShoot = false;
                                        if (pistol) {
                                            pistol.SetActive(false);
                                        }
                                        _IsRunAway = false;
                                        bullet.SetActive(false);
                                    } else {
                                        CurrentState = 2;
                                    }
                                }

                            } else if (needRun && distance < distanceStartRunAway && pointsForEscape != null && !MainHero.IsInWater) {
                                nav.destination = destinationPlayer.position;
                                nav.stoppingDistance = 1.75f;
                                if (pistol) {
                                    pistol.SetActive(true);
                                }

                                _IsRunAway = true;
                                isReadyShoot = true;
                                bullet.SetActive(true);
                                CurrentState = 2;
                            } else if (!MainHero._IsCarControll && distance < 3.5f) {
                                if ((!MainHero._IsJabStrikeShootNow && mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) || (CurrentState > 0 && CurrentState < 4)) {
                                    transform.LookAt(destinationPlayer.position +
                                    new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                                }

                                CurrentState = 0;
                            } else if (MainHero._IsCarControll && distance < 8f) {
                                CurrentState = 0;
                                transform.LookAt(destinationPlayer.position +
                                new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                            } else {
                                if (isTalking) {
                                    CurrentState = 4;
                                } else if (!isInTraffic) {
                                    CurrentState = startAnimationState;
                                } else {
                                    CurrentState = 1;
                                }
                            }

                            
                        } else if (isHaveKnife || isGangster) {
                            if (isReadyKnife) {
                                if (!MainHero._IsCarControll && distance < 1.8f) {
                                    nav.isStopped = true;

                                    if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) {
                                        transform.LookAt(destinationPlayer.position +
                                        new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                                    }

                                    // Gangsters without a knife punch with SetJab instead.
                                    if (isHaveKnife) {
                                        StartCoroutine(SetKnifeStrike());
                                    } else {
                                        StartCoroutine(SetJab());
                                    }
                                } else {
                                    CurrentState = 2;
                                }
                            } else if (needRun && distance < distanceStartRunAway && pointsForEscape != null && !MainHero.IsInKnockout && !MainHero.IsInWater) {
                                nav.destination = destinationPlayer.position;
                                nav.stoppingDistance = 1.75f;

                                if (isHaveKnife) {
                                    knife.SetActive(true);
                                }

                                _IsRunAway = true;

                                isReadyKnife = true;
                                CurrentState = 2;

                                SetGangsterReadyForAttackPlayer(5f);
                            } else if (!MainHero._IsCarControll && distance < 3.5f && !MainHero.IsInKnockout) {
                                // The turn-toward test here also includes state 4, unlike the
                                // similar checks above.
                                if ((!MainHero._IsJabStrikeShootNow && mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0f) || (CurrentState > 0 && CurrentState < 5)) {
                                    transform.LookAt(destinationPlayer.position +
                                     new Vector3(0, transform.position.y - destinationPlayer.position.y, 0));
                                }

                                CurrentState = 0;
                            } else if (MainHero._IsCarControll && distance < 8f) {
                                CurrentState = 0;
                            } else {
                                if (isTalking) {
                                    CurrentState = 4;
                                } else if (!isInTraffic) {
                                    CurrentState = startAnimationState;
                                } else {
                                    CurrentState = 1;
                                }
                            }
                        }
                    }

                    // Level-of-detail swap; dead bodies keep the mesh they had. From high at 56 m:
                    // the first decision shows the low mesh, at 60 m the next hides both, and
                    // coming back to 56 m shows the low mesh again. Nothing changes beyond 55 m
                    // while the player is seated in a car.
                    if (lowPolyMesh != null && !isDead) {
                        if (distance < distanceStartHighMesh) {
                            if (isNowLowPoly || !highPolyMesh.activeSelf) {
                                highPolyMesh.SetActive(true);
                                lowPolyMesh.SetActive(false);
                                isNowLowPoly = false;
                            }
                        } else {
                            if (!MainHero._IsSeatingInCar && (!isNowLowPoly || highPolyMesh.activeSelf)) {
                                lowPolyMesh.SetActive(true);
                                highPolyMesh.SetActive(false);
                                isNowLowPoly = true;
                            } else if (!MainHero._IsSeatingInCar && distance < distanceStartVisibleMesh) {
                                if (!isVisibleLowPoly) {
                                    lowPolyMesh.SetActive(true);
                                    highPolyMesh.SetActive(false);
                                    isNowLowPoly = true;
                                    isVisibleLowPoly = true;
                                }
                            } else if (!MainHero._IsSeatingInCar && isVisibleLowPoly) {
                                lowPolyMesh.SetActive(false);
                                highPolyMesh.SetActive(false);
                                isNowLowPoly = true;
                                isVisibleLowPoly = false;
                            }
                        }
                    }


                    //проверяет, попадание прицела персонажу в тело
                    if (MainHero._WeaponState > 1 && MainHero._IsJabStrikeShootNow && MainHero.AimCoordinate.position3d == lastAimCoordinate.position3d && MainHero.AimCoordinate.distance > 0) {
                        MainHero._IsJabStrikeShootNow = false;
                        currentHealth = -300;
                        // Police are not put through TakeDead here; SetDead then turns them into
                        // armed cops.
                        if (!isPoliceMan) {
                            TakeDead();
                        }

                        StartCoroutine(SetDead());
                        //зафиксировали преступление
                        if (MainHero._DangerPolice < 3) {
                            MainHero._DangerPolice = 3;
                            destinationPlayer.gameObject.GetComponent<MainHero>().SetStars();
                        }
                    }


                    // Applies the decision at once; the 0.08 s tick was pushed back when the
                    // decision began.
                    SetCurrentAnimation();
                    mainPlayerLastPosition = mainPlayerCurrentPosition;

                    // Once the alarm is cleared, an unarmed runner stops and stands idle; hostile
                    // people keep chasing.
                    if (!needRun) {
                        if (_IsRunAway && !isReadyShoot && !isReadyKnife) {
                            _IsRunAway = false;
                            CurrentState = 0;
                        }
                    }

  

                    // A walker standing within 0.5 m of its target waypoint whose trigger did not
                    // advance it (more than 1.5 s since the last counted waypoint) is toggled
                    // inactive and active again, which runs OnDisable and OnEnable.
                    if (CurrentState == 1) {
                        //доп проверка(если почему-то стартуешь с одной из точек, но не с нужного ли маршрута)
                        if (lastTimeWayPointEnter + 1.5f < UnityEngine.Time.time) {
                            if (Vector3.Distance(this.transform.position, points[currentPoint].position) < 0.5f) {
                                lastTimeWayPointEnter = UnityEngine.Time.time;
                                this.gameObject.SetActive(false);
                                this.gameObject.SetActive(true);
                            }
                        }
                    }
                } else if (CurrentState == 7) {
                    distance = Vector3.Distance(transform.position, destinationPlayer.position);
                    if (currentHealth < -200) {
                        if (distance > 100) {
                            StartCoroutine(RestartFromDeadToLife());
                        }
                    } else {
                        if (distance > 50 || timeDead + 20 < Time.time) {
                            StartCoroutine(RestartFromDeadToLife());
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Dispatches by what was touched: a route waypoint, the player's body or strike collider, a
    /// player bullet, or tank triggers.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        //какой-то баг со срабатыванием - срабатывал по 2 раза точку за один проход/прокат, поэтому добавил задержку - как стоял у точки, так и хорош, не ходит дальше
        if (other.gameObject.tag.Contains("WayPoint")) {
            // && binds tighter than ||, so waypoints are ignored only when the player is on foot
            // and this person is hostile; while the player drives, waypoints always count.
            if (!MainHero._IsCarControll && (!isReadyKnife && !isReadyShoot) || MainHero._IsCarControll) {
                if (currentLine) {
                    AutoTarget autoTargetS = other.gameObject.GetComponent<AutoTarget>();

                    // An out-of-range index is reset to 0 instead of advancing.
                    if (currentPoint < points.GetLength(0)) {
                        // A waypoint counts only when it carries AutoTarget, belongs to the
                        // current line and has the name of the point being walked to, so crossing
                        // another line's waypoint or a later point does nothing.
                        if (autoTargetS && autoTargetS.gameObject.transform.parent.gameObject.Equals(currentLine.gameObject) && other.name == points[currentPoint].name) {
                            lastTimeWayPointEnter = Time.time;
                            if (isFronGo) {
                                currentPoint++;
                                if (currentPoint >= points.GetLength(0)) {
                                    currentPoint = 0;
                                    if (currentNextLine != null) {
                                        currentLine = currentNextLine;
                                        currentNextLine = null;
                                    } else {
                                        int countLines = currentLine.finishRoadLineList.Count + 1;
                                        int number = UnityEngine.Random.Range(0, countLines);
                                        if (number < currentLine.finishRoadLineList.Count && currentLine.finishRoadLineList.Count > 0) {
                                            currentLine = currentLine.finishRoadLineList[number];
                                        } else if (currentLine.finishRoadLineList.Count > 0) {
                                            currentLine = currentLine.finishRoadLineList[0];
                                        }
                                    }

                                    points = currentLine.pointList;
                                }
                            } else {
                                // Walking backwards: past the first point, a random start line is
                                // entered at its last point; with no start lines the walk wraps to
                                // this line's last point.
                                currentPoint--;
                                if (currentPoint < 0) {
                                    int countLines = currentLine.startRoadLineList.Count;
                                    int number = Random.Range(0, countLines);
                                    if (countLines > 0) {
                                        currentLine = currentLine.startRoadLineList[number];
                                        points = currentLine.pointList;
                                        currentPoint = points.GetLength(0) - 1;
                                    } else {
                                        currentPoint = points.GetLength(0) - 1;
                                    }
                                }
                            }
                        }
                    } else {
                        currentPoint = 0;
                    }
                }
            }
        } else if (false == AutoMainShoufer.isInTankNow && other.gameObject.tag == "Player" && currentHealth > 0) {
            // An aimed hit needs a pending strike and a SphereCollider on the player side, told
            // apart by the collider's ToString; persons already dying or dead are skipped.
            if (CurrentState < 6 && MainHero._IsJabStrikeShootNow && other.ToString().Contains("SphereCollider")) { //прицельный удар
                MainHero._IsJabStrikeShootNow = false;

                // A struck policeman hands control to CopMove along with every other live
                // Enemy-tagged person.
                if (isPoliceMan) {
                    SwitchToPoliceWithPistol();
                }

                // Damage is 35 × (weapon level + 1) × the player's multiplier: with level 0 and a
                // multiplier of 1 a 100-health person drops to 65, and with level 1 it takes 70.
                currentHealth -= 35 * (MainHero._WeaponState + 1) * MainHero._HandStrikePowerMulty;
                // A fist fight (weapon level 1) raises the police level to 2 and records when.
                if(MainHero._WeaponState == 1 && MainHero._DangerPolice < 2) { //если дерется - возникает подозрение у всех 2-х звездные
                    MainHero._DangerPolice = 2;
                    MainHero._Star2LastTimeSet = Time.time;
                    destinationPlayer.gameObject.GetComponent<MainHero>().SetStars();
                }
                // Turns the player toward the person struck.
                other.transform.LookAt(transform);
            
                strikeAudio.Play();

                if (currentHealth > 0) {
                    StartCoroutine(TakeDamageFromJab());
                } else {
                    TakeDead();
                    StartCoroutine(SetDead());
                }
            } else if (MainHero.isRun && !MainHero._IsJabStrikeShootNow && other.ToString().Contains("BoxCollider")) { //удар в видеотоне
                if (CurrentState < 3) {
                    transform.LookAt(other.transform);
                    transform.Rotate(0, 90, 0);
                    rigid.AddForce(transform.forward * 700, ForceMode.Impulse);
                    StartCoroutine(TakeStumble(false, null));
                } else if (CurrentState < 6) {
                    transform.LookAt(other.transform);
                    transform.Rotate(0, 90, 0);
                    rigid.AddForce(transform.forward * 500, ForceMode.Impulse);
                }
            }
        } else if (false == isDead && other.gameObject.tag == "BulletPlayer") {
            //проверка попадания прицела
            if (!MainHero._IsCarControll && false == isNowLowPoly) {
                // While the player is aiming on foot, a high-poly person on screen registers
                // itself as an aim candidate; the shot kill itself is applied in Update.
                if (MainHero._IsFindingAimForShoot || MainHero._IsJabStrikeShootNow) { 
                    if (MainHero._IsFindingAimForShoot) { //проверка - стоит ли настроение на наведение
                        if (GetComponentInChildren<Renderer>().isVisible) //проверка - видно ли на экране
                        {
                            //проверка - наведен ли прицел    
                            lastAimCoordinate = new GoalAway(transform.position, distance, false, false);
                            MainHero.AimCoordinateList.Add(lastAimCoordinate);
                        }
                    }
                }
            }
            // A tank shot takes 350 health and throws the body through TakeDamageFromBlow.
            if (MainHero._IsCarControll && MainHero._IsJabStrikeShootNow && AutoMainShoufer.isInTankNow) {
                currentHealth -= 350;
                StartCoroutine(TakeDamageFromBlow(transform.position - other.transform.position));
            }
        } else if (MainHero._IsCarControll && AutoMainShoufer.isInTankNow && currentHealth > 0) {
            // A tank's trigger raises at least police level 1 and the alarm and records the crime
            // spot; direct contact with the tank body counts as a 300 damage car accident.
            if (other.gameObject.tag == "TankTrigger") {
                if (MainHero._DangerPolice < 1) {
                    MainHero._DangerPolice = 1;
                    destinationPlayer.gameObject.GetComponent<MainHero>().SetStars();
                }
                needRun = true;
                MainHero.lastPositionCrime = transform.position;
                MainHero.lastTimeCrime = Time.time;
            } else if (other.gameObject.tag == "Player") {
                AccidentByCar(300, transform.forward * 300, transform.up * 0, false);
            }
        }
    }

    /// <summary>
    /// Stuns for 0.5 s in state 8, then leaves the fight stance; armed people and gangsters turn
    /// hostile and alert gangsters within 20 m, and women alert those within 25 m.
    /// </summary>
    public IEnumerator TakeDamageFromJab() {
        CurrentState = 8;

        nav.isStopped = true;

        if (!isNowLowPoly && !isDead) {
            // Doubles as a quick reaction; the animator speed is set back to 1 only when a later
            // strike coroutine finishes.
            anim.speed = 1.5f;
            //выбор удара
            if (MainHero._IsHeadStrike) {
                anim.SetTrigger("TakeJab");
            } else {
                anim.SetTrigger("TakeBody");
            }
        }

        if (!isDead && !isPoliceMan) {
            painAudio.Play();
        }
        yield return new WaitForSeconds(0.5f);

        // Returns to the stance only if nothing else (death, another stun) changed the state
        // during the wait.
        if (CurrentState == 8) {
            CurrentState = 3;
        }

        if (isHavePistol || isHaveMachineGun) {
            if (!isReadyShoot) {
                isReadyShoot = true;    
                bullet.SetActive(true);
                if (pistol) {
                    pistol.SetActive(true);
                }
                _IsRunAway = true;

                SetGangsterReadyForAttackPlayer(20f);
            }
        }

        if (isHaveKnife || isGangster) {
            if (!isReadyKnife) {
                isReadyKnife = true;
                if (isHaveKnife) {
                    knife.SetActive(true);
                }
                _IsRunAway = true;

                SetGangsterReadyForAttackPlayer(20f);
            }
        }

        if (!isMale) {
            SetGangsterReadyForAttackPlayer(25f);
        }
    }

    /// <summary>
    /// Applies death right away: state 6 and its animation, removal from the target list, at least
    /// police level 1, the alarm, the crime position and dropped pickups. SetDead is started by the
    /// callers for the delayed part.
    /// </summary>
    public void TakeDead() {
        CurrentState = 6;
        isDead = true;
        SetCurrentAnimation();
        RemoveFromAim();

        if (nav.enabled) {
            nav.isStopped = true;
        }

        painAudio.Play();
        // Blood plays only when the last strike was flagged as a head strike.
        if (bloodParticleSystem != null && MainHero._IsHeadStrike)
        {
            bloodParticleSystem.Play();
        }

        // A kinematic body without a collider can no longer be pushed or struck while it lies
        // there.
        rigid.isKinematic = true;
        bodyBoxCollider.enabled = false;

        if (MainHero._DangerPolice < 1) {
            MainHero._DangerPolice = 1;
            destinationPlayer.gameObject.GetComponent<MainHero>().SetStars();
        }
        needRun = true;

        MainHero.lastPositionCrime = transform.position;
        MainHero.lastTimeCrime = Time.time;

        if (bulletMag != null && bulletsMagCount > 0) {
            bulletMag.SetActive(true);
        }

        if (pistolForTake != null && isHavePistol) {
            pistolForTake.SetActive(true);
            pistol.SetActive(false);
        }

        if (machineGunForTake != null && isHaveMachineGun) {
            machineGunForTake.SetActive(true);
            machineGun.SetActive(false);
        }

        if (batForTake != null) {
            batForTake.SetActive(true);
        }

        if (moneyPack != null) {
            moneyPack.SetActive(true);
        }
    }

    /// <summary>
    /// One second after death it counts the kill toward the every-third-death police rule, then
    /// either turns a policeman into an armed cop or lays the body down in state 7.
    /// </summary>
    public IEnumerator SetDead() {
        timeDead = Time.time;
        yield return new WaitForSeconds(1f);

        _CountStrikedByHandMan++;
        // Third death in a row: the counter reaches 3, the police level becomes 2 (when it was 2
        // or lower) and the counter starts again from 0.
        if (_CountStrikedByHandMan >= 3 && MainHero._DangerPolice <= 2) {
            MainHero._DangerPolice = 2;
            _CountStrikedByHandMan = 0;
            MainHero._Star2LastTimeSet = Time.time;
        }

        // Police never reach state 7; SwitchToPoliceWithPistol disables this component, so revival
        // checks stop.
        if (isPoliceMan) {
            yield return new WaitForSeconds(1f);
            SwitchToPoliceWithPistol();
            yield break;
        }

        CurrentState = 7;
    }

    public IEnumerator RestartFromDeadToLife() {
        // 777 matches no branch in SetCurrentAnimation, so death triggers stop; being above 8, it
        // also lets the decision in Update pick a new state during the one-second wait.
        CurrentState = 777; //для сброса состояния в условии в методе SetCurrentAnimation
        currentHealth = startHealth; //устанавливаем кол-во сил
        bloodParticleSystem.Stop();
        rigid.isKinematic = false;
        bodyBoxCollider.enabled = true;
        // Becomes a target again since health was restored above 0.
        AddToAim();
        if (!isNowLowPoly) {
            anim.SetTrigger("StandUp");
        }

        yield return new WaitForSeconds(1f);

        // isDead stays true through the stand-up so the mesh swap in Update leaves the body alone.
        isDead = false;
        if (moneyPack != null) {
            moneyPack.SetActive(false);
        }

        if (pistolForTake != null && isHavePistol && pistolForTake.activeSelf) {
            pistolForTake.SetActive(false);
            pistol.SetActive(true);
        }
        if (machineGunForTake != null && isHaveMachineGun && machineGunForTake.activeSelf) {
            machineGunForTake.SetActive(false);
            machineGun.SetActive(true);
        }
        // The knife is put away, unlike guns, which go back into the hand.
        if (knife != null && isHaveKnife && knife.activeSelf) {
            knife.SetActive(false);
        }

        isReadyShoot = false;
        if (bullet) {
            bullet.SetActive(false);
        }
        isReadyKnife = false;

        if (isTalking) {
            CurrentState = 4;
        } else if (!isInTraffic) {
            CurrentState = startAnimationState;
        } else {
            CurrentState = 1;
        }
    }

    /// <summary>
    /// Damage is always subtracted, but the physical reaction happens only for living persons
    /// (states below 6). The agent is disabled so the Rigidbody impulse can move the body.
    /// </summary>
    public void AccidentByCar(int damage, Vector3 directImpulse, Vector3 forceStrikeUp, bool needUp) {
        currentHealth -= damage;
        if (CurrentState < 6) {
            if (nav.enabled)
                nav.isStopped = true;

            nav.enabled = false;

            // Thrown-up hits first lift the body 1.25 m and apply only the upward force; otherwise
            // the direct impulse is used.
            if (needUp) {
                transform.position += new Vector3(0f, 1.25f, 0f);
                rigid.AddForce(forceStrikeUp, ForceMode.Impulse);
            } else {
                rigid.AddForce(directImpulse, ForceMode.Impulse);
            }

            StartCoroutine(RestartAfterAccidentByCar(needUp));
        }
    }

    /// <summary>
    /// Runs the car-hit reaction: a stun with the slip animation, then death 1.5 s later.
    /// </summary>
    public IEnumerator RestartAfterAccidentByCar(bool needUp) {
        CurrentState = 8;

        // A body that is not thrown up is frozen in place with its collider off at once.
        if (!needUp) {
            this.GetComponent<BoxCollider>().enabled = false;
            this.GetComponent<Rigidbody>().isKinematic = true;
        }
        
        pain2Audio.Play();
        if (!isNowLowPoly)
        {
            anim.SetTrigger("Slip");
        }

        // Health is forced to -1 here, so every car accident ends in TakeDead after 1.5 s whatever
        // the damage was.
        currentHealth = -1;
        if (currentHealth < 0)
        {
            // A car kill sets the police level to 2 (when it was 2 or lower) and records when.
            if (MainHero._DangerPolice <= 2) {
                MainHero._DangerPolice = 2;
                MainHero._Star2LastTimeSet = Time.time;
            }

            yield return new WaitForSeconds(1.5f);
            if (needUp) {
                // A thrown body is put back at height 0 before it dies.
                this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                // Only the heading is kept, which sets the body flat again after being thrown up.
                this.transform.rotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles.y, 0);
            }

            TakeDead();
            StartCoroutine(SetDead());
        } else {
            yield return new WaitForSeconds(1.5f);
            if (needUp) {
                this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
                this.transform.rotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles.y, 0);
            }
        }
    }


    /// <summary>
    /// Passes control from this script to CopMove on this policeman (if alive) and on every live
    /// Enemy-tagged person; disabling this component runs OnDisable, which removes each one from
    /// the target list.
    /// </summary>
    public void SwitchToPoliceWithPistol() {
        if (isPoliceMan) {
            if (!isDead) {
                GetComponent<CopMove>().enabled = true;
                GetComponent<PopulationMove>().enabled = false;
            }

            // Searches the whole scene by tag on each call.
            GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");

            foreach (var go in gos) {
                if (go.GetComponent<PopulationMove>() && !go.GetComponent<PopulationMove>().isDead) {
                    if (go.GetComponent<CopMove>())
                        go.GetComponent<CopMove>().enabled = true;
                    if (go.GetComponent<PopulationMove>())
                        go.GetComponent<PopulationMove>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Picks where a fleeing person runs and sets the walking direction. Route walkers either head
    /// back to the first point of the first start line (when AutoFillOnRoad.IsBehindPoint is true
    /// for the line's last point and the player) or forward to the line's last point; sidewalk
    /// people always use pointsForEscape[0].
    /// </summary>
    private Transform GetPointForEscape(Vector3 playerPosition) {
        if (currentLine == null) {
            return null;
        }

        if (isInTraffic) {
            if (AutoFillOnRoad.IsBehindPoint(currentLine.pointList[currentLine.pointList.GetLength(0) - 1],
            destinationPlayer, 0)) {
                // Going back needs a start line; without one the method returns null and the
                // caller keeps the old destination.
                if (currentLine.startRoadLineList.Count > 0) {
                    //определяем - куда двигаться - к полицейским сзади стоящим или вперед
                    currentPoint = 0;
                    isFronGo = false;
                    return currentLine.startRoadLineList[0].pointList[0];
                }
            } else {
                currentPoint = currentLine.pointList.GetLength(0) - 1;
                isFronGo = true;
                return currentLine.pointList[currentLine.pointList.GetLength(0) - 1];
            }
            return null;
        }

        //если по тротуару
        if (AutoFillOnRoad.IsBehindPoint(pointsForEscape[0], destinationPlayer, 0)) {
            isFronGo = false;
        } else {
            isFronGo = true;
        }

        return pointsForEscape[0];
    }

    /// <summary>
    /// Turns CurrentState into animator triggers and agent settings. Most branches first check the
    /// current animator state name so the same trigger is not re-fired at each 0.08 s tick, and
    /// animation is skipped while the low-poly mesh shows.
    /// </summary>
    private void SetCurrentAnimation() {
        if (anim == null) {
            return;
        }

        // Group idle: alternates Talk3 (TalkOne with a machine gun) at most every 4 s with Talk1
        // (IdleRifle) every 3 s, and on the first part turns toward the first other person under
        // the same parent within 5 m. Needs a parent transform.
        if (CurrentState == 15) {
            if (!isNowLowPoly) {
                isMainIdleState = false;
                if (!isMainState) {
                    if (lastTimeStartAnimation + 4f < Time.time || lastTimeStartAnimation == 0) { //рандомная анимация на месте
                        if (!isHaveMachineGun) {
                            anim.SetTrigger("Talk3");
                            PopulationMove[] groupPeople = transform.parent.GetComponentsInChildren<PopulationMove>();
                            if (groupPeople != null && groupPeople.GetLength(0) > 0) {
                                foreach (PopulationMove talk in groupPeople) {
                                    if (!talk.Equals(this) && Vector3.Distance(transform.position, talk.transform.position) < 5f) {
                                        transform.LookAt(talk.transform);
                                        break;
                                    }
                                }
                            }
                        } else {
                            anim.SetTrigger("TalkOne");
                        }

                        isMainState = true;
                        lastTimeStartAnimation = Time.time;
                    }
                } else {
                    if (lastTimeStartAnimation + 3f < Time.time) {
                        lastTimeStartAnimation = Time.time;

                        if (!isHaveMachineGun) {
                            anim.SetTrigger("Talk1");
                        } else {
                            anim.SetTrigger("IdleRifle");
                        }
                        isMainState = false;
                    }
                }
            }
        } else if (CurrentState == 13) {
            if (!isNowLowPoly) {
                isMainIdleState = false;
                if (!isMainState) {
                    if (lastTimeStartAnimation + 5f < Time.time || lastTimeStartAnimation == 0) { //рандомная анимация на месте
                        anim.SetTrigger("Smoke");
                        isMainState = true;
                        lastTimeStartAnimation = Time.time;

                        PopulationMove[] groupPeople = transform.parent.GetComponentsInChildren<PopulationMove>();
                        if (groupPeople != null && groupPeople.GetLength(0) > 0) {
                            foreach (PopulationMove talk in groupPeople) {
                                if (!talk.Equals(this) && Vector3.Distance(transform.position, talk.transform.position) < 5f) {
                                    transform.LookAt(talk.transform);
                                    break;
                                }
                            }
                        }
                    }
                } else {
                    if (lastTimeStartAnimation + 15f < Time.time) {
                        lastTimeStartAnimation = Time.time;
                        anim.SetTrigger("Talk2");
                        isMainState = false;
                    }
                }
            }
        } else if (CurrentState == 10) {
            if (!isNowLowPoly) {
                isMainIdleState = false;
                if (!isMainState) {
                    if (lastTimeStartAnimation + 5f < Time.time || lastTimeStartAnimation == 0) { //рандомная анимация на месте
                        anim.SetTrigger("Talk");
                        isMainState = true;
                        lastTimeStartAnimation = Time.time;

                        PopulationMove[] groupPeople = transform.parent.GetComponentsInChildren<PopulationMove>();
                        if (groupPeople != null && groupPeople.GetLength(0) > 0) {
                            foreach (PopulationMove talk in groupPeople) {
                                if (!talk.Equals(this) && Vector3.Distance(transform.position, talk.transform.position) < 5f) {
                                    transform.LookAt(talk.transform);
                                    break;
                                }
                            }
                        }
                    }
                } else {
                    if (lastTimeStartAnimation + 4f < Time.time) {
                        lastTimeStartAnimation = Time.time;
                        anim.SetTrigger("Talk3");
                        isMainState = false;
                    }
                }
            }
        } else if (CurrentState == 9) {
            if (!isNowLowPoly) {
                isMainIdleState = false;
                if (lastTimeStartAnimation + 12f < Time.time || lastTimeStartAnimation == 0) { //рандомная анимация на месте
                    anim.SetTrigger("Rap");
                    lastTimeStartAnimation = Time.time;

                    PopulationMove[] groupPeople = transform.parent.GetComponentsInChildren<PopulationMove>();
                    if (groupPeople != null && groupPeople.GetLength(0) > 0) {
                        foreach (PopulationMove talk in groupPeople) {
                            if (!talk.Equals(this) && Vector3.Distance(transform.position, talk.transform.position) < 5f) {
                                transform.LookAt(talk.transform);
                                break;
                            }
                        }
                    }
                }
            }
        } else if (CurrentState == 7) {
            if (!isNowLowPoly) {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("dyi_lay") && !anim.GetCurrentAnimatorStateInfo(0).IsName("slipping")) {
                    anim.SetTrigger("Dead_Lay");
                }
            }
        } else if (CurrentState == 6) {
            if (!isNowLowPoly) {
                if (false == anim.GetCurrentAnimatorStateInfo(0).IsName("Dead") && !anim.GetCurrentAnimatorStateInfo(0).IsName("slipping")) {
                    anim.SetTrigger("Dead");
                }
            }
        } else if (CurrentState == 3) {
            isMainIdleState = false;
            if (!isReadyShoot && !isReadyKnife && !MainHero.IsInKnockout) {
                if (!isNowLowPoly) {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("ReadyFight")) {
                        anim.SetTrigger("ReadyFight");
                        if (!MainHero._CanContinue && !MainHero._IsSeatingInCar && distance > 0) {
                            if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                                // Random.Range with int arguments excludes the upper bound, so for
                                // n clips this gives an index from 0 to n-2; with one clip,
                                // Random.Range(0, 0) returns 0.
                                int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                                insultAudio.clip = insultAudioList[randomIndex];
                                insultAudio.Play();
                            } else {
                                insultAudio.Play();
                            }
                            lastTimeInsult = Time.time;
                        }
                    }
                }
            } else if (isReadyShoot) {
                if (isHavePistol) {
                    if (!isNowLowPoly) {
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot")) {
                            notMoveAudio.Play();
                            anim.SetTrigger("Shoot");
                        }
                    }
                } else if (isHaveMachineGun) {
                    if (!isNowLowPoly) {
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("rifle_shoot")) {
                            notMoveAudio.Play();
                            anim.SetTrigger("ShootRifle");
                        }
                    }
                }
            } else if (isReadyKnife) {
                if (!isNowLowPoly) {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle_knife")) {
                        anim.SetTrigger("KnifeIdle");
                    }
                }
            }

            if (nav.enabled) {
                nav.isStopped = true;
            }
        } else if (CurrentState == 2) {
            isMainIdleState = false;

            nav.enabled = true;
            //using pistol or knife or hand
            if (!isHaveMachineGun) {
                if (!isNowLowPoly) {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
                        anim.SetTrigger("Run");
                    }
                }
            } else {
                if (!isNowLowPoly) {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("rifle_run")) {
                        anim.SetTrigger("RunRifle");
                    }
                }
            }
            // In water or when fleeing a tank, armed people run the route instead of chasing.
            // Unarmed sidewalk people running away keep the escape point they were sent to.
            if (!AutoMainShoufer.isInTankNow) {
                // With no tank involved, armed people chase the player and stop 1.75 m away unless
                // the player is in water; unarmed ones follow the route unless they are sidewalk
                // people running away.
                if (isHavePistol || isHaveKnife || isGangster || isHaveMachineGun) {
                    if (!MainHero.IsInWater) {
                        nav.destination = destinationPlayer.position;
                        nav.stoppingDistance = 1.75f;
                    } else {
                        nav.destination = points[currentPoint].position;
                        nav.stoppingDistance = 0f;
                    }
                } else if (isInTraffic || !_IsRunAway) {
                    nav.destination = points[currentPoint].position;
                    nav.stoppingDistance = 0f;
                }
            } else if (isInTraffic || !_IsRunAway || isHavePistol || isHaveKnife || isGangster || isHaveMachineGun) {
                nav.destination = points[currentPoint].position;
                nav.stoppingDistance = 0f;
            }

            // Phone talkers run at a fixed 6; otherwise, with a base speed of 2, gunmen run at 3.5
            // and everyone else at 6.
            if (isTalking) {
                nav.speed = 6f;
            } else if (isHavePistol || isHaveMachineGun) {
                nav.speed = speedCurrent * 1.75f;
            } else {
                nav.speed = speedCurrent * 3;
            }

            nav.isStopped = false;
        } else if (CurrentState == 1) {
            isMainIdleState = false;
            if (!isNowLowPoly) {
                if (false == anim.GetCurrentAnimatorStateInfo(0).IsName("Walk")) {
                    anim.SetTrigger("Walk");
                }
            }
            nav.enabled = true;
            if (points != null) {
                if (currentPoint >= points.GetLength(0)) {
                    currentPoint = 0;
                }
                nav.destination = points[currentPoint].position;
                nav.stoppingDistance = 0f;
                nav.speed = speedCurrent;
            }
            nav.isStopped = false;
        } else if (CurrentState == 0) { //idle state
            // Gangsters alternate: Idle at least 1 s after the last animation, then Yelling (when
            // defaultIdleAnimationState is 11) or Talk1 with an insult every
            // timeWaitTalkInIdleForGangster seconds.
            if (isGangster) {
                if (!isMainIdleState) {
                    if ((!isNowLowPoly && lastTimeStartAnimation + 1f < Time.time) || (lastTimeStartAnimation == 0 && !anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))) {
                        anim.SetTrigger("Idle");
                        isMainIdleState = true;
                        lastTimeStartAnimation = Time.time;
                    }
                } else {
                    if (!isNowLowPoly && lastTimeStartAnimation + timeWaitTalkInIdleForGangster < Time.time) {
                        lastTimeStartAnimation = Time.time;

                        if (defaultIdleAnimationState == 11) {
                            anim.SetTrigger("Yelling");
                            if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                                int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                                insultAudio.clip = insultAudioList[randomIndex];
                                insultAudio.Play();
                            }
                        } else {
                            anim.SetTrigger("Talk1");
                            if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                                int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                                insultAudio.clip = insultAudioList[randomIndex];
                                insultAudio.Play();
                            }
                        }
                        isMainIdleState = false;
                    }
                }
            } else {
                if (!isNowLowPoly) {
                    if (false == anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
                        anim.SetTrigger("Idle");
                    }
                }
            }


            // Idle keeps the agent enabled but stopped, so it holds the current path.
            if (nav.enabled) {
                nav.isStopped = true;
            }

            // Women insult a player on foot who comes within 3 m, at most once every 10 s and
            // never over an insult still playing.
            if (distance < 3f && !isNowLowPoly && !MainHero._CanContinue && !isMale && insultAudio != null && lastTimeInsult + 10f < Time.time && !insultAudio.isPlaying && !MainHero._CanContinue && !MainHero._IsSeatingInCar && distance > 0) {
                if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                    int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                    insultAudio.clip = insultAudioList[randomIndex];
                    insultAudio.Play();
                } else {
                    insultAudio.Play();
                }
                lastTimeInsult = Time.time;
            }
        } else if (CurrentState == 4) { //об телефом разговаривают
            if (!isNowLowPoly) {
                if (false == anim.GetCurrentAnimatorStateInfo(0).IsName("TalkPhone")) {
                    anim.SetTrigger("TalkPhone");
                }
            }
            if (nav.enabled) {
                nav.isStopped = true;
            }

            if (distance < 3f && !isNowLowPoly && !MainHero._CanContinue && !isMale && insultAudio != null && lastTimeInsult + 10f < Time.time && !insultAudio.isPlaying && !MainHero._CanContinue && !MainHero._IsSeatingInCar && distance > 0) {
                if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                    int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                    insultAudio.clip = insultAudioList[randomIndex];
                    insultAudio.Play();
                } else {
                    insultAudio.Play();
                }
                lastTimeInsult = Time.time;
            }
        } else if (CurrentState == 8 && !isNowLowPoly && distance > 25) { //оглоушен от удара - уходит из зоны видимости - лежит и не встает
                anim.SetTrigger("Idle");
                transform.rotation = new Quaternion(0, 0, 0, 0);
                CurrentState = 3;
        }
    }

    /// <summary>
    /// One strike at a time: calls made while in state 5 or higher do nothing. It picks one of six
    /// jab variants, sets the shared strike flags, plays the animation and opens the strike
    /// collider for 0.25 s, then returns to state 3 after a 0.75 s recovery.
    /// </summary>
    public IEnumerator SetJab() {
        if (CurrentState < 5) {
            CurrentState = 5;

            // Variants 0 to 5 map to triggers Jab and Jab1 to Jab5; variants 0 and 1 count as head
            // strikes and variant 1 also sets _WeaponStrike to 10. Variant 3, for example, plays
            // Jab3 as a body strike.
            int jabVariant = Random.Range(0, 6);
            string jabStr = "Jab";
            if (jabVariant > 0) {
                jabStr += jabVariant.ToString();
            }

            _WeaponStrike = 0;
            if (jabVariant < 2 && jabVariant != 5) {
                _IsHeadStrike = true;
                if (jabVariant == 1)
                {
                    _WeaponStrike = 10;
                }
            } else {
                _IsHeadStrike = false;
            }

            yield return new WaitForSeconds(0.1f);

            // Distance is measured again only while the player runs; otherwise the value cached at
            // the last decision is used.
            if (MainHero.isRun) {
                distance = Vector3.Distance(this.transform.position, destinationPlayer.position);
            }

            // If the player moved out of 1.8 m during the wind-up, the swing and hit window are
            // both skipped.
            if (CurrentState < 6 && distance < 1.8f) {
                if (!isNowLowPoly) {
                    anim.SetTrigger(jabStr);
                    anim.speed = 1.7f;

                    transform.LookAt(destinationPlayer);
                }
                yield return new WaitForSeconds(0.3f);
            }

            if (MainHero.isRun) {
                distance = Vector3.Distance(this.transform.position, destinationPlayer.position);
            }

            if (CurrentState < 6 && distance < 1.8f) {
                jabSphereCollider.enabled = true;
                yield return new WaitForSeconds(0.25f);
                jabSphereCollider.enabled = false;
                yield return new WaitForSeconds(0.75f);
            }

            // Returns to the stance only if nothing (death, stun) replaced the strike state
            // meanwhile; the animator speed is restored either way.
            if (CurrentState == 5) {
                CurrentState = 3;
            }

            anim.speed = 1f;
        }
    }

    /// <summary>
    /// Knife version of SetJab: always strikes after the 0.1 s wind-up without checking distance
    /// again, uses _WeaponStrike 30, and waits an extra 0.25 s before returning to the stance.
    /// </summary>
    public IEnumerator SetKnifeStrike() {
        if (CurrentState < 5) {
            CurrentState = 5;
            yield return new WaitForSeconds(0.1f);

            _WeaponStrike = 30;
            if (CurrentState < 6) {
                if (!isNowLowPoly) {
                    anim.SetTrigger("KnifeAttack");
                    anim.speed = 1.4f;

                    transform.LookAt(destinationPlayer);
                }
                yield return new WaitForSeconds(0.3f);
            }

            if (CurrentState < 6) {
                jabSphereCollider.enabled = true;
                yield return new WaitForSeconds(0.25f);
                jabSphereCollider.enabled = false;
                yield return new WaitForSeconds(0.75f);
            }

            if (CurrentState == 5) {
                yield return new WaitForSeconds(0.25f);
                if (CurrentState == 5) {
                    CurrentState = 3;
                }
            }
            anim.speed = 1f;
        }
    }

    /// <summary>
    /// The help call sounds half a second after the flight begins.
    /// </summary>
    public IEnumerator StartScreemHelp() {
        yield return new WaitForSeconds(0.5f);
        helpAudio.Play();
    }

    /// <summary>
    /// One shot: plays the firing animation (machine guns also flash the muzzle), launches the
    /// bullet with a force based on distanceStartShoot, then resets and hides it and waits out the
    /// cooldown before returning to state 3.
    /// </summary>
    public IEnumerator SetShoot() {
        if (CurrentState < 5) {
            Rigidbody bulletRigid = bullet.GetComponent<Rigidbody>();
            CurrentState = 5;

            if (isHavePistol) {
                anim.SetTrigger("Shoot");
                yield return new WaitForSeconds(0.2f);
            } else if (isHaveMachineGun) {
                anim.SetTrigger("ShootRifle");
                machineGunMuzzle.SetActive(true);
                machineGunMuzzle.transform.Rotate(Vector3.forward * UnityEngine.Random.Range(0f, 360f));
                machineGunMuzzle.transform.localScale = new Vector3(UnityEngine.Random.Range(0.4f, 0.6f), UnityEngine.Random.Range(0.4f, 0.6f), 0.5f);
                yield return new WaitForSeconds(0.05f);
                machineGunMuzzle.SetActive(false);
            }
            bullet.SetActive(true);

            bulletRigid.isKinematic = false;

            if (isHavePistol) {
                // AddForce uses the default ForceMode.Force; with distanceStartShoot at 25 a
                // pistol applies 37.5 and a machine gun 62.5 along the bullet's forward.
                bulletRigid.AddForce(bullet.transform.forward * distanceStartShoot * 1.5f);
            } else {
                bulletRigid.AddForce(bullet.transform.forward * distanceStartShoot * 2.5f);
            }


            shootAudio.Play();
            if (isHavePistol) {
                yield return new WaitForSeconds(0.25f);
            } else {
                yield return new WaitForSeconds(0.15f);
            }
            
            // The bullet flies for 0.25 s (pistol) or 0.15 s, then is stopped, moved back to the
            // muzzle and hidden for the next shot.
            bulletRigid.isKinematic = true;
            bulletRigid.velocity = new Vector3(0, 0, 0);
            bullet.transform.position = bulletPosition.transform.position;
            bullet.transform.rotation = bulletPosition.transform.rotation;
            bullet.SetActive(false);

            // The pistol waits 1.4 s between shots; the machine gun only 0.01 s, so it fires at
            // almost every decision.
            if (isHavePistol) {
                yield return new WaitForSeconds(1.4f);
            } else {
                yield return new WaitForSeconds(0.01f);
            }
            
            if (CurrentState == 5) {
                CurrentState = 3;
            }
        }
    }

    /// <summary>
    /// With isFighter false the person stumbles: stunned 0.45 s with an insult, then into the
    /// stance, and gunmen or knife carriers turn hostile and alert gangsters within 10 m. With
    /// isFighter true it only turns toward the given transform after 0.25 s, or briefly raises drag
    /// tenfold when none is given.
    /// </summary>
    public IEnumerator TakeStumble(bool isFighter, Transform fighterTransform) {
        if (!isFighter) {
            CurrentState = 8;

            nav.isStopped = true;

            if (!isNowLowPoly) {
                anim.SetTrigger("Stumble");
                anim.speed = 1f;
            }

            if (!isNowLowPoly && !MainHero._CanContinue && insultAudio != null && lastTimeInsult + 10f < Time.time && !insultAudio.isPlaying) {
                if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                    int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                    insultAudio.clip = insultAudioList[randomIndex];
                    insultAudio.Play();
                } else {
                    insultAudio.Play();
                }
                lastTimeInsult = Time.time;
            }

            yield return new WaitForSeconds(0.45f);

            anim.SetTrigger("Idle");
            // Zeroes the x component of the rotation quaternion after the stumble.
            transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);

            if (CurrentState == 8) {
                CurrentState = 3;
            }

            // Machine-gun carriers are left out here; only pistol carriers arm after a stumble.
            if (isHavePistol && !isHaveMachineGun && !isReadyShoot) {
                isReadyShoot = true;
                bullet.SetActive(true);
                if (pistol) {
                    pistol.SetActive(true);
                }
                _IsRunAway = true;

                SetGangsterReadyForAttackPlayer(10f);
            }

            if ((isHaveKnife || isGangster) && (!isReadyKnife && !isHaveMachineGun)) {
                isReadyKnife = true;
                if (isHaveKnife) {
                    knife.SetActive(true);
                }
                _IsRunAway = true;

                SetGangsterReadyForAttackPlayer(10f);
            }
        } else {
            if (fighterTransform != null) {
                yield return new WaitForSeconds(0.25f);
                transform.LookAt(fighterTransform);
            } else if(fighterTransform == null) {
                // Drag is multiplied and then divided by the same factor, so it ends at its old
                // value.
                rigid.drag *= 10;
                yield return new WaitForSeconds(0.25f);
                rigid.drag /= 10;
            }
        }
    }

    /// <summary>
    /// Renderer.isVisible is true while any camera renders the low-poly mesh; Update uses it to
    /// keep a far armed person hostile while still on screen.
    /// </summary>
    public bool IsVisibleCarInCamera() { //проверка видимости на экране - для продамажи автомобилей без расхода патронов и ...
        if (lowMeshRenderer && lowMeshRenderer.isVisible) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Resets health and places the person on a road line. The agent is disabled during the
    /// teleport so the new position is taken, and then enabled again. Requires destinationPlayer to
    /// be set.
    /// </summary>
    public void SetOnRoadLine(StrightA roadLineScript, StrightA nextStrightA) { //можно выполнить в Awake, но не успевает после очередности работы скриптов
        if (roadLineScript) {
            currentHealth = startHealth;

            if (!nav) {
                nav = GetComponent<NavMeshAgent>();
            }

            nav.enabled = false;

            currentLine = roadLineScript;
            currentNextLine = nextStrightA;

            points = roadLineScript.pointList;

            //выставляем на позицию первую или на позиции горазда ближе чем не первая - обновляем позицию
            float distancePoint;

            // Takes the first point 15 to 40 m from the player; failing that, the nearest point
            // beyond 15 m, with index 0 kept as the default. For distances 10, 50, 45 and 60 the
            // loop ends on index 2 (45 m); if point 0 is 20 m away it is taken at once.
            float minDistance = 9999;
            currentPoint = 0;
            for (int i = 0; i < points.GetLength(0); i++) {
                distancePoint = Vector3.Distance(points[i].position, destinationPlayer.position);
                if (distancePoint <= 40 && distancePoint >= 15) {
                    currentPoint = i;
                    break;
                } else if (distancePoint > 15) {
                    if (distancePoint < minDistance) {
                        minDistance = distancePoint;
                        if (i > 0) {
                            currentPoint = i;
                        }
                    }
                }
            }

            if (currentPoint < points.GetLength(0)) {
                transform.position = points[currentPoint].position;
            } else {
                transform.position = points[points.GetLength(0) - 1].position;
            }

            nav.enabled = true;
            this.gameObject.SetActive(true);
            // Faces the next point, or the player when standing on the last one.
            if (currentPoint + 1 < points.GetLength(0)) {
                this.transform.LookAt(points[currentPoint + 1]);
            } else {
                this.transform.LookAt(destinationPlayer);
            }
            if (nav.isActiveAndEnabled) {
                nav.isStopped = false;
            } else {
                nav.enabled = true;
                nav.isStopped = false;
            }
        }
    }

    /// <summary>
    /// A tank shot: forces the high-poly mesh so the flight shows, kills the person at once,
    /// launches the body with the agent off and drag cut twentyfold, and after 1.5 s freezes it,
    /// raises at least police level 3 and the alarm, drops pickups and starts SetDead. Drag and
    /// agent are restored at the end.
    /// </summary>
    public System.Collections.IEnumerator TakeDamageFromBlow(Vector3 directionBlow) {
        highPolyMesh.SetActive(true);
        lowPolyMesh.SetActive(false);
        isNowLowPoly = false;

        isDead = true;
        CurrentState = 6;
        SetCurrentAnimation();

        RemoveFromAim();

        nav.isStopped = true;
        nav.enabled = false;

        // Dividing drag by 20 lets the impulses carry the body far; it is multiplied back after
        // the wait.
        rigid.drag /= 20;
        rigid.AddForce(directionBlow * 2, ForceMode.Impulse);
        rigid.AddForce(transform.up * 300f, ForceMode.Impulse);

        yield return new WaitForSeconds(1.5f);

        rigid.isKinematic = true;
        bodyBoxCollider.enabled = false;

        if (MainHero._DangerPolice < 3) {
            MainHero._DangerPolice = 3;
            destinationPlayer.gameObject.GetComponent<MainHero>().SetStars();
        }
        needRun = true;

        MainHero.lastPositionCrime = transform.position;
        MainHero.lastTimeCrime = Time.time;

        if (bulletMag != null && bulletsMagCount > 0) {
            bulletMag.SetActive(true);
        }

        if (pistolForTake != null && isHavePistol) {
            pistolForTake.SetActive(true);
            pistol.SetActive(false);
        }

        if (batForTake != null) {
            batForTake.SetActive(true);
        }
        StartCoroutine(SetDead());

        nav.enabled = true;
        rigid.drag *= 20;
    }

    /// <summary>
    /// Turns other gangsters under the same parent within radiusAttack hostile: gun carriers draw
    /// and get ready to shoot, and every one of them gets the knife-ready flag. With a radius of 5,
    /// a gangster 4 m away joins and one 6 m away does not.
    /// </summary>
    private void SetGangsterReadyForAttackPlayer(float radiusAttack) {
        PopulationMove[] popularMans = transform.parent.GetComponentsInChildren<PopulationMove>();
        if (popularMans != null && popularMans.GetLength(0) > 0) {
            foreach (PopulationMove man in popularMans) {
                if (man.isGangster && !man.Equals(this) && Vector3.Distance(transform.position, man.transform.position) < radiusAttack) {
                    if (man.isHavePistol || man.isHaveMachineGun) {
                        if (!man.isReadyShoot) {
                            man.isReadyShoot = true;
                            man.bullet.SetActive(true);
                            if (man.pistol) {
                                man.pistol.SetActive(true);
                            }
                            man._IsRunAway = true;
                        }
                    }

                    if (!man.isReadyKnife) {
                        man.isReadyKnife = true;
                        if (man.isHaveKnife) {
                            man.knife.SetActive(true);
                        }
                        man._IsRunAway = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Calms every person under the same parent, gangster or not: weapons are put away and
    /// hostility and flight are cleared. Of the non-traffic people within 7 m only the first one
    /// found yells, using this person's insult audio; non-traffic people farther away return to
    /// startAnimationState, and traffic walkers go back to walking.
    /// </summary>
    public void SetGangsterNotReadyForAttackPlayerAfterKnockout() {
        PopulationMove[] popularMans = transform.parent.GetComponentsInChildren<PopulationMove>();
        if (popularMans != null && popularMans.GetLength(0) > 0) {
            bool isYelling = false;
            foreach (PopulationMove man in popularMans) {
                if (man.isHavePistol) {
                    man.isReadyShoot = false;
                    man.bullet.SetActive(false);
                    man.pistol.SetActive(false);
                }

                if (man.isHaveMachineGun) {
                    man.isReadyShoot = false;
                    man.bullet.SetActive(false);
                }

                man.isReadyKnife = false;
                if (man.isHaveKnife) {
                    man.knife.SetActive(false);
                }

                man._IsRunAway = false;

                if (!man.isInTraffic) {
                    if (Vector3.Distance(transform.position, man.transform.position) < 7f) {
                        if (!isYelling) {
                            man.anim.SetTrigger("Yelling");
                            isYelling = true;
                            man.isMainIdleState = false;
                            if (insultAudioList != null && insultAudioList.GetLength(0) > 0) {
                                int randomIndex = Random.Range(0, (insultAudioList.GetLength(0) - 1));
                                insultAudio.clip = insultAudioList[randomIndex];
                                insultAudio.Play();
                            }
                        }
                    } else {
                        man.CurrentState = man.startAnimationState;
                    }
                } else {
                    man.CurrentState = 1; //ходит по дороге машиной
                }
            }
        }
    }
}
