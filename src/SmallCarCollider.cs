/*
 * Awards score when the player's motorbike enters this car's trigger, and shows the points as
 * GUITexture clones that rise and fade out. OnTriggerEnter finds the active bike by
 * Common.currentMotor, measures the x gap between bike and car, and tells DisplayMessage whether
 * that gap is under 1.5. DisplayMessage adds the points through DataHandler, clones scroeGui
 * entries and the add textures near the screen midpoint between car and bike, and stores their
 * colors in fields. Update then fades and lifts those clones every frame through fadeout, which
 * uses the same color and position fields; when Car.isCrash or CameraScript.isPause is set, the
 * clones are destroyed instead.
 */
using UnityEngine;


/// <summary>
/// The attribute guarantees the AudioSource that audio.PlayOneShot uses in OnTriggerEnter.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SmallCarCollider : MonoBehaviour {

	public GUITexture addGui_blue, addGui_green;
	
	public AudioClip score;
	/// <summary>
	/// Depth passed to every clone's position; nothing in this class changes it from 0.
	/// </summary>
	private float z = 0;
	public GameObject camera2;

	/// <summary>
	/// Source textures that DisplayMessage clones; the shown code reads only indices 0 to 5.
	/// </summary>
	public GUITexture[] scroeGui = new GUITexture[10];
	
	/// <summary>
	/// Working copies of the clones' colors; fadeout lowers their alpha and writes them back each
	/// frame.
	/// </summary>
	private Color color1, color2, color3, blue_color, green_color, speedLevelColor;

	public bool isPerfectSmall;
	/// <summary>
	/// At 0.05 alpha per frame, a clone that starts at alpha 1 is gone after about 20 frames,
	/// rising 0.12, 0.1 or 0.08 viewport units for the three offsets.
	/// </summary>
	private float fadeSpeed = 0.05f, offsetY = 0.006f, offsetY2 = 0.005f, offsetY3 = 0.004f;
	
	public Vector3 num_three_xy, num_zero_xy, num_five, num_add, levelVector3, addVector3;
	
	public GUITexture addTexture, levelTexture, zeroNomalTexture, threeNomalTexture, fiveNomalTexture, 
						addBlueNomalTexture, addGreenNomalTexture;
	
	public Vector3 playerPos;
	
	private DataHandler datahandler;
	
	void Start () 
	{
		num_three_xy = new Vector3(0,0,0);
		num_zero_xy = new Vector3(0,0,0);
		num_five = new Vector3(0,0,0);
		num_add = new Vector3(0,0,0);
		levelVector3 = new Vector3(0,0,0);
		addVector3 = new Vector3(0,0,0);
		
		isPerfectSmall = false;
		
		datahandler = new DataHandler();
	}

	void Update () 
	{
		// Destroy is deferred to the end of the frame; on later paused frames the destroyed fields
		// compare equal to null, so these calls are skipped.
		if(Car.isCrash == true || CameraScript.isPause == true)
		{
			if (addTexture != null) Destroy(addTexture.gameObject);
			DestroyShownNumbers ();
			return;
		}
		
		// isPerfectSmall is set only by a perfect pass in gears 2 to 5, and only then do the
		// second-row texture and the blue add texture fade as well.
		if(isPerfectSmall == true)
		{
			fadeout(threeNomalTexture, zeroNomalTexture, levelTexture, fiveNomalTexture, true, true);
		}
		else
		{
			fadeout(threeNomalTexture, zeroNomalTexture, levelTexture, null, false, true);
		}
	}

	/// <summary>
	/// A car can go with its numbers still shown, as one sent flying by nitro does: they go with it.
	/// </summary>
	void OnDestroy ()
	{
		DestroyShownNumbers ();
	}

	/// <summary>
	/// Destroys the score clones that the fields hold, whole objects and not only their GUITexture.
	/// </summary>
	public void DestroyShownNumbers ()
	{
		if (levelTexture != null) Destroy(levelTexture.gameObject);
		if (zeroNomalTexture != null) Destroy(zeroNomalTexture.gameObject);
		if (threeNomalTexture != null) Destroy(threeNomalTexture.gameObject);
		if (fiveNomalTexture != null) Destroy(fiveNomalTexture.gameObject);
		if (addBlueNomalTexture != null) Destroy(addBlueNomalTexture.gameObject);
		if (addGreenNomalTexture != null) Destroy(addGreenNomalTexture.gameObject);
	}

	void OnTriggerEnter (Collider col)
	{
		if(Car.isCrash == false && col.gameObject.collider.tag == "Player")
		{
			// A motor index outside 0 to 4 leaves playerPos at its previous value, which starts as
			// the zero vector.
			switch(Common.currentMotor)
			{
				case 0:
				playerPos = GameObject.Find("moto000_full(Clone)").transform.position;
				break;
				
				case 1:
				playerPos = GameObject.Find("moto001_full(Clone)").transform.position;
				break;
				
				case 2:
				playerPos = GameObject.Find("moto002_full(Clone)").transform.position;
				break;
				
				case 3:
				playerPos = GameObject.Find("moto003_full(Clone)").transform.position;
				break;
				
				case 4:
				playerPos = GameObject.Find("moto004_full(Clone)").transform.position;
				break;
			}
						
			float x1 = this.transform.position.x;
			// Example: bike at x 3.2 and car at x 2.0 give a gap of 1.2, which is under 1.5, so
			// the pass counts as perfect.
			float distance = GetDistance(playerPos.x, x1);
			if(distance < 1.5f)
				DisplayMessage(true);
			else
				DisplayMessage(false);
			
			if(Common.isMusic == true)
				audio.PlayOneShot(score);
		}
	}
	
	void DisplayMessage(bool isPerfect)
	{
		// A new pass takes the place of the numbers still shown.
		DestroyShownNumbers ();
		// Only the x of the display vector is used; every pass is drawn from a fixed height of
		// 0.4, with rows at 0.4, 0.35 and 0.3 and a right column 0.06 to the right.
		float x = GetGuiDisplayVector().x, y = 0.4f;
		
		// Each award is a separate load and save, so a pass adds 10, plus the gear for gears 2 to
		// 5, plus the gear again if perfect: gear 3 with a perfect pass adds 10 + 3 + 3 = 16, and
		// any other gear adds only 10.
		float carScore = datahandler.LoadScoreCount();
		carScore += 10f;
		datahandler.SaveScoreCount(carScore);
		
		num_three_xy.Set(x, y, z);
		threeNomalTexture = Instantiate(scroeGui[1], num_three_xy, transform.rotation) as GUITexture;
		color1 = Color.yellow;
		// The color is written to the source entry after it has been cloned, so it affects later
		// clones; this clone shows color1 once fadeout runs.
		scroeGui[1].color = Color.yellow;
		threeNomalTexture.transform.position = num_three_xy;
		
		num_zero_xy.Set(x + 0.06f, y, z);
		zeroNomalTexture = Instantiate(scroeGui[0], num_zero_xy, transform.rotation) as GUITexture;
		color2 = Color.yellow;
		scroeGui[0].color = Color.yellow;
		zeroNomalTexture.transform.position = num_zero_xy;
		
		// Gears other than 2 to 5 create no second-row textures, and levelTexture and
		// addGreenNomalTexture stay null after DestroyShownNumbers.
		switch(Car.gear)
		{
			case 2:
			float tempScoreCount1 = datahandler.LoadScoreCount();
			
			tempScoreCount1 += 2;
			datahandler.SaveScoreCount(tempScoreCount1);
			
			levelVector3.Set(x + 0.06f, y - 0.05f, z);
			levelTexture = Instantiate(scroeGui[2], levelVector3, transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[2].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(x, y - 0.05f, z);
			addGreenNomalTexture= Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
			
			// The clone's own color is read and then replaced, so the green add texture always
			// starts at opaque green.
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
			
			case 3:
			float tempScoreCount2 = datahandler.LoadScoreCount();
			
			tempScoreCount2 += 3;
			datahandler.SaveScoreCount(tempScoreCount2);
			
			levelVector3.Set(x + 0.06f, y - 0.05f, z);
			levelTexture = Instantiate(scroeGui[3], levelVector3, transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[3].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(x, y - 0.05f, z);
			addGreenNomalTexture= Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
			
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;

			break;
			
			case 4:
			float tempScoreCount3 = datahandler.LoadScoreCount();
			
			tempScoreCount3 += 4;
			datahandler.SaveScoreCount(tempScoreCount3);
			
			levelVector3.Set(x + 0.06f, y - 0.05f, z);
			levelTexture = Instantiate(scroeGui[4], levelVector3, transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[4].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(x, y - 0.05f, z);
			addGreenNomalTexture= Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
			
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
			
			case 5:
			float tempScoreCount4 = datahandler.LoadScoreCount() + 5;
			datahandler.SaveScoreCount(tempScoreCount4);
			
			levelVector3.Set(x + 0.06f, y - 0.05f, z);
			levelTexture = Instantiate(scroeGui[5], levelVector3, transform.rotation) as GUITexture;
			speedLevelColor = Color.green;
			scroeGui[5].color = Color.green;
			levelTexture.transform.position = levelVector3;
			
			addVector3.Set(x, y - 0.05f, z);
			addGreenNomalTexture= Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
			
			green_color = addGreenNomalTexture.color;
			green_color = Color.green;
			addGreenNomalTexture.transform.position = addVector3;
			break;
		}
		
		// Even a perfect pass earns no third row unless the gear is 2 to 5.
		if(isPerfect == true)
		{
			switch(Car.gear)
			{
				case 2:
				float tempScoreCount1 = datahandler.LoadScoreCount();
				
				tempScoreCount1 += 2;
				datahandler.SaveScoreCount(tempScoreCount1);
				
				num_five.Set(x + 0.06f, y -0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[2], num_five, transform.rotation) as GUITexture;
				color3 = Color.cyan;
				scroeGui[2].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(x, y -0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
				// Unlike the green one, the blue add texture keeps the color of its clone as its
				// starting value.
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
				
				case 3:
				float tempScoreCount2 = datahandler.LoadScoreCount();
				
				tempScoreCount2 += 3;
				datahandler.SaveScoreCount(tempScoreCount2);
				
				num_five.Set(x + 0.06f, y -0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[3], num_five, transform.rotation) as GUITexture;
				color3 = Color.cyan;
				scroeGui[3].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(x, y -0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
				
				case 4:
				float tempScoreCount3 = datahandler.LoadScoreCount();
				
				tempScoreCount3 += 4;
				datahandler.SaveScoreCount(tempScoreCount3);
				
				num_five.Set(x + 0.06f, y -0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[4], num_five, transform.rotation) as GUITexture;
				color3 = Color.cyan;
				scroeGui[4].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(x, y -0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
				
				case 5:
				float tempScoreCount4 = datahandler.LoadScoreCount() + 5;
				datahandler.SaveScoreCount(tempScoreCount4);
				
				num_five.Set(x + 0.06f, y -0.1f, z);
				fiveNomalTexture = Instantiate(scroeGui[5], num_five, transform.rotation) as GUITexture;
				color3 = Color.cyan;
				scroeGui[5].color = Color.cyan;
				fiveNomalTexture.transform.position = num_five;
				
				num_add.Set(x, y -0.1f, z);
				addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
				blue_color = addBlueNomalTexture.color;
				addBlueNomalTexture.transform.position = num_add;
				isPerfectSmall = true;
				break;
			}
		}
	}

	/// <summary>
	/// Returns viewport fractions: x is the midpoint of the car's and the bike's screen x, y is the
	/// car's screen height fraction.
	/// </summary>
	Vector2 GetGuiDisplayVector()
	{
		Vector2 rt = new Vector2();
		Vector3 col = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 play = Camera.main.WorldToScreenPoint(playerPos);
		
		if(play.x>col.x)
		{
			// Both branches reduce to (play.x + col.x) / 2 / Screen.width. Example: width 800,
			// bike at 600 and car at 200 give 0.75 - 0.25 = 0.5.
			rt.x = play.x/Screen.width - (play.x-col.x)/(Screen.width*2);
			rt.y = col.y/Screen.height;
		}
		else
		{
			rt.x = play.x/Screen.width + (col.x - play.x)/(Screen.width*2);
			rt.y = col.y/Screen.height;
		}
		// x is kept within 0.05 to 0.9, so the right column at x + 0.06 lies no further right than
		// 0.96.
		if(rt.x>.9f)
			rt.x = .9f;
		else if(rt.x <.05f)
			rt.x = .05f;
		
		return rt;
	}

	/// <summary>
	/// Returns the absolute difference of the two x values, so the order of the arguments does not
	/// matter.
	/// </summary>
	float GetDistance(float player_x, float collider_x)
	{
		float distance;
		if(player_x > collider_x)
		{
			distance = player_x - collider_x;
		}
		else
		{
			distance = collider_x - player_x;
		}
		return distance;
	}

	/// <summary>
	/// Called every frame from Update; the clones are not destroyed here, they stay until the next
	/// pass, a crash or pause, or OnDestroy.
	/// </summary>
	void fadeout(GUITexture nomal1, GUITexture nomal2, GUITexture level, GUITexture additional, bool isBule, bool isGreen)
	{
		if(nomal1 != null)
		{
			// All the textures are gated on the first texture's alpha. Once that reaches zero,
			// none of them fade or move any more, even if their own alpha is still above zero.
			if(nomal1.color.a > 0)
			{
				if(nomal1 != null)
				{
					color1.a -= fadeSpeed;
					nomal1.color = color1;
					
					// Each frame lifts the texture by its offset from where it is now, so the rise
					// adds up while the fade goes on.
					num_three_xy.Set(nomal1.transform.position.x, nomal1.transform.position.y + offsetY, nomal1.transform.position.z);
					nomal1.transform.position = num_three_xy;
				}
				
				if(nomal2 != null)
				{
					color2.a -= fadeSpeed;
					nomal2.color = color2;
					
					num_zero_xy.Set(nomal2.transform.position.x, nomal2.transform.position.y + offsetY, nomal2.transform.position.z);
					nomal2.transform.position = num_zero_xy;
				}
				
				if(level != null)
				{
					speedLevelColor.a -= fadeSpeed;
					level.color = speedLevelColor;
					
					levelVector3.Set(level.transform.position.x, level.transform.position.y + offsetY2, level.transform.position.z);
					level.transform.position = levelVector3;
				}
				
				if(additional != null)
				{
					color3.a -= fadeSpeed;
					additional.color = color3;
				
					num_five.Set(additional.transform.position.x, additional.transform.position.y + offsetY3, additional.transform.position.z);
					additional.transform.position = num_five;
				}
				
				// The add textures are not passed in as parameters and are read straight from the
				// fields, so the flags only choose whether they fade.
				if(isBule == true && addBlueNomalTexture != null)
				{
					blue_color.a -= fadeSpeed;
					addBlueNomalTexture.color = blue_color;
					
					num_add.Set(addBlueNomalTexture.transform.position.x, addBlueNomalTexture.transform.position.y + offsetY3, addBlueNomalTexture.transform.position.z);
					addBlueNomalTexture.transform.position = num_add;
				}
				
				if(isGreen == true && addGreenNomalTexture != null)
				{
					green_color.a -= fadeSpeed;
					addGreenNomalTexture.color = green_color;
					
					addVector3.Set(addGreenNomalTexture.transform.position.x, addGreenNomalTexture.transform.position.y + offsetY2, addGreenNomalTexture.transform.position.z);
					addGreenNomalTexture.transform.position = addVector3;
				}
			}			
		}
	}

}
