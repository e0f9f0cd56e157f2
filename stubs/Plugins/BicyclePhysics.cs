// Stand-in for the bicycle physics plug-in: controlHub (the rider's inputs and the bike's state)
// and bicycle_code (the bike). Plain riding: the bike's Rigidbody is pushed along its forward
// by Vertical and turned by Horizontal; no balance, no falls.
using UnityEngine;

public class controlHub : MonoBehaviour
{
	public float Vertical, Horizontal;       // pedal (below 0: brake) and steering, -1..1
	public float VerticalMassShift, HorizontalMassShift;
	public bool rearBrakeOn;
	public bool reverse;                     // request: turn reverse on or off
	public bool isReverseOn;
	public bool restartBike, fullRestartBike;
	public float bikeSpeed;                  // km/h
}

public class bicycle_code : MonoBehaviour
{
	public controlHub outsideControls;
	public float topSpeed = 30f;      // km/h
	public float reverseSpeed = 5f;   // km/h
	public float acceleration = 3f;   // m/s per second at full pedal
	public float brakeDeceleration = 6f;
	public float turnRate = 60f;      // degrees per second at full steering

	Rigidbody body;

	void Awake()
	{
		body = GetComponent<Rigidbody>();
	}

	void Start()
	{
		if (outsideControls == null) outsideControls = FindObjectOfType<controlHub>();
	}

	void FixedUpdate()
	{
		controlHub c = outsideControls;
		if (c.restartBike || c.fullRestartBike) RestartBike();
		if (c.reverse)
		{
			c.isReverseOn = !c.isReverseOn;
			c.reverse = false;
		}

		Vector3 v = body.velocity;
		float speed = Vector3.Dot(v, transform.forward);
		transform.Rotate(0f, c.Horizontal * turnRate * Mathf.Clamp(speed / 2f, -1f, 1f) * Time.deltaTime, 0f);
		speed += (c.isReverseOn ? -1f : 1f) * c.Vertical * acceleration * Time.deltaTime;
		if (c.rearBrakeOn) speed = Mathf.MoveTowards(speed, 0f, brakeDeceleration * Time.deltaTime);
		speed = c.isReverseOn ? Mathf.Clamp(speed, -reverseSpeed / 3.6f, 0f) : Mathf.Clamp(speed, 0f, topSpeed / 3.6f);
		body.velocity = transform.forward * speed + Vector3.up * v.y;
		c.bikeSpeed = Mathf.Abs(speed) * 3.6f;
	}

	// Stops the bike and sets it upright, keeping its heading.
	public void RestartBike()
	{
		body.velocity = Vector3.zero;
		transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
		outsideControls.restartBike = false;
		outsideControls.fullRestartBike = false;
	}
}
