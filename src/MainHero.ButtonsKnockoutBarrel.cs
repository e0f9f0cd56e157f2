/*
 * Turns the hero's on-screen button presses into actions. These include walk and fight mode
 * changes, bike and car input, doors and the garage, mission pickups, a scripted vault, the arrest
 * and knockout sequences, and picking up or setting down a barrel, which can be taken from or
 * thrown into a nearby car. Most sequences run as coroutines and share isJabbing and
 * _IsSeatingInCar as a busy lock. Each sets both flags at the start and clears them at the end,
 * and ClickMeth and ClickMoveAbove will not start while either is held. UpButtonNotMoving(true)
 * and UpButtonNotMoving(false) bracket the same spans. Barrel state is split across two flags:
 * _IsBarrelHand is flipped by ClickMeth before its coroutine starts, and _IsBarrelInCar records
 * whether the barrel was last thrown into a car.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using AppodealAds.Unity.Common;

/// <summary>
/// Действия главного героя
/// - Управление анимациями
/// - Взаимодействие с разными объектми вроде гранаты или бочки
/// - Привязан к MainHero на сцене под камерой
/// - Управляет реакцей игрока и передает данные в контроллеры
/// </summary>
public partial class MainHero : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {

    /// <summary>
    /// Mobile input. Change between run and walk animation
    /// </summary>
    public void ClickEnergy() {
        // Leaves the fight-ready stance, lets the joystick turn and move the hero again, and
        // releases the not-moving button state.
        isReadyFight = false;
        joystickScript.isTurnAndMove = true;
        UpButtonNotMoving(false);
    }

    /// <summary>
    /// Keeps isRunPunching true for the whole sequence, including the frame after it ends, whether
    /// or not the punch actually fires.
    /// </summary>
    public IEnumerator PunchAwayPeople() {
        isRunPunching = true;
        yield return new WaitForSeconds(0.05f);
        // Checked after the 0.05 s wait, so a run that stopped or a jab that started in that time
        // cancels the punch. When it fires, walking and running are cleared 0.15 s after the
        // RunPunch trigger.
        if (isRun == true && isJabbing == false) {
            animControll.SetTrigger("RunPunch");        
            yield return new WaitForSeconds(0.15f);
            isWalk = false;
            isRun = false;
        }
        yield return null;
        isRunPunching = false;
    }

    public void ClickFunInLookPropertyHouse() {
        animControll.SetTrigger("LookProperty");
    }

    #region TANK

    // Tanking
    public void ClickFireT34() {
        // Fires only while the hero is not busy with another sequence, not reacting to damage, and
        // not locked as if seated.
        if (isJabbing == false && isByDamage == false && _IsSeatingInCar == false) {
            TankBullet.Fire();
        }
    }

    /// <summary>
    /// Maps the joystick vector onto the bike hub. With reverse off, pulling down to -0.25 or lower
    /// while bikeSpeed is at most 1 sets reverse; with reverse on, pushing up to 0.25 or more under
    /// the same speed limit sets it. In reverse the vertical axis is negated, so stick y = 0.5
    /// gives Vertical = -0.5, while x passes straight through to Horizontal.
    /// </summary>
    public void MoveCycleCanvas(Vector2 vectorMove) {
        if (controlHubScript.isReverseOn == false) {
            if (vectorMove.y <= -0.25f && controlHubScript.bikeSpeed <= 1) {
                controlHubScript.reverse = true;
            }
            controlHubScript.Vertical = vectorMove.y;
        } else {
            if (vectorMove.y >= 0.25f && controlHubScript.bikeSpeed <= 1) {
                controlHubScript.reverse = true;
            }
            controlHubScript.Vertical = -vectorMove.y;
        }

        controlHubScript.Horizontal = vectorMove.x;
    }

    /// <summary>
    /// For a bike, zeroes every steering, throttle and mass-shift input and clears the brake and
    /// restart flags so nothing stays applied. Otherwise it releases the car handbrake.
    /// </summary>
    public void CycleStop(bool isBike) {
        if (isBike == true) {
            controlHubScript.rearBrakeOn = false;
            controlHubScript.restartBike = false;
            controlHubScript.fullRestartBike = false;
            controlHubScript.Vertical = 0;
            controlHubScript.Horizontal = 0;
            controlHubScript.VerticalMassShift = 0;
            controlHubScript.HorizontalMassShift = 0;
        } else {
            if(IsOnBoatBike == true) {
                CarUserControl.handbrake = 0;
            } else {
                CarUserControl.handbrake = 0;
            }
        }
    }

    #endregion

    #region UnionActions

    #region House

    /// <summary>
    /// Uses the door the hero is currently registered at: isIn false closes it and isIn true opens
    /// it. A null or inactive door does nothing.
    /// </summary>
    public void ClickHouse() {
        if (doorForComeIn != null && doorForComeIn.isActiveAndEnabled) {
            if (doorForComeIn.isIn == false) {
                doorForComeIn.CloseDoor();
            } else {
                doorForComeIn.OpenDoor();
            }
            // Dropping the reference means another press does nothing until a door is registered
            // again.
            doorForComeIn = null;
        }
    }
    /// <summary>
    /// Acts only when the registered door's isIn is true. It hands every point and camera of that
    /// door to the game controller's garage coroutine, then hides the OpenDver marker on the camera
    /// and disables the hero's BoxCollider for the sequence.
    /// </summary>
    public void ClickGarage() {
        if (doorForComeIn != null && doorForComeIn.isActiveAndEnabled) {
            if (doorForComeIn.isIn == true) {
                StartCoroutine(gameControllerScript.OpenGarageCarDoor(doorForComeIn.pointOut.position,
                    doorForComeIn.pointOut.rotation,
                    doorForComeIn.pointIn.transform,
                    doorForComeIn.house,
                    doorForComeIn.city,
                    doorForComeIn.cameraPoints,
                    doorForComeIn.pointInDoorOpen,
                    doorForComeIn.doorNumberInGameMission,
                    doorForComeIn,
                    doorForComeIn.cameraPoints1,
                    doorForComeIn.cameraTalk));
                gameControllerScript.mainCamera.GetComponent<OpenDver>().isVisible = false;
                GetComponent<BoxCollider>().enabled = false;
            }
            // Cleared whether or not the garage sequence started.
            doorForComeIn = null;
        }
    }

    /// <summary>
    /// Unlike ClickHouse, keeps the door reference after closing.
    /// </summary>
    public void CloseDoorHouse() {
        if(doorForComeIn != null) {
            doorForComeIn.CloseDoor();
        }
    }

    #endregion

    public void ClickDrug() {
        // The icon is hidden at once, without waiting for the pickup coroutine.
        StartCoroutine(gameControllerScript.MissionPickUp());
        iconDrugHide.SetActive(false);
    }
    public void ClickBag() {
        // Passes the current door reference, which may be null, to the briefcase mission.
        StartCoroutine(gameControllerScript.MissionBriefCase(doorForComeIn));
        iconBriefcase.SetActive(false);
    }
    public void ClickMeth() {
        // Toggles carrying the barrel. It needs a barrel in range and the hero idle, out of any
        // car and out of water. Weapon state 0 and ChangeFightTool(false) put weapons away first.
        // _IsBarrelHand is flipped before the coroutine starts, so it already holds the target
        // state while the hero walks to the barrel or car.
        if (barralForCarry != null && isJabbing == false && _IsSeatingInCar == false && IsInWater == false) {
            _WeaponState = 0;
            ChangeFightTool(false);
            if (_IsBarrelHand == false) {
                _IsBarrelHand = true;
                StartCoroutine(TakeUpBarrel());
            } else {
                _IsBarrelHand = false;
                StartCoroutine(TakeDownBarrel());
            }
        }
    }

    #endregion

    #region Jump from cycle
    
    public void ClickMoveAbove() {
        // One vault at a time: a vault under way holds both flags.
        if (!isJabbing && !_IsSeatingInCar) {
            StartCoroutine(JumpCoroutine());
        }
    }

    /// <summary>
    /// Scripted vault with the Rigidbody kinematic, so physics does not undo the manual position
    /// steps. The net move is 2.2 forward (-0.5 + 0.7 + 0.7 + 1.3) and 0.16 up (+0.75 + 0.16 -
    /// 0.75) over 0.7 s of waits.
    /// </summary>
    public IEnumerator JumpCoroutine() {
        isJabbing = true;
        _IsSeatingInCar = true;
        animControll.speed = 1f;
        UpButtonNotMoving(true);
        animControll.SetTrigger("JumpOver");
        GetComponent<Rigidbody>().isKinematic = true;
        // Steps back 0.5 and up 0.75 before the jump sound and the forward steps, so the body
        // clears the obstacle.
        transform.position -= transform.forward * 0.5f;
        transform.position += transform.up * 0.75f;
        yield return new WaitForSeconds(0.3f);
        jumpAudio.Play();
        transform.position += transform.up * 0.16f;
        transform.position += transform.forward * 0.7f;
        yield return new WaitForSeconds(0.2f);
        transform.position += transform.forward * 0.7f;
        yield return new WaitForSeconds(0.2f);
        transform.position += transform.forward * 1.3f;
        transform.position -= transform.up * 0.75f;
        // The landing pose depends on whether the barrel is carried, so the carry animation
        // resumes after the vault.
        if (_IsBarrelHand) {
            animControll.SetTrigger("BoxIdle");
        } else {
            animControll.SetTrigger("Idle");
        }
        
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().isKinematic = false;
        _IsSeatingInCar = false;
        isJabbing = false;
        UpButtonNotMoving(false);
        // The joystick is re-enabled here and the jump icon hidden, so one vault uses up the shown
        // button.
        joystickScript.enabled = true;
        if (iconJump) {
            iconJump.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the jump icon for 5 s, then hides it; JumpCoroutine may hide it sooner. Both steps are
    /// skipped if no icon is assigned.
    /// </summary>
    public IEnumerator JumpButtonEnable() {
            if (iconJump) {
                iconJump.SetActive(true);
                   }
            yield return new WaitForSeconds(5f);

            if (iconJump) {
                iconJump.SetActive(false);
            }
            
    }

    #endregion

    #region Mission drug

    /// <summary>
    /// Always writes the stash count. The text, image and optional dealer arrow show only when
    /// currentStash is above 0, so 0 or a negative count hides them.
    /// </summary>
    public void SetDrugTextAndIcon() {
        drugText.text = currentStash.ToString();
        if (currentStash > 0) {
            drugText.enabled = true;
            drugImg.enabled = true;
            if (Dealer2Arrow != null) {
                Dealer2Arrow.SetActive(true);
            }
        } else {
            drugText.enabled = false;
            drugImg.enabled = false;
            if (Dealer2Arrow != null) {
                Dealer2Arrow.SetActive(false);
            }
        }
    }

    #endregion

    #region Arrest

    /// <summary>
    /// Starts the arrest sequence and hides the arrest icon at once.
    /// </summary>
    public void ClickPassToPolice() {
        StartCoroutine(PassToPolice());
        iconArrest.SetActive(false);
    }

    /// <summary>
    /// Arrest sequence, about 5.3 s in all. It silences four background tracks, zeroes both
    /// joystick speeds and the current speed, shows a red localized alarm at 0.3 alpha, and kneels
    /// at 1.25x animation speed. It then blinks, fades to black, records the arrest, unloads the
    /// property bundle and loads scene 0.
    /// </summary>
    public IEnumerator PassToPolice() {
        gameControllerScript._backAction.Stop();
        gameControllerScript._backActionCar.Stop();
        gameControllerScript._backTalk.Stop();
        gameControllerScript._backTalk1.Stop();
        arrestAudio.Play();
        _CanContinue = true;
        joystickScript.tmSpeed = 0;
        joystickShootScript.tmSpeed = 0;
        tmSpeedCurrent = 0;
        if (canvasAlarm) {
            alarmText.text = Vocebulary.Arrested[PlayManagment._currentLang];
            alarmText.color = Color.red;
            Color color1 = canvasAlarm.GetComponent<Image>().color;
            color1.a = 0.3f;
            canvasAlarm.GetComponent<Image>().color = color1;
            canvasAlarm.SetActive(true);
        }
        animControll.SetTrigger("Kneel");
        animControll.speed = 1.25f;
        yield return new WaitForSeconds(0.2f);
        if (canvasAlarm) {
            canvasAlarm.SetActive(false);
        }
        // Twelve blink cycles of 0.1 s off and 0.2 s on, 3.6 s in all. The scan sound starts on
        // the ninth cycle (i == 8).
        for (int i = 0; i < 12; i++) {
            yield return new WaitForSeconds(0.1f);
            if (canvasAlarm) {
                canvasAlarm.SetActive(true);
            }
            yield return new WaitForSeconds(0.2f);
            if (canvasAlarm) {
                canvasAlarm.SetActive(false);
            }
            if (i == 8) {
                arrestScanAudio.Play();
            }
        }
        canvasAlarm.SetActive(true);
        gameControllerScript.canvasShadow.SetActive(true);
        // A zero-length fade first sets the shadow image fully transparent, so the 1 s fade to
        // opaque always starts from clear.
        gameControllerScript.canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(0, 0f, true);
        gameControllerScript.canvasShadow.GetComponentInChildren<Image>().CrossFadeAlpha(1, 1f, true);
        // Recorded before the 1.5 s wait, so the arrest is marked before the scene reloads.
        PlayManagment.SetArrested();
        yield return new WaitForSeconds(1.5f);
        gameControllerScript.GetComponent<PropertyManagmentScript>().UnloadBundle();
        // Flags are cleared before LoadScene so that state held outside the scene does not carry a
        // lock into the reloaded game.
        _CanContinue = false;
        IsInKnockout = false;
        SceneManager.LoadScene(0);
    }

    #endregion

    #region Player Take Damage

    /// <summary>
    /// Knockout and recovery. It stops all movement and clears every move and fight flag, plays a
    /// fall that differs on the street and in the fight club, then restores the hero with 20 life
    /// points and starting speeds.
    /// </summary>
    IEnumerator TakeNockout() {
        UpButtonNotMoving(true);
        IsInKnockout = true;
        joystickScript.tmSpeed = 0;
        joystickShootScript.tmSpeed = 0;
        tmSpeedCurrent = 0;
        canWalk = false;
        isWalk = false;
        canRun = false;
        isRun = false;
        isReadyFight = false;
        Rigidbody rigidB = GetComponent<Rigidbody>();

        // Street knockout. Everything, including the Dead trigger, runs only when the alarm canvas
        // exists.
        if (GymTrainScript.IsNowInFightClub == false) {

            if (canvasAlarm) {
                animControll.SetTrigger("Dead");
                alarmText.text = Vocebulary.NockDown[PlayManagment._currentLang];
                alarmText.color = sliderRun.color;
                Color color1 = canvasAlarm.GetComponent<Image>().color;
                color1.a = 0.3f;
                canvasAlarm.GetComponent<Image>().color = color1;
                canvasAlarm.SetActive(true);
                // Makes the capsule and sphere colliders solid, enables the sphere, lifts the hero
                // 0.1 and multiplies drag by 10, so the body lies on the ground instead of
                // sliding.
                GetComponent<CapsuleCollider>().isTrigger = false;
                GetComponent<SphereCollider>().isTrigger = false;
                GetComponent<SphereCollider>().enabled = true;
                transform.position += new Vector3(0, 0.1f, 0);
                rigidB.drag *= 10f;
                knockoutAudio.Play(1);
                // Twenty blinks of 0.2 s on at 0.1 alpha and 0.1 s off, 6 s in all.
                for (int i = 0; i < 20; i++) {
                    if (canvasAlarm) {
                        Color color2 = canvasAlarm.GetComponent<Image>().color;
                        color2.a = 0.1f;
                        canvasAlarm.GetComponent<Image>().color = color2;
                        canvasAlarm.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.2f);
                    if (canvasAlarm) {
                        canvasAlarm.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.1f);
                }
            }
        } else {
            // Fight club knockout: Fall_back trigger and the club's own canvas, shown at 0.3 alpha
            // and then blinked at 0.7 alpha, fifteen times 0.3 s for 4.5 s.
            animControll.SetTrigger("Fall_back");
            Text textAlarm = canvasAlarmFightClub.GetComponentInChildren<Text>();
            textAlarm.text = Vocebulary.NockDown[PlayManagment._currentLang];
            textAlarm.color = sliderRun.color;
            Color color1 = canvasAlarmFightClub.GetComponent<Image>().color;
            color1.a = 0.3f;
            canvasAlarmFightClub.GetComponent<Image>().color = color1;
            canvasAlarmFightClub.SetActive(true);
            knockoutAudio.Play(1);
            for (int i = 0; i < 15; i++) {
                Color color2 = canvasAlarmFightClub.GetComponent<Image>().color;
                color2.a = 0.7f;
                canvasAlarmFightClub.GetComponent<Image>().color = color2;
                canvasAlarmFightClub.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                canvasAlarmFightClub.SetActive(false);
                yield return new WaitForSeconds(0.1f);
            }

        }
        yield return new WaitForSeconds(1f);

        // Only the street has a stand-up animation and the ready prompt. The fight club skips both
        // and just hides its canvas.
        if (GymTrainScript.IsNowInFightClub == false) {
            animControll.SetTrigger("NockDownRestore");
            yield return new WaitForSeconds(1f);
        }

        if (GymTrainScript.IsNowInFightClub == false) {
            if (canvasAlarm) {
                alarmText.color = Color.white;
                alarmText.text = Vocebulary.AlarmReadyRun[PlayManagment._currentLang];
                Color color1 = canvasAlarm.GetComponent<Image>().color;
                color1.a = 0.9f;
                canvasAlarm.GetComponent<Image>().color = color1;
                canvasAlarm.SetActive(true);
            }
            // A weapon state of 3 or more returns to the rifle idle pose. Lower states return to
            // the barrel idle if carrying, otherwise the plain idle.
            if (_WeaponState < 3) {
                if (_IsBarrelHand) {
                    animControll.SetTrigger("BoxIdle");
                } else {
                    animControll.SetTrigger("Idle");
                }
            } else {
                animControll.SetTrigger("IdleRifle");
            }
            yield return new WaitForSeconds(0.2f);
            if (canvasAlarm) {
                canvasAlarm.SetActive(false);
            }
            yield return new WaitForSeconds(0.1f);
            if (canvasAlarm) {
                Color color2 = canvasAlarm.GetComponent<Image>().color;
                color2.a = 0.3f;
                canvasAlarm.GetComponent<Image>().color = color2;
                canvasAlarm.SetActive(true);
            }
            yield return new WaitForSeconds(0.2f);
            if (canvasAlarm) {
                canvasAlarm.SetActive(false);
            }
            yield return new WaitForSeconds(1f);
            readyAudio.Play();
            yield return new WaitForSeconds(1f);
        } else {
            canvasAlarmFightClub.SetActive(false);
        }
        
        // Recovery: the lock and movement flags are released and damage handling is reset to
        // accept new hits.
        IsInKnockout = false;
        isNotMovingButtonPressed = false;
        UpButtonNotMoving(false);
        canWalk = true;
        isWalk = false;
        canRun = true;
        isRun = false;
        isByDamage = false;
        isReadyFight = false;
        // Street only: the sphere collider is disabled, the colliders go back to triggers and drag
        // is divided by 10.
        if (GymTrainScript.IsNowInFightClub == false) {
            GetComponent<SphereCollider>().enabled = false;
            GetComponent<CapsuleCollider>().isTrigger = true;
            GetComponent<SphereCollider>().isTrigger = true;
            rigidB.drag /= 10f;
        }
        _LifePoints = 20;
        // The slider is normalized to 0-1 from a 100-point scale, so 20 points shows 0.2.
        healthSlider.value = _LifePoints / 100f;
        joystickScript.tmSpeed = tmSpeedStart;
        joystickShootScript.tmSpeed = tmSpeedStart;
        tmSpeedCurrent = tmSpeedStart;      
        UpButtonNotMoving(false);
    }

    #endregion

    #region Carry tasks for bonus

    public IEnumerator TakeUpBarrel() {
        // Picking up a barrel at waypoint 33 advances the route to waypoint 34.
        if (PlayManagment._currentWayPoint == 33) {
            gameControllerScript.SetNextWayPoint(34);
        }
        bool isThrowBarrelCar = false;
        AutoMove carScript = null;
        // The car branch is used only when the barrel was last left in a car, the radar finds the
        // car, the car allows carrying, and the hero is within 7 units of it.
        if (_IsBarrelInCar == true && SetRadarCarPoint(false) == true) {
            carScript = _CarGangedNav.GetComponentInChildren<AutoMove>();
            if (carScript.isCanCarryBarrel == true && Vector3.Distance(transform.position, carScript.transform.position) < 7) {
                isThrowBarrelCar = true;
            }
        }      
        // Taken before any movement, so other actions are blocked until the end of the coroutine.
        isJabbing = true;
        _IsSeatingInCar = true;
        barralForCarry.GetComponent<Rigidbody>().isKinematic = true;
        UpButtonNotMoving(true);
        // Index 3 of the car's waypoint list is the spot beside the car where the barrel is
        // handled. The walk goes 0→1→2→3, or 4→3, from whichever point is nearest.
        if (isThrowBarrelCar == true) {
            listWayP = carScript.wayPointToThrowBarrelCarList;
            float currentDist = 0;
            float nearestDist = 999999;
            int nearestTranIndex = 3;
            for (int i = 0; i < listWayP.GetLength(0); i++) {
                currentDist = Vector3.Distance(transform.position, listWayP[i].position);
                if (currentDist < nearestDist) {
                    nearestDist = currentDist;
                    nearestTranIndex = i;
                }
            }
            // Corrects the start point by side after the hero turns toward the car. Example:
            // nearest 1 with the point on the left (x < 0) gives 2. Nearest 0 on the right gives
            // 4, and nearest 4 on the right jumps to 3.
            if(nearestTranIndex != 3) {
                transform.LookAt(_CarGangedNav.transform);
                Vector3 localPos = transform.InverseTransformPoint(listWayP[nearestTranIndex].position);
                if (nearestTranIndex < 3 && localPos.x < 0) {
                    nearestTranIndex += 1;
                } else if(nearestTranIndex == 4 && localPos.x > 0) {
                    nearestTranIndex = 3;
                } else if (nearestTranIndex == 0 && localPos.x > 0) {
                    nearestTranIndex = 4;
                }
            }
            // Within 1 unit of the final spot the hero snaps there. Otherwise the NavMeshAgent
            // walks the chain.
            if(nearestTranIndex == 3 && nearestDist < 1) {
                transform.position = listWayP[nearestTranIndex].position;
            } else {
                animControll.SetTrigger("Run");
                transform.LookAt(listWayP[nearestTranIndex]);
                UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
                nav.enabled = true;
                nav.destination = listWayP[nearestTranIndex].position;
                bool isBreaked = false;
                float countSec = 0;
                // countSec grows 0.1 per 0.1 s wait. Past 4 s the hero is teleported to point 3,
                // so a blocked path cannot hang the sequence.
                while (isBreaked == false) {
                    countSec += 0.1f;
                    if (countSec > 4) {
                        isBreaked = true;
                        transform.position = listWayP[3].position;
                        break;
                    }
                    if (!nav.pathPending) {
                        // Arrival counts at stoppingDistance + 0.2. Reaching point 3 ends the
                        // walk; any other point moves the destination one step along the chain.
                        if (nav.remainingDistance <= nav.stoppingDistance + 0.2f) {
                            if (nearestTranIndex == 3) {
                                isBreaked = true;
                                break;
                            } else {
                                if (nearestTranIndex == 4) {
                                    nearestTranIndex = 3;
                                } else {
                                    nearestTranIndex += 1;
                                }
                                nav.destination = listWayP[nearestTranIndex].position;
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.1f);
                }
                nav.enabled = false;
            }
            mainCamera.transform.LookAt(transform);
            transform.LookAt(_CarGangedNav.transform);
            animControll.SetTrigger("BoxThrowBack");
            yield return new WaitForSeconds(0.35f);
            // The barrel is swapped for the hand-held model 0.35 s into BoxThrowBack, to match the
            // animation.
            barrelCarry.SetActive(true);
            barralForCarry.SetActive(false);
            // Parented to the hero, as a barrel lifted from the ground, so it is set down where he
            // stands.
            barralForCarry.transform.parent = transform;
            // Keeps the barrel's yaw and roll but forces pitch -90. It is placed 0.25 in front of
            // the hero.
            Quaternion tmpRotation = new Quaternion(0, 0, 0, 0);
            tmpRotation.eulerAngles = new Vector3(-90, barralForCarry.transform.rotation.eulerAngles.y,
                barralForCarry.transform.rotation.eulerAngles.z);
            barralForCarry.transform.rotation = tmpRotation;
            barralForCarry.transform.position = transform.position +
                transform.forward * 0.25f;
            _IsBarrelHand = true;
        } else {
            // Ground pickup: within 1 unit the hero just faces the barrel; otherwise the agent,
            // with baseOffset 0, runs to it.
            if (Vector3.Distance(transform.position, barralForCarry.transform.position) < 1f) {
                animControll.SetTrigger("Idle");
                transform.LookAt(barralForCarry.transform);
            } else {
                UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
                animControll.SetTrigger("Run");
                nav.baseOffset = 0;
                transform.LookAt(barralForCarry.transform);
                nav.enabled = true;
                nav.destination = barralForCarry.transform.position;
                bool isBreaked = false;
                float countSec = 0;
                // countSec grows 0.1 per 0.075 s wait, so the 5-unit timeout ends the run after
                // about 3.75 s. Unlike the car branch, there is no teleport; the lift happens
                // where the hero stopped.
                while (isBreaked == false) {
                    countSec += 0.1f;
                    if (countSec > 5) {
                        isBreaked = true;
                        break;
                    }
                    if (!nav.pathPending) {
                        // The wider 0.75 margin stops the run at lifting distance, not on top of
                        // the barrel.
                        if (nav.remainingDistance <= nav.stoppingDistance + 0.75f) {
                            isBreaked = true;
                            break;
                        }
                    }
                    yield return new WaitForSeconds(0.075f);
                }
                nav.enabled = false;
            }
            mainCamera.transform.LookAt(transform);
            // The look target is raised to the hero's own height, so he turns only around the
            // vertical axis.
            transform.LookAt(barralForCarry.transform.position + new Vector3(0, transform.position.y - barralForCarry.transform.position.y, 0));
            animControll.SetTrigger("BoxLift");
            yield return new WaitForSeconds(1f);
            barrelCarry.SetActive(true);
            barralForCarry.SetActive(false);
            barralForCarry.transform.parent = transform;
        }
        // Shared tail for both branches: the lock is released and _IsBarrelInCar cleared, since
        // the barrel is now in hand.
        yield return new WaitForSeconds(0.75f);
        _IsSeatingInCar = false;
        isJabbing = false;
        UpButtonNotMoving(false);
        _IsBarrelInCar = false;
    }

    /// <summary>
    /// Ставим бочку
    /// </summary>
    /// <returns></returns>
    public IEnumerator TakeDownBarrel() {
        // Unlike pickup, this does not check _IsBarrelInCar; any reachable car that allows
        // carrying within 7 units is a throw target.
        bool isThrowBarrelCar = false;
        AutoMove carScript = null;
        if (SetRadarCarPoint(false) == true) {
            carScript = _CarGangedNav.GetComponentInChildren<AutoMove>();
            if (carScript.isCanCarryBarrel == true && Vector3.Distance(transform.position, carScript.transform.position) < 7) {
                isThrowBarrelCar = true;
            }
        }
        barralForCarry.GetComponent<Rigidbody>().isKinematic = true;
        isJabbing = true;
        _IsSeatingInCar = true;
        UpButtonNotMoving(true);
        // Uses the same nearest-point search, side correction and 0→3 / 4→3 chain as TakeUpBarrel,
        // with tighter values: snap within 0.1, arrive at +0.1, time out after 8.5 s.
        if (isThrowBarrelCar == true) {
            listWayP = carScript.wayPointToThrowBarrelCarList;
            float currentDist = 0;
            float nearestDist = 999999;
            int nearestTranIndex = 3;
            for (int i = 0; i < listWayP.GetLength(0); i++) {
                currentDist = Vector3.Distance(transform.position, listWayP[i].position);
                if (currentDist < nearestDist) {
                    nearestDist = currentDist;
                    nearestTranIndex = i;
                }
            }
            if (nearestTranIndex != 3) {
                transform.LookAt(_CarGangedNav.transform);
                Vector3 localPos = transform.InverseTransformPoint(listWayP[nearestTranIndex].position);
                if (nearestTranIndex < 3 && localPos.x < 0) {
                    nearestTranIndex += 1;
                } else if (nearestTranIndex == 4 && localPos.x > 0) {
                    nearestTranIndex = 3;
                } else if (nearestTranIndex == 0 && localPos.x > 0) {
                    nearestTranIndex = 4;
                }
            }
            if (nearestTranIndex == 3 && nearestDist < 0.1f) {
                transform.position = listWayP[nearestTranIndex].position;
            } else {
                animControll.SetTrigger("BoxWalk");
                transform.LookAt(listWayP[nearestTranIndex]);
                UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
                nav.enabled = true;
                // Agent speed is cut to a third for BoxWalk and multiplied back by 3 after the
                // loop. This runs only on the walking path, since the snap case never touches it.
                nav.speed /= 3;
                nav.destination = listWayP[nearestTranIndex].position;
                bool isBreaked = false;
                float countSec = 0;
                while (isBreaked == false) {
                    countSec += 0.1f;
                    if (countSec > 8.5f) {
                        isBreaked = true;
                        transform.position = listWayP[3].position;
                        break;
                    }
                    if (!nav.pathPending) {
                        if (nav.remainingDistance <= nav.stoppingDistance + 0.1f) {
                            if (nearestTranIndex == 3) {
                                isBreaked = true;
                                break;
                            } else {
                                if (nearestTranIndex == 4) {
                                    nearestTranIndex = 3;
                                } else {
                                    nearestTranIndex += 1;
                                }
                                nav.destination = listWayP[nearestTranIndex].position;
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.1f);
                }
                nav.speed *= 3;
                nav.enabled = false;
            }
            mainCamera.transform.LookAt(transform);
            transform.LookAt(_CarGangedNav.transform);
            // The barrel is released 0.25 s into BoxThrow, 1.75 up and 1.75 forward, above the car
            // bed. Physics is turned back on so it falls in.
            animControll.SetTrigger("BoxThrow");
            yield return new WaitForSeconds(0.25f);
            barrelCarry.SetActive(false);
            barralForCarry.SetActive(true);
            // Reparented to barralList so it no longer follows the hero.
            barralForCarry.transform.parent = barralList.transform;
            Quaternion tmpRotation = new Quaternion(0, 0, 0, 0);
            tmpRotation.eulerAngles = new Vector3(-90, barralForCarry.transform.rotation.eulerAngles.y,
                barralForCarry.transform.rotation.eulerAngles.z);
            barralForCarry.transform.rotation = tmpRotation;
            barralForCarry.transform.position = transform.position + new Vector3(0, 1.75f, 0) +
                transform.forward * 1.75f;
            barralForCarry.GetComponent<Rigidbody>().isKinematic = false;
            // Recorded so the next pickup takes the barrel back from the car.
            _IsBarrelInCar = true;
            yield return new WaitForSeconds(0.5f);
        } else {
            // Plain put-down: BoxIdle, then BoxDown 0.3 s later, with the model swapped after
            // another 0.4 s. It is upright at pitch -90 with physics on again.
            _IsBarrelInCar = false;
            animControll.SetTrigger("BoxIdle");
            yield return new WaitForSeconds(0.3f);
            animControll.SetTrigger("BoxDown");
            yield return new WaitForSeconds(0.4f);
            barrelCarry.SetActive(false);
            barralForCarry.SetActive(true);
            barralForCarry.transform.parent = barralList.transform;
            Quaternion tmpRotation = new Quaternion(0, 0, 0, 0);
            tmpRotation.eulerAngles = new Vector3(-90, barralForCarry.transform.rotation.eulerAngles.y,
                barralForCarry.transform.rotation.eulerAngles.z);
            barralForCarry.transform.rotation = tmpRotation;
            barralForCarry.GetComponent<Rigidbody>().isKinematic = false;
        }

        // Shared tail for both branches: 0.5 s for the animation, then the busy lock and button
        // state are released.
        yield return new WaitForSeconds(0.5f);
        _IsSeatingInCar = false;
        isJabbing = false;
        UpButtonNotMoving(false);
    }
#endregion

    /// <summary>
    /// Delivers only the first vehicle in shop order that is bought but not yet activated, passing
    /// its vehicleID minus one. Returning after the first match means one press starts one arrival;
    /// with no match nothing happens.
    /// </summary>
    public void ClickSetPurchase() {
        foreach (VehicleDescription vd in VehicleShopScript._VehicleList) {
            if (vd.isBought > 0 && vd.isActivated == 0) {
                StartCoroutine(ArriseVehicle(vd.vehicleID - 1));
                return;
            }
        }
    }
}
