/*
 * Spawns and retires traffic cars near the player on a network of road lanes. The first Update
 * tick starts CountAllLines, which numbers every StrightA lane, links lane ends that lie close
 * together into start and finish lists, assigns crossroad owners to AutoTarget end points and
 * deactivates one AutoMove per car container child. Later ticks, about every 0.5 s, retire cars
 * that are unseen and far away, spawn at most one car through AriseCar when fewer than
 * QuantityCars are live, and every 3 s recount active pedestrians to set QuantityCars.
 * currentCarList is the shared record of live cars that both removal and spawning read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AutoFillOnRoad : MonoBehaviour 
{	
	public Transform PlayerTransform;	
	public MainHero playerScr;
	/// <summary>
	/// StrightA lanes are gathered from all children of this object.
	/// </summary>
	public GameObject roadLineParent;
	/// <summary>
	/// Each direct child contributes the first AutoMove found beneath it.
	/// </summary>
	public GameObject carListParentConteiner;
	public GameObject peopleListParentConteiner;
	[HideInInspector]
	StrightA[] RoadLineScriptList; // список всех крайних точек линий дорог, к которым подсоединины другие линии, заполняется автоматически
	[HideInInspector]
	AutoMove[] CarScriptList;
	[HideInInspector]
	List<AutoMove> carForAriseList = new List<AutoMove>(); // список машин, доступных для появления, заполнятся автоматически
	List<AutoMove> currentCarList = new List<AutoMove>(); // список машин на данный момент на карте, заполнятся автоматически
	List<AutoMove> currentCarForRemoveList = new List<AutoMove>(); // список машин на данный момент на карте, которые находятся в процессе удаления, заполнятся автоматически
	PopulationMove[] PeopleScriptList;
	/// <summary>
	/// Grace period after spawning during which a car is never retired; each pedestrian recount
	/// resets it to the short value.
	/// </summary>
	float timeWaitAfterArise = 6.0f; // промежуток времени который дается только что появившейся машине на действия
	float timeWaitAfterAriseShort = 6.0f; // промежуток времени который дается только что появившейся машине на действия
	float timeWaitAfterAriseLong = 12.0f; // промежуток времени который дается только что появившейся машине на действия
	float timeBeforeNextArise = 4.0f; // промежуток времени между появлениями следующей машины
	/// <summary>
	/// Static and overwritten on every pedestrian recount, so 13 holds only until the first
	/// recount.
	/// </summary>
	public static int QuantityCars = 13; // указывает сколько машин из вышеуказанных будет одновременно находиться на карте
	public static int QuantityPeopleLaunched = 0;
	float time;
	float timeLastPeopleCount;
	float timeArise;
	/// <summary>
	/// Only a lane end point closer than this to the player can be chosen for a spawn.
	/// </summary>
	static float minDistance = 120f; // указывает на расстояние, при котором машина может появиться, если расстояние большем значения - появления машины не будет
	
	void Start () 
	{
		// With the 0.5 s check in Update, the first tick comes about 2.5 s after Start.
		time = Time.time+2;	
	}
	
	void Update () 
	{
		// time is stamped at the end of each tick, so ticks run at most once per 0.5 s.
		if (time + 0.5f < Time.time) 
		{
			// Until CountAllLines has filled CarScriptList, the tick only restarts it, every 2.5
			// s; it stays null when the car container has no children.
			if (CarScriptList == null) 
			{
				time = Time.time+2;
				StartCoroutine(CountAllLines());
				return;
			}
			
			// Walking backwards keeps indices valid while RemoveAt shrinks the list.
			for (int i=currentCarList.Count-1; i>=0; i--)
			{
				if(currentCarList[i].timeArise + timeWaitAfterArise < Time.time)
				{
					// Removable means in water, not visible in low-poly, or out of camera and in
					// low-poly unless it is a blowable car with no health left.
					if(
					     currentCarList[i].isCarInWater ||
					     !currentCarList[i].isVisibleLowPoly ||
					            (
					             !currentCarList[i].IsVisibleCarInCamera()  &&
					             currentCarList[i].isNowLowPoly && 
					             !(currentCarList[i].isCanBlow && currentCarList[i].currentCarHealth <=0)
					             )
					)
					{
						// Only cars whose distance1 exceeds 30 are removed.
						if(currentCarList[i].distance1>30)
						{
							// A car must look removable on two checks less than 2 s apart. The
							// first check only stamps the time, which filters out a single-frame
							// loss of visibility.
							if(currentCarList[i].timeLastInvisible + 2 > Time.time)
							{
								// Once out of currentCarList the car becomes a candidate again in
								// AriseCar.
								currentCarList[i].gameObject.SetActive(false);
								currentCarList[i].timeLastRemove = Time.time;
								currentCarList[i].SetInActive();
								currentCarList.RemoveAt(i);
							}
							else
							{
								currentCarList[i].timeLastInvisible = Time.time;
							}
						}

					}
				}
			}
			// timeArise only moves on a successful spawn, so after one spawn the next waits 1 + 4
			// = 5 s, while a failed attempt is retried on the next tick.
			if(currentCarList.Count<QuantityCars && (timeArise+1 + timeBeforeNextArise<Time.time))
			{
				AriseCar();
			}
			if(timeLastPeopleCount + 3 < Time.time)
			{
				PeopleScriptList = peopleListParentConteiner.GetComponentsInChildren<PopulationMove>();
				if(PeopleScriptList != null)
				{
					QuantityPeopleLaunched = 0;
					for (int p=0; p<PeopleScriptList.GetLength(0); p++)
					{
						// Only active pedestrians that are not in low-poly count.
						if(!PeopleScriptList[p].isNowLowPoly &&PeopleScriptList[p].gameObject.activeInHierarchy)
						{
							QuantityPeopleLaunched++;
						}
					}
				}
				// The cap falls as pedestrians rise: 0 gives 14, 1 or 2 give 6, 3 gives 5, 4 or
				// more give 4; driving adds one, so 2 pedestrians while driving give 7.
				if(QuantityPeopleLaunched == 0)
				{
					QuantityCars = 14;
				}
				else if(QuantityPeopleLaunched<3)
				{
					QuantityCars = 6;
				}
				else if(QuantityPeopleLaunched < 4)
				{
					QuantityCars = 5;
				}
				else
				{
					QuantityCars = 4;
				}
				if(MainHero._IsCarControll)
				{
					QuantityCars++;
				}
				timeWaitAfterArise = timeWaitAfterAriseShort;
				timeLastPeopleCount = Time.time;
			}
			time = Time.time;			
		}
	}

    public IEnumerator CountAllLines()
  {
	
    // The half-second wait comes before lanes and cars are collected.
    yield return new WaitForSeconds(0.5f);
    RoadLineScriptList = roadLineParent.GetComponentsInChildren<StrightA>();
    // Lane IDs are 1-based in hierarchy order.
    int id = 1;
    foreach (StrightA fromRoadLineScript in RoadLineScriptList)
    {
      fromRoadLineScript._ID = id;
      id++;
      Transform[] fromTransform = fromRoadLineScript.GetComponentsInChildren<Transform>();
      // GetComponentsInChildren returns the lane's own Transform first, so index 1 is its first
      // point and the last element its last point.
      Transform fromStartTransform = fromTransform[1];
      Transform fromFinishTransform = fromTransform[fromTransform.GetLength(0) - 1];
      // A rerun (no cars found yet) links the lane anew instead of adding the links again.
      fromRoadLineScript.startRoadLineList.Clear();
      fromRoadLineScript.finishRoadLineList.Clear();
      if (fromRoadLineScript._IsMainRoad)
      {
        if (fromRoadLineScript._DirectionMoving == 0 || fromRoadLineScript._DirectionMoving == 3)
        {
          // A main-road lane with direction 0 or 3 marks its own first point as its crossroad.
          fromStartTransform.gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
        }
      }
      foreach (StrightA toRoadLineScript in RoadLineScriptList)
      {
        // Pairs whose directions sum to 1 or 5 are treated as turnarounds and not linked; for
        // example 0 and 1 sum to 1. Each lane is also tested against itself.
        if (
            (fromRoadLineScript._DirectionMoving + toRoadLineScript._DirectionMoving != 1 
            && fromRoadLineScript._DirectionMoving + toRoadLineScript._DirectionMoving != 5)
            || fromRoadLineScript._DirectionMoving == toRoadLineScript._DirectionMoving
            )
        {
          Transform[] toTransform = toRoadLineScript.GetComponentsInChildren<Transform>();
          Transform toStartTransform = toTransform[1];
          Transform toFinishTransform = toTransform[toTransform.GetLength(0) - 1];
          float distance = Vector3.Distance(fromFinishTransform.position, toStartTransform.position);
          // finishRoadLineList gets lanes whose start is within 25 units of this lane's finish, or
          // within 80 when both are bridges.
          if (distance < 25 || (fromRoadLineScript.isBridge && toRoadLineScript.isBridge && distance < 80))
          {
            fromRoadLineScript.finishRoadLineList.Add(toRoadLineScript);
          }
          if (fromRoadLineScript._IsMainRoad)
          {
            if (fromRoadLineScript._DirectionMoving == 0 || fromRoadLineScript._DirectionMoving == 3)
            {
              // A main-road lane claims, as crossroad, the first point of any lane starting within
              // 15 units of its own start.
              distance = Vector3.Distance(fromStartTransform.position, toStartTransform.position);
              if (distance < 15)
              {
                toRoadLineScript.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
              }
            }
          }
          distance = Vector3.Distance(fromStartTransform.position, toFinishTransform.position);
          if (distance < 25 || (fromRoadLineScript.isBridge && toRoadLineScript.isBridge && distance < 80))
          {
            // startRoadLineList holds lanes whose finish lies near this lane's start, the lanes a
            // car can come from.
            fromRoadLineScript.startRoadLineList.Add(toRoadLineScript);
          }
          if (fromRoadLineScript._IsMainRoad)
          {
            if (fromRoadLineScript._DirectionMoving == 0 || fromRoadLineScript._DirectionMoving == 3)
            {
              distance = Vector3.Distance(fromStartTransform.position, toFinishTransform.position);
              if (distance < 15)
              {
                toRoadLineScript.pointList[toRoadLineScript.pointList.GetLength(0) - 1].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
              }
            }
          }
        }
        //разворот
        else if (fromRoadLineScript._DirectionMoving + toRoadLineScript._DirectionMoving == 5)
        {
          Transform[] toTransform = toRoadLineScript.GetComponentsInChildren<Transform>();
          Transform toStartTransform = toTransform[1];
          Transform toFinishTransform = toTransform[toTransform.GetLength(0) - 1];
          float distance = Vector3.Distance(fromFinishTransform.position, toStartTransform.position);
          // For turnaround pairs no links are made; only the 15-unit crossroad marking is applied.
          if (fromRoadLineScript._IsMainRoad)
          {
            if (fromRoadLineScript._DirectionMoving == 0 || fromRoadLineScript._DirectionMoving == 3)
            {
              if (Vector3.Distance(fromStartTransform.position, toStartTransform.position) < 15)
              {
                toRoadLineScript.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
              }
              if (Vector3.Distance(fromStartTransform.position, toFinishTransform.position) < 15)
              {
                toRoadLineScript.pointList[toRoadLineScript.pointList.GetLength(0) - 1].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
              }
            }
          }
        }
      }
    }




    // Main-road lanes with direction 2 claim their own first point and nearby end points of lanes
    // with direction 0, 1 or 3, but only where no owner was set, so first-pass owners stay.
    foreach (StrightA fromRoadLineScript in RoadLineScriptList)
    {
      if (fromRoadLineScript._IsMainRoad && fromRoadLineScript._DirectionMoving == 2)
      {
        if (fromRoadLineScript.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject == null)
        {
          fromRoadLineScript.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
        }
        Transform[] fromTransform = fromRoadLineScript.GetComponentsInChildren<Transform>();
        Transform fromStartTransform = fromTransform[1];
        foreach (StrightA toRoadLineScript in RoadLineScriptList)
        {
          if (toRoadLineScript._DirectionMoving < 2 || toRoadLineScript._DirectionMoving == 3)
          {
            Transform[] toTransform = toRoadLineScript.GetComponentsInChildren<Transform>();
            Transform toStartTransform = toTransform[1];
            Transform toFinishTransform = toTransform[toTransform.GetLength(0) - 1];
            if (Vector3.Distance(toStartTransform.position, fromStartTransform.position) < 15)
            {
              if (toRoadLineScript.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject == null)
              {
                toRoadLineScript.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
              }
            }
            if (Vector3.Distance(toFinishTransform.position, fromStartTransform.position) < 15)
            {
              if (toRoadLineScript.pointList[toRoadLineScript.pointList.GetLength(0) - 1].gameObject.GetComponent<AutoTarget>().CrossRoadObject == null)
              {
                toRoadLineScript.pointList[toRoadLineScript.pointList.GetLength(0) - 1].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromRoadLineScript;
              }
            }
          }
        }
      }
    }
    int carListScriptCount = carListParentConteiner.transform.childCount;
    if (carListScriptCount > 0)
    {
      CarScriptList = new AutoMove[carListScriptCount];
      for (int i = 0; i < carListScriptCount; i++)
      {
        CarScriptList[i] = carListParentConteiner.transform.GetChild(i).gameObject.GetComponentInChildren<AutoMove>();
        // Every car starts inactive with a fresh timeLastRemove and a 1-based ID in child order.
        CarScriptList[i].timeLastRemove = Time.time;
        CarScriptList[i]._ID = i + 1;
        CarScriptList[i].gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Places one unused car on a lane near the player, at most one car per lane.
  /// </summary>
  void AriseCar()
  {
    carForAriseList.Clear();
    int quantityCar = CarScriptList.GetLength(0);
    for (int i = 0; i < quantityCar; i++)
    {
      if (!currentCarList.Contains(CarScriptList[i]) && !currentCarForRemoveList.Contains(CarScriptList[i]))
      {
        carForAriseList.Add(CarScriptList[i]);
      }
    }
    if (carForAriseList.Count > 0)
    {
      float distance = minDistance;
      float currentDistance = 0.0f;
			
      int firstRoadLineNumber = 0;
      int firstWithoutStartRoadLineNumber = -1;
      int totalRoadLineNumber = RoadLineScriptList.GetLength(0);
      bool IsStartFinishRoadLines = true;
      // Without driving, a coin flip chooses whether lanes are measured by their last point or
      // their first point.
      if (Random.Range(0, 2) > 0)
      {
        IsStartFinishRoadLines = false;
      }
      if (MainHero._IsCarControll)
      {
        IsStartFinishRoadLines = false;
        for (int i = 0; i < totalRoadLineNumber; i++)
        {
          //дистанция от задней линии, относительно камеры
          if (!IsBehindPoint(RoadLineScriptList[i].pointList[0], PlayerTransform, 0))
          {
            currentDistance = Vector3.Distance(RoadLineScriptList[i].pointList[0].position, PlayerTransform.position);
            if (currentDistance < distance)
            {
              distance = currentDistance;
              firstRoadLineNumber = i;
            }
          }
        }
      }
      else
      {
        for (int i = 0; i < totalRoadLineNumber; i++)
        {
          if (IsStartFinishRoadLines)
          {
            currentDistance = Vector3.Distance(RoadLineScriptList[i].pointList[RoadLineScriptList[i].pointList.GetLength(0) - 1].position, PlayerTransform.position);
          }
          else
          {
            currentDistance = Vector3.Distance(RoadLineScriptList[i].pointList[0].position, PlayerTransform.position);
          }
          if (currentDistance < distance)
          {
            distance = currentDistance;
            firstRoadLineNumber = i;
          }
        }
      }

      // If no end point is closer than 120, distance stays at 120 and nothing spawns.
      if (distance < minDistance)
      {						
        // When the chosen lane is close enough for the mesh to be visible and has predecessor
        // lanes whose start is also that close, a random predecessor becomes the spawn lane, with
        // the near lane passed as the second argument.
        if (distance < AutoMove.distanceStartVisibleMesh)
        {
          if (RoadLineScriptList[firstRoadLineNumber].startRoadLineList.Count > 0)
          {
            if (!IsStartFinishRoadLines && AutoMove.distanceStartVisibleMesh >= Vector3.Distance(RoadLineScriptList[firstRoadLineNumber].pointList[0].position, PlayerTransform.position))
            { 
              int k = Random.Range(0, RoadLineScriptList[firstRoadLineNumber].startRoadLineList.Count);
              // The chosen predecessor's index is found by a linear search of RoadLineScriptList.
              for (int i = 0; i < totalRoadLineNumber; i++)
              {
                if (RoadLineScriptList[firstRoadLineNumber].startRoadLineList[k].Equals(RoadLineScriptList[i]))
                {
                  firstWithoutStartRoadLineNumber = i;
                  break;
                }
              }
            }
            else if (IsStartFinishRoadLines && AutoMove.distanceStartVisibleMesh >= Vector3.Distance(RoadLineScriptList[firstRoadLineNumber].pointList[0].position, PlayerTransform.position))
            {
              int k = Random.Range(0, RoadLineScriptList[firstRoadLineNumber].startRoadLineList.Count);
              for (int i = 0; i < totalRoadLineNumber; i++)
              {
                if (RoadLineScriptList[firstRoadLineNumber].startRoadLineList[k].Equals(RoadLineScriptList[i]))
                {
                  firstWithoutStartRoadLineNumber = i;
                  break;
                }
              }
            }
          }
        }
        // The spawn is dropped if any live car is already on the target lane.
        bool isRoadLineListEmpty = true;
        for (int i = 0; i < currentCarList.Count; i++)
        {
          if (firstWithoutStartRoadLineNumber < 0)
          {
            if (currentCarList[i].currentRoadLine.Equals(RoadLineScriptList[firstRoadLineNumber]))
            {
              isRoadLineListEmpty = false;
              break;
            }
          }
          else
          {
            if (currentCarList[i].currentRoadLine.Equals(RoadLineScriptList[firstWithoutStartRoadLineNumber]))
            {
              isRoadLineListEmpty = false;
              break;
            }
          }
        }
        if (isRoadLineListEmpty)
        {
          int i = Random.Range(0, carForAriseList.Count);
          if (firstWithoutStartRoadLineNumber < 0)
          {
            carForAriseList[i].SetCarOnRoadLine(RoadLineScriptList[firstRoadLineNumber], null);
          }
          else
          {
            carForAriseList[i].SetCarOnRoadLine(RoadLineScriptList[firstWithoutStartRoadLineNumber], RoadLineScriptList[firstRoadLineNumber]);
          }
          carForAriseList[i].timeArise = Time.time;
          // Stamping timeArise and timeLastInvisible starts both the grace period and the
          // two-check removal timing from the spawn.
          carForAriseList[i].timeLastInvisible = Time.time;
          currentCarList.Add(carForAriseList[i]);
          timeArise = Time.time;
        }
        carForAriseList.Clear();
      }
    }
  }
	
	/// <summary>
	/// Projects the vector to the point onto the player's forward; angle is compared against that
	/// projected distance in world units, not an angle.
	/// </summary>
	public static bool IsBehindPoint(Transform point,Transform player,float angle)
	{
		Vector3 Direction = player.TransformDirection(Vector3.forward);	        		
		Vector3 PointDirection = point.position - player.position;         		
		// With angle 0 a point 5 units behind gives -5 and counts as behind, while a point exactly
		// to the side gives 0 and does not.
		if(Vector3.Dot(Direction, PointDirection) < angle) return true;
		else return false;         
	}
}
