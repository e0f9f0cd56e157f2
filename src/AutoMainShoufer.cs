/*
 * Runs the gameplay side of one drivable vehicle: a car, tank, motorbike or boat bike. Start
 * caches the audio sources, animator, CarController and player object, and OnEnable sets the
 * waypoint for a few missions. The trigger and collision callbacks turn hits into damage, start a
 * seat-out animation on water, or hold the boat bike back at the shore. Update runs four times a
 * second to drain fuel, drive the speedometer and switch boat effects. Speed is shown and judged
 * as CurrentSpeed times 1.5, and the static MissionCarHealth and CarController._CanDriveFuel are
 * shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class AutoMainShoufer : MonoBehaviour {

	public AutoMove carNavScript;
	/// <summary>
	/// Time of the last building, tree or pedestrian hit. Both checks share it, so any such hit
	/// blocks the next one for 0.4 seconds.
	/// </summary>
	private float timeCollision;
	/// <summary>
	/// Fuel as a 0 to 1 fraction matching the slider; it starts at 0.8 and is drained in
	/// FuelIndicator.
	/// </summary>
	public float _fuelQuantity = 0.8f;
	private AudioSource carStrike;
	public GameObject door;
	public Text carSppedText;
	private CarController carControl;
	public int MissionNumber;
	/// <summary>
	/// Static, so all cars share it: OnEnable sets it for missions 8, 18 and 21, and building or
	/// tree hits lower it only when MissionNumber is 8 or 18.
	/// </summary>
	public static int MissionCarHealth;
	/// <summary>
	/// Scales only the speed-dependent part of the fuel drain.
	/// </summary>
	public float multyCoefSpendFuel = 0.5f;
	public Transform speedoMeterNeedle_texture;
	private GameObject player;
	public GameObject NotVisibleWhileDrive;
	public bool isTank;
	public static bool isInTankNow;
	public Transform tankCameraPoint;
	public ParticleSystem accidentParticles;
	public GameObject speedWaterFall;
	public GameObject middleWaterFall;
	public ParticleSystem startWaterFall;
	public bool isBoatBike;
	public bool isMoto;
	private AudioSource waterLoop;
	private AudioSource waterStop;
	private bool isBoatBikeOnShore;
	private float dragBeforeShore;
	public GameObject TurnSteer;
	public GameObject TurnBike;
	/// <summary>
	/// Suffix of the next trick trigger in ClickSaltoCycle.
	/// </summary>
	private int countFun = 1;
	/// <summary>
	/// Time of the last Update tick, so its body runs at most every 0.25 seconds.
	/// </summary>
	private float time;
	[HideInInspector]
	public Slider _CarFuelSlider;
	/// <summary>
	/// Time the low-fuel message was last shown, used to space repeats 20 seconds apart.
	/// </summary>
	private float lastTimeShowMessage;

	// Use this for initialization
	void Start () {

		isBoatBikeOnShore = false;

		if (!isTank) {
			carStrike = GetComponent<AudioSource> ();
		}

		if (isBoatBike) {
			animBike = GetComponentInChildren<Animator>();
			// Boat bikes need at least three AudioSources on this object: index 1 is the water
			// loop and index 2 the stop sound.
			waterLoop = GetComponents<AudioSource> () [1];
			waterStop = GetComponents<AudioSource> () [2];
		}

		carControl = gameObject.GetComponent<CarController> ();
		player = GameObject.Find ("MainPlayer");
	}

	/// <summary>
	/// Keeps the mission waypoint from being set again when the car is disabled and enabled again.
	/// </summary>
	private bool isTakenMission = false;

    private void OnEnable()
    {
		
		// Unity calls OnEnable before Start on first activation, so this reads only carNavScript
		// and static state. Only missions 8, 18 and 21 act here; other numbers in range do
		// nothing.
		if (carNavScript._IsReadyForGanged && MissionNumber > 0 && !isTakenMission && MissionNumber < 33) {

            if (MissionNumber == 8){ // Этого агента надо не задеть на полицейской машине останавливая.
                GameObject.Find("GameController").GetComponent<PlayManagment>().SetNextWayPoint(10);
                isTakenMission = true;
                MissionCarHealth = 100;
            }

            if (MissionNumber == 18) {
                GameObject.Find("GameController").GetComponent<PlayManagment>().SetNextWayPoint(26);
                isTakenMission = true;
                MissionCarHealth = 100;
            }

            if (MissionNumber == 21) {
                GameObject.Find("GameController").GetComponent<PlayManagment>().SetNextWayPoint(34);
                isTakenMission = true;
                MissionCarHealth = 10000;
            }
		}

		if(MainHero._IsCarControll && NotVisibleWhileDrive != null){
			NotVisibleWhileDrive.SetActive (true);
		}

		isBoatBikeOnShore = false;
	}

	private void OnTriggerEnter(Collider other){

		// An ordinary car driving into water starts the hero's seat-out animation and handles
		// nothing else.
		if (!isBoatBike && !isTank && !isMoto && other.gameObject.layer == LayerMask.NameToLayer ("Water")) {
			StartCoroutine (player.GetComponent<MainHero> ().SeatOutCarAnimation (true));
			return;
		}

		if (isMoto && other.gameObject.layer == LayerMask.NameToLayer ("Water")) {
			player.GetComponent<MainHero> ().CallSeatOutBikeAnimationFromDiabledScript (true);
			return;
		}

		if (isBoatBike && other.gameObject.layer == LayerMask.NameToLayer ("Road")) {
			// The heavy mass and drag keep the boat bike from climbing onto the road. The mass
			// drops to 9000 once it stops and goes back to 3000 on exit, and the drag goes back to
			// what it was before the shore.
			if (!isBoatBikeOnShore) {
				// Only the first Road trigger saves the drag, so overlapping road triggers don't
				// overwrite the real value with 10.
				dragBeforeShore = GetComponent<Rigidbody> ().drag;
			}
			GetComponent<Rigidbody> ().mass = 30000; // Типо на берег не выедешь.
			GetComponent<Rigidbody> ().drag = 10;
			isBoatBikeOnShore = true;
			return;
		}

        // Building and tree hits are skipped for tanks and while the hero is seated.
        if (!MainHero._IsSeatingInCar && !isTank)
        {
            if ((other.gameObject.layer == LayerMask.NameToLayer("Building") || other.gameObject.layer == LayerMask.NameToLayer("Tree")))
            {
                if (timeCollision + 0.4f < Time.time)
                {
					Debug.Log ("Building or Tree");
                    // Damage grows with shown speed: CurrentSpeed 40 shows 60, which passes 50 but
                    // not 70, so damage is 10.
                    int damage = 5;
                    if (carControl.CurrentSpeed * 1.5f > 70)
                    {
                        damage = 20;
                    }
                    else if (carControl.CurrentSpeed * 1.5f > 50)
                    {
                        damage = 10;
                    }
                    else if (carControl.CurrentSpeed * 1.5f > 35)
                    {
                        damage = 7;
                    }

					StartCoroutine (carNavScript.SetDamageByOtherCar (other, damage, false, false));
                    timeCollision = Time.time;

                    if (!isTank)
                    {
                        carStrike.Play();
                    }

                    if (MissionNumber == 8){
                        MissionCarHealth -= damage;
                    }
                    if (MissionNumber == 18){
                        MissionCarHealth -= damage;
                    }
                }

            }
        }
		if (!MainHero._IsSeatingInCar && !isInTankNow && other.gameObject.layer == LayerMask.NameToLayer("PeopleWalking"))
		{
			if (timeCollision + 0.4f < Time.time)
			{
				timeCollision = Time.time;
				// Every default below is replaced when speed is above 5. At 5 or below nobody is
				// hit, though the timer has already been reset.
				int damage = 10;
				float liftForvardDamage = 30;
				float liftUpDamage = 500;
				bool shockWave = false;
				if (carControl.CurrentSpeed * 1.5f > 70)
				{
					damage = 100;
					liftForvardDamage = -30;
					liftUpDamage = 500;
					shockWave = true;
				}
				else if (carControl.CurrentSpeed * 1.5f > 50)
				{
					damage = 70;
					liftForvardDamage = 20;
					liftUpDamage = 300;
					shockWave = true;
				}
				else if (carControl.CurrentSpeed * 1.5f > 30)
				{
					damage = 35;
					liftForvardDamage = 200;
					liftUpDamage = 70;
					shockWave = true;
				}
				else if (carControl.CurrentSpeed > 5)
				{
					damage = 15;
					liftForvardDamage = 50;
					liftUpDamage = 100;
				}

				if(carControl.CurrentSpeed > 5){
					if(other.gameObject.GetComponent<PopulationMove>()){
						// Only shock-wave hits (shown speed over 30) push along the car's forward
						// axis; slower hits push left or right at random.
						if (shockWave) {
							other.gameObject.GetComponent<PopulationMove> ().AccidentByCar (damage, transform.forward * liftForvardDamage, transform.up * liftUpDamage, shockWave);
						} else {
							if (Random.Range (0, 2) > 0) {
								other.gameObject.GetComponent<PopulationMove> ().AccidentByCar (damage, transform.right* liftForvardDamage, transform.up * liftUpDamage, shockWave);
							} else {
							    other.gameObject.GetComponent<PopulationMove> ().AccidentByCar (damage, -transform.right* liftForvardDamage, transform.up * liftUpDamage, shockWave);
							}

						}
                   } else if(other.gameObject.GetComponent<CopMove>()){
						// Police get only damage and a forward push, with no upward lift.
						other.gameObject.GetComponent<CopMove> ().AccidentByCar (damage, transform.forward * liftForvardDamage);
					}
				}
			}

		}
		return;
    }

    private void Update()
    {
		if (MainHero._IsSeatingInCar)
		{
			return;
		}

        // Throttles the fuel, speedometer and effect updates to one pass per 0.25 seconds.
        if (time + 0.25f < Time.time)
        {
            time = Time.time;

            if (!isTank)
            {
                if (_CarFuelSlider != null)
                {
                    FuelIndicator();
                }
                if (speedoMeterNeedle_texture != null)
                {
                    // Первод скорости в угол указателя на счетчике

                    float needleSpeedGradusTarget = -Mathf.Lerp(0.0f, 170.0f, (int)carControl.CurrentSpeed * 3 / 2 / 100f);
                    // Integer math: CurrentSpeed 41.7 gives 41*3/2 = 61, so t is 0.61 and the
                    // needle turns to about -103.7 degrees. Lerp clamps t, so any shown speed of
                    // 100 or more holds the needle at -170.
                    Quaternion _needleSpeedGradus_target = Quaternion.Euler(0, 0, needleSpeedGradusTarget);

                    speedoMeterNeedle_texture.GetComponent<Image>().rectTransform.rotation = _needleSpeedGradus_target;
                    if (carSppedText != null)
                    {
                        carSppedText.text = ((int)carControl.CurrentSpeed * 3 / 2).ToString();
                    }
                }
                else
                {
                    if (carSppedText != null)
                    {
                        carSppedText.text = ((int)carControl.CurrentSpeed * 3 / 2).ToString() + " km/h";
                    }
                }
            }

            if (isBoatBike)
            {
                if (carControl.CurrentSpeed > 2)
                {
                    // Пена из под Байка и Катера, водяной шлейф за кормой.
                    startWaterFall.gameObject.SetActive(true);
                }
                else
                {
                    startWaterFall.gameObject.SetActive(false);

                    if (waterLoop.isPlaying)
                    {
                        waterLoop.Stop();
                    }

                    // Типо на берег не выедешь.
                    if (isBoatBikeOnShore)
                    {
                        GetComponent<Rigidbody>().mass = 9000;
                    }
                }
            }

            if (MainHero._IsCarControll && NotVisibleWhileDrive != null)
            {
                if (MainHero._IsSeatingInCar)
                {
                    NotVisibleWhileDrive.SetActive(true);
                }
                else
                {
                    NotVisibleWhileDrive.SetActive(false);
                }
            }
        }
	}

	public void ShowNotVisibleWhileDrive(){
		if (NotVisibleWhileDrive != null) {
			NotVisibleWhileDrive.SetActive (true);
		}
	}

	public void FuelIndicator(){
		// The slider gets the level from before this tick's drain, so it trails the stored value
		// by one tick.
		if (_fuelQuantity != _CarFuelSlider.value)
		{
			_CarFuelSlider.value = _fuelQuantity;
		}
		// Drain per tick: at CurrentSpeed 40 with coefficient 0.5 it is 0.0005 + 0.0003*40*0.5 =
		// 0.0065, so 0.8 lasts about 123 ticks, roughly 31 seconds. Standing still still costs
		// 0.0005 per tick.
		_fuelQuantity -= 0.0005f + 0.0003f * carControl.CurrentSpeed * multyCoefSpendFuel;
		if (_fuelQuantity <= 0) {
			_fuelQuantity = 0;
			// This flag is static on CarController, so whichever car last ran FuelIndicator
			// decides its value.
			CarController._CanDriveFuel = false;
		} else {
			CarController._CanDriveFuel = true;
			// Below a quarter tank the warning repeats at most every 20 seconds. The player is
			// looked up again if Start found none.
			if (_fuelQuantity <= 25 * 1.0f / 100 && lastTimeShowMessage + 20 < Time.time) {
				if (player == null) {
					player = GameObject.Find ("MainPlayer");
				}

				if (player != null) {
					MainHero mainHeroLoc = player.GetComponent<MainHero> ();
					if (mainHeroLoc != null) {
						// The message text is picked from the vocabulary by the current language
						// index.
						StartCoroutine (mainHeroLoc.ShowTextImageMessageHelp (Vocebulary.GasLowMessage [PlayManagment._currentLang]));
						lastTimeShowMessage = Time.time;
					}
				}
			}
		}
	}

    void OnCollisionEnter(Collision col)
    {
        if (!MainHero._IsSeatingInCar && !isInTankNow)
        {
            if (col.gameObject.layer == LayerMask.NameToLayer("Building") || col.gameObject.layer == LayerMask.NameToLayer("Tree") || col.gameObject.layer == LayerMask.NameToLayer("Car") || col.gameObject.layer == LayerMask.NameToLayer("Moto"))
            {
                // Plays the crash particles half a unit above the first contact point.
                accidentParticles.transform.position = col.contacts[0].point + new Vector3(0, 0.5f, 0);
                accidentParticles.Play();
            }
        }
    }

    private Animator animBike;

    /// <summary>
    /// leftRight is -1, 0 or 1, and any other value does nothing. Boat bikes switch animator
    /// triggers, and motorbikes set rotations directly.
    /// </summary>
    public void AutoMoveLeftRight(int leftRight){

		if (MainHero.IsOnBoatBike && isBoatBike) {
			if (leftRight == -1) {
				animBike.SetTrigger ("Left");
			}
			if (leftRight == 0) {
				animBike.SetTrigger ("Idle");
			}
			if (leftRight == 1) {
				animBike.SetTrigger ("Right");
			}
		} else if (MainHero.IsOnMoto && isMoto) {
			if (leftRight == -1) {
				Quaternion leftSteer = new Quaternion ();
				// The handlebar turns 30 degrees about z while the body leans 15 degrees with the
				// opposite sign. The current x angle is kept so pitch isn't reset.
				leftSteer.eulerAngles = new Vector3 (TurnSteer.transform.localRotation.eulerAngles.x, 0, -30);
				TurnSteer.transform.localRotation = leftSteer;

				Quaternion leftBike = new Quaternion ();
				leftBike.eulerAngles = new Vector3 (TurnBike.transform.localRotation.eulerAngles.x, 0, 15);
				TurnBike.transform.localRotation = leftBike;
			}
			if (leftRight == 0) {
				Quaternion centreSteer = new Quaternion ();
				centreSteer.eulerAngles = new Vector3 (TurnSteer.transform.localRotation.eulerAngles.x, 0, 0);
				TurnSteer.transform.localRotation = centreSteer;

				Quaternion centreBike = new Quaternion ();
				centreBike.eulerAngles = new Vector3 (TurnBike.transform.localRotation.eulerAngles.x, 0, 0);
				TurnBike.transform.localRotation = centreBike;
			}
			if (leftRight == 1) {
				Quaternion rightSteer = new Quaternion ();
				rightSteer.eulerAngles = new Vector3 (TurnSteer.transform.localRotation.eulerAngles.x, 0, 30);
				TurnSteer.transform.localRotation = rightSteer;

				Quaternion rightBike = new Quaternion ();
				rightBike.eulerAngles = new Vector3 (TurnBike.transform.localRotation.eulerAngles.x, 0, -15);
				TurnBike.transform.localRotation = rightBike;
			}
		}
	}

	public void StopCycle(){
		
		// Needs animBike and waterStop, which Start sets only for boat bikes.
		animBike.SetTrigger ("Break");
		waterStop.Play ();
	}

	public void ClickSaltoCycle(){
		
		// Trick triggers follow the counter, which wraps to 0 after 3, so the first round is Fun1
		// to Fun3 and later rounds are Fun0 to Fun3.
		animBike.SetTrigger ("Fun" + countFun.ToString ());
		waterStop.Stop ();
		countFun++;
		if (countFun > 3) {
			countFun = 0;
		}
	}

    private void OnTriggerExit(Collider other)
    {
        if (isBoatBike && other.gameObject.layer == LayerMask.NameToLayer("Road"))
        {
            // Leaving any one Road trigger clears the shore state, even if another road trigger
            // still overlaps.
            GetComponent<Rigidbody>().mass = 3000;
            GetComponent<Rigidbody>().drag = dragBeforeShore;
            isBoatBikeOnShore = false;
        }
    }

}
