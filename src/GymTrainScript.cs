/*
 * Runs a timed training session at a punching-bag gym and, when isFightClub is set, the start and
 * end of an arena fight. Enabling the object resets the counters and starts CountDown. After that,
 * in gym mode, Update picks a random bag each second and MoveBagBox swings it toward the player
 * while its trigger is open; OnTriggerEnter counts jabs that land on the matching bag through
 * PunchBagBox, and after twenty swings the accuracy becomes a strike-power gain shown on a stats
 * panel before the gym is left. In fight mode, Update keeps the controls in step with knockout
 * state and starts DefeatFight once, with static flags sharing the fight state with other code.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class GymTrainScript : MonoBehaviour {

	public GameObject bagBox1;
	public GameObject bagBox2;
	public GameObject bagBox3;
	public BoxCollider boxCollider;
	public Text countDownText;

	public GameObject canvasBack;
	public GameObject buttonKick1;
	public GameObject buttonKick2;
	public GameObject buttonKick3;
	public GameObject buttonExit;
	public Text kickCountText;
	/// <summary>
	/// Swings remaining in the session. MoveBagBox treats exactly 20 as the first swing and adds a
	/// 1.25 s lead-in before it.
	/// </summary>
	private int kickCount = 20;
	public Text kickSuccessCountText;
	/// <summary>
	/// Hits landed out of a fixed 20 swings, used for the accuracy percentage.
	/// </summary>
	private int kickSuccessCount;

	public MainHero pS;

	/// <summary>
	/// Bag index 1 to 3 for the current swing. OnTriggerEnter compares it with
	/// MainHero.KickUpMiddleDownIndex + 1, so index 0 matches bag 1.
	/// </summary>
	public static int CurrentBagBox = 1;
	/// <summary>
	/// These are static, so every instance of this component shares them. While isBagBoxMovingNow
	/// is true, Update starts no swing; it stays true through the countdown, each swing and the
	/// end-of-session display.
	/// </summary>
	private static GameObject bagCurrentBox = null;
	private static bool isBagBoxMovingNow = false;
	// The swinging bag's pose before its swing, put back when the swing ends or the gym is left.
	private Vector3 startPosition;
	private Quaternion startRotation;

	private AudioSource punchAudio;
	private AudioSource gearAudio;
	private AudioSource fight1Audio;
	private AudioSource fight2Audio;
	private AudioSource fight3Audio;
	private AudioSource fight4Audio;

	private AudioSource fightCrowdBackAudio;
	private AudioSource fightCrowdBackWowAudio;
	private AudioSource fightWinAudio;

	public Camera cameraPassport;
	public GameObject imgStrike;
	public GameObject textStrikeTitle;
	public GameObject textStrikeValue;
	public GameObject sliderStrike;
	public GameObject imgRun;
	public GameObject textRunTitle;
	public GameObject textRunValue;
	public GameObject sliderRun;
	public Transform mainPlayer;
	public GameObject textAccuracy;

	public static bool IsNowInFightClub = false;
	public static bool IsFighting = false;
	public bool isFightClub;
	public Transform cameraFightClubPosition;
	public Transform cameraPosition;
	public ETCJoystick joystick;

	/// <summary>
	/// Latch so DefeatFight starts only once per fight; OnEnable clears it.
	/// </summary>
	private bool isStartDefeatProcess = false;

	void Start () {
		boxCollider.enabled = false;

		// Audio sources are taken by their order on the object: 0 punch, 1 gear, 2 to 5 the
		// countdown calls, and in fight mode 6 to 8 crowd, crowd cheer and win. Fewer sources than
		// that throws an index error.
		punchAudio = GetComponents<AudioSource> () [0];
		gearAudio = GetComponents<AudioSource> () [1];
		fight1Audio = GetComponents<AudioSource> () [2];
		fight2Audio = GetComponents<AudioSource> () [3];
		fight3Audio = GetComponents<AudioSource> () [4];
		fight4Audio = GetComponents<AudioSource> () [5];
		time = 0f;
		if (isFightClub) {
			fightCrowdBackAudio = GetComponents<AudioSource> () [6];
			fightCrowdBackWowAudio = GetComponents<AudioSource> () [7];
			fightWinAudio = GetComponents<AudioSource> () [8];
		
			// Смещать позицию камеры по вертикали в зависимости от разрешения экрана
			float ratio = 1.33f;
			// Worked example: a 16:9 screen gives (1.778 - 1.33) * 1.25 ≈ 0.56, so the camera
			// rises 0.045 * 0.56 ≈ 0.025 units. A 4:3 screen gives about zero, and narrower
			// screens move it down. Being in Start, it is applied once per component, not on each
			// enable.
			float resolutionDiff = ((float)Screen.width / (float)Screen.height - ratio) * 1.25f;
			float cameraVerticalMove = 0.045f * resolutionDiff;
			cameraFightClubPosition.transform.localPosition += new Vector3(0, cameraVerticalMove, 0);

			fightCrowdBackAudio.Play ();
			fightCrowdBackWowAudio.Play ();
		}
		IsFighting = false;
	}
	/// <summary>
	/// Puts the bag back at the pose MoveBagBox saved, so a swing cut short by leaving the gym does
	/// not leave the bag pushed forward.
	/// </summary>
	void OnDisable() {
		isBagBoxMovingNow = false;
		boxCollider.enabled = false;
		if (!isFightClub && bagCurrentBox != null) {
			bagCurrentBox.transform.position = startPosition;
			bagCurrentBox.transform.rotation = startRotation;
		}
		time = 0;
		IsNowInFightClub = false;
		IsFighting = false;
		if (isFightClub) {
			fightWinAudio.Stop ();
		}
	}

	void OnEnable() {
		if (isFightClub) {
			// Fetched here as well because OnEnable runs before Start on first activation, so
			// these fields would still be unset when played below.
			fightCrowdBackAudio = GetComponents<AudioSource> () [6];
			fightCrowdBackWowAudio = GetComponents<AudioSource> () [7];
			fightWinAudio = GetComponents<AudioSource> () [8];

			IsNowInFightClub = true;
			fightCrowdBackAudio.Play ();
			fightCrowdBackWowAudio.Play ();
			isStartDefeatProcess = false;
		} else {
			IsNowInFightClub = false;
		}

		kickCount = 20;
		kickSuccessCount = 0;
		// Held true so Update starts no swing until CountDown clears it at the end of the
		// countdown.
		isBagBoxMovingNow = true;
		boxCollider.enabled = false;
		StartCoroutine(CountDown ());
		time = 0;
		countDownText.gameObject.SetActive (true);
		canvasBack.SetActive (true);
		buttonKick1.SetActive (false);
		buttonKick2.SetActive (false);
		buttonExit.SetActive (false);
		kickCountText.gameObject.SetActive (false);
		kickSuccessCountText.gameObject.SetActive (false);
		cameraPassport.gameObject.SetActive (false);

		if (!isFightClub) {
			buttonKick3.SetActive (false);
			imgStrike.SetActive (false);
			textStrikeTitle.SetActive (false);
			textStrikeValue.SetActive (false);
			sliderStrike.SetActive (false);
			imgRun.SetActive (false);
			textRunTitle.SetActive (false);
			textRunValue.SetActive (false);
			sliderRun.SetActive (false);
			textAccuracy.SetActive (false);
		}
	}

	/// <summary>
	/// time paces the one-second swing check in Update, and time1 paces the 0.2 s control refresh
	/// in fight mode.
	/// </summary>
	private float time, time1;

	void Update () {
		// The latch keeps a knockout that lasts many frames from starting more than one defeat
		// sequence.
		if (isFightClub && IsFighting && !isStartDefeatProcess && MainHero.IsInKnockout) {
			isStartDefeatProcess = true;
			StartCoroutine (DefeatFight ());
		}

		if (time + 1f < Time.time) {
			// No swing starts while the backing panel is shown. The integer Random.Range excludes
			// its upper bound, so the result is 1, 2 or 3.
			if (!isFightClub && !isBagBoxMovingNow && !canvasBack.activeSelf) {
				CurrentBagBox = Random.Range (1, 4);
				StartCoroutine (MoveBagBox ());
			} 
			time = Time.time;
		}

		// Every 0.2 s the fight controls are shown or hidden to follow the hero's knockout state.
		if (isFightClub && IsFighting && time1 + 0.2f < Time.time) {
			if (MainHero.IsInKnockout) {
				buttonKick1.SetActive (false);
				buttonKick2.SetActive (false);
				joystick.gameObject.SetActive (false);
				buttonExit.SetActive (false);
			} else {
				buttonKick1.SetActive (true);
				buttonKick2.SetActive (true);
				joystick.gameObject.SetActive (true);
				buttonExit.SetActive (true);
			}
			time1 = Time.time;
			time = time1;
		}
	}
		
	public IEnumerator MoveBagBox () {
		isBagBoxMovingNow = true;

		if (kickCount == 20) {
			kickCountText.text = kickCount.ToString ();
			yield return new WaitForSeconds (1.25f);
		}

		kickCount--;
		kickCountText.text = kickCount.ToString ();

		// Ten ticks of 0.05 s: five pushes forward along z and five back, so the bag travels 5 *
		// step and returns. That is 0.6 units for bags 1 and 2 and 1.0 for bag 3. At the fifth
		// push the trigger opens for that bag's hit window (0.5, 0.6 or 0.3 s) while the bag holds
		// at full reach.
		int countMax = 10;
		float step = 0.1f;
		isBagBoxMovingNow = true;

		if (CurrentBagBox == 1) {
			bagCurrentBox = bagBox1;
			step = 0.12f;
		} else if (CurrentBagBox == 2) {
			bagCurrentBox = bagBox2;
			step = 0.12f;
		} else if (CurrentBagBox == 3) {
			bagCurrentBox = bagBox3;
			step = 0.2f;
		}
		gearAudio.Play ();

		// Saved per swing so both this method and OnDisable restore the same pose.
		startPosition = bagCurrentBox.transform.position;
		startRotation = bagCurrentBox.transform.rotation;
		for (int count = 0; count < countMax; count++) {

			if (count < countMax / 2) {
				bagCurrentBox.transform.position += new Vector3 (0f, 0f, step);
				if (count == 4) {
					boxCollider.enabled = true;
					if (CurrentBagBox == 1) {
						yield return new WaitForSeconds (0.5f);
					} else if (CurrentBagBox == 2) {
						yield return new WaitForSeconds (0.6f);
					} else if (CurrentBagBox == 3) {
						yield return new WaitForSeconds (0.3f);
					}
					boxCollider.enabled = false;
				}
			} else {
				bagCurrentBox.transform.position -= new Vector3 (0f, 0f, step);
			}
			yield return new WaitForSeconds (0.05f);
		}
		// Restoring the exact pose removes any drift from the stepping and any leftover wobble
		// from PunchBagBox.
		bagCurrentBox.transform.position = startPosition;
		bagCurrentBox.transform.rotation = startRotation;

		if (kickCount <= 0) {
			buttonKick1.SetActive (false);
			buttonKick2.SetActive (false);
			buttonKick3.SetActive (false);
			buttonExit.SetActive (false);

			pS.animControll.SetTrigger ("Idle");
		}

		// Random pause of 0.15 to 0.85 s before isBagBoxMovingNow clears; Update then starts the
		// next swing on its next one-second check.
		if (kickCount > 0) {
			float waitForSeconds = Random.Range (0.15f, 0.85f);
			yield return new WaitForSeconds (waitForSeconds);
		}

		if (kickCount <= 0) {
			// Kept true through the results screen so Update starts no further swing before the
			// gym is left.
			isBagBoxMovingNow = true;
			yield return new WaitForSeconds (0.75f);

			canvasBack.SetActive (true);
			// Worked example: 17 hits give (17 / 20) * 100 = 85, which is in the over-60 band, so
			// strike power gains 3. Twenty hits give 100 and a gain of 5, and 4 hits or fewer give
			// 20 or less and no gain. The cast truncates toward zero.
			int totalAccuracy = (int)(((float)kickSuccessCount / 20f) * 100);
			textAccuracy.GetComponent<Text> ().text = totalAccuracy.ToString () + " %";
			textAccuracy.SetActive (true);
			yield return new WaitForSeconds (1.75f);
			canvasBack.SetActive (false);
			textAccuracy.SetActive (false);

			countDownText.gameObject.SetActive (false);
			canvasBack.SetActive (false);
			buttonKick1.SetActive (false);
			buttonKick2.SetActive (false);
			buttonKick3.SetActive (false);
			buttonExit.SetActive (false);
			kickCountText.gameObject.SetActive (false);
			kickSuccessCountText.gameObject.SetActive (false);

			int strikeValuePrevios = MainHero.currentStrikePower;
			if (totalAccuracy > 98) {
				MainHero.currentStrikePower += 5;
			} else if (totalAccuracy > 90) {
				MainHero.currentStrikePower += 4;
			} else if (totalAccuracy > 60) {
				MainHero.currentStrikePower += 3;
			} else if (totalAccuracy > 40) {
				MainHero.currentStrikePower += 2;
			} else if (totalAccuracy > 20) {
				MainHero.currentStrikePower += 1;
			}
			// Capped at 100 because the sliders show value / 100 on a 0 to 1 scale.
			if (MainHero.currentStrikePower > 100) {
				MainHero.currentStrikePower = 100;
			}
				
			// SHOW STATISTIC
			cameraPassport.gameObject.SetActive (true);
			imgStrike.SetActive (true);
			textStrikeTitle.SetActive (true);
			textStrikeValue.SetActive (true);
			sliderStrike.GetComponent<Slider> ().enabled = true;
			sliderStrike.SetActive (true);

			imgRun.SetActive (true);
			textRunTitle.SetActive (true);
			textRunValue.SetActive (true);
			textRunValue.GetComponent<Text> ().text = MainHero.currentRunPower.ToString ();
			sliderRun.GetComponent<Slider> ().enabled = true;
			sliderRun.GetComponent<Slider> ().value = (float)MainHero.currentRunPower / 100f;
			sliderRun.SetActive (true);

			// Counts up from the old value one point every 0.35 s. For example, a gain of 3 takes
			// 0.5 + 3 * 0.35 = 1.55 s. The lines after the loop set the final value either way,
			// including when nothing was gained.
			if (strikeValuePrevios < MainHero.currentStrikePower) {
				sliderStrike.GetComponent<Slider> ().value = (float)strikeValuePrevios / 100f;
				textStrikeValue.GetComponent<Text> ().text = strikeValuePrevios.ToString ();
				yield return new WaitForSeconds (0.5f);

				while (strikeValuePrevios < MainHero.currentStrikePower) {
					yield return new WaitForSeconds (0.35f);

					strikeValuePrevios++;

					sliderStrike.GetComponent<Slider> ().value = (float)strikeValuePrevios / 100f;
					textStrikeValue.GetComponent<Text> ().text = strikeValuePrevios.ToString ();
				}
			}
			sliderStrike.GetComponent<Slider> ().value = (float)MainHero.currentStrikePower / 100f;
			textStrikeValue.GetComponent<Text> ().text = MainHero.currentStrikePower.ToString ();

			yield return new WaitForSeconds (2.75f);

			pS.ClickExitGym (true);
		} else {
			isBagBoxMovingNow = false;
		}
	}
		
	void OnTriggerEnter(Collider other) {
		// A hit counts only when the player's sphere collider enters during a jab aimed at the
		// height of the swinging bag. The sphere collider is recognised by its type name in the
		// collider's ToString. Clearing the jab flag keeps one jab from scoring twice.
		if (other.gameObject.tag == "Player" && MainHero._IsJabStrikeShootNow && other.ToString ().Contains ("SphereCollider") && CurrentBagBox == MainHero.KickUpMiddleDownIndex + 1) {

			MainHero._IsJabStrikeShootNow = false;
			StartCoroutine (PunchBagBox ());
		}
	}

	/// <summary>
	/// After 0.1 s the hit is counted. The bag then turns ten times about x, alternating +3 and -3
	/// degrees every 0.03 s, so it shakes for about 0.3 s and ends where it began. It keeps its own
	/// local rotation, so the field saved by MoveBagBox is left as it was.
	/// </summary>
	public IEnumerator PunchBagBox () {
		punchAudio.Play ();
		yield return new WaitForSeconds (0.1f);

		kickSuccessCount++;
		kickSuccessCountText.text = kickSuccessCount.ToString ();

		Quaternion startRotation = bagCurrentBox.transform.rotation;
		for (int count = 0; count < 10; count++) {
			if (count % 2 == 0) {
				bagCurrentBox.transform.Rotate (3f, 0f, 0f);
			} else {
				bagCurrentBox.transform.Rotate (-3f, 0f, 0f);
			}
			yield return new WaitForSeconds (0.03f);
		}
		bagCurrentBox.transform.rotation = startRotation;
	}

	/// <summary>
	/// Timeline from enable: "3" at 0.5 s, "2" at 1.65 s, "1" at 2.8 s and "Fight" at 3.95 s.
	/// Controls appear at 4.45 s, and at 5.95 s swings may begin and IsFighting turns true.
	/// </summary>
	public IEnumerator CountDown () {
		IsFighting = false;
		isBagBoxMovingNow = true;
		yield return new WaitForSeconds (0.5f);
		countDownText.text = "3";
		countDownText.gameObject.SetActive (true);
		fight1Audio.Play ();
		yield return new WaitForSeconds (0.95f);
		countDownText.text = "";
		yield return new WaitForSeconds (0.2f);
		countDownText.text = "2";
		fight2Audio.Play ();
		yield return new WaitForSeconds (0.95f);
		countDownText.text = "";
		yield return new WaitForSeconds (0.2f);
		countDownText.text = "1";
		fight3Audio.Play ();
		yield return new WaitForSeconds (0.95f);
		countDownText.text = "";
		yield return new WaitForSeconds (0.2f);
		countDownText.text = "Fight";
		fight4Audio.Play ();
		yield return new WaitForSeconds (0.5f);
		countDownText.text = "";
		countDownText.gameObject.SetActive (false);
		canvasBack.SetActive (false);
		buttonKick1.SetActive (true);
		buttonKick2.SetActive (true);
		if (!isFightClub) {
			buttonKick3.SetActive (true);
		}
		buttonExit.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		isBagBoxMovingNow = false;
		if (!isFightClub) {
			kickCountText.gameObject.SetActive (true);
			kickSuccessCountText.gameObject.SetActive (true);
		}
		pS.GetComponent<Rigidbody> ().useGravity = false;
		pS.GetComponent<Rigidbody> ().isKinematic = false;

		IsFighting = true;
	}

	/// <summary>
	/// Stops the fight and plays the win animation with the controls hidden. After 2 s it shows
	/// "Victory", then a $500 reward credited through UpdateTextMoney, and about 5.75 s after
	/// starting it leaves with ClickExitGym(false).
	/// </summary>
	public IEnumerator WinFight() {
		fightWinAudio.Play ();
		IsFighting = false;
		pS.animControll.speed = 1f;
		pS.animControll.SetTrigger ("Win");

		canvasBack.SetActive (false);

		buttonKick1.SetActive (false);
		buttonKick2.SetActive (false);
		buttonExit.SetActive (false);
		joystick.gameObject.SetActive (false);
		kickCountText.gameObject.SetActive (false);
		kickSuccessCountText.gameObject.SetActive (false);

		yield return new WaitForSeconds (2f);

		canvasBack.SetActive (true);
		countDownText.text = "Victory";
		countDownText.gameObject.SetActive (true);

		yield return new WaitForSeconds (1.75f);
		countDownText.text = "";
		countDownText.gameObject.SetActive (false);

		textAccuracy.GetComponent<Text> ().text = "+ $500";
		textAccuracy.SetActive (true);

		pS.UpdateTextMoney (500, true);

		yield return new WaitForSeconds (2.0f);

		textAccuracy.SetActive (false);
		canvasBack.SetActive (false);

		pS.ClickExitGym (false);
	}

	public IEnumerator DefeatFight() {
		// The defeat screen begins 5 s after Update first sees the knockout, and the gym is left
		// about 7.75 s after that point.
		yield return new WaitForSeconds (5f);

		fightWinAudio.Play ();
		IsFighting = false;
		pS.animControll.speed = 1f;

		canvasBack.SetActive (false);

		buttonKick1.SetActive (false);
		buttonKick2.SetActive (false);
		buttonExit.SetActive (false);
		joystick.gameObject.SetActive (false);
		kickCountText.gameObject.SetActive (false);
		kickSuccessCountText.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.5f);

		canvasBack.SetActive (true);
		countDownText.text = "Defeat";
		countDownText.gameObject.SetActive (true);

		yield return new WaitForSeconds (2f);
		countDownText.text = "";
		countDownText.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.25f);

		textAccuracy.SetActive (false);
		canvasBack.SetActive (false);

		pS.ClickExitGym (false);
	}

	public void ActionHandler(Vector2 vectorMove) {
		// Freezes the joystick's x axis while the hero is jabbing, being hit, knocked out or
		// blocking. Otherwise, when the speed is below the normal 0.45, it schedules the restore
		// 0.25 s later rather than at once.
		if (MainHero.isJabbing || MainHero.isByDamage || MainHero.IsInKnockout || MainHero.isBlocking) {
			joystick.axisX.speed = 0.0f;
		} else {
			if (joystick.axisX.speed < 0.45f) {
				StartCoroutine (ReturnSpeedForJoystick (vectorMove));
			}
		}
	}

	public void ClickExit() {
	}

	public IEnumerator ReturnSpeedForJoystick(Vector2 vectorMove) {
		yield return new WaitForSeconds (0.25f);
		// Checked again after the wait, because a new jab, hit or block may have begun in the meantime.
		if (!MainHero.isJabbing && !MainHero.isByDamage && !MainHero.IsInKnockout && !MainHero.isBlocking) {
			joystick.axisX.speed = 0.45f;
			// Animation speed follows stick deflection: a full push of magnitude 1 gives 0.5, and
			// half gives 0.25.
			pS.animControll.speed = vectorMove.magnitude * 0.5f;
		}
	}
}
