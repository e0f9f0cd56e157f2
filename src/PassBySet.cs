/*
 * Spawns and despawns pedestrians around the player. Update runs about every half second after a
 * two-second start delay; until the people array exists it starts CountAllLines, which numbers the
 * walk lines, links lines whose end and start points lie within 10 units, and collects and
 * deactivates every pedestrian. After that, each tick removes people who have been out for over
 * six seconds and are hidden or off-camera in low-poly form, and, while under QuantityPeopleMax
 * and not running, calls ArisePeople to place one person on a line near the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PassBySet : MonoBehaviour
{
	public Transform PlayerTransform;
	public MainHero playerScr;
	public GameObject walkLineParent;
	public GameObject peopleListParentConteiner;

	public List<PopulationMove> currentPeopleList = new List<PopulationMove>();
	private List<PopulationMove> currentPeopleForRemoveList = new List<PopulationMove>();
	[HideInInspector]private List<PopulationMove> peopleForAriseList = new List<PopulationMove>();
	private List<int> currrentLineForArise = new List<int>();
	/// <summary>
	/// Static cap on simultaneously active pedestrians, shared by every instance.
	/// </summary>
	public static int QuantityPeopleMax = 10;
	/// <summary>
	/// On foot, only lines whose first point is within this distance can be spawn lines; it also
	/// seeds the nearest-distance search.
	/// </summary>
	private static float minDistance = 120;
	[HideInInspector]private StrightA[] RoadLineScriptList;
	[HideInInspector]private PopulationMove[] PeopleScriptList;
	private float time = 0;
	private float time3 = 0;
	/// <summary>
	/// Seconds a person must stay before removal, the extra gap between spawn attempts on top of a
	/// 1 s base, and the time of the last attempt that found candidate lines.
	/// </summary>
	private float timeWaitAfterArise = 6, timeBeforeNextArise = 4, timeArise = 0;

	void Start () 
	{
		time = Time.time + 2;
	}
	void Update () 
	{
		// After a rerun of the scan, time sits 2 s ahead, so the next check comes 2.5 s later,
		// leaving the coroutine's own 0.5 s wait time to finish.
		if((time + 0.5f) < Time.time)
		{
			if(PeopleScriptList!=null)//МАССИВ ВСЕХ ЛЮДЕЙ НАЙДЕН
			{
				//УДАЛЯЕМ ЛЮДЕЙ
				for (int i = currentPeopleList.Count-1; i >= 0; i--) 
				{
					if(currentPeopleList[i].timeArise + timeWaitAfterArise < Time.time)
					{
						// A person is removed if their low-poly form isn't visible, or if it is
						// the current form and the car-visibility check reports false.
						if(!currentPeopleList[i].isVisibleLowPoly || ((!currentPeopleList[i].IsVisibleCarInCamera()) && currentPeopleList[i].isNowLowPoly))
						{
							currentPeopleList[i].gameObject.SetActive(false);
							currentPeopleList[i].timeLastRemove = Time.time;
							// Counting down means RemoveAt leaves the indices still to be visited
							// unchanged.
							currentPeopleList.RemoveAt(i);
						}
					}
				}
				//ПОПУЛИНГ
				if(!PopulationMove.needRun && currentPeopleList.Count < QuantityPeopleMax && (timeArise + 1f + timeBeforeNextArise) < Time.time)
					ArisePeople();
				time = Time.time;
			}
			else
			{
				time = Time.time + 2;
				StartCoroutine(CountAllLines());
			}
		}
	}

	public IEnumerator CountAllLines()//получение перечня линий + перечень людей =PeopleScriptList
	{
		yield return new WaitForSeconds(0.5f);
		RoadLineScriptList = walkLineParent.GetComponentsInChildren<StrightA>();
		int count = 1;
		foreach(StrightA fromLine in RoadLineScriptList)
		{
			fromLine._ID = count;
			count++;
			Transform[] tempChilds = fromLine.GetComponentsInChildren<Transform>();
			// GetComponentsInChildren includes the line's own transform at index 0, so index 1 is
			// the first point and the last element is the end point.
			Transform selfStartPoint = tempChilds[1], selfEndPoint = tempChilds[tempChilds.GetLength(0) - 1];
			// A rerun (no people found yet) links the line anew instead of adding the links again.
			fromLine.startRoadLineList.Clear();
			fromLine.finishRoadLineList.Clear();
			foreach(StrightA toLine in RoadLineScriptList)
			{
				// A pair is linked only if their direction values don't sum to 1 or 5, or are
				// equal; for example 0 with 1 or 2 with 3 are never joined.
				if(fromLine._DirectionMoving + toLine._DirectionMoving != 1 && fromLine._DirectionMoving + toLine._DirectionMoving != 5 || fromLine._DirectionMoving == toLine._DirectionMoving)
				{
					Transform[] tempChilds2 = toLine.GetComponentsInChildren<Transform>();
					Transform startPoint = tempChilds2[1], endPoint = tempChilds2[tempChilds2.GetLength(0) - 1];
					// A line starting within 10 units of this line's end follows it, and its first
					// point's AutoTarget is pointed back at this line.
					if(Vector3.Distance(selfEndPoint.position, startPoint.position) < 10)
					{
						fromLine.finishRoadLineList.Add(toLine);
						toLine.pointList[0].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromLine;
					}
					// Likewise, a line ending within 10 units of this line's start precedes it,
					// and its last point's AutoTarget gets this line.
					if(Vector3.Distance(selfStartPoint.position, endPoint.position) < 10)
					{
						fromLine.startRoadLineList.Add(toLine);
						toLine.pointList[toLine.pointList.GetLength(0) - 1].gameObject.GetComponent<AutoTarget>().CrossRoadObject = fromLine;
					}
				}
			}
		}
		int peopleQuantity = peopleListParentConteiner.transform.childCount;
		// Each child of the container holds one pedestrian; all start inactive with IDs from 1.
		// With no children the array stays null and Update rescans.
		if(peopleQuantity>0)//если есть люди
		{
			PeopleScriptList = new PopulationMove[peopleQuantity];
			for(int i = 0; i < peopleQuantity; i++)
			{
				PeopleScriptList[i] = peopleListParentConteiner.transform.GetChild(i).gameObject.GetComponentInChildren<PopulationMove>();
				PeopleScriptList[i].timeLastRemove = Time.time;
				PeopleScriptList[i]._ID = i+1;
				PeopleScriptList[i].gameObject.SetActive(false);
			}	
		}
	}

	private void ArisePeople()//выбираем людей которых надо заспавнить, посадить на линию и запустить
	{
		peopleForAriseList.Clear();
		currrentLineForArise.Clear();
		int peopleQuantity = PeopleScriptList.GetLength(0);
		for(int i = 0; i < peopleQuantity; i++)
		{
			// Only people not currently active are candidates.
			if(!currentPeopleList.Contains(PeopleScriptList[i]) && !currentPeopleForRemoveList.Contains(PeopleScriptList[i]))
			{
				peopleForAriseList.Add(PeopleScriptList[i]);
			}
		}
		//ВЫБИРАЕМ ЛИНИИ
		if(peopleForAriseList.Count > 0)
		{
			// On foot only lines nearer than minDistance are candidates; while driving the first
			// candidate is taken as nearest until a nearer one is found.
			float lessDistance = minDistance, distance = 0;
			int lessDistanceCrossRoadLineIndex = 0, lessDistanceFinishRoadLineIndex = -1;
			int roadLinesQuantity = RoadLineScriptList.GetLength(0);
			bool _IsOnBike = false;
			// In a car, any line whose first point isn't behind the player is a candidate at any
			// distance; on foot, any line within minDistance is.
			if(MainHero._IsCarControll)
			{
				for(int i = 0; i < roadLinesQuantity; i++)
				{
					if(!AutoFillOnRoad.IsBehindPoint(RoadLineScriptList[i].pointList[0], PlayerTransform, 0))
					{
						distance = Vector3.Distance(RoadLineScriptList[i].pointList[0].position, PlayerTransform.position);
						if(distance < lessDistance || currrentLineForArise.Count == 0)
						{
							lessDistance = distance;
							lessDistanceCrossRoadLineIndex = i;
						}
						currrentLineForArise.Add(i);
					}
				}
			}
			else
			{
				for(int i = 0; i < roadLinesQuantity; i++)
				{
					distance = Vector3.Distance(RoadLineScriptList[i].pointList[0].position, PlayerTransform.position);
					if(distance < minDistance)
					{
						if(distance < lessDistance)
						{
							lessDistance = distance;
							lessDistanceCrossRoadLineIndex = i;
						}
						currrentLineForArise.Add(i);
					}
				}
			}
			if(currrentLineForArise.Count > 0)
			{
				// If two or more people already walk the nearest line, a random candidate line is
				// used instead.
				if(IsLineBusy(lessDistanceCrossRoadLineIndex)>1)lessDistanceCrossRoadLineIndex = currrentLineForArise[Random.Range(0,currrentLineForArise.Count)];
				if(RoadLineScriptList[lessDistanceCrossRoadLineIndex].startRoadLineList.Count > 0)//если есть переходы от старта
				{
					// lessDistance still holds the nearest line's distance even when a random line
					// was picked just above.
					if(lessDistance < PopulationMove.distanceStartVisibleMesh || IsLineBusy(lessDistanceCrossRoadLineIndex)>1)
					{
						if(!_IsOnBike || (_IsOnBike && PopulationMove.distanceStartVisibleMesh >= Vector3.Distance(RoadLineScriptList[lessDistanceCrossRoadLineIndex].pointList[0].position, PlayerTransform.position)))
						{
							int nextID = Random.Range(0, RoadLineScriptList[lessDistanceCrossRoadLineIndex].startRoadLineList.Count);//выбор случайной током перехода так как ближайшая слишком близка и нужен перенос начальной точки
							// Linear search maps the chosen linked line back to its index in
							// RoadLineScriptList.
							for(int j = 0; j < roadLinesQuantity; j++)
							{
								if(RoadLineScriptList[lessDistanceCrossRoadLineIndex].startRoadLineList[nextID].Equals(RoadLineScriptList[j]))
								{
									lessDistanceFinishRoadLineIndex = j;
									break;
								}
							}
						}
					}
				}
				// The spawn is abandoned if the final line already has two or more people;
				// timeArise isn't updated then, so the next tick tries again.
				if(lessDistanceFinishRoadLineIndex < 0)//если переходов нет
				{
					if(IsLineBusy(lessDistanceCrossRoadLineIndex)>1)return;
				}
				else{
					if(IsLineBusy(lessDistanceFinishRoadLineIndex)>1)return;
				}
				//СОРТИРОВКА ПО ПЛЯЖНОСТИ
				bool isBeachLine = false;
				if(lessDistanceFinishRoadLineIndex < 0)
				{
					if(RoadLineScriptList[lessDistanceCrossRoadLineIndex].isBeach)isBeachLine=true;
				}
				else
				{
					if(RoadLineScriptList[lessDistanceFinishRoadLineIndex].isBeach)isBeachLine=true;
				}
				// Beach lines take only naked people and other lines only clothed ones; if the
				// filter empties the list nobody spawns, but timeArise still advances.
				if(isBeachLine)
				{
					for(int x = peopleForAriseList.Count-1; x>=0; x--)
						if(!peopleForAriseList[x].isNaked)peopleForAriseList.RemoveAt(x);
				}
				else
				{
					for(int x = peopleForAriseList.Count-1; x>=0; x--)
						if(peopleForAriseList[x].isNaked)peopleForAriseList.RemoveAt(x);
				}
				//ПЕРЕМЕЩЕНИЕ В ТОЧКУ
				if(peopleForAriseList.Count > 0)
				{
					// One random remaining person is placed at the start of the line via
					// SetOnRoadLine and counted as active from now.
					int i = Random.Range(0, peopleForAriseList.Count);
					if(lessDistanceFinishRoadLineIndex < 0)
						peopleForAriseList[i].SetOnRoadLine(RoadLineScriptList[lessDistanceCrossRoadLineIndex], null);
					else
						peopleForAriseList[i].SetOnRoadLine(RoadLineScriptList[lessDistanceFinishRoadLineIndex], null);
					peopleForAriseList[i].timeArise = Time.time;
					peopleForAriseList[i].timeLastInvisible = Time.time;
					currentPeopleList.Add(peopleForAriseList[i]);
					peopleForAriseList.Clear();
				}
				// Update waits 1 + timeBeforeNextArise, that is 5 seconds, after this before the
				// next attempt.
				timeArise = Time.time;
			}
		}
	}

	//проверка на соперничество 
	private int IsLineBusy(int lineIndex)
	{
		// Counts active people whose current line has the same _ID; IDs are assigned from 1 in
		// CountAllLines.
		int busy = 0;
		foreach(PopulationMove body in currentPeopleList)
		{
			if(body.currentLine._ID == RoadLineScriptList[lineIndex]._ID)busy++;
		}
		return busy;
	}
}
