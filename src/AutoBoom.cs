/*
 * Breaks a car into physics-driven pieces and later puts it back together. Start caches the local
 * pose of the body, the wheels and, for ordinary cars, the roof, doors, hood and rear bumper.
 * BlowUp and GetAccidentWithTank are coroutines that switch the AutoMove to its high-poly mesh and
 * give parts Rigidbodies with impulses. After a 0.25 s wait they throw or squash the body, loosen
 * wheels 2 and 3 and set MainHero._DangerPolice. BackFromBlow removes those Rigidbodies, turns the
 * part colliders off and writes the cached poses back, so Start must have run before it.
 */
using UnityEngine;
using System.Collections;
 
public class AutoBoom:MonoBehaviour
{
	/// <summary>
	/// Each breakable part is paired with a local position and rotation captured in Start, which
	/// BackFromBlow writes back.
	/// </summary>
	public GameObject roof;
	Vector3 positionRoof;
	Quaternion rotationRoof;
	public GameObject doorLeft;
	Vector3 positionDoorLeft;
	Quaternion rotationDoorLeft;
	public GameObject doorRight;
	Vector3 positionDoorRight;
	Quaternion rotationDoorRight;
	public GameObject hood;
	Vector3 positionHood;
	Quaternion rotationHood;
	public GameObject body;
	Vector3 positionBody, scaleBody;
	Quaternion rotationBody;
	public GameObject driver;
	public GameObject bumperB;
	Vector3 positionBumperB;
	Quaternion rotationBumperB;
    /// <summary>
    /// Fixed at four slots, so wheelList may hold at most four entries; the explode paths index
    /// wheels 2 and 3, so it needs all four.
    /// </summary>
    Vector3[] positionWheelList = new Vector3[4];
    Quaternion[] rotationWheelList = new Quaternion[4];
	public GameObject[] wheelList;
	/// <summary>
	/// The AutoMove on the same object, used for damage, the high/low-poly mesh swap and the
	/// navigation meshes.
	/// </summary>
	AutoMove carScript;
	public bool isPoliceCar = false;
	void Start()
	{		
		carScript = this.GetComponent<AutoMove>();
		for (int i=0; i<wheelList.GetLength(0); i++)
		{
			// Local values are stored so the reset places the wheel relative to the car wherever
			// the car has moved.
			positionWheelList[i] = wheelList[i].transform.localPosition;
			rotationWheelList[i] = wheelList[i].transform.localRotation;
		}
		// The body's pose is cached for every car because both explode paths throw and squash the
		// body and BackFromBlow always restores it.
		scaleBody = body.transform.localScale;
		positionBody = body.transform.localPosition;
		rotationBody = body.transform.localRotation;
		// Police cars have no separate roof, doors, hood or bumper, so those fields may be unset
		// and are never touched for them.
		if(!isPoliceCar)
		{
			positionBumperB = bumperB.transform.localPosition;
			rotationBumperB = bumperB.transform.localRotation;
			positionHood = hood.transform.localPosition;
			rotationHood = hood.transform.localRotation;
			positionDoorRight = doorRight.transform.localPosition;
			rotationDoorRight = doorRight.transform.localRotation;
			positionDoorLeft = doorLeft.transform.localPosition;
			rotationDoorLeft = doorLeft.transform.localRotation;
			positionRoof = roof.transform.localPosition;
			rotationRoof = roof.transform.localRotation;
		}
	}
  /// <summary>
  /// Ordinary cars shed roof, doors, hood and bumper at once; a quarter second later the body is
  /// lifted, thrown and squashed and two wheels fly off.
  /// </summary>
  public IEnumerator BlowUp()
  {
    carScript.SetDamage(1000);
    carScript.highPolyMesh.SetActive(true);
    carScript.lowPolyMesh.SetActive(false);
    // Setting isNowLowPoly to false matters to AutoFillOnRoad, whose removal check for an unseen
    // car requires isNowLowPoly to be true.
    carScript.isNowLowPoly = false;
    this.GetComponent<BoxCollider>().enabled = false;
    if (!isPoliceCar)
    {
      carScript.carMesh1Nav.SetActive(false);
      carScript.carMesh2Nav.SetActive(false);
      roof.AddComponent<Rigidbody>();
      roof.GetComponent<BoxCollider>().enabled = true;
      roof.GetComponent<Rigidbody>().AddForce(roof.transform.up * 7, ForceMode.Impulse);
      doorLeft.AddComponent<Rigidbody>();
      doorLeft.GetComponent<BoxCollider>().enabled = true;
      // All impulses use the roof's axes: the left door gets -right*3 and the right door
      // -right*(-3), which is +right*3, so the doors fly apart.
      doorLeft.GetComponent<Rigidbody>().AddForce(-roof.transform.right * 3, ForceMode.Impulse);
      doorRight.AddComponent<Rigidbody>();
      doorRight.GetComponent<BoxCollider>().enabled = true;
      doorRight.GetComponent<Rigidbody>().AddForce(-roof.transform.right * (-3), ForceMode.Impulse);
      hood.AddComponent<Rigidbody>();
      hood.GetComponent<BoxCollider>().enabled = true;
      hood.GetComponent<Rigidbody>().AddForce(roof.transform.up * 3, ForceMode.Impulse);
      bumperB.AddComponent<Rigidbody>();
      bumperB.GetComponent<BoxCollider>().enabled = true;
      bumperB.GetComponent<Rigidbody>().AddForce(-roof.transform.forward * 2, ForceMode.Impulse);
    }
    // The first batch of parts moves for 0.25 s before the body becomes physical.
    yield return new WaitForSeconds(0.25f);
    // The body is moved one unit along its own up axis before it gets a Rigidbody.
    body.transform.position = body.transform.position + body.transform.up;
    body.AddComponent<Rigidbody>();
    // With mass 300 the later 1000 impulse gives a velocity change of 1000/300, about 3.3 units
    // per second.
    body.GetComponent<Rigidbody>().mass = 300;
    body.GetComponent<BoxCollider>().enabled = true;
    if (!isPoliceCar)
    {
      body.GetComponent<Rigidbody>().AddForce(roof.transform.forward * 1000, ForceMode.Impulse);
    }
    else
    {
      body.GetComponent<Rigidbody>().AddForce(body.transform.forward * 1000, ForceMode.Impulse);
    }
    if (!isPoliceCar)
    {
      // Ordinary cars are flattened along local z and police cars along local y; for example a
      // scale of (1,1,2) becomes (1,1,1) here.
      body.transform.localScale = new Vector3(body.transform.localScale.x, body.transform.localScale.y, body.transform.localScale.z / 2);
    }
    else
    {
      body.transform.localScale = new Vector3(body.transform.localScale.x, body.transform.localScale.y / 2, body.transform.localScale.z);
    }
    // Only wheels 3 and 2 detach; wheels 0 and 1 stay in place.
    wheelList[3].GetComponent<CapsuleCollider>().enabled = true;
    wheelList[3].AddComponent<Rigidbody>();
    wheelList[3].GetComponent<Rigidbody>().AddForce(wheelList[3].transform.up * 3, ForceMode.Impulse);
    wheelList[2].GetComponent<CapsuleCollider>().enabled = true;
    wheelList[2].AddComponent<Rigidbody>();
    wheelList[2].GetComponent<Rigidbody>().AddForce(wheelList[2].transform.right * 5, ForceMode.Impulse);
    if (!isPoliceCar)
    {
      // Blowing up a police car sets the danger level to 5, any other car to 3.
      MainHero._DangerPolice = 3;
      driver.SetActive(false);
    }
    else
    {
      MainHero._DangerPolice = 5;
    }
    // Wheel turning is switched off on every wheel, including the two that stay attached.
    for (int i = 0; i < wheelList.GetLength(0); i++)
    {
      wheelList[i].GetComponent<AutoTurnBottom>().enabled = false;
    }

  }

  /// <summary>
  /// Unlike BlowUp, the car is held kinematic for two 0.25 s waits, parts get fixed masses, and the
  /// body is squashed to a seventh.
  /// </summary>
  public IEnumerator GetAccidentWithTank(Rigidbody playeRigid)
  {
    this.GetComponent<BoxCollider>().enabled = false;
    // A kinematic Rigidbody ignores forces, so the car stays put until it is released after the
    // second wait.
    this.GetComponent<Rigidbody>().isKinematic = true;
    carScript.SetDamage(1000);
    carScript.highPolyMesh.SetActive(true);
    carScript.lowPolyMesh.SetActive(false);
    carScript.isNowLowPoly = false;
    carScript.carBlow.Play();
    if (!isPoliceCar)
    {
      carScript.carMesh1Nav.SetActive(false);
      carScript.carMesh2Nav.SetActive(false);
      roof.AddComponent<Rigidbody>();
      roof.GetComponent<Rigidbody>().mass = 20;
      roof.GetComponent<BoxCollider>().enabled = true;
      doorLeft.AddComponent<Rigidbody>();
      doorLeft.GetComponent<Rigidbody>().mass = 20;
      doorLeft.GetComponent<BoxCollider>().enabled = true;
      // Doors are pushed apart along their own right axes; roof, hood and bumper get no impulse
      // and only fall under their new Rigidbodies.
      doorLeft.GetComponent<Rigidbody>().AddForce(-doorLeft.transform.right * 3, ForceMode.Impulse);
      doorRight.AddComponent<Rigidbody>();
      doorRight.GetComponent<Rigidbody>().mass = 20;
      doorRight.GetComponent<BoxCollider>().enabled = true;
      doorRight.GetComponent<Rigidbody>().AddForce(-doorRight.transform.right * (-3), ForceMode.Impulse);
      hood.AddComponent<Rigidbody>();
      hood.GetComponent<Rigidbody>().mass = 20;
      hood.GetComponent<BoxCollider>().enabled = true;
      bumperB.AddComponent<Rigidbody>();
      bumperB.GetComponent<Rigidbody>().mass = 10;
      bumperB.GetComponent<BoxCollider>().enabled = true;
    }
    else
    {
      // Only the police body gets a Rigidbody here; an ordinary car's body stays without one and
      // is only rescaled.
      body.AddComponent<Rigidbody>();
      body.GetComponent<Rigidbody>().mass = 300;
      body.GetComponent<BoxCollider>().enabled = true;
    }
    yield return new WaitForSeconds(0.25f);

    wheelList[3].GetComponent<CapsuleCollider>().enabled = true;
    wheelList[3].AddComponent<Rigidbody>();
    wheelList[3].GetComponent<Rigidbody>().mass = 10;
    // With mass 10 an impulse of -10 along up changes the wheel's velocity by 1 unit per second
    // downward.
    wheelList[3].GetComponent<Rigidbody>().AddForce(wheelList[3].transform.up * -10, ForceMode.Impulse);
    wheelList[2].GetComponent<CapsuleCollider>().enabled = true;
    wheelList[2].AddComponent<Rigidbody>();
    wheelList[2].GetComponent<Rigidbody>().mass = 10;
    wheelList[2].GetComponent<Rigidbody>().AddForce(wheelList[2].transform.up * -10, ForceMode.Impulse);
    if (!isPoliceCar)
    {
      driver.SetActive(false);
    }
    for (int i = 0; i < wheelList.GetLength(0); i++)
    {
      wheelList[i].GetComponent<AutoTurnBottom>().enabled = false;
    }
    yield return new WaitForSeconds(0.25f);

    // Released after 0.5 s in total since the coroutine began.
    this.GetComponent<Rigidbody>().isKinematic = false;
    if (!isPoliceCar)
    {
      // Dividing by 7 turns, for example, a z scale of 2 into about 0.29.
      body.transform.localScale = new Vector3(body.transform.localScale.x, body.transform.localScale.y, body.transform.localScale.z / 7);
    }
    else
    {
      body.transform.localScale = new Vector3(body.transform.localScale.x, body.transform.localScale.y / 7, body.transform.localScale.z);
    }
    if (!isPoliceCar)
    {
      MainHero._DangerPolice = 3;
    }
    else
    {
      MainHero._DangerPolice = 5;
    }
  }
	
	/// <summary>
	/// Undoes either explode path in place; it does not move the car itself or re-enable the nav
	/// meshes or the driver.
	/// </summary>
	public void BackFromBlow()
	{
		this.GetComponent<BoxCollider>().enabled =true;
		if(!isPoliceCar)
		{
			// For each part the Rigidbody goes first, then the collider is turned off and the
			// cached pose restored.
			Destroy(bumperB.GetComponent<Rigidbody>());
			bumperB.GetComponent<BoxCollider>().enabled =false;
			bumperB.transform.localPosition = positionBumperB;
			bumperB.transform.localRotation = rotationBumperB;
			
			Destroy(hood.GetComponent<Rigidbody>());
			hood.GetComponent<BoxCollider>().enabled =false;
			hood.transform.localPosition = positionHood;
			hood.transform.localRotation = rotationHood;
			
			Destroy(doorRight.GetComponent<Rigidbody>());
			doorRight.GetComponent<BoxCollider>().enabled =false;
			doorRight.transform.localPosition = positionDoorRight;
			doorRight.transform.localRotation = rotationDoorRight;
			
			Destroy(doorLeft.GetComponent<Rigidbody>());
			doorLeft.GetComponent<BoxCollider>().enabled =false;
			doorLeft.transform.localPosition = positionDoorLeft;
			doorLeft.transform.localRotation = rotationDoorLeft;
			
			Destroy(roof.GetComponent<Rigidbody>());
			roof.GetComponent<BoxCollider>().enabled =false;
			roof.transform.localPosition = positionRoof;
			roof.transform.localRotation = rotationRoof;
		}
		
		
		
		// Scale is restored too, since both explode paths shrink the body.
		Destroy(body.GetComponent<Rigidbody>());
		body.GetComponent<BoxCollider>().enabled =false;
		body.transform.localPosition = positionBody;
		body.transform.localRotation = rotationBody;		
		body.transform.localScale = scaleBody;
		
		for(int i=wheelList.GetLength(0)-1; i>=0; i--)
		{				
			Destroy(wheelList[i].GetComponent<Rigidbody>());
			wheelList[i].GetComponent<CapsuleCollider>().enabled =false;
			wheelList[i].transform.localPosition = positionWheelList[i];
			wheelList[i].transform.localRotation = rotationWheelList[i];
			// Wheel turning is left off after the reset.
			wheelList[i].GetComponent<AutoTurnBottom>().enabled =false;
		}
	}
}
