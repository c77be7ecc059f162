using UnityEngine;

/// <summary>
/// Controls the game start scene, and GT message occurrences.
/// </summary>
public class GameInfo : MonoBehaviour 
{
	// GUITextures on screen
	private GUITexture ready;
	private GUITexture go;
	private GUITexture info_control;
	private GUITexture info_touch;
	public GUITexture info_touch_icon;
	private GUITexture speedup;
	private GUITexture becareful;
	private GUITexture newrecord;
	private GUITexture boss;
	public static bool isSpeedup = false;
	
	private GUITexture readyGui;
	private GUITexture goGui;
	private GUITexture info_controlGui;
	private GUITexture info_touchGui;
	private GUITexture info_touch_iconGui;
	private GUITexture speedupGui;
	private GUITexture becarefulGui;
	private GUITexture newrecordGui;
	private GUITexture bossGui;

	// Initial vectors
	private Vector3 readyVector;
	private Vector3 goVector;

	public static float start_time;
	private float speedupTime;
	private DataHandler datahandler;
	
	private bool isFirst = true;
	
	public static bool isNew = true;
	

	void Start () 
	{
		// isFirst is an instance field, so this block runs once per GameInfo instance; isNew and
		// start_time are static and are reset for every new scene load.
		if(isFirst)
		{
			isNew = true;
			start_time = Time.time;
			datahandler = new DataHandler();
			
			//---setup initial gui vectors based on game visual view angle----
			if(Common.gameVisualAngle)
			{
				readyVector = new Vector3(0.5f, 0.5f, 0);
				goVector = new Vector3(0.5f, 0.5f, 0);
			}
			else
			{
				readyVector = new Vector3(0.5f, 0.55f, 0);
				goVector = new Vector3(0.5f, 0.55f, 0);
			}
				
			isFirst = false;
			
			if(ready == null)
			{
				// Prefabs are loaded from the language folder, so GUILanguage.SwitchToEng must run
				// before this Start to get the English art.
				ready = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/Ready", typeof(GUITexture)) as GUITexture;
			}
			
			if(go == null)
			{
				go = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/Go", typeof(GUITexture)) as GUITexture;
			}
			
			if(info_control == null)
			{
				info_control = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/tap_turn", typeof(GUITexture)) as GUITexture;
			}
			
			if(info_touch == null)
			{
				info_touch = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/tap_word", typeof(GUITexture)) as GUITexture;
			}
			
			if(speedup == null)
			{
				speedup = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/speedup", typeof(GUITexture)) as GUITexture;
			}
			
			if(becareful == null)
			{
				becareful = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/becareful", typeof(GUITexture)) as GUITexture;
			}
			
			if(newrecord == null)
			{
				newrecord = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/newrecord", typeof(GUITexture)) as GUITexture;
			}

			if(boss == null)
			{
				boss = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/bossNotify", typeof(GUITexture)) as GUITexture;
			}
		}
	}
	
	void Update () 
	{
		// Stop animations when paused
		if (CameraScript.isPause)
		{
			// Clearing the boost start time while paused lets ControlInfo's speedUpStartTime <= 0
			// checks pass again after resuming.
			Car.speedUpStartTime=0;
		}
		// simply do nothing when the car has crashed or game paused
		if (Car.isCrash || CameraScript.isPause) 
		{
			return;
		}
		
		// Start the game
		StartSence();
		
		// Display GT messages
		MessageDisplay();
		
		// Display control instruction for first time player
		ControlInfo();

		// for bug fix for animation
		if(CameraScript.cameraStatus == 4)
		{
			Destroy(speedupGui);
			Destroy(becarefulGui);
			Destroy(newrecordGui);
			Destroy(bossGui);
		}
		
		
	}
	
	
	#region Display game messages
	private void MessageDisplay ()
	{
		// Display "Speedup" instruction
		if(speedupGui == null && Time.time - speedupTime > 10 && isSpeedup)
		{
			speedupTime = Time.time;

			speedupGui = Instantiate(speedup, new Vector3 (speedup.transform.position.x, speedup.transform.position.y,0), 
				transform.rotation) as GUITexture;
			speedupGui.animation.Play();
			isSpeedup = false;
		}
		
		// Display Boss notification
		if(ItemsAndMessages.bossOccurence && !ItemsAndMessages.bossNtfd)
		{
			// bossNtfd latches the notice so it is created once per boss event until BossReSet
			// clears it.
			bossGui = Instantiate(boss, new Vector3 (boss.transform.position.x, boss.transform.position.y,0), 
				transform.rotation) as GUITexture;
			bossGui.animation.Play();
			ItemsAndMessages.bossNtfd = true;
		}
		
		// Display "Becareful" when getting to the maximum left or right of the road
		if(GameObject.Find("Collider1").transform.position.x > 2.5f || GameObject.Find("Collider1").transform.position.x < -2.5f)
		{
			if(becarefulGui == null)
			{
				becarefulGui = Instantiate(becareful, new Vector3 (becareful.transform.position.x, becareful.transform.position.y,0), 
					transform.rotation) as GUITexture;
				becarefulGui.animation.Play();
			}
		}
		
		// Display "New Record" at the moment player crossing the high score
		if((int)datahandler.LoadScoreCount() > Common.highScore && Common.highScore != 0 && newrecordGui == null && isNew)
		{
			
			newrecordGui = Instantiate(newrecord, new Vector3 (newrecord.transform.position.x, newrecord.transform.position.y,0), 
				transform.rotation) as GUITexture;
			newrecordGui.animation.Play();
			
			isNew = false;
			
		}
	}
	#endregion
	
	
	#region Start sece
	
	/// <summary>
	/// Display "Gos" at the game start scene
	/// </summary>
	private void StartSence()
	{
		if(!Common.isFirstSavemeOver)
		{
			// show "Ready"
			if(Time.time - start_time <= 1 && readyGui == null)
			{
				readyGui = Instantiate(ready, readyVector, transform.rotation)
					as GUITexture;
				readyGui.animation.Play();
			}
				
			// show "Go"
			if(Time.time - start_time > 1 && Time.time - start_time < 3 && goGui == null)
			{
				goGui = Instantiate(go, goVector, transform.rotation)
					as GUITexture;
				goGui.animation.Play();
			}
		}

		// display nitro and rocket button after the start gos for 0.5 seconds
		if(Time.time - start_time > 2.5f)
		{
			Dashboard.isNitroAndRocketEnable = true;
		}
	}
	#endregion
	
	#region Control instruction
	/// <summary>
	/// Display "Tap to drag" and Control hints in the game for first time player.
	/// </summary>
	private void ControlInfo()
	{
		if(!Common.isFirstSavemeOver)
		{
			// The hints are skipped while the car is accelerating, and also during a boost.
			if (Car.isAcceleration)
			{
				return;
			}
			
			// The touch hint appears between 4 and 7 s and the turn hint between 8 and 11 s, each
			// once while its instance still exists.
			if(Time.time - start_time >= 4 && Time.time - start_time < 7 && Car.speedUpStartTime <= 0
				&& info_touchGui == null && info_touch_iconGui == null)
			{
					info_touchGui = Instantiate(info_touch, new Vector3 (info_touch.transform.position.x, info_touch.transform.position.y,0),
						transform.rotation) as GUITexture;
					info_touch_iconGui = Instantiate(info_touch_icon, new Vector3 (info_touch_icon.transform.position.x, info_touch_icon.transform.position.y,0),
						transform.rotation) as GUITexture;
					
					info_touchGui.animation.Play();
					info_touch_iconGui.animation.Play();
			}
			
			if(Time.time - start_time >= 8 && Time.time - start_time < 11 && Car.speedUpStartTime <= 0
				&& info_controlGui == null)
			{
					info_controlGui = Instantiate(info_control, new Vector3 (info_control.transform.position.x, info_control.transform.position.y,0),
						transform.rotation) as GUITexture;
					info_controlGui.animation.Play();
			}
			
			
		}
	}
	#endregion
}
