/*
 * Moves a helicopter toward a point above the player, hovers once close and fires at the player on
 * a cooldown. Update runs its logic only once every 0.2 seconds and does nothing while
 * MainHero._CanContinue is true. SetShoot shows the muzzle flash, starts the hit through MainHero
 * and holds off the next shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Vertolet : MonoBehaviour
{
    public Transform destinationPlayer;
    public float speed = 10.0f;
    public float height = 10.0f;
    public float angle = 15f;

    public float distanceRadius = 25f;
    public bool canFly = true;
    private AudioSource flyAudio;
    private AudioSource shootAudio;
    private NavMeshAgent nav;
    private bool isShooting;

    public GameObject bullet;
    public GameObject bulletPosition;
    public MainHero pS;
    public GameObject shootFire;

    public float distanceStartShoot = 30f;

    private float time;

    private float distance;

    void Start()
    {
        // The first AudioSource is the gunfire and the second the rotor sound, so the object needs
        // at least two.
        shootAudio = GetComponents<AudioSource>()[0];
        flyAudio = GetComponents<AudioSource>()[1];
    }

    void Update()
    {
        if (MainHero._CanContinue)
        {
            return;
        }

        if (time + 0.2f < Time.time)
        {
            time = Time.time;
            distance = Vector3.Distance(transform.position, destinationPlayer.position);
            // With the default values the helicopter hovers inside 25 units, and between 25 and 30
            // it still approaches while shooting.
            if (distance < distanceRadius)
            {
                canFly = false;
                transform.rotation = Quaternion.Euler(5f, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                flyAudio.volume = 1f;
            }
            else
            {
                canFly = true;
                float step = speed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, destinationPlayer.position + new Vector3(0, height, 0), step);
                transform.LookAt(destinationPlayer);
                transform.rotation = Quaternion.Euler(angle, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                // Rotor volume fades with distance: 150 units gives 0.5, and 300 or more gives
                // zero or less.
                flyAudio.volume = 1f - distance / 300;
            }
            if (distance < distanceStartShoot)
            {
                // Shoots unless the player is both under car control and in the tank.
                if (!MainHero._IsCarControll || !AutoMainShoufer.isInTankNow)
                {
                    StartCoroutine(SetShoot());
                }
            }
        }

    }

    public void StartFly()
    {


    }

    public IEnumerator SetShoot()
    {
        // While isShooting is set, further calls do nothing; 0.2 seconds of flash plus 1.8 more
        // allow at most one shot every two seconds.
        if (!isShooting)
        {
            isShooting = true;
            shootFire.SetActive(true);
            StartCoroutine(pS.TakeBulletFromHelicopter(transform));
            shootAudio.Play();

            yield return new WaitForSeconds(0.2f);
            shootFire.SetActive(false);
            yield return new WaitForSeconds(1.8f);
            isShooting = false;
        }

    }
}
