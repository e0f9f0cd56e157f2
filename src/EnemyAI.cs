/*
 * Moves this object straight toward the Player-tagged object every frame, ignoring obstacles.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {
	public float Speed = 50f;

	Transform _playerTransform;
	Transform _myTransform;
	void Start(){
		GameObject go = GameObject.FindGameObjectWithTag ("Player");
		// With no Player found, an error is logged and _playerTransform stays null.
		if (!go)
			Debug.LogError ("Could not find the main player. Ensure it has the player tag set.");
		else
			_playerTransform = go.transform;
		_myTransform = transform;
	}
	void Update () {
		// 50 units per second at 0.02 s per frame moves 1 unit.
		float correctSpeed = Speed * Time.deltaTime;
		  _myTransform.position = (Vector3.MoveTowards (_myTransform.position, _playerTransform.position, correctSpeed));

	}
}
