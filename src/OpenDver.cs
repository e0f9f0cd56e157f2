/*
 * Blinks an arrow renderer while the game canvas is active: four times a second it checks fixed
 * time modulo 0.9, hiding the arrow in the first 0.4 s of each cycle and otherwise showing it
 * turned toward the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenDver : MonoBehaviour
{
	public Renderer targetFinalDoor;
	public Renderer targetArrowImage;
	public RectTransform gameCanvas;
	public Camera mainCamera;
	public bool isGarageArrow;
	public bool isVisible = true;
	private float lastBlinkCheck;

	private void Update()
	{
		if((lastBlinkCheck + 0.25f) < Time.time)
		{
			lastBlinkCheck = Time.time;
			if(isVisible && gameCanvas.gameObject.activeSelf)
			{
				if(Time.fixedTime%0.9 < 0.4)
				{
					targetArrowImage.enabled = false;
				}
				else
				{
					targetArrowImage.enabled = true;
					if(!mainCamera)mainCamera = GetComponent<Camera>();
					// With a y scale above 1 the arrow itself is turned to face away from the
					// camera; otherwise its parent is aimed at the camera.
					if(targetArrowImage.transform.localScale.y > 1f)
						targetArrowImage.transform.LookAt(2 * targetArrowImage.transform.position - mainCamera.transform.position);
					else//если трансформ flip в плоскости XY по горизонтали
						targetArrowImage.transform.parent.LookAt(mainCamera.transform.position);
				}
			}
			else
				targetArrowImage.enabled = false;
		}	
	}
}
