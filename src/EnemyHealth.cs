using UnityEngine;

public class EnemyHealth : MonoBehaviour {
	EnemyAI _enemyAI;
	// Use this for initialization
	void Start () {
	
		EnemyAI ai = GetComponent<EnemyAI> ();
    }
	
	// Update is called once per frame
	void Update () {
        
        // This takes whichever EnemyAI the scene search returns first, not necessarily the one on
        // this object.
        Vector3 activePosition = FindObjectOfType<EnemyAI>().gameObject.transform.position;
		
  }
}
