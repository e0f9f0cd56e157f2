// Stand-in for the Standard Assets vehicle scripts (UnityStandardAssets.Vehicles.Car: CarController,
// CarUserControl, CarAudio), with the statics the game added to CarController. Plain driving: no wheels,
// the car's Rigidbody is pushed along its forward and turned about its up axis.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
	{
		public static float CurrentCarSpeed;    // speed of the car last driven, in CurrentSpeed's unit
		public static bool _IsFrontDrive;       // set by the game's gas pedal
		public static bool _CanDriveFuel = true; // false: no drive (empty tank, getting out)
		public static bool _IsTankNow;          // a tank turns on the spot

		public float topSpeed = 120f;     // mph, as CurrentSpeed
		public float reverseSpeed = 20f;  // mph
		public float acceleration = 8f;   // m/s per second at full throttle
		public float brakeDeceleration = 20f; // m/s per second at full handbrake
		public float turnRate = 60f;      // degrees per second at full steering

		const float MphPerMs = 2.23693629f;
		Rigidbody m_Rigidbody;

		public float CurrentSpeed { get { return m_Rigidbody.velocity.magnitude * MphPerMs; } }

		void Awake()
		{
			m_Rigidbody = GetComponent<Rigidbody>();
		}

		public void Move(float steering, float accel, float footbrake, float handbrake)
		{
			steering = Mathf.Clamp(steering, -1f, 1f);
			accel = Mathf.Clamp(accel, 0f, 1f);
			footbrake = -Mathf.Clamp(footbrake, -1f, 0f);
			handbrake = Mathf.Clamp(handbrake, 0f, 1f);
			if (!_CanDriveFuel) { accel = 0f; footbrake = 0f; }

			Vector3 v = m_Rigidbody.velocity;
			float speed = Vector3.Dot(v, transform.forward);
			// A car turns only while it rolls (and the other way when backing); a tank also on the spot.
			float turn = _IsTankNow ? 1f : Mathf.Clamp(speed / 5f, -1f, 1f);
			transform.Rotate(0f, steering * turnRate * turn * Time.deltaTime, 0f);

			speed += (accel - footbrake) * acceleration * Time.deltaTime;
			speed = Mathf.MoveTowards(speed, 0f, handbrake * brakeDeceleration * Time.deltaTime);
			speed = Mathf.Clamp(speed, -reverseSpeed / MphPerMs, topSpeed / MphPerMs);
			m_Rigidbody.velocity = transform.forward * speed + Vector3.up * v.y;
			CurrentCarSpeed = CurrentSpeed;
		}
	}

	public class CarUserControl : MonoBehaviour
	{
		public static float handbrake;

		CarController m_Car;

		void Awake()
		{
			m_Car = GetComponent<CarController>();
		}

		// The car joystick (ETC axes "Horizontal"/"Vertical"), else the input axes of the same names;
		// the game's gas pedal (CarController._IsFrontDrive) holds the throttle down.
		void FixedUpdate()
		{
			float h = Axis("Horizontal");
			float v = Axis("Vertical");
			if (v == 0f && CarController._IsFrontDrive) v = 1f;
			m_Car.Move(h, v, v, handbrake);
		}

		static float Axis(string name)
		{
			float a = ETCInput.GetAxis(name);
			return a != 0f ? a : Input.GetAxis(name);
		}
	}

	// Engine sound: state only.
	public class CarAudio : MonoBehaviour
	{
	}
}
