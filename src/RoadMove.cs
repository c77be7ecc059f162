/*
 * Relays a Player-tagged collider entering this trigger to the object named RoadInit, sending
 * index to RoadHandlerDisable, then RoadRenderHandler.
 */
using UnityEngine;

public class RoadMove : MonoBehaviour {

    public int index;
	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        
        if (col.gameObject.collider.tag == "Player")
        {
            GameObject.Find("RoadInit").SendMessage("RoadHandlerDisable", index);
            GameObject.Find("RoadInit").SendMessage("RoadRenderHandler", index);
        }
    }
}
