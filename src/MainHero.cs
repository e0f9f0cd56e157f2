/*
 * Drives the player character of a Unity game: it takes joystick and button input, chooses
 * animator triggers for idle, walk, run, swim, block and punches, and tracks police pressure
 * through a danger level. Start wires up UI icons, weapons and sounds and initialises Appodeal
 * interstitial and rewarded ads. Update then runs a quarter-second tick that lowers or raises the
 * danger level and starts police, helicopter and aiming coroutines. Most state is shared flags
 * such as isJabbing, isWalk, isRun and isReadyFight, which the input handlers read to decide
 * whether to move and which trigger to fire. Fight actions are coroutines that set isJabbing for
 * their whole length so movement input is blocked until they finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {
    #region Variables Declaration
	public Animator animControll;
	public GameObject cars;
    /// <summary>
    /// isWalk and isRun latch the current locomotion animation, so a trigger is fired only on a
    /// change of state and not on every joystick event; clearing them forces the next handler call
    /// to fire its trigger again.
    /// </summary>
    private bool isWalk, isResting;
    public float currentRunEnergy;
	public Image sliderRun;
	public ETCJoystick joystickScript;
	public ETCJoystick joystickCarScript;
	public ETCJoystick joystickShootScript;
    public GameObject touchPadStrikeScript;
    public GameObject touchPadShootScript;
    public ETCTouchPad touchPadBarrelTankScript;
    /// <summary>
    /// Hit volume for punches: BeginBox enables it only during the strike window and disables it
    /// again afterwards.
    /// </summary>
    private SphereCollider jabSphereCollider;
    private ParticleSystem bloodParticleSystem;
	public Slider healthSlider;
	public GameObject canvasControl;
    [HideInInspector]
    public GameObject _CarGangedForDrive;//тачка, кот в данный момент используется
    [HideInInspector]
	public GameObject _CarGangedNav;//тачка, кот в данный момент используется
	public Text currentMoneyText;
    public Text currentTimeText;
	public GameObject canvasAlarm;
    public GameObject canvasAlarmFightClub;
    private Text alarmText;
	public GameObject iconHand;
    public GameObject iconPistol;
    public GameObject iconBat;
    public GameObject iconRifle;
    public GameObject iconMachinGun;
    public GameObject iconCar;
    public GameObject iconStrike;
    public GameObject iconKick;
    public GameObject iconShoot;
    public GameObject iconDoor;
    public GameObject iconGarageCar;
    public GameObject iconBike;
    public GameObject iconMoto;
    public GameObject iconBoatBike;
    public GameObject iconJump;
    public GameObject iconDrugHide;
    public GameObject iconArrest;
    public GameObject iconFun;
    public GameObject iconBriefcase;
    public GameObject iconBarrel;
    public GameObject iconSetPurchase;
    public GameObject bat;
    public GameObject pistol;
    public GameObject rifle;
    public GameObject machineGun;
    public GameObject pistolMuzzle;
    public GameObject rifleMuzzle;
    public GameObject machineGunMuzzle;
    public GameObject bullet;
    public GameObject bulletPosition;
    public GameObject pistolAim;
    public GameObject briefcase;
    public GameObject barrelCarry;
    public Text bulletText;
    public Text drugText;
    public Image drugImg;
    public GameObject[] policeCarAdditional;
    public GameObject policeCarFirstAdditional;
    private bool policeCarAdditionalLaunched;
    private bool policeCarFirstAdditionalLaunched;
	public GameObject zones, radarCarCamera;
	private AudioSource shootAudio, shootRifleAudio, alarmAudio, alarm1Audio;
	public AudioSource shootEmptyAudio;
	private AudioSource doorOpen, doorClose, carOut, pistolReload;
	public AudioSource moneyTake;
	public AudioSource strikeAudio;
	private AudioSource policeSuroundAudio;
	private AudioSource jabAudio, batStrikeAudio, kickAudio;
	private AudioSource stopCarAudio, arrestAudio, arrestScanAudio;
	private AudioSource knockoutAudio, jumpAudio, tiredAudio, readyAudio, damnAudio, waterAudio, blockAudio;
    public GameObject stars;
	public Transform cameraPoint;
	public GameObject carSppedText;
	public Text missionInfo;
	public GameObject canvasGameOver;
	public GameObject textImageMessageHelp;
	private bool isTextImageMessageHelpShowen;
	private int countTextImageMessageHelp;
    public GameObject helicopter;
    public Camera mainCamera;
    private bool isHelicopterInAir;
    public RectTransform gameCanvas;
    private PopulationMove _personForFight;
    public PlayManagment gameControllerScript;
    public Transform playerFakeTransform;
    [HideInInspector]
    public DverGoInside doorForComeIn;
    public GameObject bloodImg;
    public GameObject bikeCanvas;
    [HideInInspector]
    public GameObject barralForCarry;
    public GameObject barralList;
    public GameObject GarageArrow;
    public GameObject Dealer2Arrow;
    public bool isFightMovingForward;
    /// <summary>
    /// Time of the last Update tick; Update compares it with Time.time to run its logic about four
    /// times a second rather than every frame.
    /// </summary>
    private float time;
    private bool isShonenHelpMenuExit;
    private int sec;
    private float timeRadarCarLast;
    private RaycastHit hitInfo;
    public GameObject _CarFuelSlider;
    #endregion
    #region Inicialization
    [HideInInspector]
    public Transform parentMainPlayer;
    private Transform[] listWayP;
    private bool exists;
    private float distPersonForFight;
    private bool isPoliceSuroundVoicePlaing;
    public BigFire TankBullet;
    public controlHub controlHubScript;
    private Vector3 inputVector;
    void Start(){
        isResting = false;
        IsInKnockout = false;
        // Converts the layer index into a bit mask; for example, if "Car" is layer 9 the mask is 1
        // << 9 = 512.
        AutoMove.LayerCar = 1 << LayerMask.NameToLayer("Car");
        _IsSeatingInCar = false;
		pointForStopCars = this.gameObject.transform;
        // Start runs once, so the scaling happens once; each component grows by a factor of 1000,
        // for example 0.05 becomes 50 UI units, before it is used as the aim's anchored position
        // below.
        AimCoordinateFixed *= 1000f;
        UpButtonNotMoving(false);
        isJabbing = false;
        isByDamage = false;
        isRunPunching = false;
        pistolAim.GetComponent<RectTransform>().anchoredPosition = AimCoordinateFixed;
        // The joystick's configured speed becomes the base walking speed, which the movement
        // handlers later scale or zero.
        tmSpeedStart = joystickScript.tmSpeed;
        tmSpeedCurrent = tmSpeedStart;

        isTextImageMessageHelpShowen = false;
        textImageMessageHelp.SetActive(false);
        //доставка кейса
        _IsBriefCaseInHand = false; _IsBarrelHand = false;
        bullet.SetActive(false);
        pistolAim.SetActive(false);
        briefcase.SetActive(false);
        if (barrelCarry) barrelCarry.SetActive(false);
        
        //пистолет
        if (_WeaponState == 2)
            bulletText.text = currentBullets.ToString();
        else if (_WeaponState == 3)
            bulletText.text = currentBulletsRifle.ToString();
        else if (_WeaponState == 4)
            bulletText.text = currentBulletsMachineGan.ToString();

        pistolMuzzle.SetActive(false);
        if (machineGunMuzzle != null)
        {
            machineGunMuzzle.SetActive(false);
            machineGun.SetActive(false);
            rifleMuzzle.SetActive(false);
            rifle.SetActive(false);
        }
        bulletText.enabled = false;
        if (helicopter)
            helicopter.SetActive(false);
		if (_WeaponState < 3){
			animControll.SetTrigger ("Idle");
		}else{
			animControll.SetTrigger ("IdleRifle");
		}
		jabSphereCollider = GetComponent<SphereCollider>();
		jabSphereCollider.enabled = false;
        // Takes the first ParticleSystem that GetComponentsInChildren returns, searching this
        // object and its children; Stop keeps it from playing until a hit starts it.
        bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
        bloodParticleSystem.Stop();
		SetRadarPoint();
        SetRadarCarPoint(true);
		SwitchCanvasControlCar(false);
        iconPistol.SetActive(false);
        iconRifle.SetActive(false);
        iconMachinGun.SetActive(false);
        iconBat.SetActive(false);
        iconHand.SetActive(true);
        pistol.SetActive(false);
        if (bikeCanvas) bikeCanvas.SetActive(false);
		if (canvasAlarm){
			canvasAlarm.SetActive(false);
			alarmText = canvasAlarm.GetComponentInChildren<Text> ();
		}
        bat.SetActive(false);
        iconShoot.SetActive(false);
        iconCar.SetActive(true);
        if (iconBike) iconBike.GetComponent<Image>().enabled = false;
        if (iconMoto) iconMoto.GetComponent<Image>().enabled = false;
        if (iconBoatBike) iconBoatBike.GetComponent<Image>().enabled = false;
        iconStrike.SetActive(true);
        if (iconKick != null) {
			iconKick.SetActive (true);
			// These three sources are read only when a kick icon exists, so scenes without kicking
			// can have fewer AudioSource components.
			batStrikeAudio = GetComponents<AudioSource>()[11];
            jabAudio = GetComponents<AudioSource>()[12];
            kickAudio = GetComponents<AudioSource>()[13];
        }
        if (bloodImg)
            bloodImg.SetActive(false);
		if (iconDoor)
			iconDoor.GetComponent<Image> ().enabled = false;
		if (iconGarageCar)
			iconGarageCar.GetComponent<Image> ().enabled = false;
		if (iconDrugHide != null)
			iconDrugHide.SetActive (false);
        if (iconBriefcase != null)
            iconBriefcase.SetActive(false);
        if (iconArrest != null)
            iconArrest.SetActive(false);
        if (iconBarrel)
            iconBarrel.SetActive(false);
        if (iconSetPurchase)
            iconSetPurchase.SetActive(false);
        if (iconJump)
            iconJump.SetActive(false);
        if (GarageArrow != null)
            GarageArrow.SetActive(false);
        if (Dealer2Arrow != null)
            Dealer2Arrow.SetActive(false);
        //Звуки
        shootAudio = GetComponents<AudioSource>()[0];
        alarmAudio = GetComponents<AudioSource>()[1];
        alarm1Audio = GetComponents<AudioSource>()[2];
        shootEmptyAudio = GetComponents<AudioSource>()[3];
        doorOpen = GetComponents<AudioSource>()[4];
        doorClose = GetComponents<AudioSource>()[5];
        carOut = GetComponents<AudioSource>()[6];
        pistolReload = GetComponents<AudioSource>()[7];
        moneyTake = GetComponents<AudioSource>()[8];
        strikeAudio = GetComponents<AudioSource>()[9];
        policeSuroundAudio = GetComponents<AudioSource>()[10];
        shootRifleAudio = GetComponents<AudioSource>()[14];
        stopCarAudio = GetComponents<AudioSource>()[15];
        // The optional arrest and knockout sounds are read only when the AudioSource count exceeds
        // these thresholds, so lighter scenes can omit them.
        if (GetComponents<AudioSource>().GetLength(0) > 16) {
            arrestAudio = GetComponents<AudioSource>()[16];
            arrestScanAudio = GetComponents<AudioSource>()[17];
        }
        if (GetComponents<AudioSource>().GetLength(0) > 18)
        {
            knockoutAudio = GetComponents<AudioSource>()[18];
            jumpAudio = GetComponents<AudioSource>()[19];
            tiredAudio = GetComponents<AudioSource>()[20];
            readyAudio = GetComponents<AudioSource>()[21];
            damnAudio = GetComponents<AudioSource>()[22];
            waterAudio = GetComponents<AudioSource>()[23];
            blockAudio = GetComponents<AudioSource>()[24];
        }
		UpdateTextMoney (0, false);
        CopMove._IsStartShootingTrigger = false;
        SetStars();
        //реклама
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        Appodeal.disableNetwork("yandex");
        Appodeal.disableNetwork("unity_ads");
//Include desired ad types.         
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setRewardedVideoCallbacks(this);
        // Saved so other code can reattach the hero to its original parent after it has been moved
        // under another transform, for example a vehicle.
        parentMainPlayer = transform.parent;
    }
    #endregion
    #region Main Logic

    void Update() {
        #region timers
        // Throttle: this block runs when more than 0.25 s have passed since the last tick, and it
        // writes time again so the next tick waits another 0.25 s.
        if (time + 0.25f < Time.time) {
            joystickShootScript.tmSpeed = joystickScript.tmSpeed;
            CountPowerFastMove();

            time = Time.time;

            if (!PlayManagment._IsZombieGame) {
                if (isReadyFight)
                    if (!FindPeopleClose()) 
                        isReadyFight = false;

                // Calm-down rule: with danger below 3, people stop fleeing timeLastCrimeMinStopRun
                // × danger seconds after the last crime; for example with 10 s and danger 2 they
                // stop 20 s after it.
                if (PopulationMove.needRun && _DangerPolice < 3) {
                    if (lastTimeCrime + timeLastCrimeMinStopRun * _DangerPolice < Time.time) {
                        PopulationMove.needRun = false;
                    }
                } else if (PopulationMove.needRun && _DangerPolice < 4) {
                    if (lastTimeCrime + timeLastCrimeMinStopRun * _DangerPolice * 2f < Time.time) {
                        PopulationMove.needRun = false;
                        _DangerPolice = 2;
                    }
                }
                //очень важный
                if (_DangerPolice >= 2 && !CopMove._IsStartCatch) {
                    CopMove._IsStartCatch = true;
                    SetStars();
                }

                //unDangerously
                if (_DangerPolice == 2 && Time.time - _Star2LastTimeSet > 60f) {
                    _DangerPolice = 1;
                    SetStars();
                }
                //Launch Police CarsAdditional
                if (_DangerPolice >= 3) {
                    if (!policeCarFirstAdditionalLaunched) {
                        StartCoroutine(LaunchPoliceCarsFirstAdditional());
                        policeCarFirstAdditionalLaunched = true;
                        SetStars();
                    }
                    PopulationMove.needRun = true;
                }

                // The second wave of police cars starts at level 5 and, like the first, only once.
                if (_DangerPolice >= 5 && !policeCarAdditionalLaunched) {
                    StartCoroutine(LaunchPoliceCarsAdditional());
                    policeCarAdditionalLaunched = true;
                    SetStars();
                }

                if (_IsPoliceSuround && !_CanContinue) {
                    // The voice coroutine is started only when its playing flag is false, so
                    // surrounding the hero does not stack overlapping voice lines.
                    if (!isPoliceSuroundVoicePlaing) {
                        StartCoroutine(PoliceSuroundVoice());
                    }
                }

                //join Helicopter in air
                if (_DangerPolice > 4) {
                    if (!isHelicopterInAir && !_CanContinue) {
                        helicopter.SetActive(true);
                        isHelicopterInAir = true;
                        StartCoroutine(ShowTextImageMessageHelp(Vocebulary.HelicopterMessage[PlayManagment._currentLang]));
                    }
                }
            }

            //find aim for shoot
            if (_WeaponState > 1) {
                if (!_IsFindingAimForShoot && !_IsJabStrikeShootNow) {
                    StartCoroutine(FindAimForShoot());
                }
            }
        }
        #endregion
    }
    #endregion
    #region void's & functions, that calling by buttons
    /// <summary>
    /// Called by Unity on pause and resume; on resume (pauseStatus false) the joystick and
    /// animation are reset unless the game has ended.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus && !_CanContinue) {// _CanContinue: окончание вообще
            ReactivateJoystick();
        }
    }

    /// <summary>
    /// Switches the joystick's activated flag off and then on again, clears the locomotion latches
    /// and fires the idle or swim trigger so the hero does not stay stuck in a walk or run
    /// animation.
    /// </summary>
    private void ReactivateJoystick() {
        joystickScript.activated = false;
        joystickScript.activated = true;
        UpButtonNotMoving(false);
        isRun = false;
        isWalk = false;

        if (!IsInWater) {
            if (_WeaponState < 3) {
                animControll.SetTrigger("Idle");
            } else {
                animControll.SetTrigger("IdleRifle");
            }
        } else {
            waterAudio.Play();
            animControll.SetTrigger("Swim");
        }
    }

    /// <summary>
    /// A car hit costs 10 life points and puts any weapon away. The slider shows life as a
    /// fraction, so 60 points shows as 0.6. The slip animation and the joystick lock are skipped
    /// while riding a bike, moto or boat bike.
    /// </summary>
    public void CrashPeopleWithAuto() {
        if (_CanContinue)
            return;

        if (_WeaponState > 0) {
            ChangeFightTool(false);
        }

        _LifePoints -= 10;
		healthSlider.value = _LifePoints / 100f;
        if (!IsOnBike && !IsOnBoatBike && !IsOnMoto)
            animControll.SetTrigger("Slip");

        //help message Level
        if (_LifePoints <= levelHealthForMessageHelp)
            if (!isTextImageMessageHelpShowen)
                StartCoroutine(ShowTextImageMessageHelp(Vocebulary.HospitalMessage[PlayManagment._currentLang]));

        if (!IsOnBike && !IsOnBoatBike && !IsOnMoto) {
            joystickScript.enabled = false;
            StartCoroutine(AriseAfterCrashWithAuto());
        }
    }

    /// <summary>
    /// Sets isJabbing so ActionHandler ignores movement while the hero is down. At 0 life or less
    /// it starts the death coroutine and clears isJabbing at once; otherwise it waits 0.5 s,
    /// re-enables the joystick that CrashPeopleWithAuto disabled, and returns to idle.
    /// </summary>
    public IEnumerator AriseAfterCrashWithAuto(){
        isJabbing = true;
        // At 0 life points or below the hero does not stand up again.
        if (_LifePoints <= 0) {
            StartCoroutine(TakeDead(null));
        }
        else {
            yield return new WaitForSeconds(0.5f);
            joystickScript.enabled = true;
            CeaseMovePlayer();
        }
        isJabbing = false;
	}

	/// <summary>
	/// Weapon states below 3 drive the main joystick, while rifle-type states drive the shoot
	/// joystick, so only the matching one receives the run speed. Clearing isWalk afterwards makes
	/// the next walk call fire its trigger again.
	/// </summary>
	public void BeginRunPlayer(){
		if (!isRun) {
			if (!IsInKnockout) {
				animControll.speed = 1f;
				if (_WeaponState < 3) {
					animControll.SetTrigger ("Run");
					joystickScript.tmSpeed = tmSpeedCurrent;
				} else {
					animControll.SetTrigger ("RunRifle");
					joystickShootScript.tmSpeed = tmSpeedCurrent;
				}
				isRun = true;
			}
		}
		isWalk = false;
	}

	/// <summary>
	/// When a punch is running, the Block trigger is deferred to TryBlocking so it does not cut the
	/// punch animation off.
	/// </summary>
	public void BeginBlock(){
		if (!IsInKnockout) {
			if (!isBlocking) {
				isBlocking = true;
				if (!isJabbing) {
					animControll.SetTrigger ("Block");
				} else {
					StartCoroutine (TryBlocking ());
				}
			}
		}
	}

	/// <summary>
	/// Polls every 0.1 s, up to 10 times (about 1 s), for the punch to end. If the player is still
	/// holding block when the punch ends or the time runs out, Block is triggered. Releasing block
	/// through StopBlock clears isBlocking and cancels the pending trigger.
	/// </summary>
	public IEnumerator TryBlocking(){
		if (isJabbing) {
			bool isAnimated = false;
			for (int i = 0; i < 10; i++) {
				yield return new WaitForSeconds (0.1f);
				if(!isJabbing && isBlocking){
					animControll.SetTrigger ("Block");
					isAnimated = true;
					break;
				}
			}
			if (!isAnimated && isBlocking) {
				animControll.SetTrigger ("Block");
			}
		}else if (isBlocking) {
			animControll.SetTrigger ("Block");
		}
		yield return null;
	}

	public void StopBlock(){
		isBlocking = false;
        CeaseMovePlayer();
	}

	/// <summary>
	/// Main joystick callback. Any busy flag (punching, resting, taking damage, sitting in a car,
	/// knockout or the not-moving button) sets speed to zero. Otherwise it runs when the stick is
	/// pushed past 0.55 and the base speed is above 4, and walks in every other case.
	/// </summary>
	public void ActionHandler(Vector2 vectorMove){
		if (isJabbing || isResting || isByDamage || isNotMovingButtonPressed || _IsSeatingInCar || IsInKnockout) {
			joystickScript.tmSpeed = 0f;
			UpButtonNotMoving (true);
		} else {
			joystickScript.tmSpeed = tmSpeedCurrent;
			joystickShootScript.tmSpeed = tmSpeedCurrent;

			if (_IsTightToRun) {
				StartCoroutine (StartTightToRun ());
			}

			// Running is not allowed while carrying a barrel, swimming, in fight stance or in the
			// fight club.
			if (!_IsBarrelHand && !IsInWater && !isReadyFight && !GymTrainScript.IsNowInFightClub && canRun && vectorMove.magnitude > 0.55f && tmSpeedCurrent > 4f) {
				BeginRunPlayer ();
			} else if (canWalk) {
                if (GymTrainScript.IsNowInFightClub) {
                    // In the fight club, positive x means stepping forward. When the direction
                    // changes, isWalk is cleared so BeginStepMoving fires the walk trigger for the
                    // new direction.
                    if (vectorMove.x > 0) {
                        if (!isFightMovingForward) {
                            isWalk = false;
                            isFightMovingForward = true;
                        }
                        BeginStepMoving(true);
                    }else {
                        if (isFightMovingForward) {
                            isWalk = false;
                            isFightMovingForward = false;
                        }
                        BeginStepMoving(false);
                    }
                } else {
                    BeginStepMoving(true);
                }

                // In fight stance, movement is fixed at speed 1 and the animation speed follows
                // the stick: a push of 0.8 gives 0.4 in the club and 0.8 outside it. The hero
                // keeps facing the current opponent on a level line.
                if (isReadyFight || GymTrainScript.IsNowInFightClub) {
                    joystickScript.tmSpeed = 1f;
                    joystickShootScript.tmSpeed = joystickScript.tmSpeed;
                    if(GymTrainScript.IsNowInFightClub)
                        animControll.speed = vectorMove.magnitude * 0.5f;
                    else
                        animControll.speed = vectorMove.magnitude * 1f;
                    
                    if (_personForFight != null) {
                        transform.LookAt(_personForFight.transform.position + new Vector3(0f, transform.position.y -
                            _personForFight.transform.position.y, 0f));
                    }
                } else if(tmSpeedCurrent > 4f){
                    if (!IsInWater && !_IsBarrelHand)
                        joystickScript.tmSpeed = tmSpeedCurrent * 0.7f;
                    else
                        joystickScript.tmSpeed = tmSpeedCurrent * 0.3f;
					joystickShootScript.tmSpeed = joystickScript.tmSpeed;
					animControll.speed = vectorMove.magnitude * 2.5f;
				}
			} else {
				CeaseMovePlayer ();
			}
		}
	}

    /// <summary>
    /// Feeds the camera yaw into each active joystick's additional rotation, so stick directions
    /// follow the current camera heading. The car joystick gets it only while in a tank.
    /// </summary>
    public void ActionPadHandler(Vector2 vectorMove) {
        if (AutoMainShoufer.isInTankNow && joystickCarScript.isActiveAndEnabled) {
            joystickCarScript.tmAdditionnalRotation = cameraPoint.rotation.eulerAngles.y;
        }

        if (joystickScript.isActiveAndEnabled) {
            joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
        }

        if (joystickShootScript.isActiveAndEnabled) {
            joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
        }
    }

    private bool isRunPunching;
    /// <summary>
    /// Fires the walk-type trigger only when isWalk is not yet set. Choice order: swim in water, a
    /// rifle walk for weapon state 3 or more, fight steps forward or back in fight stance without a
    /// gun, box-walk with a barrel, plain walk otherwise. During a punch or damage in fight stance
    /// no trigger fires, but isWalk is still latched.
    /// </summary>
    public void BeginStepMoving(bool isForward){
        isRunPunching = false;
        if (!isWalk) {
            if (!IsInKnockout) {
                if (joystickScript.isActiveAndEnabled) {
                    joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
                }
                if (joystickShootScript.isActiveAndEnabled) {
                    joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
                }
                if (!IsInWater) {
                    if (_WeaponState < 3) {
                        if ((isReadyFight || GymTrainScript.IsNowInFightClub) && _WeaponState < 2) {
                            if (isJabbing || isByDamage) {

                            } else {
                                if (isForward)
                                    animControll.SetTrigger("WalkFight");
                                else
                                    animControll.SetTrigger("WalkFightBack");
                            }
                        } else if(_IsBarrelHand) {
                            animControll.SetTrigger("BoxWalk");
                        } else {
                            animControll.SetTrigger("Walk");
                        }
                    } else {
                        animControll.SetTrigger("WalkRifle");
                    }
                } else {
                    waterAudio.Play();
                    animControll.SetTrigger("Swim");
                }
                isWalk = true;
            }
        }
        isRun = false;

        //stop police alarm
        if (CopMove._IsPoliceLaunchedFromCar) {
            alarmAudio.Stop();
            alarm1Audio.Stop();
        }
    }
    /// <summary>
    /// Does nothing at all while the not-moving button is held, or after the game ends or during
    /// knockout; in those cases isRun and isWalk keep their values. In fight stance it defers to
    /// SetReadyFight instead of an idle trigger.
    /// </summary>
    public void CeaseMovePlayer(){
        isRunPunching = false;
        isFightMovingForward = false;
        if (!isNotMovingButtonPressed) {
            if (!_CanContinue && !IsInKnockout) {
                if (isReadyFight) {
                    SetReadyFight();
                } else if (!IsInWater){
                    if (_WeaponState < 3) {
                        if (_IsBarrelHand) {
                            animControll.SetTrigger("BoxIdle");
                        } else if (!GymTrainScript.IsNowInFightClub) {
                            animControll.SetTrigger("Idle");
                        } else {
                            animControll.SetTrigger("IdleFight");
                        }
                    } else {
                        animControll.SetTrigger("IdleRifle");
                    }
                }//idle;
                else {
                    waterAudio.Play();
                    animControll.SetTrigger("Swim");
                }
                isRun = false;
                isWalk = false;
            }
        }
   }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so it returns 0 or 1: an even
    /// chance of a leg attack or a punch.
    /// </summary>
    public void BeginBoxing(){
		if (!isJabbing && !isByDamage && !_IsSeatingInCar && !isResting && !IsInWater && !_IsBarrelHand) {
			UpButtonNotMoving (true);
			int beginTypeFight = UnityEngine.Random.Range(0, 2);
			if (beginTypeFight > 0) {
				StartCoroutine (BeginLegFighting());
			} else {
				StartCoroutine (BeginBox ());
			}
		}
	}
    
    public void BeginLegFight(){
		if (!isJabbing && !isByDamage && !_IsSeatingInCar) {
			UpButtonNotMoving (true);
            StartCoroutine(BeginLegFighting());
		}
	}

    public void BeginLegFightInGym(int UpMiddkeDownIndex) {
        if (!isJabbing && !isByDamage && !_IsSeatingInCar) {
            UpButtonNotMoving(true);
            StartCoroutine(BeginLegFightingInGym(UpMiddkeDownIndex));
        }
    }
    public void BeginStrikeInFightGym(FighterScript fighterScript) {
        if (!isJabbing && !isByDamage && !_IsSeatingInCar) {
            UpButtonNotMoving(true);
            StartCoroutine(BeginBoxInFightClub(fighterScript.distance));
        }
    }


    /// <summary>
    /// The gym exit coroutine belongs to the game controller but is started on this MonoBehaviour,
    /// so it stops if this object is destroyed or disabled. The map status is reset to 0.
    /// </summary>
    public void ClickExitGym(bool isRealyGym){
		if (!isJabbing && !isByDamage && !_IsSeatingInCar) {
			UpButtonNotMoving (true);
			StartCoroutine(gameControllerScript.ExitGym(isRealyGym));
            MapScreen._MapClickFromStatus = 0;
        }
	}
    #endregion
    #region Strike's and IEnumeretors of fighting
    /// <summary>
    /// Timeline: 0.25 s wind-up, then the hit collider stays on for 0.6 s, then 0.2 s recovery,
    /// then flags reset, then 0.25 s before the not-moving lock is released, about 1.3 s in total.
    /// The animator runs at 2.5× speed until the recovery ends.
    /// </summary>
    public IEnumerator BeginBox(){//начало бокса
		if (FindPeopleClose ())
			SetReadyFight ();
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 1;
		joystickScript.tmSpeed = 0f;
		joystickShootScript.tmSpeed = joystickScript.tmSpeed;
        animControll.speed = 2.5f;
        // Range(0, 3) returns 0, 1 or 2, giving the triggers "Jab", "Jab1" and "Jab2"; only Jab1
        // counts as a body strike, the other two as head strikes.
        int jabIndex = UnityEngine.Random.Range (0, 3);
		string jabTrigger = "Jab";
		if (jabIndex > 0)
			jabTrigger += jabIndex.ToString ();
		
		if (jabIndex == 1)
			_IsHeadStrike = false;
		else
			_IsHeadStrike = true;
		
		// When the opponent is closer than 2.4 units, the hero turns to face it and snaps to 1.4
		// units in front of it. The change in yaw is added to the joystick's additional rotation
		// so stick directions stay consistent after the turn.
		if (_personForFight!=null && _personForFight.distance < 2.4f) {
			float personAngel = transform.rotation.eulerAngles.y;
			transform.LookAt(_personForFight.transform.position + new Vector3(0f, transform.position.y -
				_personForFight.transform.position.y, 0f));
			transform.position = _personForFight.transform.position - transform.forward * 1.4f;
			joystickScript.tmAdditionnalRotation += personAngel - transform.rotation.eulerAngles.y;
		}
		animControll.SetTrigger (jabTrigger);
		yield return new WaitForSeconds (0.25f);
		jabSphereCollider.enabled = true;
		if (jabAudio != null)
			jabAudio.Play ();
		yield return new WaitForSeconds (0.6f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.2f);
		animControll.speed = 1f;
		isJabbing = false;
		_IsJabStrikeShootNow = false;
		// The first punch while still at waypoint 0 sets this flag once; it is never cleared here.
		if (!isShonenHelpMenuExit && PlayManagment._currentWayPoint == 0) {
			isShonenHelpMenuExit = true;
		}
		isWalk = false;
		isRun = false;
		FindPeopleClose ();
		// Zeroes the raw x component of the rotation quaternion and keeps y, z and w as they are.
		transform.rotation = new Quaternion(0f,
			transform.rotation.y,
			transform.rotation.z,
			transform.rotation.w);
		yield return new WaitForSeconds (0.25f);

		UpButtonNotMoving (false);
        // The brace-less nesting means isTurnAndMove is turned back on only when the hero is not
        // in fight stance.
        if (!isReadyFight)
        if (!joystickScript.isTurnAndMove) {
             joystickScript.isTurnAndMove = true;
        }
    }
    #endregion
}
