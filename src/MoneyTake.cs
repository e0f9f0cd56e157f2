/*
 * A spinning pickup: when the player's box collider touches it while on foot, it waits 0.15 s,
 * adds moneyQuantity to the hero, hides itself and passes nextWayPoint to the game script if one
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyTake : MonoBehaviour
{
	public PlayManagment gameScript;

	public int moneyQuantity = 100;
	public bool needRotate = true;

	public int nextWayPoint;

	void OnTriggerEnter(Collider other)
	{
		if (!MainHero._IsCarControll)
		{
			if (other.gameObject.tag == "Player" && other.ToString().Contains("BoxCollider"))
			{
				//need defence from two triggers
				StartCoroutine(TakeMoney(other));
			}
		}	
	}
	void Update () 
	{
		if (needRotate)
			this.transform.Rotate(0, 3, 0);
	}

	public IEnumerator TakeMoney(Collider other)
	{
		//need defence from two triggers
		yield return new WaitForSeconds(0.15f);
		// GetComponent is called on the colliding object itself, so MainHero must sit on the same
		// object as that box collider.
		other.gameObject.GetComponent<MainHero>().UpdateTextMoney(moneyQuantity, true);
		gameObject.SetActive(false);
		if(gameScript!=null)gameScript.SetNextWayPoint(nextWayPoint);
	}
}
