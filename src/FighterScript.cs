/*
 * Drives an enemy fighter in a gym fight. While GymTrainScript.IsFighting is true, Update acts
 * about every 0.02 s and, by the static AttackStateStrategy and the distance to the player, idles,
 * walks toward or away, or starts the SetJab coroutine; distance itself is measured only every 0.1
 * s. SetJab picks a strike by range, writes its side and power into PopulationMove's static fields
 * and briefly enables the jab sphere collider. Player hits arrive through OnTriggerEnter, which
 * leads to TakeDamageFromJab, or to TakeDead and then SetDead, which hands over to
 * gymScript.WinFight. OnEnable saves the player's life points and sets both fighters to 100;
 * OnDisable restores the saved value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FighterScript : MonoBehaviour {

	public MainHero playerScript;
	public Transform destinationPlayer;
	public Transform backWall;

	SphereCollider jabSphereCollider;
	BoxCollider bodyBoxCollider;
	ParticleSystem bloodParticleSystem;

	AudioSource strikeAudio;
	AudioSource painAudio;
	AudioSource jabAudio;

	Rigidbody rigid;
	Animator anim;
	public int CurrentState; //0-idle, 2 - walk, 3 - jab, 6 - dead, 8 - pain

	public Slider sliderPlayerHealth;
	public Slider sliderEnemyHealth;
	public Transform startEnemyPosition;

	public ETCJoystick joystickPlayer;
	public GymTrainScript gymScript;

	float time;
	float time1;
	public float distance;
	public float distanceWall;

	public bool isDead;
	float timeDead;

/////////////////////////////////////Start/////////////////Start/////////////
	void Start () {

		rigid = GetComponent<Rigidbody> ();
		startHealth = currentHealth;
		anim = GetComponent<Animator>();

		if(GetComponent<SphereCollider>())
		{
			jabSphereCollider = GetComponent<SphereCollider> ();
			jabSphereCollider.enabled = false;
		}

		bodyBoxCollider = GetComponent<BoxCollider> ();
		bodyBoxCollider.enabled = true;

		if (GetComponentsInChildren<ParticleSystem> ().GetLength (0) > 0) 
		{
			bloodParticleSystem = GetComponentsInChildren<ParticleSystem> () [0];
			bloodParticleSystem.Stop();
		}

		// Needs at least three AudioSources on this object, in this order: pain, strike, jab.
		painAudio = GetComponents<AudioSource>()[0];
		strikeAudio = GetComponents<AudioSource>() [1];
		jabAudio = GetComponents<AudioSource>() [2];

		// AttackStateStrategy is static, so this choice is shared by every instance of this
		// script.
		AttackStateStrategy = 2;
	}

/////////////////////////////////////Update/////////////////Update/////////////
	void Update ()
	{		
		if (GymTrainScript.IsFighting == false) {
			if (CurrentState != 0 && isDead == false) {
				anim.SetTrigger ("Idle");
				CurrentState = 0;
			}
			return;
		} 
		else if (GymTrainScript.IsFighting == true) 
		{
			// Throttle: the AI acts only once 0.02 s have passed since the last act, and a dead
			// fighter never acts.
			if ((time + 0.02f < Time.time) && isDead == false) 
			{
				sliderPlayerHealth.value = MainHero._LifePoints / 100f;

				switch (AttackStateStrategy) 
				{
				case 0:			
					if (distance < 1.8f && MainHero.IsInKnockout == false && MainHero.isByDamage == false) {
						// A distance of 0, the field's default before the first measurement, never
						// starts a jab.
						if (distance > 0f) {
							StartCoroutine (SetJab ());
						}
					} else {
						if (CurrentState != 0) {
							anim.SetTrigger ("Idle");
						}
						CurrentState = 0;
					}
					break;

				case 1:		
					if (distance < 1.7f && MainHero.IsInKnockout == false && MainHero.isByDamage == false) {
						if (distance > 0f) {
							StartCoroutine (SetJab ());
						}
					} else if (distance < 5.5f && MainHero.IsInKnockout == false) {					
						if (CurrentState != 2) {
							anim.SetTrigger ("WalkFightBack");
						}
						// Backs away 0.01 units per tick along its own z axis while the player is
						// within 5.5.
						transform.Translate (0, 0, -0.01f);
						CurrentState = 2;
					} else {
						if (CurrentState != 0) {
							anim.SetTrigger ("Idle");
						}
						CurrentState = 0;
					}
					break;

				case 2:
					// Skipping while jabbing (3) or in pain (8) keeps a new jab from starting on
					// top of one in progress.
					if (CurrentState != 3 && CurrentState != 8) {
						if (distance < 2.05f && MainHero.IsInKnockout == false && MainHero.isByDamage == false) {
							if (distance > 0f) {
								StartCoroutine (SetJab ());
							}
						} else if (MainHero.IsInKnockout == false) {
							if (CurrentState != 2) {
								anim.SetTrigger ("WalkFight");
							}
							// Advances 0.03 units per tick, about 1.5 units a second at the 0.02 s
							// rate.
							transform.Translate (0f, 0f, 0.03f);
							CurrentState = 2;
						} else if (MainHero.IsInKnockout == false) {
							if (CurrentState != 0) {
								anim.SetTrigger ("Idle");
							}
							CurrentState = 0;
						} else {
							// Reached while the hero is knocked out: it steps back when within 2.5
							// of the player and more than 5.03 from the back wall, otherwise it
							// plays Win.
							distanceWall = Vector3.Distance (transform.position, backWall.position);
							if (distance < 2.5f && distanceWall > 5.03f) {
								if (CurrentState != 2) {
									anim.SetTrigger ("WalkFightBack");
								}
								transform.Translate (0f, 0f, -0.03f);
								CurrentState = 2;
							} else {
								if (CurrentState != 0) {
									anim.SetTrigger ("Win");
								}
								CurrentState = 0;
							}
						}
					}						
					break;
				}

				time = Time.time;
			}

		}

		// Distance is refreshed every 0.1 s; copying the time into time also pushes the next AI
		// tick back by 0.02 s.
		if ((time1 + 0.1f < Time.time)) {
			distance = Vector3.Distance (transform.position, destinationPlayer.position);
			time1 = Time.time;
			time = time1;
		}
		
	}


	/////////////////////////////////////OnDisable/////////////////////////////////////OnDisable/////////////

	void OnDisable ()
	{
		// Restores the life points saved in OnEnable, so gym damage does not carry over.
		MainHero._LifePoints = healthPlayerWhenEnterGym;
	}

	/////////////////////////////////////OnEnable/////////////////////////////////////OnEnable/////////////

	void OnEnable ()
	{
		IsReadyForBackImpuls = true;
		isDead = false;
		healthPlayerWhenEnterGym = MainHero._LifePoints;
		// Both fighters start each bout at 100, which the sliders show as 1.0.
		MainHero._LifePoints = 100;
		currentHealth = 100;
		sliderEnemyHealth.value = currentHealth / 100f;
		sliderPlayerHealth.value = MainHero._LifePoints / 100f;

		transform.position = startEnemyPosition.position;
		transform.rotation = startEnemyPosition.rotation;
	}


	/////////////////////////////////////Jab/////////////////////////////////Jab/////////////////////
	public int currentHealth = 100;
	int startHealth = 10;
	int healthPlayerWhenEnterGym = 100;

	static int AttackStateStrategy = 0;
	static bool IsReadyForBackImpuls = true;

	/// <summary>
	/// Picks a strike by range: under 1.25 is elbow (9) or knee (8) at even odds; under 1.45 is
	/// cross, hook punch (8 each) or body kick (3); under 1.9 is head kick (8), hook (3) or body
	/// kick (4); any other distance keeps the default jab at 3. If the player is moving forward the
	/// power is multiplied by 1.8 and truncated, so an elbow gives 16.
	/// </summary>
	public IEnumerator SetJab ()
	{
		IsReadyForBackImpuls = false;
		distance = Vector3.Distance (transform.position, destinationPlayer.position);
		CurrentState = 3;

		float randomNumber = 0f;
		string jabStr = "Jab";

		PopulationMove._IsHeadStrike = true;
		PopulationMove._StrikePower = 3;

		float strikeCategoryMulty = 1f;
		if (playerScript.isFightMovingForward) {
			strikeCategoryMulty = 1.8f;
		}

		if (distance < 1.25f) {
			randomNumber = Random.Range (0f, 1f);
			jabStr = "Elbow";
			if (randomNumber < 0.5f) {
				jabStr = "Elbow";
				PopulationMove._IsHeadStrike = true;
				PopulationMove._StrikePower = 9;
			} else {
				jabStr = "KickKnee";
				PopulationMove._IsHeadStrike = true;
				PopulationMove._StrikePower = 8;
			}
		} else if (distance < 1.45f) {
			randomNumber = Random.Range (0f, 1f);
			if (randomNumber < 0.33f) {
				jabStr = "CrossPunch";
				PopulationMove._IsHeadStrike = true;
				PopulationMove._StrikePower = 8;
			} else if (randomNumber < 0.66f) {
				jabStr = "HookPunch";
				PopulationMove._IsHeadStrike = true;
				PopulationMove._StrikePower = 8;
			} else {
				jabStr = "KickBody1";
				PopulationMove._IsHeadStrike = false;
				PopulationMove._StrikePower = 3;
			}
		} else if (distance < 1.9f) {
			randomNumber = Random.Range (0f, 1f);
			if (randomNumber < 0.33f) {
				jabStr = "KickHead";
				PopulationMove._IsHeadStrike = true;
				PopulationMove._StrikePower = 8;
			} else if (randomNumber < 0.66f) {
				jabStr = "Hook";
				PopulationMove._IsHeadStrike = false;
				PopulationMove._StrikePower = 3;
			} else {
				jabStr = "KickBody";
				PopulationMove._IsHeadStrike = false;
				PopulationMove._StrikePower = 4;
			}
		}

		PopulationMove._StrikePower = (int)(PopulationMove._StrikePower * strikeCategoryMulty);


		yield return new WaitForSeconds (0.1f);

		// Any state of 6 or more, dead or in pain, cancels the swing.
		if (CurrentState < 6) {
			anim.SetTrigger (jabStr);
			yield return new WaitForSeconds (0.3f);
			jabAudio.Play ();
		}
			
		if (CurrentState < 6) {
			// The hit window: the sphere collider is active for 0.25 s, and back impulses are
			// allowed again 0.1 s later.
			jabSphereCollider.enabled = true;
			yield return new WaitForSeconds (0.25f);
			jabSphereCollider.enabled = false;
			yield return new WaitForSeconds (0.1f);
			IsReadyForBackImpuls = true;
			yield return new WaitForSeconds (0.65f);
		}

		// A full swing takes about 1.4 s before returning to idle.
		CurrentState = 0;
	}

	/////////////////////////////////////OnTriggerEnter/////////////////////OnTriggerEnter/////////////////////

	void OnTriggerEnter (Collider other)
	{
		if (isDead == false  && CurrentState != 6) {//not dead
			if (other.gameObject.tag == "Player") {

				if (currentHealth > 0) {
					// Counts a hit only while the hero flags a jab in flight and the touching
					// collider's text form names a SphereCollider; clearing the flag makes one
					// strike count once.
					if (MainHero._IsJabStrikeShootNow == true && other.ToString ().Contains ("SphereCollider")) {
						MainHero._IsJabStrikeShootNow = false;
						// Damage is 10 times the hero's multiplier; with a multiplier of 2, health
						// goes from 100 to 80.
						currentHealth -= 10 * MainHero._HandStrikePowerMulty;
						sliderEnemyHealth.value = currentHealth / 100f;
						strikeAudio.Play ();
						if (currentHealth > 0) {
							StartCoroutine (TakeDamageFromJab ());
						} else {
							TakeDead ();
							StartCoroutine (SetDead ());
						}
					}
				} 
			}
		}
	}
        

	/////////////////////////////////////TakeDamageFromJab/////////////////TakeDamageFromJab/////////////////////
	public IEnumerator TakeDamageFromJab ()
	{
		// Knocks the fighter back 0.006 units along local x only for strikes with a multiplier
		// above 1, and not while a swing has the impulse blocked.
		if ((isDead == false) && IsReadyForBackImpuls == true && MainHero._HandStrikePowerMulty > 1) { //make back impuls
			transform.localPosition += new Vector3 (-0.006f, 0f, 0f);
		}
		CurrentState = 8;

		if (isDead == false) 
		{
			anim.speed = 1.3f;
			if (MainHero._IsHeadStrike) {	
				anim.SetTrigger ("HitHead");
			} else {
				anim.SetTrigger ("HitBody");
			}
		}

		yield return new WaitForSeconds (1.6f);

		// Returns to idle only if nothing else, such as a jab or death, has changed the state
		// during the 1.6 s.
		if (CurrentState == 8) {
			CurrentState = 0;
		}

		IsReadyForBackImpuls = true;
	}

	/////////////////////////////////////TakeDead/////////////////TakeDead/////////////////////

	public void TakeDead ()
	{
		CurrentState = 6;
		isDead = true;

		painAudio.Play ();

		if (bloodParticleSystem != null && MainHero._IsHeadStrike) {
			bloodParticleSystem.Play ();
		}

		// Freezing the body and disabling its box collider stop physics pushes and further hits
		// after death.
		rigid.isKinematic = true;
		bodyBoxCollider.enabled = false;
		anim.SetTrigger ("Dead");
	}

	/////////////////////////////////////SetDead/////////////SetDead/////////////////////

	public IEnumerator SetDead ()
	{
		timeDead = Time.time;

		yield return new WaitForSeconds (1f);

		// After a one-second pause the win sequence runs as a coroutine started on this object.
		StartCoroutine (gymScript.WinFight());

	}

}
