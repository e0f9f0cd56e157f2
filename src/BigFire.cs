/*
 * Runs a tank shot. Fire puts this projectile back at its start, pushes it out with an impulse and
 * kicks the tank body. It then resets everything after a fixed delay, unless a hit has already
 * done so. While MainHero.isJabbing is true and the hit collider is on, touching a live car, a
 * building, a road or a walker sets off an explosion. The explosion briefly pulses a second
 * collider and raises the police danger. Colliders and audio sources are picked by index, so their
 * order on the object matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigFire : MonoBehaviour
{
    Rigidbody rigBody;
    public Rigidbody tankBody;
    Vector3 startPositoin;
    Quaternion localRot;
    BoxCollider boxCollider;

    public GameObject blowObject;

    public GameObject tankHeadObject;
    Vector3 startPositoinHeadBeforeShoot;
    Quaternion startRotHeadBeforeShoot;

    AudioSource audioShoot;
    AudioSource audioBlow;

    public GameObject tankMuzzle;

    BoxCollider blowWave;
    // Start is called before the first frame update
    void Start()
    {
        tankMuzzle.SetActive(false);
        rigBody = GetComponent<Rigidbody>();
        startPositoin = transform.localPosition;
        rigBody.isKinematic = true;
        // Index 0 is the hit collider and index 1 the blast wave. Both start off, so the resting
        // projectile triggers nothing.
        boxCollider = GetComponents<BoxCollider>()[0];
        boxCollider.enabled = false;

        blowWave = GetComponents<BoxCollider>()[1];
        blowWave.enabled = false;

        localRot = transform.localRotation;

        blowObject.SetActive(false);

        // Index 0 is the shot sound and index 1 the explosion.
        audioShoot = GetComponents<AudioSource>()[0];
        audioBlow = GetComponents<AudioSource>()[1];
    }

    public void Fire()
    {
        StartCoroutine(StartFire());
    }

    public IEnumerator StartFire()
    {
        audioShoot.Play();
        tankMuzzle.SetActive(true);
        // A random roll about the forward axis makes the muzzle flash look different on each shot.
        tankMuzzle.transform.Rotate(Vector3.forward * Random.Range(0f, 360f));
        MainHero.isJabbing = true;
        MainHero._IsJabStrikeShootNow = true;
        blowObject.SetActive(false);
        transform.localPosition = startPositoin;
        transform.localRotation = Quaternion.identity;
        boxCollider.enabled = true;
        rigBody.isKinematic = false;
        rigBody.AddForce(-transform.up * 100, ForceMode.Impulse);
        // The tank gets a 3000 impulse opposite the projectile's 100. About 0.2 s later a 2000
        // impulse pushes it back the other way.
        tankBody.AddForce(transform.up * 3000, ForceMode.Impulse);
        startPositoinHeadBeforeShoot = tankHeadObject.transform.localPosition;
        startRotHeadBeforeShoot = tankHeadObject.transform.localRotation;
        tankHeadObject.transform.position += transform.up * 0.05f;
        yield return new WaitForSeconds(0.05f);
        tankMuzzle.SetActive(false);

        yield return new WaitForSeconds(0.15f);
        tankHeadObject.transform.localPosition = startPositoinHeadBeforeShoot;
        tankHeadObject.transform.localRotation = startRotHeadBeforeShoot;
        tankBody.AddForce(-transform.up * 2000, ForceMode.Impulse);
        yield return new WaitForSeconds(0.35f);
        yield return new WaitForSeconds(1f);
        // StartBlow turns boxCollider off, so this reset runs only when the shot has hit nothing
        // after 0.05 + 0.15 + 0.35 + 1 = 1.55 s.
        if (boxCollider.enabled == true)
        {
            rigBody.isKinematic = true;
            boxCollider.enabled = false;
            transform.localPosition = startPositoin;
            transform.localRotation = localRot;

            blowObject.SetActive(false);
        }
        MainHero.isJabbing = false;
        MainHero._IsJabStrikeShootNow = false;

        audioShoot.Stop();

    }

    private void OnTriggerEnter(Collider other)
    {
        // A hit counts only during a shot and while the hit collider is on. StartBlow turns the
        // collider off before its first wait, so later contacts from the same shot are ignored.
        if (MainHero.isJabbing && boxCollider.enabled)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Car"))
            {
                // Cars already at zero health are skipped, so a wreck doesn't start another
                // explosion.
                if (other.gameObject.GetComponent<AutoMove>().currentCarHealth > 0)
                    StartCoroutine(StartBlow(other, true));
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("Building") ||
                other.gameObject.layer == LayerMask.NameToLayer("Road") ||
                other.gameObject.layer == LayerMask.NameToLayer("PeopleWalking"))
            {
                StartCoroutine(StartBlow(other, false));
            }
        }
    }

    /// <summary>
    /// Both branches freeze the projectile and show the explosion where it is. After 0.25 s they
    /// turn blowWave on for 0.25 s, then put the projectile back in its start pose. Only the car
    /// branch also starts the car's AutoBoom.BlowUp.
    /// </summary>
    public IEnumerator StartBlow(Collider other, bool isCar)
    {
        if (isCar)
        {
            blowObject.transform.position = transform.position;
            rigBody.isKinematic = true;
            boxCollider.enabled = false;
            blowObject.SetActive(true);

            audioBlow.Play();

            StartCoroutine(other.GetComponent<AutoBoom>().BlowUp());

            yield return new WaitForSeconds(0.25f);

            blowWave.enabled = true;

            yield return new WaitForSeconds(0.25f);
            blowWave.enabled = false;

            transform.localPosition = startPositoin;
            transform.localRotation = localRot;
        }
        else
        {
            blowObject.transform.position = transform.position;
            rigBody.isKinematic = true;
            boxCollider.enabled = false;
            blowObject.SetActive(true);

            audioBlow.Play();

            yield return new WaitForSeconds(0.25f);

            blowWave.enabled = true;

            yield return new WaitForSeconds(0.25f);
            blowWave.enabled = false;

            transform.localPosition = startPositoin;
            transform.localRotation = localRot;
        }

        // Every explosion counts as a crime. It stamps lastTimeCrime, sets PopulationMove.needRun
        // and lifts _DangerPolice to 2, leaving any higher level unchanged.
        MainHero.lastTimeCrime = Time.time;
        PopulationMove.needRun = true;
        if (MainHero._DangerPolice < 2)
            MainHero._DangerPolice = 2;
    }
}
