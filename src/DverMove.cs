/*
 * Swings its own transform to a fixed (270, 0, angle) Euler orientation, 60 for OpenDoor and
 * doorCloseAngle for CloseDoor. doorStatus is preset, then toggled when the swing ends, so it ends
 * true after opening and false after closing.
 */
using UnityEngine;
using System.Collections;

public class DverMove : MonoBehaviour {
	
	private float doorOpenAngle = 60.0f;
	/// <summary>
	/// Never assigned, so it stays 0 and CloseDoor targets (270, 0, 0).
	/// </summary>
	private float doorCloseAngle;
	private float doorAnimSpeed = 100.0f;
	public static bool isOpenning = true;
	public static bool doorStatus = false;			
	
	//Функция открытия двери
	public void OpenDoor()
	{
		doorStatus = false;			
		StartCoroutine(moveDoor(Quaternion.Euler(270.0f, 0.0f, doorOpenAngle)));
	}
	
	//Функция закрытия двери
	public void CloseDoor()
	{
		doorStatus = true;
		StartCoroutine(moveDoor(Quaternion.Euler(270.0f, 0.0f, doorCloseAngle)));
	}
	
	//Функция анимации двери
	public IEnumerator moveDoor(Quaternion dest)
	{
		isOpenning = true;							
		
		while (Quaternion.Angle(transform.localRotation, dest) > 0.0f)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, dest, Time.deltaTime * doorAnimSpeed);
			yield return new WaitForEndOfFrame();
		}		
		
		doorStatus = !doorStatus; 
		isOpenning = false;
		
		yield return null;
	}	
}
