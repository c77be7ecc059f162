using UnityEngine;

public class Wheel : MonoBehaviour {

    private float gameStartTime;
	// Use this for initialization
	void Start () {
        gameStartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        // Wheels stay still for the first 2 seconds after Start, then turn -50 degrees per second
        // scaled by Car.currentSpeed.
        if (Time.time - gameStartTime > 2)
        {
            this.transform.Rotate(new Vector3(-50f * Time.deltaTime * Car.currentSpeed, 0, 0));
        }
	
	}
}
