/*
 * Shows a floating score popup when the player's motorcycle passes through this car's trigger, and
 * adds the points to the stored score count. OnTriggerEnter finds the current motorcycle, measures
 * the horizontal gap and calls DisplayMessage. DisplayMessage clones digit and plus-sign
 * GUITextures from the public prefabs into viewport positions and keeps the clones in fields.
 * Update then calls fadeout each frame, which raises those clones and lowers their alpha through
 * the shared color fields until the first digit is clear. The clones are destroyed by the next
 * pass, by a crash or pause, or when this car is destroyed.
 */
using UnityEngine; 


/// <summary>
/// The audio property used in OnTriggerEnter relies on this AudioSource being present.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MediumCarCollider : MonoBehaviour
{
    /// <summary>
    /// Digit prefabs indexed by the digit they show: the gear rows clone scroeGui[gear] for gears 2
    /// to 5, and the first row clones indices 2 and 0 to match the 20 points added.
    /// </summary>
    public GUITexture[] scroeGui = new GUITexture[10];
    public GUITexture addGui_blue;
    public GUITexture addGui_green;
    public AudioClip score;
	/// <summary>
	/// Never assigned here, so every popup clone gets z 0.
	/// </summary>
	private float z;
	/// <summary>
	/// Working colors for the clones. fadeout lowers their alpha by fadeSpeed and writes them back,
	/// so DisplayMessage must set them before the first fade. color1 and color2 go with the first
	/// row, speedLevelColor and green_color with the second, and color3 and blue_color with the
	/// third.
	/// </summary>
	private Color color1;
	private Color color2;
	private Color color3;
	private Color blue_color;
    private Color green_color;
    private Color speedLevelColor;


	
    /// <summary>
    /// Once a perfect pass sets this, Update also fades the third row; nothing in this class clears
    /// it after Start.
    /// </summary>
    public bool isPerfectMedium = false;
    /// <summary>
    /// Scratch vectors, used both to place each clone and to move it up in fadeout.
    /// </summary>
    public Vector3 num_three_xy ;
    public Vector3 num_zero_xy ;
    public Vector3 num_five;
    public Vector3 num_add;
    public Vector3 levelVector3;
    public Vector3 addVector3;

    /// <summary>
    /// addTexture is only destroyed here, on crash or pause; the fields below hold the clones made
    /// by DisplayMessage.
    /// </summary>
    public GUITexture addTexture;
    public GUITexture levelTexture;
    public GUITexture zeroNomalTexture;
    public GUITexture threeNomalTexture;
    public GUITexture fiveNomalTexture;
    public GUITexture addBlueNomalTexture;
    public GUITexture addGreenNomalTexture;
	/// <summary>
	/// Per-frame alpha drop: a clone at full alpha fades out in about 20 Update calls.
	/// </summary>
	private float fadeSpeed = 0.05f;
    /// <summary>
    /// Per-frame rise in viewport units for the first, second and third rows. Over 20 frames the
    /// first row climbs 0.12 and the third 0.08, so the rows spread apart as they fade.
    /// </summary>
    private float offsetY = 0.006f;
    private float offsetY2 = 0.005f;
    private float offsetY3 = 0.004f;

	public Vector3 playerPos;
    /// <summary>
    /// Reads and writes the running score; each award is a separate load, add and save.
    /// </summary>
    private DataHandler datahandler; 

	// Use this for initialization
	void Start ()
	{
		// Clears the scratch positions and the perfect flag; one DataHandler is created here and
		// reused for every pass.
		num_three_xy = new Vector3 (0, 0, 0);
		num_zero_xy = new Vector3 (0, 0, 0);
		num_five = new Vector3 (0, 0, 0);
		num_add = new Vector3 (0, 0, 0);
		levelVector3 = new Vector3 (0, 0, 0);
		addVector3 = new Vector3 (0, 0, 0);
        isPerfectMedium = false;
        datahandler = new DataHandler(); 
	}
	
	// Update is called once per frame
	void Update ()
	{
        // A crash or pause removes all popups at once and skips fading for this frame.
        if (Car.isCrash || CameraScript.isPause)
        {
            if (addTexture != null) Destroy(addTexture.gameObject);
            DestroyShownNumbers();
            return;
        }
	
        // fadeout is driven by threeNomalTexture, so nothing moves before the first pass. The
        // green plus always fades; the third row and the blue plus fade only after a perfect pass.
        if (isPerfectMedium)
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
    void OnDestroy()
    {
        DestroyShownNumbers();
    }

    /// <summary>
    /// Destroys the score clones that the fields hold, whole objects and not only their GUITexture.
    /// </summary>
    void DestroyShownNumbers()
    {
        if (levelTexture != null) Destroy(levelTexture.gameObject);
        if (zeroNomalTexture != null) Destroy(zeroNomalTexture.gameObject);
        if (threeNomalTexture != null) Destroy(threeNomalTexture.gameObject);
        if (fiveNomalTexture != null) Destroy(fiveNomalTexture.gameObject);
        if (addBlueNomalTexture != null) Destroy(addBlueNomalTexture.gameObject);
        if (addGreenNomalTexture != null) Destroy(addGreenNomalTexture.gameObject);
    }

    void OnTriggerEnter(Collider col)
    {

        // Scores only while the car has not crashed, and only for colliders tagged Player.
        if (!Car.isCrash && col.gameObject.collider.tag == "Player")
        {
            // Finds the chosen motorcycle by its clone name. For a value outside 0 to 4, playerPos
            // keeps its last value, which is the zero vector before any pass.
            switch (Common.currentMotor)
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
                default:
                    break;
            }

            // Only the horizontal gap counts. With the player at x 2.0 and this car at x 1.0 the
            // gap is 1.0, under 1.5, so the pass is perfect.
            float collder_x = transform.position.x;
            float distance_x = GetDistance(playerPos.x, collder_x);
            if (distance_x <1.5f)
            {
  
                DisplayMessage(true);
            }
            else
            {
                DisplayMessage(false);
            }
            // The pass sound plays only when music is enabled in Common.
            if (Common.isMusic)
            {
                audio.PlayOneShot(score);
            }
        }
       
    }
    /// <summary>
    /// Awards and shows points for one pass: always 20, plus the gear number for gears 2 to 5, plus
    /// the gear again when perfect. In gear 3 a perfect pass adds 20 + 3 + 3 = 26. Rows stack down
    /// from y 0.40 in steps of 0.05, with the plus or first digit at x and the next digit at x +
    /// 0.06.
    /// </summary>
    private void DisplayMessage( bool isPerfect )
    {
            // A new pass takes the place of the numbers still shown.
            DestroyShownNumbers();
            // Only x of the midpoint is used; y is fixed, so the popup height does not follow the
            // car.
            float x = GetGuiDisplayVector().x;
            float y = 0.40f;
            // The 20 is saved before the gear switch reloads the count, so each later addition
            // builds on it.
            float currentScore = datahandler.LoadScoreCount();
            currentScore += 20;
            datahandler.SaveScoreCount(currentScore);

            num_three_xy.Set(x , y, z);
            // The prefab's color is changed after cloning, so the clone's shown color comes from
            // color1 when fadeout first writes it.
            threeNomalTexture = Instantiate(scroeGui[2], num_three_xy, transform.rotation) as GUITexture;
            color1 = Color.yellow;
            scroeGui[2].color = Color.yellow;
            threeNomalTexture.transform.position = num_three_xy;

            num_zero_xy.Set(x + 0.06f, y, z);
            zeroNomalTexture = Instantiate(scroeGui[0], num_zero_xy, transform.rotation) as GUITexture;
            color2 = Color.yellow;
            scroeGui[0].color = Color.yellow;
            zeroNomalTexture.transform.position = num_zero_xy;

            // The second row sits 0.05 lower and shows the gear digit in green, with a plus sign
            // made from addGui_green.
            switch (Car.gear)
            {
                // For any gear outside 2 to 5, no second or third row is made and only the 20
                // points are awarded.
                case 2:
                    float currentScore2 = datahandler.LoadScoreCount();
                    currentScore2 += 2;
                    datahandler.SaveScoreCount(currentScore2);

                    levelVector3.Set(x + 0.06f, y - 0.05f, z);
                    levelTexture = Instantiate(scroeGui[2], levelVector3, transform.rotation) as GUITexture;
                    speedLevelColor = Color.green;
                    scroeGui[2].color = Color.green;
                    levelTexture.transform.position = levelVector3;
                    addVector3.Set(x, y - 0.05f, z);
                    addGreenNomalTexture = Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
                    // green_color ends as pure green, whatever color the clone has.
                    green_color = addGreenNomalTexture.color;
                    green_color = Color.green;
                    addGreenNomalTexture.transform.position = addVector3;
                    break;
                case 3:
                    float currentScore3 = datahandler.LoadScoreCount();
                    currentScore3 += 3;
                    datahandler.SaveScoreCount(currentScore3);
                    levelVector3.Set(x + 0.06f, y - 0.05f, z);
                    levelTexture = Instantiate(scroeGui[3], levelVector3, transform.rotation) as GUITexture;
                    speedLevelColor = Color.green;
                    scroeGui[3].color = Color.green;
                    levelTexture.transform.position = levelVector3;
                    addVector3.Set(x, y - 0.05f, z);
                    addGreenNomalTexture = Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
                    green_color = addGreenNomalTexture.color;
                    green_color = Color.green;
                    addGreenNomalTexture.transform.position = addVector3;

                    break;
                case 4:
                    float currentScore4 = datahandler.LoadScoreCount();
                    currentScore4 += 4;
                    datahandler.SaveScoreCount(currentScore4);
                    levelVector3.Set(x + 0.06f, y - 0.05f, z);
                    levelTexture = Instantiate(scroeGui[4], levelVector3, transform.rotation) as GUITexture;
                    speedLevelColor = Color.green;
                    scroeGui[4].color = Color.green;
                    levelTexture.transform.position = levelVector3;
                    addVector3.Set(x, y - 0.05f, z);
                    addGreenNomalTexture = Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
                    green_color = addGreenNomalTexture.color;
                    green_color = Color.green;
                    addGreenNomalTexture.transform.position = addVector3;

                    break;
                case 5:
                    float currentScore5 = datahandler.LoadScoreCount();
                    currentScore5 += 5;
                    datahandler.SaveScoreCount(currentScore5);
                    levelVector3.Set(x + 0.06f, y - 0.05f, z);
                    levelTexture = Instantiate(scroeGui[5], levelVector3, transform.rotation) as GUITexture;
                    speedLevelColor =Color.green;
                    scroeGui[5].color = Color.green;
                    levelTexture.transform.position = levelVector3;
                    addVector3.Set(x, y - 0.05f, z);
                    addGreenNomalTexture = Instantiate(addGui_green, addVector3, transform.rotation) as GUITexture;
                    green_color = addGreenNomalTexture.color ;
                    green_color = Color.green;
                    addGreenNomalTexture.transform.position = addVector3;
                    
                    break;
            }




            // A perfect pass repeats the gear bonus in a third row 0.1 below the first, in cyan
            // with the blue plus, and switches Update to fade it too.
            if (isPerfect)
            {
                switch (Car.gear)
                {
                    case 2:
                        float currentScore2 = datahandler.LoadScoreCount();
                        currentScore2 += 2;
                        datahandler.SaveScoreCount(currentScore2);
                        num_five.Set(x + 0.06f, y - 0.1f, z);
                        fiveNomalTexture = Instantiate(scroeGui[2], num_five, transform.rotation) as GUITexture;
                        color3 = Color.cyan;
                        scroeGui[2].color = Color.cyan;
                        fiveNomalTexture.transform.position = num_five;

                        num_add.Set(x, y - 0.1f, z);
                        addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;

                        // Unlike the green plus, the blue plus keeps the color of its prefab, read
                        // back from the clone.
                        blue_color = addBlueNomalTexture.color;
                        addBlueNomalTexture.transform.position = num_add;
                        isPerfectMedium = true;
                        break;
                    case 3:
                        float currentScore3 = datahandler.LoadScoreCount();
                        currentScore3 += 3;
                        datahandler.SaveScoreCount(currentScore3);
                        num_five.Set(x + 0.06f, y - 0.1f, z);
                        fiveNomalTexture = Instantiate(scroeGui[3], num_five, transform.rotation) as GUITexture;
                        color3 = Color.cyan;
                        scroeGui[3].color = Color.cyan;
                        fiveNomalTexture.transform.position = num_five;

                        num_add.Set(x, y - 0.1f, z);
                        addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
                        blue_color = addBlueNomalTexture.color;
                        addBlueNomalTexture.transform.position = num_add;
                        isPerfectMedium = true;

                        break;
                    case 4:
                        float currentScore4 = datahandler.LoadScoreCount();
                        currentScore4 += 4;
                        datahandler.SaveScoreCount(currentScore4);
                        num_five.Set(x + 0.06f, y - 0.1f, z);
                        fiveNomalTexture = Instantiate(scroeGui[4], num_five, transform.rotation) as GUITexture;
                        color3 = Color.cyan;
                        scroeGui[4].color = Color.cyan;
                        fiveNomalTexture.transform.position = num_five;

                        num_add.Set(x, y - 0.1f, z);
                        addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
                        blue_color = addBlueNomalTexture.color;
                        addBlueNomalTexture.transform.position = num_add;
                        isPerfectMedium = true;

                        break;
                    case 5:
                        float currentScore5 = datahandler.LoadScoreCount();
                        currentScore5 += 5;
                        datahandler.SaveScoreCount(currentScore5);
                        num_five.Set(x + 0.06f, y - 0.1f, z);
                        fiveNomalTexture = Instantiate(scroeGui[5], num_five, transform.rotation) as GUITexture;
                        color3 = Color.cyan;
                        scroeGui[5].color = Color.cyan;
                        fiveNomalTexture.transform.position = num_five;

                        num_add.Set(x, y - 0.1f, z);
                        addBlueNomalTexture = Instantiate(addGui_blue, num_add, transform.rotation) as GUITexture;
                        blue_color = addBlueNomalTexture.color;
                        addBlueNomalTexture.transform.position = num_add;
                        isPerfectMedium = true;

                        break;
                }
            }

        
    }



	/// <summary>
	/// Returns the screen midpoint between the player and this car, as fractions of the screen
	/// size. With the player at 400 px and the car at 200 px on an 800 px screen, x is 400/800 -
	/// 200/1600 = 0.375, which is 300/800. Both branches give the same midpoint. y is the car's
	/// height fraction, which DisplayMessage does not use.
	/// </summary>
	Vector2 GetGuiDisplayVector ()
	{ 
		Vector2 vector = new Vector2 ();
        Vector3 collider2DScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 playerScreenPos = Camera.main.WorldToScreenPoint(playerPos); 

		if (playerScreenPos.x > collider2DScreenPos.x) {
            vector.x = (playerScreenPos.x / Screen.width) - ((playerScreenPos.x - collider2DScreenPos.x) / (Screen.width * 2));
            vector.y = (collider2DScreenPos.y/Screen.height) ;

		} else {
            vector.x = (playerScreenPos.x / Screen.width) + ((collider2DScreenPos.x - playerScreenPos.x) / (Screen.width  * 2));
            vector.y = (collider2DScreenPos.y /Screen.height);

		}
        // Keeps x between 0.05 and 0.9, which leaves room for the second digit at x + 0.06.
        if (vector.x > 0.9f)
        {
            vector.x = 0.9f;
        }
        else if (vector.x<0.05f)
        {
            vector.x = 0.05f;
        }
		return vector;
	}


    /// <summary>
    /// Returns the absolute difference of the two x values.
    /// </summary>
    float GetDistance(float player_x, float collider_x)
    {
        
        float distance;
        if (player_x > collider_x)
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
    /// Raises each non-null clone by its row offset and lowers its alpha by fadeSpeed, one step per
    /// call. Everything is gated on nomal1: if it is null or its alpha has reached 0, no clone is
    /// touched, so the other rows stop with it. The flags choose whether the blue and green plus
    /// signs take part; these are read from the fields, not from parameters.
    /// </summary>
    void fadeout(GUITexture nomal1, GUITexture nomal2, GUITexture level, GUITexture additional, bool isBule,bool isGreen)
    {
        if (nomal1 != null)
        {
            if (nomal1.color.a > 0)
            {
                if (nomal1 != null)
                {
                    // All rows share the same step, so rows that start at full alpha reach zero on
                    // the same call as the first digit.
                    color1.a -= fadeSpeed;
                    nomal1.color = color1;
                    num_three_xy.Set(nomal1.transform.position.x, nomal1.transform.position.y+offsetY, nomal1.transform.position.z);
                    nomal1.transform.position = num_three_xy;

                }
                if (nomal2 != null)
                {
                    color2.a -= fadeSpeed;
                    nomal2.color = color2;
                    num_zero_xy.Set(nomal2.transform.position.x, nomal2.transform.position.y+offsetY, nomal2.transform.position.z);
                    nomal2.transform.position = num_zero_xy;

                }
                
                if (level != null)
                {
                    speedLevelColor.a -= fadeSpeed;
                    level.color = speedLevelColor; 
                    levelVector3.Set(level.transform.position.x, level.transform.position.y + offsetY2, level.transform.position.z);
                    level.transform.position = levelVector3;
                    
                }

                if (additional != null)
                {
                    color3.a -= fadeSpeed;
                    additional.color = color3;
                    num_five.Set(additional.transform.position.x, additional.transform.position.y + offsetY3, additional.transform.position.z);
                    additional.transform.position = num_five;

                }

                if (isBule)
                {
                    if (addBlueNomalTexture != null)
                    {
                        blue_color.a -= fadeSpeed;
                        addBlueNomalTexture.color = blue_color;
                        num_add.Set(addBlueNomalTexture.transform.position.x, addBlueNomalTexture.transform.position.y + offsetY3, addBlueNomalTexture.transform.position.z);
                        addBlueNomalTexture.transform.position = num_add;
                    }
                }

                if (isGreen)
                {
                    if (addGreenNomalTexture != null)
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
}
