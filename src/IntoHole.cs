/*
 * When a collider tagged Player enters, this sets GameInfo.isSpeedup and sends SpeedUp to the
 * motor clone picked by Common.currentMotor (0–4). It then raises CameraScript.gameLevel, even
 * when currentMotor matches none of those five values.
 */
using UnityEngine;

public class IntoHole : MonoBehaviour {
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.collider.tag == "Player")
		{	
			GameInfo.isSpeedup = true;
			
			if(Common.currentMotor == 0)
			{	
				GameObject.Find("moto000_full(Clone)").SendMessage("SpeedUp");
			}
			else if(Common.currentMotor == 1)
			{	
				GameObject.Find("moto001_full(Clone)").SendMessage("SpeedUp");
			}
			else if(Common.currentMotor == 2)
			{	
				GameObject.Find("moto002_full(Clone)").SendMessage("SpeedUp");
			}
			else if(Common.currentMotor == 3)
			{	
				GameObject.Find("moto003_full(Clone)").SendMessage("SpeedUp");
			}
			else if(Common.currentMotor == 4)
			{	
				GameObject.Find("moto004_full(Clone)").SendMessage("SpeedUp");
			}
			
			CameraScript.gameLevel ++;
		}
	}
}
