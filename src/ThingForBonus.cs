/*
 * Collectible that, once the player enters its trigger, spins faster and floats upward while it
 * applies a health or weapon bonus chosen by propID to MainHero's static state, then hides itself.
 * OnTriggerEnter sets isTaken, which switches the animation in Update, and starts TakeProps, which
 * does the sound, the bonus and the hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThingForBonus : MonoBehaviour
{

    private bool isTaken;

    /// <summary>
    /// Amount the bonus adds; for propID 6 it is multiplied across three ammo pools.
    /// </summary>
    public int propQuantity = 100;
    public bool needRotate = true;
    public int propID = 1;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            isTaken = true;
            StartCoroutine(TakeProps(other));
        }

    }

    void Start()
    {


    }

    void Update()
    {
        // Rotation is per frame, not per second: 3 degrees while idle, 35 once taken.
        if (needRotate)
        {
            if (isTaken)
            {
                transform.Rotate(0f, 35f, 0f);
            }
            else
            {
                transform.Rotate(0f, 3f, 0f);
            }
        }
        if (isTaken)
        {
            // Rises at 3 units per second after pickup until the object is deactivated.
            transform.position += new Vector3(0, Time.deltaTime * 3f, 0);
        }
    }

    public IEnumerator TakeProps(Collider other)
    {
        // The collider is turned off before the first yield, so the player cannot start a second
        // pickup.
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.5f);

        MainHero hero = other.gameObject.GetComponent<MainHero>();


        // IDs outside 1 to 7 change nothing, but the pickup still plays its sound, floats and
        // disappears.
        if (propID == 1)
        {
            MainHero._LifePoints += propQuantity;
            // The slider shows life as a fraction of 100, so 150 points gives 1.5.
            hero.healthSlider.value = MainHero._LifePoints / 100f;
        }
        else if (propID == 2)
        {
            MainHero._IsGotBat = true;
            MainHero._WeaponState = 1;
            hero.ChangeFightTool(false);
        }
        else if (propID == 3)
        {
            MainHero._IsGotPistol = true;
            MainHero._WeaponState = 2;
            MainHero.currentBullets += propQuantity;
            hero.ChangeFightTool(false);

        }
        else if (propID == 4)
        {
            MainHero._IsGotRifle = true;
            MainHero._WeaponState = 3;
            MainHero.currentBulletsRifle += propQuantity;
            hero.ChangeFightTool(false);
        }
        else if (propID == 5)
        {
            MainHero._HaveAutomat = true;
            MainHero._WeaponState = 4;
            MainHero.currentBulletsMachineGan += propQuantity;
            hero.ChangeFightTool(false);
        }
        else if (propID == 6)
        {
            // Adds ammo for all three guns without changing the selected weapon; with propQuantity
            // 100 that is 100, 200 and 500 rounds.
            MainHero._HaveAutomat = true;
            MainHero.currentBullets += propQuantity;
            MainHero.currentBulletsRifle += propQuantity * 2;
            MainHero.currentBulletsMachineGan += propQuantity * 5;
            hero.ChangeFightTool(false);
        }
        else if (propID == 7)
        {
            MainHero._LifePoints += propQuantity;
            hero.healthSlider.value = MainHero._LifePoints / 100f;
        }

        yield return new WaitForSeconds(0.5f);
		this.gameObject.SetActive(false);

    }



}
