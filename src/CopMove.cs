/*
 * Drives a police character that walks waypoint lines on a NavMesh; with no patrol points it
 * chases the object named "MainPlayer", warns it and finally shoots at it. Update does its work on
 * two timers. The first re-sends the NavMesh destination every 0.1 s while walking. The second
 * rechecks distance, walls and the warning timeline every 0.15 s. State is shared through
 * MainHero's static fields (danger level, weapon state, jab flag, aim list) and this class's own
 * static flags. Damage arrives from trigger hits, aimed shots and AccidentByCar, and each death
 * path here starts TakeDead, which hides the object after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class CopMove : MonoBehaviour {

    Animator anim;
    public bool isDead;

    /// <summary>
    /// A jab removes 35 × (weapon state + 1). With weapon state 0 two jabs kill (50 → 15 → -20);
    /// with weapon state 1 one jab does (50 - 70 = -20).
    /// </summary>
    private int currentHealth = 50;

    NavMeshAgent nav;

    /// <summary>
    /// Range inside which the cop stops to warn or fire. It also sets the wall-check ray length and
    /// the bullet force (25 × 4 = 100).
    /// </summary>
    public float distanceStartShoot = 25f;
    Transform destinationPlayer;
    bool isWalk;
    public bool isReadyShoot;
    bool isShooting;
    public bool isReadyArrest;

    BoxCollider bodyBoxCollider;
    ParticleSystem bloodParticleSystem;

    public GameObject pistol;

    public GameObject bullet;
    public GameObject bulletPosition;

    /// <summary>
    /// Static, so one value is shared by every cop; TakeDead sets the first flag to true.
    /// </summary>
    public static bool _IsStartShootingTrigger = false;
    public static bool _IsStartCatch = false;
    public static bool _IsPoliceLaunchedFromCar = false;

    AudioSource shootAudio;
    AudioSource notMoveAudio;//Остоновись
    AudioSource freezAudio;//Декановить

    public int bulletsMagCount;

    public GameObject bulletMag;
    public GameObject[] lineList;
    /// <summary>
    /// GetComponentsInChildren includes the line object itself at index 0, so patrol indices run
    /// from 1 to Length - 1.
    /// </summary>
    Transform[] points;
    public int currentLine = 0;
    public int currentPoint = 1;
    bool isCanWalkByPoints = false;

    public bool isArrestAudioPlayed = false;
    public float lastTimeFreezSay = 0;

    /// <summary>
    /// Timestamp of the last destination update, checked against a 0.1 s interval.
    /// </summary>
    private float time = 0;
    /// <summary>
    /// Timestamp of the last full evaluation, checked against a 0.15 s interval.
    /// </summary>
    private float time1 = 0;

    private float distance;

    RaycastHit hitInfo;

    /// <summary>
    /// Position this cop registered as an aim candidate; Update compares it with
    /// MainHero.AimCoordinate to know it was the one shot.
    /// </summary>
    GoalAway lastAimCoordinate = new GoalAway();
    bool isWallBeforeBullet;

    /// <summary>
    /// Sum of the player's x and z from the previous evaluation; the cop turns to face the player
    /// only when this sum changes.
    /// </summary>
    float mainPlayerLastPosition = 0;
    float mainPlayerCurrentPosition;

    /// <summary>
    /// Hash of the last waypoint trigger entered, so lingering in or re-entering the same trigger
    /// does not advance the patrol twice.
    /// </summary>
    int hashCollider = 0;

    bool isByDamage = false;

    bool isSwitchedToPostol = false;

    /// <summary>
    /// Patrol direction: true walks up the point indices, false walks back down.
    /// </summary>
    bool isFronGo = true;

    // Start is called before the first frame update
    void Start () {

        pistol.SetActive(true);

        anim = GetComponent<Animator>();
        destinationPlayer = GameObject.Find("MainPlayer").transform;

        nav = GetComponent<NavMeshAgent>();

        if (bulletMag != null && bulletsMagCount > 0) {
            bulletMag.SetActive(false);
        }

        // Takes the first ParticleSystem found among children as the blood effect.
        bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
        bloodParticleSystem.Stop();

        bodyBoxCollider = GetComponent<BoxCollider>();
        bodyBoxCollider.enabled = true;

        bullet.SetActive(false);
        // AudioSource order matters: index 0 is the gunshot and indices 1 and 2 are the two
        // warnings, so at least three sources are needed.
        shootAudio = GetComponents<AudioSource>()[0];

        // Must follow the lookup of MainPlayer, because SetWalking reaches its MainHero component.
        SetWalking();

        // Patrol only when the starting line index is valid and set; otherwise points stays null
        // and Update chases the player and arms for arrest.
        if (currentLine < lineList.GetLength(0) && lineList[currentLine] != null) {
            points = lineList[currentLine].GetComponentsInChildren<Transform>();
            isCanWalkByPoints = true;
        }

        notMoveAudio = GetComponents<AudioSource>()[1];
        freezAudio = GetComponents<AudioSource>()[2];
    }

    /// <summary>
    /// Re-fires the walk trigger when the object is re-enabled while still flagged as walking.
    /// </summary>
    void OnEnable () {
        if (isWalk) {
            anim.SetTrigger("Walk");
        }
    }

    private void OnTriggerEnter (Collider other) {
        if (isCanWalkByPoints && other.gameObject.tag == "PeopleWayPoint") {
            if (other.GetHashCode() != hashCollider) {
                hashCollider = other.GetHashCode();
                AutoTarget autoTarget = other.gameObject.GetComponent<AutoTarget>();
                // Only waypoints whose parent is the current line count, so crossing another
                // line's points does nothing.
                if (autoTarget && autoTarget.gameObject.transform.parent.gameObject.Equals(lineList[currentLine])) {

                    if (isFronGo) {
                        currentPoint++;
                    } else {
                        currentPoint--;
                        if (currentPoint <= 0) {
                            isFronGo = true;
                            currentPoint = 2;
                        }
                    }

                    // Example with 5 transforms (line + 4 points): 4 → 5 wraps to point 1 of the
                    // next line. With a single line it instead walks back from point 3 to 0, then
                    // turns forward again at point 2.
                    if (currentPoint >= points.GetLength(0)) {
                        currentPoint = 1;
                        currentLine++;
                        if (currentLine >= lineList.GetLength(0)) {
                            currentLine = 0;
                            if (lineList.GetLength(0) == 1) {
                                isFronGo = false;
                                currentPoint = points.GetLength(0) - 2;
                            }
                        }
                        points = lineList[currentLine].GetComponentsInChildren<Transform>();
                    }
                }
            }
        } else if ((MainHero._IsFindingAimForShoot || MainHero._IsJabStrikeShootNow) && !isDead && other.gameObject.tag == "BulletPlayer" && MainHero._IsFindingAimForShoot && GetComponentInChildren<Renderer>().isVisible) {
            // A visible cop hit by the player's aiming bullet adds itself as a target candidate
            // with its current distance.
            lastAimCoordinate = new GoalAway(this.transform.position, distance, false, true);
            MainHero.AimCoordinateList.Add(lastAimCoordinate);
        } else if (MainHero._IsJabStrikeShootNow &&
            !isDead && !isByDamage && other.gameObject.tag == "Player" && other.ToString().Contains("SphereCollider")) {
            MainHero._IsJabStrikeShootNow = false;
            // Clearing the jab flag first keeps one jab from damaging more than one cop.
            currentHealth -= (35 * (MainHero._WeaponState + 1));
            other.transform.LookAt(transform);
            if (currentHealth > 0) {
                StartCoroutine(TakeDamageFromJab());
            } else {
                StartCoroutine(TakeDead());
            }

            // A jab with weapon state 1 raises the danger level to at least 2 and refreshes the
            // stars.
            if (MainHero._WeaponState == 1 && MainHero._DangerPolice < 2) {
                MainHero._DangerPolice = 2;
                MainHero._Star2LastTimeSet = Time.time;
                destinationPlayer.gameObject.GetComponent<MainHero>().SetStars();
            }
        }
    }

    /// <summary>
    /// Setting isReadyShoot makes the cop hostile after a 1 s stagger, during which isByDamage
    /// blocks walking, idling and shooting.
    /// </summary>
    public IEnumerator TakeDamageFromJab () {

        isByDamage = true;

        isReadyShoot = true;
        nav.isStopped = true;

        bloodParticleSystem.Play();

        anim.SetTrigger("TakeJab");

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(0.5f);
        isByDamage = false;
    }

    // Update is called once per frame
    void Update() {

        // While _CanContinue is set, navigation is off and the shoot animation is held; nothing
        // else runs.
        if (MainHero._CanContinue) {
            nav.enabled = false;
            if (!isDead && !anim.GetCurrentAnimatorStateInfo(0).IsName("shoot")) {
                anim.SetTrigger("Shoot");
            }
            return;
        }

        if (isDead) {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Dead")) {
                anim.SetTrigger("Dead");
            }
        }

        if (!isDead && isWalk && !isReadyShoot && !isReadyArrest && time + 0.1f < Time.time) {
            if (points != null) {
                nav.enabled = true;
                nav.destination = points[currentPoint].position;
            } else {
                nav.enabled = true;
                nav.destination = destinationPlayer.position;
                SetWalking();
            }
            time = Time.time;
        }

        // Without patrol points any danger level of 0 or more arms the arrest behaviour.
        if (!isReadyShoot && !isReadyArrest && MainHero._DangerPolice >= 0 && points == null) {
            SetReadyArrest();
        }

        if (!isDead && time1 + 0.15f < Time.time) {
            // With weapon state above 1, a jab-shot whose aim matches this cop's registered
            // position kills it outright.
            if (MainHero._WeaponState > 1 && MainHero._IsJabStrikeShootNow && MainHero.AimCoordinate.position3d == lastAimCoordinate.position3d && MainHero.AimCoordinate.distance > 0) {
                MainHero._IsJabStrikeShootNow = false;
                currentHealth = -300;
                isDead = true;
                StartCoroutine(TakeDead());
            }
        }

        // Skipped while staggered or mid-shot, so SetShoot coroutines never overlap.
        if (!isDead && !isByDamage && !isShooting && time1 + 0.15f < Time.time) {

            time1 = Time.time;

            distance = Vector3.Distance(transform.position, destinationPlayer.position);

            mainPlayerCurrentPosition = destinationPlayer.position.x + destinationPlayer.position.z;

            if (isReadyShoot || isReadyArrest) {
                if (distance < distanceStartShoot) {
                    //Check is wall
                    isWallBeforeBullet = false;
                    // Within 2 units the wall check is skipped; otherwise a Building-layer hit
                    // along the bullet's forward ray means the shot is blocked and the cop keeps
                    // walking.
                    if (distance > 2f && Physics.Raycast(bullet.transform.position, bullet.transform.forward, out hitInfo, distanceStartShoot)) {
                        if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("Building")) {
                            isWallBeforeBullet = true;
                        }
                    }
                    if (!isWallBeforeBullet) {
                        nav.isStopped = true;
                        if (isReadyShoot) {
                            transform.LookAt(destinationPlayer);
                            StartCoroutine(SetShoot());
                        } else if (isReadyArrest) {
                            transform.LookAt(destinationPlayer);
                            if (!isArrestAudioPlayed) {
                                anim.SetTrigger("Shoot");
                                isArrestAudioPlayed = true;
                                notMoveAudio.Play();
                                destinationPlayer.gameObject.GetComponent<MainHero>().iconArrest.SetActive(true);
                                if (lastTimeFreezSay == 0) {
                                    lastTimeFreezSay = Time.time;
                                }
                            }

                            // Timeline from the first warning: 2.5–4 s plays the second warning
                            // and shoots if armed and running or jabbing; 4–7 s repeats the first
                            // warning and shoots on running or jabbing; after 7 s it shoots
                            // regardless. A still, unarmed player is fired on after about 7 s.
                            if (isArrestAudioPlayed && lastTimeFreezSay > 0) {
                                float diff = (Time.time - lastTimeFreezSay);
                                if (diff > 7) {
                                    isReadyShoot = true;
                                } else if (diff > 4) {
                                    if (!notMoveAudio.isPlaying && diff < 4.5) {
                                        notMoveAudio.Play();
                                    }
                                    if ((MainHero.isRun || MainHero._IsJabStrikeShootNow)) {
                                        isReadyShoot = true;
                                    }
                                }
                                else if (diff > 2.5) {
                                    if (!freezAudio.isPlaying && diff < 3) {
                                        freezAudio.Play();
                                    }
                                    if (MainHero._WeaponState > 0 && (MainHero.isRun || MainHero._IsJabStrikeShootNow)) {
                                        isReadyShoot = true;
                                    }
                                }
                            }
                        }

                        if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0) {
                            transform.LookAt(destinationPlayer);
                        }
                        isWalk = false;

                    } else {
                        //Nul bullet
                        nav.destination = destinationPlayer.position;
                        SetWalking();
                    }
                } else {
                    //Без выстрелов:
                    nav.destination = destinationPlayer.position;

                    // Within 5 units beyond range a hostile cop marks the player as surrounded.
                    if (isReadyShoot && distance < distanceStartShoot + 5) {
                        MainHero._IsPoliceSuround = true;
                    }
                    SetWalking();
                }
            } else if (distance < 3.5f) {
                //Если не при желании стрелять, и не на расстоянии, то просто Idle
                SetIdle();

                if (mainPlayerCurrentPosition != mainPlayerLastPosition && mainPlayerCurrentPosition != 0) {
                    transform.LookAt(destinationPlayer);
                }
            } else {
                SetWalking();
            }

            mainPlayerLastPosition = mainPlayerCurrentPosition;
        }
    }

    /// <summary>
    /// The !isWalk guard stops repeated calls from re-firing the animation. Clearing
    /// isArrestAudioPlayed and the arrest icon restarts the warning when the cop next stops;
    /// lastTimeFreezSay is kept, so the timeline still counts from the first warning.
    /// </summary>
    public void SetWalking() {
        if (!isDead && !isWalk && !isByDamage) {
            if (isReadyShoot || isReadyArrest) {
                anim.SetTrigger("PistolWalk");
                pistol.SetActive(true);
            } else {
                anim.SetTrigger("Walk");
                pistol.SetActive(false);
            }

            nav.isStopped = false;
            isWalk = true;
            isShooting = false;
            isArrestAudioPlayed = false;
            destinationPlayer.gameObject.GetComponent<MainHero>().iconArrest.SetActive(false);
        }
    }
    public void SetReadyArrest() {
        if (!isDead) {
            isReadyArrest = true;

            pistol.SetActive(true);
        }
    }

    /// <summary>
    /// Acts only while walking, so it pairs with SetWalking as a two-state switch.
    /// </summary>
    public void SetIdle() {
        if (!isDead && isWalk && !isByDamage) {
            anim.SetTrigger("Idle");

            nav.isStopped = true;
            isWalk = false;
            isShooting = false;
        }
    }

    /// <summary>
    /// One shot takes about 0.95 s: 0.15 s aim, 0.25 s for the animation, a 0.2 s bullet flight,
    /// then a 0.35 s cooldown. The bullet is pushed as a physics body, then made kinematic,
    /// returned to bulletPosition and hidden for reuse.
    /// </summary>
    public IEnumerator SetShoot() {
        if (!isDead && !isShooting && !isByDamage) {
            isShooting = true;

            yield return new WaitForSeconds(0.15f);

            transform.LookAt(destinationPlayer);

            if (!isByDamage && !isDead) {
                anim.SetTrigger("Shoot");

                yield return new WaitForSeconds(0.25f);

                if (!isByDamage && !isDead) {
                    Rigidbody rBody = bullet.GetComponent<Rigidbody>();
                    bullet.SetActive(true);
                    rBody.isKinematic = false;
                    rBody.AddForce(bullet.transform.forward * distanceStartShoot * 4);
                    shootAudio.Play();

                    yield return new WaitForSeconds(0.2f);

                    rBody.isKinematic = true;
                    rBody.velocity = Vector3.zero;

                    bullet.transform.position = bulletPosition.transform.position;
                    bullet.transform.rotation = bulletPosition.transform.rotation;

                    bullet.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.35f);
            isShooting = false;
        }
    }

    /// <summary>
    /// The null checks and the lazy Animator lookup let this run even if Start has not set those
    /// fields.
    /// </summary>
    public IEnumerator TakeDead() {

        isDead = true;
        if (nav && nav.isActiveAndEnabled) {
            nav.isStopped = true;
        }
        if (!anim) {
            anim = GetComponent<Animator>();
        }
        anim.SetTrigger("Dead");
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        if (bodyBoxCollider) {
            bodyBoxCollider.enabled = false;
        }

        if (bulletMag != null && bulletsMagCount > 0) {
            bulletMag.SetActive(true);
            // Unparenting keeps the dropped magazine in the scene after the cop is disabled.
            bulletMag.transform.parent = null;
        }

        _IsStartShootingTrigger = true;
        // Below danger 5 the cop raises it to 5 after 5 s and hides 10 s later, 15 s in all; at 5
        // or above it hides after 10 s.
        if (MainHero._DangerPolice < 5) {
            yield return new WaitForSeconds(5);
            MainHero._DangerPolice = 5;
        }

        yield return new WaitForSeconds(10);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Same delayed raise to danger 5 as TakeDead, without dying.
    /// </summary>
    public IEnumerator Switch5Star() {
        if (MainHero._DangerPolice < 5) {
            yield return new WaitForSeconds(5);
            MainHero._DangerPolice = 5;
        }

        yield return new WaitForSeconds(0);
    }


    public void SetReadyShoot() {
        if (!isDead) {
            isReadyShoot = true;

            pistol.SetActive(true);
        }
    }

    /// <summary>
    /// Damage is applied at once, but the death check waits for the recovery in
    /// RestartAfterAccidentByCar.
    /// </summary>
    public void AccidentByCar(int damage, Vector3 directImpulse) {
        currentHealth -= damage;

        GetComponent<Rigidbody>().AddForce(directImpulse, ForceMode.Impulse);

        StartCoroutine(RestartAfterAccidentByCar());
    }

    public IEnumerator RestartAfterAccidentByCar() {
        isByDamage = true;

        nav.isStopped = true;

        GetComponent<BoxCollider>().enabled = false;

        anim.SetTrigger("Slip");

        yield return new WaitForSeconds(3.5f);

        SetIdle();

        yield return new WaitForSeconds(0.5f);

        GetComponent<BoxCollider>().enabled = true;

        isByDamage = false;

        // Strictly below zero: 50 damage leaves 0 health and the cop survives.
        if (currentHealth < 0) {
            if (MainHero._DangerPolice <= 5) {
                MainHero._DangerPolice = 5;
                MainHero._Star2LastTimeSet = Time.time;
            }
            StartCoroutine(TakeDead());
        }
    }
}
