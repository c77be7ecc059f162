using UnityEngine;

public class GlowControl : MonoBehaviour {
	private	Camera mCamera;
	
	// Use this for initialization
	void Start () {
		mCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
	}
	
	// Update is called once per frame
	void Update () {
		float camRot = mCamera.transform.rotation.eulerAngles.x; // the camera angle
		// Doubles the camera pitch offset from 10°: a pitch of 25° gives an extra z roll of 30°.
		float angle = (camRot-10)*2;
		transform.rotation = Quaternion.Euler(new Vector3(0, 90, 90+angle)); // make the glow direction perpendicular to the camera view angle
	}
}
