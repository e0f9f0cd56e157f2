/*
 * Knocks down a pillar when the player hits it in a tank or at a car speed above 60: the static
 * pillar is hidden, either just its mesh, collider and script or the whole object, and a physics
 * copy is spawned in its place. RestoreFalledPillar reverses this for each recorded pillar.
 */
using System.Collections.Generic;
using UnityEngine;

public class PillarFall : MonoBehaviour
{
	public GameObject rigidPole;
	public bool IsOnlyMeshInvisible;
	public static List<PillarFall> PillarFallList = new List<PillarFall>();
	private Object rigidPoleNew;

	void Start()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && MainHero._IsCarControll) 
		{
			if(AutoMainShoufer.isInTankNow || UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed > 60)
			{
				if(IsOnlyMeshInvisible)
				{
					gameObject.GetComponent<MeshRenderer>().enabled = false;
					gameObject.GetComponent<BoxCollider>().enabled = false;
					gameObject.GetComponent<PillarFall>().enabled = false;
				}
				else
					gameObject.SetActive(false);
				rigidPoleNew = Instantiate(rigidPole, transform.position, transform.rotation, transform.parent);
				PillarFallList.Add(this);
			}
		}
	}
	public static void RestoreFalledPillar()
	{
		foreach(PillarFall pillar in PillarFallList)
		{
			// Unity objects compare equal to null once destroyed, so a pillar that has already
			// been restored is skipped on later calls.
			if(pillar.rigidPoleNew!=null)
			{
				if(pillar.IsOnlyMeshInvisible)
				{
					pillar.gameObject.GetComponent<MeshRenderer>().enabled = true;
					pillar.gameObject.GetComponent<BoxCollider>().enabled = true;
					pillar.gameObject.GetComponent<PillarFall>().enabled = true;
				}
				else
					pillar.gameObject.SetActive(true);
				Destroy(pillar.rigidPoleNew);
			}
		}
	}
}
