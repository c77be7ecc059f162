/*
 * Enables this object's light only when road 0 is selected, and disables it for every other road.
 */
using UnityEngine;

public class SunShineControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (Common.gameRoad == 0)
        {
            gameObject.light.enabled = true;
        }
        else
        {
            gameObject.light.enabled = false;
        }
	}
	
}
