/*
 * Handles the hero's trigger contacts and the damage they cause. OnTriggerEnter sorts each contact
 * by layer or tag into several groups: water and road state, enemy hits, police bullets, bite
 * strikes, ammo and weapon pickups, barrel and jump prompts, and crowd collisions. Damage is
 * handed off to coroutines. Those coroutines share the static _LifePoints, the isByDamage flag and
 * the static strike flags read from PopulationMove; they lower life, refresh the health slider,
 * and start knockout, death or a help message when life runs low. OnTriggerExit hides the barrel
 * and jump prompts again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener
    {

	/// <summary>
	/// The branches form one else-if chain, so each contact is handled by the first test it
	/// matches; layer tests for water and road run before any tag test.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.layer == LayerMask.NameToLayer("Water")) {
			IsInWater = true;
			isWalk = false;
			isRun = false;
		}else if(other.gameObject.layer == LayerMask.NameToLayer("Road")){
			// Stepping from water onto road plays the water sound once and clears walk and run;
			// IsInWater is cleared on any road contact.
			if(IsInWater){
				if(waterAudio != null){
					waterAudio.Play();
				}
				isWalk = false;
				isRun = false;
			}
			IsInWater = false;
		}else if(!IsInKnockout && !_CanContinue
		         && other.gameObject.tag == "Enemy" && other.ToString().Contains("SphereCollider")){
            // Only sphere colliders on Enemy-tagged objects count, and not during knockout or
            // while _CanContinue is set. Outside the fight club a hero already jabbing, staggered
            // or blocking loses life without a new stagger. Inside it, only a block during a fight
            // counts: the hero is pushed 0.02 back on z and loses one point while above 5, so
            // blocking never takes life below 5.
            if (isJabbing || isByDamage || isBlocking) {
                if (!GymTrainScript.IsNowInFightClub) {
                    TakeDamageFromJabWhileJabbingOrDamage();
                } else if (GymTrainScript.IsFighting && isBlocking) {
                    blockAudio.Play();
                    transform.position += new Vector3(0f, 0f, -0.02f);
                    if (_LifePoints > 5) {
                        _LifePoints--;
                    }
                }
            } else {
                StartCoroutine(TakeDamageFromJab(other.transform));
            }
		}else if(!_CanContinue && !isByDamage && other.gameObject.tag == "BulletPolice"){
				// The bullet's grandparent is passed as the damage source, and the bullet is
				// disabled so it cannot trigger again.
				StartCoroutine(TakeDamageFromBullet(other.transform.parent.parent));
				other.gameObject.SetActive(false);
            }else if(!_CanContinue && !isByDamage && other.gameObject.tag == "BiteStrike"){
                StartCoroutine(TakeDamageFromBiteStrike(other.transform));
            }else if(other.gameObject.tag == "BulletMag"){
			// Ammo is added only if some gun is owned, but the magazine disappears either way.
			// Every pickup fills all three counts, and the label shows the count for weapon state
			// 2, 3 or 4.
			if(_IsGotPistol || _IsGotRifle || _HaveAutomat){
				currentBullets += 20;
				currentBulletsRifle += 15;
				currentBulletsMachineGan += 150;
				if(_WeaponState == 2){
					bulletText.text = currentBullets.ToString();
				}else if(_WeaponState == 3){
					bulletText.text = currentBulletsRifle.ToString();
				}else if(_WeaponState == 4){
					bulletText.text = currentBulletsMachineGan.ToString();
				}
				pistolReload.Play();
			}
			other.gameObject.SetActive(false);
		}else if(other.gameObject.tag == "Pistol"){
			// A pistol pickup grants the pistol and the same ammo as a magazine; if the pistol
			// belonged to a person, that person loses it and stops being ready to shoot.
			if(!_IsGotPistol){
				_IsGotPistol = true;
			}
			currentBullets += 20;
			currentBulletsRifle += 15;
			currentBulletsMachineGan += 150;
			if(_WeaponState == 2){
				bulletText.text = currentBullets.ToString();
			}else if(_WeaponState == 3){
				bulletText.text = currentBulletsRifle.ToString();
			}else if(_WeaponState == 4){
				bulletText.text = currentBulletsMachineGan.ToString();
			}
			if(other.gameObject.GetComponentInParent<PopulationMove>()){
				other.gameObject.GetComponentInParent<PopulationMove>().isHavePistol = false;
				other.gameObject.GetComponentInParent<PopulationMove>().isReadyShoot = false;
			}
			other.gameObject.SetActive(false);
			pistolReload.Play();
		}else if(other.gameObject.tag == "Bat"){
			if(!_IsGotBat){
				_IsGotBat = true;
			}
				other.gameObject.SetActive(false);
		}else if(other.gameObject.tag == "Barrel"
		   && joystickScript.enabled && !_IsBriefCaseInHand && !iconDrugHide.activeSelf){
			iconBarrel.SetActive(true);
			barralForCarry = other.gameObject;
		}else if(!_IsFindingAimForShoot){
			if(other.gameObject.layer == LayerMask.NameToLayer("PeopleWalking")){
				StartCoroutine(MakeNotDragWhileClashWithPeople());
				_personForFight = other.GetComponent<PopulationMove>();
				// A person is knocked away only while running and not already run-punching, and
				// only if the person is alive with CurrentState below 6.
				if(_personForFight != null && !isRunPunching && isRun && _personForFight.CurrentState < 6 && !_personForFight.isDead){
					StartCoroutine(PunchAwayPeople());
				}
			}else if(other.gameObject.layer == LayerMask.NameToLayer("Zombie") && !isRunPunching){
				return;
			}else if(other.gameObject.layer == LayerMask.NameToLayer("Building") &&
			   !_IsBarrelHand && !isJabbing && !isByDamage && !_IsSeatingInCar
			   && other.gameObject.GetComponent<Renderer>() != null){

				// The jump icon is chosen by material name; OnTriggerExit applies the same test to
				// hide it.
				if(other.gameObject.GetComponent<Renderer>().material.name.ToString().Contains("wall10")
				   || other.gameObject.GetComponent<Renderer>().material.name.ToString().Contains("ab6724")){
					if(iconJump){
						iconJump.SetActive(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Raising mass to 1000 for 0.75 s keeps collisions with people from shoving the hero; each
	/// call restores 80 after its own wait.
	/// </summary>
	public IEnumerator MakeNotDragWhileClashWithPeople(){
		GetComponent<Rigidbody>().mass = 1000;
		yield return new WaitForSeconds(0.75f);
		GetComponent<Rigidbody>().mass = 80;
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Barrel"){
			// The carried-barrel reference is kept while jabbing or seated in a car.
			if(!isJabbing && !_IsSeatingInCar){
			barralForCarry = null;
			iconBarrel.SetActive(false);
			}
		}else if(other.gameObject.layer == LayerMask.NameToLayer("Building") &&
		   !isJabbing && !isByDamage &&
		   other.gameObject.GetComponent<Renderer>()){
			if(other.gameObject.GetComponent<Renderer>().material.name.ToString().Contains("wall10")
			   || other.gameObject.GetComponent<Renderer>().material.name.ToString().Contains("ab6724")){
				if(iconJump){
					iconJump.SetActive(false);
				}
			}
		}
	}
	
	void Damage(Transform transform){
		StartCoroutine(TakeDamageFromJab(transform));
		}
	public IEnumerator StopBeforeCollider(){
		// VelocityChange applies 5 units of backward speed at once, ignoring mass; the wait only
		// delays the coroutine's end.
		GetComponent<Rigidbody>().AddForce(-transform.forward * 5f, ForceMode.VelocityChange);
		yield return new WaitForSeconds(0.75f);
	}
	public void UpdateHealthSlider(){
		// Full life of 100 fills the slider; for example 45 life shows 0.45.
		healthSlider.value = MainHero._LifePoints / 100f;
	}
	public IEnumerator TakeDamageFromBullet(Transform transformDamage){
		if(!_CanContinue){
		// For non-negative time, the blood height runs from 1.5 to just under 1.7; time 1.5 gives
		// 1.5 + 1.5/15 = 1.6. It is set 0.15 back along the bullet's forward.
		bloodParticleSystem.transform.position = transform.position + new Vector3(0f, 1.5f + time % 3f / 15f, 0f) - transformDamage.forward * 0.15f;
		bloodParticleSystem.transform.LookAt(transformDamage.parent.parent);
		bloodParticleSystem.Play();
		// Moving lowers the cost: running costs 8, walking 10, jabbing or shooting 12 and standing
		// 16.
		if(isRun){
			MainHero._LifePoints -= 8;
		}else if(isWalk){
			MainHero._LifePoints -= 10;
		}else if(_IsJabStrikeShootNow){
			MainHero._LifePoints -= 12;
		}else{
			MainHero._LifePoints -= 16;
		}
		healthSlider.value = MainHero._LifePoints /100f;
		}
		// The death and help checks run even when _CanContinue skipped the damage.
		if(MainHero._LifePoints <= 0){
			StartCoroutine(TakeDead(transformDamage));
		}else if(_LifePoints <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen){
			StartCoroutine(ShowTextImageMessageHelp(Vocebulary.HospitalMessage[PlayManagment._currentLang]));
		}
		yield return null;
	}
	
    /// <summary>
    /// Controls are locked and isByDamage is set for the whole reaction. After 0.1 s the hero gets
    /// a backward impulse of 400 and loses 10 life.
    /// </summary>
    public IEnumerator TakeDamageFromBiteStrike(Transform transformDamage) {
        joystickScript.activated = false;
        isByDamage = true;
        bloodParticleSystem.transform.position = transform.position + new Vector3(0f, 1.75f, 0f) - transformDamage.forward * 0.1f;
		bloodParticleSystem.transform.LookAt(transformDamage);
        bloodParticleSystem.Play();
		if (_LifePoints > 0) {
			animControll.SetTrigger("TakeJab");
		}
        yield return new WaitForSeconds(0.1f);
        GetComponent<Rigidbody>().AddForce(-transform.forward * 400, ForceMode.Impulse);
        strikeAudio.Play();
        _LifePoints -= 10;
        healthSlider.value = _LifePoints / 100f;
        // On death the coroutine returns at once, so the later steps that clear isByDamage and
        // reactivate the joystick do not run.
        if(_LifePoints <= 0){ StartCoroutine(TakeDead(null)); yield break; }
		if (_LifePoints <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) {
			StartCoroutine(ShowTextImageMessageHelp(Vocebulary.HospitalMessage[PlayManagment._currentLang]));
		}
        yield return new WaitForSeconds(0.4f);
        // The idle pose depends on state: ready-to-fight first, then box or plain idle below
        // weapon state 3, otherwise the rifle idle. A further 0.75 s passes before control
        // returns.
        if (_LifePoints > 0){
			if(isReadyFight){
				animControll.SetTrigger("ReadyFight");
			}else if (_WeaponState < 3) {
				if(_IsBarrelHand){
					animControll.SetTrigger("BoxIdle");
				}else{
                	animControll.SetTrigger("Idle");
				}
            }
            else {
                animControll.SetTrigger("IdleRifle");
            }
            yield return new WaitForSeconds(0.75f);
            }
        isByDamage = false;
        if (_LifePoints >= 0) {
            transform.rotation = new Quaternion(0f, transform.rotation.y, transform.rotation.z, transform.rotation.w);
            joystickScript.activated = true;
        }
    }

	public void TakeDamageFromJabWhileJabbingOrDamage(){
		// Same damage table as TakeDamageFromJab, but with no stagger: weapon 10 to the head costs
		// 8, below 10 costs 5 or 35 in zombie mode, above 10 costs 15; body hits cost 3 or 15. Life
		// below zero knocks the hero out, as there.
		if(PopulationMove._IsHeadStrike){
			if(PopulationMove._WeaponStrike == 10){
				MainHero._LifePoints -= 8;
			}else if(PopulationMove._WeaponStrike < 10){
				if(PlayManagment._IsZombieGame){
				MainHero._LifePoints -= 35;
				}else{
					MainHero._LifePoints -= 5;
				}
			}else if(PopulationMove._WeaponStrike > 10){
				MainHero._LifePoints -= 15;
			}
		}else if(PopulationMove._WeaponStrike <= 10){
			MainHero._LifePoints -= 3;
		}else if(PopulationMove._WeaponStrike > 10){
			MainHero._LifePoints -= 15;
		}
        strikeAudio.Play();
        healthSlider.value = MainHero._LifePoints / 100f;
		// Knockout needs life strictly below zero, so exactly 0 leaves the hero standing; unlike
		// TakeDamageFromJab, IsInKnockout is not set here.
		if(MainHero._LifePoints < 0){
			StartCoroutine(TakeNockout());
		}
	}
	
	public IEnumerator TakeDamageFromJab(Transform transformDamage){ //when taking injury from phisical hits 
		// While isByDamage is true, bullets and bites are ignored in OnTriggerEnter and further
		// enemy hits take the no-stagger path. UpButtonNotMoving(true) is paired with the false
		// call at the end.
		isByDamage = true;
		UpButtonNotMoving(true);
		if(bloodImg){
			bloodImg.SetActive(true);
		}
		yield return new WaitForSeconds(0.1f);
		if(bloodImg){
			bloodImg.SetActive(false);
		}
		if(PopulationMove._StrikePower == 0){ // flags assign in PopulationMove skrips
		if(PopulationMove._IsHeadStrike){
			if(PopulationMove._WeaponStrike == 10){
				MainHero._LifePoints -= 8;
			}else if(PopulationMove._WeaponStrike < 10){
				if(PlayManagment._IsZombieGame){
				MainHero._LifePoints -= 35;
				}else{
					MainHero._LifePoints -= 5;
				}
			}else if(PopulationMove._WeaponStrike > 10){
				MainHero._LifePoints -= 15;
			}
		}else if(PopulationMove._WeaponStrike <= 10){
			MainHero._LifePoints -= 3;
		}else if(PopulationMove._WeaponStrike > 10){
			MainHero._LifePoints -= 15;
		}
		}else{
			// A nonzero strike power replaces the table, so a power of 20 costs exactly 20.
			MainHero._LifePoints -= PopulationMove._StrikePower;
		}
		if(MainHero._LifePoints >= 0){ // if player dead not do animation
			if(PopulationMove._IsHeadStrike){
				animControll.speed=2.0f;
				animControll.SetTrigger("TakeJab");
			}else{
				animControll.speed = 3f;
				animControll.SetTrigger("TakeBody");
			}
			// Because && binds tighter than ||, blood shows for a head hit with weapon 10, or for
			// any hit with weapon 30.
			if(PopulationMove._IsHeadStrike && PopulationMove._WeaponStrike == 10 || PopulationMove._WeaponStrike == 30){
			bloodParticleSystem.transform.position = transform.position + new Vector3(0f, 1.75f, 0f) - transformDamage.forward * 0.1f;
			bloodParticleSystem.transform.LookAt(transformDamage);
			bloodParticleSystem.Play();
			}
			// In a gym fight a strike power above 5 pushes the hero 0.04 back on z; this is read
			// before the reset below.
			if(GymTrainScript.IsFighting && PopulationMove._StrikePower > 5){
				transform.position += new Vector3(0, 0f, -0.04f);
			}
		}
		// Clearing the power makes the next hit use the table unless PopulationMove sets it again.
		PopulationMove._StrikePower = 0;
		strikeAudio.Play();
		healthSlider.value = MainHero._LifePoints / 100f;
		// The attacker, if it has PopulationMove, is told to stop attacking the knocked-out hero;
		// transformDamage must not be null here.
		if(MainHero._LifePoints < 0){
			if(!_CanContinue){
			IsInKnockout = true;
			StartCoroutine(TakeNockout());
			if (transformDamage.GetComponent<PopulationMove>()) {
				transformDamage.GetComponent<PopulationMove>().SetGangsterNotReadyForAttackPlayerAfterKnockout();
			}
			}
		}else{
			if(_LifePoints <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen){
				StartCoroutine(ShowTextImageMessageHelp(Vocebulary.HospitalMessage[PlayManagment._currentLang]));
			}
			yield return new WaitForSeconds(0.4f);
			// A moving hero recovers after 0.4 s, while a standing one waits 0.25 s more before
			// isByDamage clears.
			if(isWalk || isRun){
				isWalk = false;
				isRun = false;
				isByDamage = false;
			}else{
				if(_LifePoints >= 0){
					isWalk = false;
					isRun = false;
					yield return new WaitForSeconds(0.25f);
				}
				isByDamage = false;
			}
		}
		if(_LifePoints >= 0){
			transform.rotation = new Quaternion(0f, transform.rotation.y, transform.rotation.z, transform.rotation.w);
		}
		// Restores normal animation speed after the 2x or 3x reaction playback.
		animControll.speed=1.0f;
		UpButtonNotMoving(false);
	}
}
