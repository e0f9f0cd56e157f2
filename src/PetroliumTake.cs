/*
 * A gas-station trigger: when the player drives a non-bike vehicle in, it moves that vehicle to
 * outPoint, opens the yes/no station menu and blocks repeat visits. A new visit is allowed 15 s
 * after driving out, or 30 s after the last visit even without leaving.
 */
using UnityEngine;
public class PetroliumTake : MonoBehaviour
{
	public Transform outPoint;
	public PlayManagment gameScript;
	bool canVisit = true;
	float lastTimeVisit = 0;
	void OnTriggerEnter(Collider other)
	{
		if(MainHero._IsCarControll)
		{
			if (other.gameObject.tag == "Player" && !MainHero.IsOnBike)
			{
				if((canVisit && lastTimeVisit+15 < Time.time) || lastTimeVisit+30 < Time.time)
				{
					other.gameObject.GetComponentInParent<AutoMainShoufer>().gameObject.transform.position = outPoint.position;
					other.gameObject.GetComponentInParent<AutoMainShoufer>().gameObject.transform.rotation = outPoint.rotation;
					gameScript.SwitchToMenuGasStationYesNo();
					canVisit = false;
					lastTimeVisit = Time.time;
				}
			}
		}	
	}
	void OnTriggerExit(Collider other)
	{
		if(!canVisit && MainHero._IsCarControll)
		{
			if(other.gameObject.tag == "Player")
			{
				canVisit = true;
				lastTimeVisit = Time.time;
			}
		}	
	}
}
