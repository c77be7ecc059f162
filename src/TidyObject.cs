using UnityEngine;

public class TidyObject : MonoBehaviour {
	public float removeTime = 30;
	// Use this for initialization
	void Start () {
		// Destroys this object removeTime seconds after Start, 30 by default.
		Destroy(gameObject,removeTime);
		
	}

}
