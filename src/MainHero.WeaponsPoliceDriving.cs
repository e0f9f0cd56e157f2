/*
 * Runs the hero's weapons, vehicle controls, police response, damage and death as one part of the
 * MainHero component. ChangeFightTool moves _WeaponState through 0 (hands), 1 (bat), 2 (pistol), 3
 * (rifle) and 4 (machine gun), skipping weapons the hero does not own, and shows the matching
 * model, icons, joysticks and ammo text. FireSingle and FireAuto read that state to start a bat
 * strike or the Shoot coroutine. isJabbing and _IsJabStrikeShootNow act as a shared lock against
 * overlapping attacks, and UpButtonNotMoving pins the hero in place while one runs. The driving
 * methods tune the driven car's Rigidbody drag and the static CarUserControl.handbrake by speed,
 * fuel and vehicle kind, and helicopter hits lower _LifePoints until TakeDead plays the death
 * sequence and reloads scene 0.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;

using System.Security.Cryptography;

using System.Runtime.Serialization.Formatters.Binary;

using UnityStandardAssets.Vehicles.Car;

using AppodealAds.Unity.Api;

using AppodealAds.Unity.Common;



public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {



    /// <summary>
    /// With isChanged true this advances the weapon and then redraws the UI; with false it only
    /// redraws the UI for the current _WeaponState. It returns early while driving or seated in a
    /// car, in water, carrying a barrel or resting, and also when no weapon at all is owned.
    /// </summary>
    public void ChangeFightTool(bool isChanged)
    {

        if (_IsCarControll || _IsSeatingInCar || IsInWater || _IsBarrelHand || (!_IsGotBat && !_IsGotPistol && !_IsGotRifle && !_HaveAutomat || isResting)) { return; }
        if (isChanged)
        {
            // Step then wrap, so from 4 the next value is 5, which becomes 0. Example: from 0 with
            // only the rifle owned, the step gives 1; the bat and pistol are missing, so the check
            // for state 1 moves it to 3.
            _WeaponState += 1;
            if (_WeaponState > 4)
            {
                _WeaponState = 0;
            }
            // The checks run from 4 down to 1, and each missing weapon jumps to the next owned one
            // above it, or to 0 when none is owned. Every jump is guarded by ownership, so the
            // checks for higher states need not run again.
            if (_WeaponState == 4 && _HaveAutomat == false)
            {
                _WeaponState = 0;
            }
            if (_WeaponState == 3)
            {
                if (_IsGotRifle == false)
                {
                    if (_HaveAutomat)
                    {
                        _WeaponState = 4;
                    }
                    else
                    {
                        _WeaponState = 0;
                    }
                }
            }
            if (_WeaponState == 2)
            {
                if (_IsGotPistol == false)
                {
                    if (_IsGotRifle)
                    {
                        _WeaponState = 3;
                    }
                    else
                    {
                        if (_HaveAutomat)
                        {
                            _WeaponState = 4;
                        }
                        else
                        {
                            _WeaponState = 0;
                        }
                    }
                }
            }
            if (_WeaponState == 1)
            {
                if (_IsGotBat == false)
                {
                    if (_IsGotPistol)
                    {
                        _WeaponState = 2;
                    }
                    else
                    {
                        if (_IsGotRifle)
                        {
                            _WeaponState = 3;
                        }
                        else
                        {
                            if (_HaveAutomat)
                            {
                                _WeaponState = 4;
                            }
                            else
                            {
                                _WeaponState = 0;
                            }
                        }
                    }
                }
            }
        }

        // Bat: the strike touch pad replaces the shoot pad and joystick, and the aim reticle and
        // ammo text are hidden because melee uses no ammo.
        if (_WeaponState == 1)
        {
            if (_IsBarrelHand)
            {
                animControll.SetTrigger("BoxIdle");
            }
            else
            {
                animControll.SetTrigger("Idle");
            }
            iconPistol.SetActive(false);
            iconRifle.SetActive(false);
            iconMachinGun.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(true);

            pistol.SetActive(false);
            if (machineGun != null)
            {
                machineGun.SetActive(false);
                rifle.SetActive(false);
            }
            bat.SetActive(true);

            iconShoot.SetActive(true);
            iconCar.SetActive(true);
            // Vehicle icons are hidden by disabling their Image component, not by deactivating the
            // object. This method only ever hides them, and it keeps the bike and boat-bike icons
            // while the hero is on that vehicle or on the moto.
            if (iconBike)
            {
                if (IsOnBike == false && IsOnMoto == false)
                {
                    iconBike.GetComponent<Image>().enabled = false;
                }
            }
            if (iconBoatBike)
            {
                if (IsOnBoatBike == false && IsOnMoto == false)
                {
                    iconBoatBike.GetComponent<Image>().enabled = false;
                }
            }
            if (IsOnMoto)
            {
                if (IsOnBoatBike == false && iconBoatBike == false)
                {
                    iconMoto.GetComponent<Image>().enabled = false;
                }
            }
            iconStrike.SetActive(false);
            if (iconKick != null)
            {
                iconKick.SetActive(false);

            }
            joystickShootScript.enabled = false;
            touchPadShootScript.SetActive(false);
            touchPadStrikeScript.SetActive(true);
            // Disabling and then re-enabling the movement joystick makes Unity run its OnDisable
            // and then its OnEnable, in that order.
            joystickScript.enabled = false;
            joystickScript.enabled = true;
            pistolAim.SetActive(false);
            bulletText.enabled = false;
            radarCarCamera.SetActive(true);

        }

        // Pistol: the movement joystick is turned off and the shoot joystick steers instead. The
        // reticle and the pistol count in currentBullets are shown.
        if (_WeaponState == 2)
        {
            animControll.SetTrigger("Idle");
            iconPistol.SetActive(true);
            iconRifle.SetActive(false);
            iconMachinGun.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(false);
            iconShoot.SetActive(true);
            iconCar.SetActive(true);
            if (iconBike)
            {
                if (IsOnBike == false && IsOnMoto == false)
                {
                    iconBike.GetComponent<Image>().enabled = false;
                }
            }
            if (iconBoatBike)
            {
                if (IsOnBoatBike == false && IsOnMoto == false)
                {
                    iconBoatBike.GetComponent<Image>().enabled = false;
                }
            }
            if (IsOnMoto)
            {
                if (IsOnBoatBike == false && iconBoatBike == false)
                {
                    iconMoto.GetComponent<Image>().enabled = false;
                }
            }
            iconStrike.SetActive(false);
            if (iconKick != null)
            {
                iconKick.SetActive(false);

            }
            pistol.SetActive(true);
            if (machineGun != null)
            {
                machineGun.SetActive(false);
                rifle.SetActive(false);
            }
            bat.SetActive(false);

            joystickScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            bulletText.text = currentBullets.ToString();
            radarCarCamera.SetActive(true);
        }

        // Rifle: it shows currentBulletsRifle and plays the IdleRifle pose. The shoot joystick is
        // also toggled off and on, as the movement one is for the bat.
        if (_WeaponState == 3)
        {
            iconRifle.SetActive(true);
            iconMachinGun.SetActive(false);
            iconPistol.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(false);
            iconShoot.SetActive(true);
            iconCar.SetActive(true);
            if (iconBike)
            {
                if (IsOnBike == false && IsOnMoto == false)
                {
                    iconBike.GetComponent<Image>().enabled = false;
                }
            }
            if (iconBoatBike)
            {
                if (IsOnBoatBike == false && IsOnMoto == false)
                {
                    iconBoatBike.GetComponent<Image>().enabled = false;
                }
            }
            if (IsOnMoto)
            {
                if (IsOnBoatBike == false && iconBoatBike == false)
                {
                    iconMoto.GetComponent<Image>().enabled = false;
                }
            }
            iconStrike.SetActive(false);
            if (iconKick != null)
            {
                iconKick.SetActive(false);

            }
            if (rifle != null)
            {
                rifle.SetActive(true);
            }
            if (machineGun != null)
            {
                machineGun.SetActive(false);
            }
            pistol.SetActive(false);
            bat.SetActive(false);
            joystickScript.enabled = false;
            joystickShootScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            bulletText.text = currentBulletsRifle.ToString();
            radarCarCamera.SetActive(true);
            animControll.SetTrigger("IdleRifle");

        }

        // Machine gun: this is the only state that hides the car icon. It shows the count in
        // currentBulletsMachineGan and uses the same IdleRifle pose as the rifle.
        if (_WeaponState == 4)
        {
            iconRifle.SetActive(false);
            iconMachinGun.SetActive(true);
            iconPistol.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(false);
            iconShoot.SetActive(true);
            iconCar.SetActive(false);
            if (iconBike)
            {
                if (IsOnBike == false && IsOnMoto == false)
                {
                    iconBike.GetComponent<Image>().enabled = false;
                }
            }
            if (iconBoatBike)
            {
                if (IsOnBoatBike == false && IsOnMoto == false)
                {
                    iconBoatBike.GetComponent<Image>().enabled = false;
                }
            }
            if (IsOnMoto)
            {
                if (IsOnBoatBike == false && iconBoatBike == false)
                {
                    iconMoto.GetComponent<Image>().enabled = false;
                }
            }
            iconStrike.SetActive(false);
            if (iconKick != null)
            {
                iconKick.SetActive(false);

            }
            if (rifle != null)
            {
                rifle.SetActive(false);
            }
            machineGun.SetActive(true);
            pistol.SetActive(false);
            bat.SetActive(false);
            joystickScript.enabled = false;
            joystickShootScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            bulletText.text = currentBulletsMachineGan.ToString();
            radarCarCamera.SetActive(true);
            animControll.SetTrigger("IdleRifle");

        }

        // This covers 0 and any value outside 1 to 4. It shows bare hands with the strike and kick
        // icons and sets the state back to 0.
        if (_WeaponState < 1 || _WeaponState > 4)
        {
            animControll.SetTrigger("Idle");

            iconPistol.SetActive(false);
            iconRifle.SetActive(false);
            iconMachinGun.SetActive(false);
            iconBat.SetActive(false);
            iconHand.SetActive(true);

            pistol.SetActive(false);
            if (machineGun != null)
            {
                machineGun.SetActive(false);
                rifle.SetActive(false);
            }
            bat.SetActive(false);

            iconShoot.SetActive(false);

            iconCar.SetActive(true);
            if (iconBike)
            {
                if (IsOnBike == false && IsOnMoto == false)
                {
                    iconBike.GetComponent<Image>().enabled = false;
                }
            }
            if (iconBoatBike)
            {
                if (IsOnBoatBike == false && IsOnMoto == false)
                {
                    iconBoatBike.GetComponent<Image>().enabled = false;
                }
            }
            if (IsOnMoto)
            {
                if (IsOnBoatBike == false && iconBoatBike == false)
                {
                    iconMoto.GetComponent<Image>().enabled = false;
                }
            }
            iconStrike.SetActive(true);
            if (iconKick != null)
            {
                iconKick.SetActive(true);

            }
            joystickShootScript.enabled = false;
            touchPadShootScript.SetActive(false);
            touchPadStrikeScript.SetActive(true);
            joystickScript.enabled = true;
            pistolAim.SetActive(false);
            bulletText.enabled = false;
            radarCarCamera.SetActive(true);
            _WeaponState = 0;
        }


    }



    /// <summary>
    /// This handles the single-shot button. It ignores the press during an attack, during a
    /// knockout and in state 4, which FireAuto handles instead. The bat starts StartBatStrike, and
    /// a pistol or rifle with rounds left starts Shoot.
    /// </summary>
    public void FireSingle()
    {
        if (isJabbing || _WeaponState == 4 || _IsJabStrikeShootNow || IsInKnockout) { return; }
        // This locks movement before any attack. Shoot releases the lock when it finishes, and an
        // empty trigger releases it below.
        UpButtonNotMoving(true);
        if (_WeaponState == 1)
        {
            UpButtonNotMoving(true);
            StartCoroutine(StartBatStrike());
            return;
        }
        if (_WeaponState >= 2)
        {
            if ((_WeaponState == 2 && currentBullets > 0) || (_WeaponState == 3 && currentBulletsRifle > 0))
            {
                StartCoroutine(Shoot());
                return;
            }
            // An empty trigger pull lifts the block again, and toggling activated off and on
            // resets the shoot joystick.
            UpButtonNotMoving(false);
            joystickShootScript.activated = false;
            joystickShootScript.activated = true;
            shootEmptyAudio.Play();
        }
    }

    /// <summary>
    /// This is the machine-gun press and works only in state 4. Each call fires at most one round
    /// through Shoot, and the lock flags make calls ignored while that round is still in progress.
    /// </summary>
    public void FireAuto()
    {
        if (isJabbing || _WeaponState != 4 || _IsJabStrikeShootNow || IsInKnockout) { return; }
        if (_IsJabStrikeShootNow) { return; }
        UpButtonNotMoving(true);
        if (currentBulletsMachineGan > 0)
        {
            StartCoroutine(Shoot());
            return;
        }
        UpButtonNotMoving(false);
        joystickShootScript.activated = false;
        joystickShootScript.activated = true;
        // Unlike FireSingle, the empty click is not restarted while it is already playing, so
        // repeated calls do not stack it.
        if (!shootEmptyAudio.isPlaying)
        {
            shootEmptyAudio.Play();
        }
    }

    /// <summary>
    /// This auto-aims the reticle. For 0.05 s the list is cleared, bullet is active and
    /// _IsFindingAimForShoot is true; afterwards the entry with the smallest distance becomes
    /// AimCoordinate and its screen point is converted into a canvas position.
    /// </summary>
    public IEnumerator FindAimForShoot()
    {
        // When no entry with a positive distance is found, the reticle is placed at this value,
        // which is 1000 times its last offset from the centre.
        AimCoordinateFixed *= 1000f;
        AimCoordinateList.Clear();
        _IsFindingAimForShoot = true;
        bullet.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        bullet.SetActive(false);
        _IsFindingAimForShoot = false;
        float nearestDist = 1000000f;
        float heightToAim = -1.5f;
        AimCoordinate = new GoalAway();
        for (int i = 0; i < AimCoordinateList.Count; i++)
        {
            if (AimCoordinateList[i].distance < nearestDist)
            {
                nearestDist = AimCoordinateList[i].distance;
                AimCoordinate = AimCoordinateList[i];
            }
        }
        if (AimCoordinate.distance > 0)
        {
            // Each distance band gets its own height offset: under 5 gives 1.25, 5 to 15 gives
            // 0.5, 15 to 25 gives -0.25, 25 to 35 gives -0.75, and 35 or more keeps -1.5. For
            // example, a target at 20 is aimed 0.25 below its position.
            if (AimCoordinate.distance >= 5 & AimCoordinate.distance < 15)
            {
                heightToAim = 0.5f;
            }
            if (AimCoordinate.distance >= 15 & AimCoordinate.distance < 25)
            {
                heightToAim = -0.25f;
            }
            if (AimCoordinate.distance >= 25 & AimCoordinate.distance < 35)
            {
                heightToAim = -0.75f;
            }
            if (AimCoordinate.distance < 5)
            {
                heightToAim = 1.25f;
            }
            Vector2 viewportPoint = mainCamera.WorldToViewportPoint(AimCoordinate.position3d + new Vector3(0, heightToAim, 0));
            // This converts the viewport point (0 to 1) to canvas units centred on the screen. For
            // example, on a canvas 1600 wide with viewportPoint.x 0.75, the result is 1200 - 800 =
            // 400 to the right of centre.
            AimCoordinateFixed = new Vector2(viewportPoint.x * gameCanvas.sizeDelta.x - (gameCanvas.sizeDelta.x * 0.5f), viewportPoint.y * gameCanvas.sizeDelta.y - (gameCanvas.sizeDelta.y * 0.5f));
        }
        pistolAim.GetComponent<RectTransform>().anchoredPosition = AimCoordinateFixed;
    }

    /// <summary>
    /// This fires one round of the current weapon. It sets both attack flags, zeroes the shoot
    /// joystick speed and spends a round. It then shows a muzzle flash with a random spin and
    /// scale, plays the sound and enables bullet. Afterwards it clamps the counters, refreshes the
    /// ammo text and restores the speeds.
    /// </summary>
    public IEnumerator Shoot()
    {
        isJabbing = true;
        _IsJabStrikeShootNow = true;
        joystickShootScript.tmSpeed = 0;
        if (_WeaponState == 2)
        {
            currentBullets -= 1;
            animControll.SetTrigger("Shoot");
            pistolMuzzle.SetActive(true);
            pistolMuzzle.transform.Rotate(Vector3.forward * UnityEngine.Random.Range(0f, 360f));
            pistolMuzzle.transform.localScale = new Vector3(UnityEngine.Random.Range(1.1f, 1.7f), UnityEngine.Random.Range(1.1f, 1.7f), 1);
            shootAudio.Play();
        }
        if (_WeaponState == 3)
        {
            currentBulletsRifle -= 1;
            animControll.SetTrigger("ShootRifle");
            rifleMuzzle.SetActive(true);
            rifleMuzzle.transform.Rotate(Vector3.forward * UnityEngine.Random.Range(0f, 360f));
            rifleMuzzle.transform.localScale = new Vector3(UnityEngine.Random.Range(1.6f, 2.4f), UnityEngine.Random.Range(1.6f, 2.4f), 1.5f);
            shootRifleAudio.Play();
        }
        if (_WeaponState == 4)
        {
            currentBulletsMachineGan -= 1;
            animControll.SetTrigger("ShootRifle");
            machineGunMuzzle.SetActive(true);
            machineGunMuzzle.transform.Rotate(Vector3.forward * UnityEngine.Random.Range(0f, 360f));
            machineGunMuzzle.transform.localScale = new Vector3(UnityEngine.Random.Range(0.20f, 0.6f), UnityEngine.Random.Range(0.20f, 0.6f), 0.15f);
            shootRifleAudio.Play();
        }
        bullet.SetActive(true);
        // Timing: the flash lasts 0.05 s, and bullet stays on 0.1 s more on the machine gun or
        // 0.55 s otherwise. Single-shot weapons then wait 0.3 s more, so the flags clear after
        // 0.15 s on the machine gun and 0.9 s on other weapons.
        yield return new WaitForSeconds(0.05f);
        if (_WeaponState == 2)
        {
            pistolMuzzle.SetActive(false);
        }
        if (_WeaponState == 3)
        {
            rifleMuzzle.SetActive(false);
        }
        if (_WeaponState == 4)
        {
            machineGunMuzzle.SetActive(false);
        }
        if (_WeaponState == 4)
        {
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield return new WaitForSeconds(0.55f);
        }
        bullet.SetActive(false);
        if (_WeaponState != 4)
        {
            yield return new WaitForSeconds(0.3f);
        }
        _IsJabStrikeShootNow = false;
        // Both joysticks go back to tmSpeedCurrent, which undoes the zero set at the start.
        joystickScript.tmSpeed = tmSpeedCurrent;
        joystickShootScript.tmSpeed = joystickScript.tmSpeed;
        // These stop the counters at 0 in case a round was spent from an already empty count.
        if (currentBullets < 0) { currentBullets = 0; }
        if (currentBulletsRifle < 0) { currentBulletsRifle = 0; }
        if (currentBulletsMachineGan < 0) { currentBulletsMachineGan = 0; }
        if (_WeaponState == 2)
        {
            bulletText.text = currentBullets.ToString();
        }
        if (_WeaponState == 3)
        {
            bulletText.text = currentBulletsRifle.ToString();
        }
        if (_WeaponState == 4)
        {
            bulletText.text = currentBulletsMachineGan.ToString();
        }
        // After each machine-gun round the aim is searched again, so the reticle follows the
        // nearest target during a burst.
        if (_WeaponState == 4)
        {
            StartCoroutine(FindAimForShoot());
        }
        isJabbing = false;
        isWalk = false;
        isRun = false;
        // The lock is released only if, after 0.25 s, no new attack has started and the hero is
        // not taking damage. Otherwise the newer action keeps the hero in place.
        yield return new WaitForSeconds(0.25f);
        if (!isJabbing & !isByDamage)
        {
            UpButtonNotMoving(false);
        }
    }

    /// <summary>
    /// This swaps the alarm sound, activates the extra police car and sets its AutoMove
    /// isInShootingZone.
    /// </summary>
    public IEnumerator LaunchPoliceCarsFirstAdditional()
    {
        alarmAudio.Stop();
        alarm1Audio.Play();
        policeCarFirstAdditional.SetActive(true);
        policeCarFirstAdditional.GetComponent<AutoMove>().isInShootingZone = true;
        yield return new WaitForSeconds(1f);
    }

    public void ReturnPoliceCarsFirstAdditional()
    {
        alarmAudio.Stop();
        // The Unity null check lets this run even if the car has been destroyed.
        if (policeCarFirstAdditional)
        {
            policeCarFirstAdditional.SetActive(false);
        }
    }

    /// <summary>
    /// This activates the inactive cars in policeCarAdditional one by one, 7 s apart, and skips
    /// active ones without waiting. Example: with four cars where the second is already active,
    /// cars one, three and four start at 0 s, 7 s and 14 s.
    /// </summary>
    public IEnumerator LaunchPoliceCarsAdditional()
    {
        alarmAudio.Stop();
        alarm1Audio.Play();
        CopMove._IsPoliceLaunchedFromCar = false;
        foreach (GameObject policeCar in policeCarAdditional)
        {
            if (!policeCar.activeSelf)
            {
                policeCar.SetActive(true);
                policeCar.GetComponent<AutoMove>().isInShootingZone = true;
                yield return new WaitForSeconds(7f);
            }
        }
    }

    /// <summary>
    /// This is the throttle handler. Pressing it releases the handbrake and lowers the drag as
    /// speed rises; releasing it sets drag so the car slows. Both paths do nothing while seated in
    /// a car.
    /// </summary>
    public void AutoMoveForward(bool forward)
    {

        if (_IsSeatingInCar) { return; }
        CarController._IsFrontDrive = forward;

        if (forward == true)
        {
            // A tank always gets drag 0.1 and returns before the handbrake line below, so the
            // handbrake is left as it was.
            if (AutoMainShoufer.isInTankNow)
            {
                _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.1f;
                return;
            }
            else
            {
                // The carry flag is read from the navigation copy of the car, while the drag is
                // set on the drivable copy.
                bool _isCarry = _CarGangedNav.GetComponent<AutoMove>().isCanCarryBarrel;
                // Drag falls in steps as speed rises: below 3 gives 0.1, below 8 gives 0.01, below
                // 15 gives 0.001, below 25 gives 0.0001, below 40 gives 0.000001, and otherwise
                // 0.0000001. The steps from 15 up are skipped while carrying, and the last two on
                // a boat bike. Example: at speed 20 while carrying, no branch matches and the drag
                // stays as it was.
                if (CarController.CurrentCarSpeed < 3)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.100f;
                }
                else if (CarController.CurrentCarSpeed < 8)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.010f;
                }
                else if (CarController.CurrentCarSpeed < 15 && _isCarry == false)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.001f;
                }
                else if (CarController.CurrentCarSpeed < 25 && _isCarry == false)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.0001f;
                }
                else if (CarController.CurrentCarSpeed < 40 && IsOnBoatBike == false && _isCarry == false)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.000001f;
                }
                else if (IsOnBoatBike == false && _isCarry == false)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.0000001f;
                }
            }
            CarUserControl.handbrake = 0;
        }
        else
        {
            CarUserControl.handbrake = 0;
            if (AutoMainShoufer.isInTankNow)
            {
                _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.1f;
                return;
            }
            else
            {
                // On release, the drag is 1 with fuel and 5 without, so an empty car slows down
                // faster.
                if (CarController._CanDriveFuel)
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 1f;
                }
                else
                {
                    _CarGangedForDrive.GetComponent<Rigidbody>().drag = 5f;
                }
            }
            // A boat bike still faster than 5 on release also gets StopCycle on its
            // AutoMainShoufer.
            if (IsOnBoatBike)
            {
                if (_CarGangedForDrive.GetComponent<CarController>().CurrentSpeed > 5)
                {
                    _CarGangedForDrive.GetComponent<AutoMainShoufer>().StopCycle();
                }
            }
        }
    }

    /// <summary>
    /// This is the brake button, with levels by vehicle: the moto gets handbrake 0.05, a tank gets
    /// a full brake of 1 with drag 0.1, and every other vehicle gets 0.15. A bike also applies its
    /// rear brake and then falls through to the later checks.
    /// </summary>
    public void StopAuto()
    {
        if (_IsSeatingInCar) { return; }
        if (IsOnBike)
        {
            controlHubScript.rearBrakeOn = true;
        }
        if (IsOnMoto)
        {
            CarUserControl.handbrake = 0.05f;
            return;
        }
        if (AutoMainShoufer.isInTankNow)
        {
            CarUserControl.handbrake = 1;
            _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.100f;
            return;
        }
        CarUserControl.handbrake = 0.15f;
    }

    /// <summary>
    /// Reverse only sets drag: 1 in a tank, 0.2 with fuel and 5 without, the same fuel rule as
    /// releasing the throttle.
    /// </summary>
    public void AutoMoveReverse()
    {
        if (_IsSeatingInCar) { return; }

        if (AutoMainShoufer.isInTankNow)
        {
            _CarGangedForDrive.GetComponent<Rigidbody>().drag = 1f;
            return;
        }
        if (CarController._CanDriveFuel)
        {
            _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.2f;
        }
        else
        {
            _CarGangedForDrive.GetComponent<Rigidbody>().drag = 5f;
        }
    }

    public void StopAllAudio()
    {
        alarmAudio.Stop();
        alarm1Audio.Stop();
    }

    /// <summary>
    /// This shows the police level as stars. The first _DangerPolice images are yellow and the rest
    /// grey, in child order; for example, level 2 with five images gives two yellow and three grey.
    /// Level 0 hides the bar.
    /// </summary>
    public void SetStars()
    {
        if (_DangerPolice == 0)
        {
            stars.SetActive(false);
            return;
        }
        stars.SetActive(true);
        // GetComponentsInChildren without includeInactive skips inactive children, so it runs only
        // after stars has been activated.
        Image[] starImages = stars.GetComponentsInChildren<Image>();
        for (int i = 0; i < starImages.GetLength(0); i++)
        {
            if (i < _DangerPolice)
            {
                starImages[i].color = Color.yellow;
            }
            else
            {
                starImages[i].color = Color.gray;
            }
        }
    }

    /// <summary>
    /// This finds the nearest active person closer than 3 (but above 0) whose CurrentState is not 6
    /// or 7. It sets isReadyFight and returns whether anyone qualified. distPersonForFight starts
    /// at 10, so in practice the 3 limit decides.
    /// </summary>
    bool FindPeopleClose()
    {
        exists = false;
        _personForFight = null;
        distPersonForFight = 10f;
        float nearestDist = 99999f;
        foreach (PopulationMove p in PopulationMove._listPersonActive)
        {
            if (p.CurrentState != 6 && p.CurrentState != 7 && p.distance < 3 && p.distance > 0)
            {
                exists = true;
                if (p.distance < distPersonForFight && p.distance < nearestDist)
                {
                    distPersonForFight = p.distance;
                    _personForFight = p;
                    nearestDist = p.distance;
                }
            }
        }
        isReadyFight = exists;
        if (_personForFight != null)
        {
            // State 8 is not filtered above, so a person in that state can be chosen but the hero
            // does not turn toward them.
            if (_personForFight.CurrentState != 6 && _personForFight.CurrentState != 7 && _personForFight.CurrentState != 8)
            {
                float currentAngleRotate = transform.rotation.eulerAngles.y;
                // The look target is moved to the hero's own height, so LookAt turns him only
                // around the vertical axis. The yaw change goes into tmAdditionnalRotation; for
                // example, turning from 30 to 90 degrees adds -60.
                transform.LookAt(_personForFight.transform.position + new Vector3(0f, transform.position.y - _personForFight.transform.position.y, 0f));
                joystickScript.tmAdditionnalRotation += currentAngleRotate - transform.rotation.eulerAngles.y;
            }
        }
        return exists;
    }

    /// <summary>
    /// While _LifePoints is 0 or more, this enters the fight stance. The trigger fires only if the
    /// hero is not hit, not attacking and not already in ReadyFight on layer 0, so the animation
    /// does not restart.
    /// </summary>
    public void SetReadyFight()
    {
        if (_LifePoints >= 0)
        {
            if (!isByDamage & !isJabbing)
            {
                if (!animControll.GetCurrentAnimatorStateInfo(0).IsName("ReadyFight"))
                {
                    animControll.SetTrigger("ReadyFight");
                }
            }
            isReadyFight = true;
            joystickScript.isTurnAndMove = false;
        }
    }

    /// <summary>
    /// isPoliceSuroundVoicePlaing stays true for 20 s after the voice starts, and then both flags
    /// are cleared.
    /// </summary>
    public IEnumerator PoliceSuroundVoice()
    {
        isPoliceSuroundVoicePlaing = true;
        policeSuroundAudio.Play();
        yield return new WaitForSeconds(20);
        isPoliceSuroundVoicePlaing = false;
        _IsPoliceSuround = false;
    }

    /// <summary>
    /// This is the death sequence. _CanContinue is set first so that further lethal hits do not
    /// start it again. The steps are: weapons and controls hidden, death animation, the save file
    /// removed, game over flagged, the camera turned toward the damage source, the game-over canvas
    /// shown and scene 0 reloaded.
    /// </summary>
    IEnumerator TakeDead(Transform transformDamage)
    {
        isReadyFight = false;
        joystickScript.isTurnAndMove = true;
        _CanContinue = true;
        radarCarCamera.SetActive(false);
        joystickScript.gameObject.transform.parent.gameObject.SetActive(false);
        pistol.SetActive(false);
        if (machineGun != null)
        {
            machineGun.SetActive(false);
            rifle.SetActive(false);
        }
        bat.SetActive(false);
        // If the hero dies while driving, the drivable car is swapped back for its navigation copy
        // at the same pose. The hero is taken out of it, so he stays active, and placed at that
        // car's exit point.
        if (_IsCarControll)
        {
            _CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
            _CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
            transform.parent = parentMainPlayer;
            _CarGangedForDrive.SetActive(false);
            _CarGangedNav.SetActive(true);
            transform.position = _CarGangedNav.GetComponentInChildren<AutoMove>()._PointExitCar.transform.position;
        }
        animControll.SetTrigger("Dead");
        // The colliders become solid for the fall and are switched back to triggers once the
        // camera shots end.
        GetComponent<CapsuleCollider>().isTrigger = false;
        GetComponent<SphereCollider>().isTrigger = false;
        GetComponent<SphereCollider>().enabled = true;
        transform.position = transform.position + new Vector3(0f, 0.1f, 0f);
        isHelicopterInAir = false;
        // This removes the save file under persistentDataPath before the game-over screen appears.
        System.IO.File.Delete(Application.persistentDataPath + "/savedGamesgta1.gd");

        PlayManagment.SetGameOver(true);
        // Timing: with a damage source the camera takes three 1-unit steps, each time looking back
        // at the source, and the reload comes about 16.5 s after death. Without a source it comes
        // after 13 s.
        yield return new WaitForSeconds(6.5f);
        if (transformDamage != null)
        {
            mainCamera.transform.LookAt(transformDamage);
            yield return new WaitForSeconds(1.5f);
            mainCamera.transform.position += new Vector3(-1f, 0f, 0f);
            mainCamera.transform.LookAt(transformDamage);
            yield return new WaitForSeconds(1f);
            mainCamera.transform.position += new Vector3(-1f, 1f, 0f);
            mainCamera.transform.LookAt(transformDamage);
            yield return new WaitForSeconds(1f);
            mainCamera.transform.position += new Vector3(-1f, 0f, 1f);
            mainCamera.transform.LookAt(transformDamage);
        }
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<CapsuleCollider>().isTrigger = true;
        GetComponent<SphereCollider>().isTrigger = true;
        yield return new WaitForSeconds(1);
        canvasGameOver.SetActive(true);
        yield return new WaitForSeconds(5.5f);
        // These flags are reset just before the scene reload, so the reloaded scene does not start
        // in a dying or resting state.
        _CanContinue = false;
        isReadyFight = false;
        IsInKnockout = false;
        isResting = false;
        joystickScript.isTurnAndMove = true;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Each helicopter hit costs 25 of 100 life, and the slider shows life / 100. A hit that leaves
    /// 0 or less kills, unless the hero is already dying.
    /// </summary>
    public IEnumerator TakeBulletFromHelicopter(Transform transformHelicopter)
    {
        // On foot the hit stuns the hero: the joystick is off, blood plays, and the damage lands
        // 0.1 s later, with isByDamage clearing after 0.6 s more. In a car only the sound and
        // damage apply.
        if (_IsCarControll==false)
        {
            joystickScript.activated = false;
            isByDamage = true;
            bloodParticleSystem.Play();
            yield return new WaitForSeconds(0.1f);
            strikeAudio.Play();
            _LifePoints -= 25;
            // Example: from 100, four hits give 75, 50, 25 and 0, and the fourth starts TakeDead.
            // On a lethal hit isByDamage is left set.
            healthSlider.value = _LifePoints/100f;
            if (_LifePoints<=0 && !_CanContinue)
            {
                StartCoroutine(TakeDead(transformHelicopter));
            }
            else
            {
                yield return new WaitForSeconds(0.6f);
                isByDamage = false;
            }
            joystickScript.activated = true;
        }
        else
        {
            strikeAudio.Play();
            _LifePoints -= 25;
            healthSlider.value = _LifePoints / 100f;
            if (_LifePoints <= 0 && !_CanContinue)
            {
                StartCoroutine(TakeDead(transformHelicopter));
            }
        }
    }

    /// <summary>
    /// This turns the car, movement and shoot joysticks on or off together.
    /// </summary>
    public void SwitchJoystick(bool switchValue)
    {
        joystickCarScript.activated = switchValue;
        joystickScript.activated = switchValue;
        joystickShootScript.activated = switchValue;
    }

    /// <summary>
    /// The help message hides itself after 7 s. The flag keeps this from clearing a message that
    /// ClickTextView already closed, the count one that a newer message replaced.
    /// </summary>
    public IEnumerator ShowTextImageMessageHelp(string message)
    {
        // Example: message A at 0 s gets count 1 and message B at 3 s gets count 2. At 7 s A's
        // count no longer matches, so B stays until its own check at 10 s.
        int count = ++countTextImageMessageHelp;
        isTextImageMessageHelpShowen = true;
        textImageMessageHelp.SetActive(true);
        if (textImageMessageHelp.GetComponentInChildren<Text>())
        {
            textImageMessageHelp.GetComponentInChildren<Text>().text = message;
        }
        yield return new WaitForSeconds(7);
        if (isTextImageMessageHelpShowen && count == countTextImageMessageHelp)
        {
            textImageMessageHelp.SetActive(false);
            if (textImageMessageHelp.GetComponentInChildren<Text>())
            {
                textImageMessageHelp.GetComponentInChildren<Text>().text = "";
            }
            isTextImageMessageHelpShowen = false;
        }
        yield return null;
    }

    /// <summary>
    /// This closes the message at once. The pending coroutine then finds the flag false and leaves
    /// the panel alone.
    /// </summary>
    public void ClickTextView()
    {
        if (isTextImageMessageHelpShowen)
        {
            textImageMessageHelp.SetActive(false);
            textImageMessageHelp.GetComponentInChildren<Text>().text = "";
            isTextImageMessageHelpShowen = false;
        }
    }

    /// <summary>
    /// While _IsTightToRun is set, both joysticks run at a third of tmSpeedCurrent for 0.5 s and
    /// then at full speed. The flag clears only after 1 s in total.
    /// </summary>
    public IEnumerator StartTightToRun()
    {
        if (_IsTightToRun)
        {
            joystickScript.tmSpeed = tmSpeedCurrent/3f;
            joystickShootScript.tmSpeed = joystickScript.tmSpeed;
            yield return new WaitForSeconds(0.5f);
            joystickScript.tmSpeed = tmSpeedCurrent;
            joystickShootScript.tmSpeed = joystickScript.tmSpeed;
            yield return new WaitForSeconds(0.5f);
            _IsTightToRun = false;
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// While the lock is on, all four joystick axes drive playerFakeTransform instead of the hero,
    /// so input has no effect on him.
    /// </summary>
    public void UpButtonNotMoving(bool needNotMove)
    {
        isNotMovingButtonPressed = needNotMove;
        if (needNotMove)
        {
            joystickScript.axisX.directTransform = playerFakeTransform;
            joystickScript.axisY.directTransform = playerFakeTransform;

            joystickShootScript.axisX.directTransform = playerFakeTransform;
            joystickShootScript.axisY.directTransform = playerFakeTransform;
        }
        else
        {
            joystickScript.axisX.directTransform = transform;
            joystickScript.axisY.directTransform = transform;

            joystickShootScript.axisX.directTransform = transform;
            joystickShootScript.axisY.directTransform = transform;

            playerFakeTransform.rotation = transform.rotation;
        }
    }

}
