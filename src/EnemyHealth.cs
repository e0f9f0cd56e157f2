using UnityEngine;

public class EnemyHealth : MonoBehaviour {
	EnemyAI _enemyAI;
	// Use this for initialization
	void Start () {
	
		_enemyAI = GetComponent<EnemyAI> ();
    }
	
	// Update is called once per frame
	void Update () {
        
        Vector3 activePosition = _enemyAI.gameObject.transform.position;
		
  }
}
