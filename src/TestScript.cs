/*
 * Places one of six vehicle objects near the player, searching for a spot that neither the
 * navigation mesh nor a Car or Building collider blocks. ArriseVehicle does the search and the
 * placement, ClickTest cycles through vehicle types one call at a time, and StartSeevelarShops
 * places all six in turn. The player's NavMeshAgent is switched on only for the length of a search
 * and switched off once the vehicle is moved. Types 0 to 2 are small vehicles, while 3 to 5 are
 * larger ones that start farther out and get extra attempts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class TestScript : MonoBehaviour
{

    /// <summary>
    /// Next vehicle type for ClickTest; starting at 4, successive clicks give 4, 5, 0, 1, 2, 3, 4
    /// and so on, since values above 5 wrap to 0.
    /// </summary>
    private int countBuy = 4;

    /// <summary>
    /// Holds the six vehicle objects that ArriseVehicle moves into place.
    /// </summary>
    public PlayManagment gameControl;
    /// <summary>
    /// Its NavMeshAgent, transform and bulletPosition supply the origin and direction for every
    /// check in the search.
    /// </summary>
    public MainHero playerScript;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickTest()
    {
        // The search is started without waiting for it, so clicks in quick succession run
        // overlapping searches on the same agent.
        StartCoroutine(ArriseVehicle(countBuy));
        countBuy++;
        if (countBuy > 5)
        {
            countBuy = 0;
        }

    }

    /// <summary>
    /// Each yield on the nested coroutine waits until that vehicle's search has finished, then half
    /// a second passes before the next type starts.
    /// </summary>
    public IEnumerator StartSeevelarShops()
    {
        yield return StartCoroutine(ArriseVehicle(0));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ArriseVehicle(1));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ArriseVehicle(2));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ArriseVehicle(3));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ArriseVehicle(4));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(ArriseVehicle(5));
        yield return new WaitForSeconds(0.5f);

    }

    public IEnumerator ArriseVehicle(int vehicleType)
    {
        // Forward distance of the candidate spot from the player: 4 for small types, 7 for types 3
        // and up; negative values put the spot behind the player.
        float delta = 4f;
        if (vehicleType >= 3)
        {
            delta = 7;
        }

        // Offset along the player's right; stays 0 unless the forward and backward search runs out
        // of attempts.
        float sideDelta = 0;

        int layerMask = LayerMask.GetMask("Car", "Building");
        NavMeshAgent nav = playerScript.GetComponent<NavMeshAgent>();
        // The agent must be on because the search calls NavMeshAgent.Raycast on it; it is turned
        // off again at the end whether or not a vehicle was moved.
        nav.enabled = true;

       
        yield return new WaitForSeconds(0.1f);

        NavMeshHit hit = new NavMeshHit();
        RaycastHit rayHit = new RaycastHit();

        // NavMeshAgent.Raycast returns true when the straight path over the navigation mesh toward
        // the candidate point stops before reaching it.
        bool isInCollider = nav.Raycast(playerScript.transform.position + playerScript.transform.forward * delta + new Vector3(0, 0.9f, 0), out hit);

		// Starts 0.5 below and 0.75 behind the bullet position and casts forward up to 4.5,
		// hitting only the Car and Building layers.
		Vector3 origin = playerScript.bulletPosition.transform.position + new Vector3(0, -0.5f, 0) - playerScript.transform.forward * 0.75f;
        bool isInCar = Physics.Raycast(origin, playerScript.transform.forward, out rayHit, 4.5f, layerMask);


        int count = 0;
        // Larger types start the attempt count two lower, giving them two more passes before the
        // sideways fallback.
        if (vehicleType >= 3)
        {
            count = -2;
        }

        // Each pass moves the spot one unit closer and tests again; a Car or Building hit jumps
        // the spot behind the player and costs extra attempts.
        while (isInCollider || isInCar)
        {
            delta -= 1;
            if (isInCar)
            {
                isInCar = false;
                if (vehicleType >= 3)
                {
                    delta = -5f;
                }
                else
                {
                    delta = -2f;
                }
                // Together with the increment at the end of the pass, a collider hit counts as
                // three attempts.
                count += 2;
            }

            isInCollider = nav.Raycast(playerScript.transform.position + playerScript.transform.forward * delta + new Vector3(0, 0.9f, 0), out hit);
            // For a positive delta the ray starts delta times 0.75 behind the offset bullet
            // position and reaches 3.5; otherwise it starts at that position and casts 4.5
            // backward.
            if (delta > 0)
			{
				origin = playerScript.bulletPosition.transform.position + new Vector3 (0, -0.5f, 0) - playerScript.transform.forward * delta*0.75f;
				isInCar = Physics.Raycast (origin, playerScript.transform.forward*delta, out rayHit, 3.5f, layerMask);
			}
			else
			{
				origin = playerScript.bulletPosition.transform.position + new Vector3 (0, -0.5f, 0);
				isInCar = Physics.Raycast (origin, -playerScript.transform.forward, out rayHit, 4.5f, layerMask);
			}

            // Switches from the last forward spot to behind the player after that spot has been
            // tested. Small trace: 4 is blocked, then 3, 2 and 1 are tested, 1 becomes -2, and the
            // next pass tests -3. Large types test 6 down to 2, then jump to -3 and test -4.
            if (vehicleType >= 3)
            {
                if (delta == 2f)
                {
                    delta = -3;
                }
            }
            else
            {
                if (delta == 1)
                {
                    delta = -2;
                }
            }

            count ++;

            // After more than five attempts, tries a sideways offset once and leaves the loop
            // either way. If that is blocked too, sideDelta becomes -4 and the vehicle goes to the
            // other side unchecked.
            if (count > 5 && (isInCollider || isInCar))
            {
                if (vehicleType >= 3)
                {
                    sideDelta = 6;
                }
                else
                {
                    sideDelta = 4;
                }
                // Only the navigation mesh is tested at the sideways spot; the Car and Building
                // ray is not repeated there.
                isInCollider = nav.Raycast(playerScript.transform.position + playerScript.transform.forward * delta + playerScript.transform.right * sideDelta + new Vector3(0, 0.9f, 0), out hit);
                yield return new WaitForSeconds(0.1f);
                if (isInCollider)
                {
                    sideDelta = -4;
                    break;
                }
                else
                {
                    break;
                }

            }
            // Spaces passes 0.1 seconds apart, so a full search runs across many frames.
            yield return new WaitForSeconds(0.1f);

        }
        // Uses the final delta and sideDelta; a type outside 0 to 5 moves nothing.
        if (vehicleType == 0)
        {
            // The bike keeps the player's heading with a -3.5 degree pitch and sits 0.9 above the
            // player.
            gameControl.bikeVisible.transform.position = playerScript.transform.position + playerScript.transform.forward * delta + playerScript.transform.right * sideDelta + new Vector3(0, 0.9f, 0);
            gameControl.bikeVisible.transform.rotation = Quaternion.Euler(-3.5f, playerScript.transform.eulerAngles.y, 0);
        }
        else if (vehicleType == 1)
        {
            // Motorcycles sit 0.65 above the player and are turned 90 degrees from the player's
            // heading.
            gameControl.motoVisible.transform.position = playerScript.transform.position + playerScript.transform.forward * delta + playerScript.transform.right * sideDelta + new Vector3(0, 0.65f, 0);
            gameControl.motoVisible.transform.rotation = Quaternion.Euler(0, playerScript.transform.eulerAngles.y - 90, 0);
        }
        else if (vehicleType == 2)
        {
            gameControl.motoChopVisible.transform.position = playerScript.transform.position + playerScript.transform.forward * delta + playerScript.transform.right * sideDelta + new Vector3(0, 0.65f, 0);
            gameControl.motoChopVisible.transform.rotation = Quaternion.Euler(0, playerScript.transform.eulerAngles.y - 90, 0);
        }
        else if (vehicleType == 3)
		{
			// Larger vehicles use 0.8 of both offsets, 0.2 up and a 45 degree turn; if the first
			// checks pass, delta 7 puts the pickup 5.6 ahead.
			gameControl.pickUpVisible.transform.position = playerScript.transform.position + playerScript.transform.forward * delta*0.8f + playerScript.transform.right * sideDelta*0.8f + new Vector3(0, 0.2f, 0);
            gameControl.pickUpVisible.transform.rotation = Quaternion.Euler(0, playerScript.transform.eulerAngles.y-45, 0);
        }
        else if (vehicleType == 4)
        {
			gameControl.lamborginiVisible.transform.position = playerScript.transform.position + playerScript.transform.forward * delta*0.8f + playerScript.transform.right * sideDelta*0.8f + new Vector3(0, 0.2f, 0);
            gameControl.lamborginiVisible.transform.rotation = Quaternion.Euler(0, playerScript.transform.eulerAngles.y-45, 0);
        }
        else if (vehicleType == 5)
        {
			gameControl.lotusVisible.transform.position = playerScript.transform.position + playerScript.transform.forward * delta*0.8f + playerScript.transform.right * sideDelta*0.8f + new Vector3(0, 0.2f, 0);
            gameControl.lotusVisible.transform.rotation = Quaternion.Euler(0, playerScript.transform.eulerAngles.y - 45, 0);
        }
        nav.enabled = false;
    }

}
