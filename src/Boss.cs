/*
 * Runs one boss tank that appears ahead of the player's car, follows a timed lifecycle and fires
 * shells into one of three lanes. Update first handles pause, purchase and crash states, then
 * picks a phase from the time since Start. For bossNearTime seconds the tank runs slower than the
 * car; until bossDestroyTime it tracks the car's speed, stays 15 to 40 units ahead, turns the
 * turret and fires every shotIntv seconds; it then speeds away and is destroyed retreatLifeTime
 * seconds later. DestroyTank clears the static ItemsAndMessages boss flags, and OnGUI draws a
 * distance-scaled marker above the tank.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour {

	public float bossSpeed = 0;
    public float curSpeed = 0;
	public int origTrtDir = 1;
	public int toTrtDir = 0;
	public int curDir = 1;
	public float shotIntv = 1;

	public GameObject cannon;
	/// <summary>
	/// Static, so it is shared by every Boss instance; TurnTurret sets it and ShotCannon places a
	/// shell only while it is true.
	/// </summary>
	public static bool trtTurnFinished = false;

    public float bossDestroyTime = 10.0f;
    private float retreatSpeed = 40;
    private float retreatLifeTime = 5.0f;
	
	private float bossStartTime = 0;
    /// <summary>
    /// With the defaults the phases change at 2 s (approach ends), 10 s (bossDestroyTime, retreat
    /// starts) and 15 s (retreatLifeTime later, tank destroyed).
    /// </summary>
    private static float bossNearTime = 2.0f;
    private float startTime = 0;

    public AudioClip tankShot;
    private float destroyStartTime = 0;
    private Transform translvdai;
    public Texture[] mainLvdaiTexture = new Texture[2];
    /// <summary>
    /// Frame counter for ChangeLvdaiTexture; its parity picks which of the two textures is shown.
    /// </summary>
    private int j;
    public Vector3 bossPos = new Vector3();
    private float scaleRate;
    private bool isPause;
    private AudioSource audioSource;
    private AudioListener audioListener;
    private new Camera camera;
    private float npcHeight;
	
	// Use this for initialization
	void Start () {
		// Start value only; the approach phase in Update overwrites it every frame.
		curSpeed = Car.currentSpeed - 3;
		bossStartTime = Time.time;
        startTime = Time.time;
		
		origTrtDir = 1;

        // GameObject.Find searches the whole scene by name; mainLvdaiTexture needs at least two
        // entries because indexes 0 and 1 are both used.
        translvdai = GameObject.Find("Tanke_lvdai").transform;
        translvdai.renderer.materials[0].mainTexture = mainLvdaiTexture[0];

        camera = Camera.main;
        // Collider height, used by OnGUI to place the marker above the top of the tank.
        float height = this.collider.bounds.size.y;
        npcHeight = height;
        
        audioListener = gameObject.GetComponentInChildren<AudioListener>();
        audioSource = gameObject.GetComponentInChildren<AudioSource>();
       
        if (!CameraScript.isPause && audioSource != null)
        {
            if (Common.isMusic)
            {
                audioListener.enabled = true;
                audioSource.enabled = true;
                audioSource.loop = true;
                audioSource.Play();
            }
            else
            {
                audioListener.enabled = false;
                audioSource.enabled = false;
            }
        }
        ItemsAndMessages.SaveBossStatus();
	}

    public Texture2D bossExclam;
    //Close Order to Boss
    void OnGUI()
    {
        // How much bigger the target is when it's far away versus close to the camera.
        scaleRate = 12.5F / (transform.position.z - Car.currentPostion.z);
        // The position of the collider as it appears on screen.
        Vector3 targetScreenPosition = new Vector3(this.transform.position.x, this.transform.position.y + npcHeight, this.transform.position.z);
        // While ControlBossDistance holds the gap between 15 and 40, scaleRate runs from about
        // 0.83 (12.5/15) down to about 0.31 (12.5/40), so the marker shrinks as the tank pulls
        // ahead.
        Vector2 guiPosition = camera.WorldToScreenPoint(targetScreenPosition);
        // Screen points count y up from the bottom while GUI rects count down from the top, so y
        // is flipped.
        guiPosition.y = Screen.height - guiPosition.y;

         // 将绘制区域的维度设置到与图像大小一致
        Vector2 imageSize = GUI.skin.label.CalcSize(new GUIContent(bossExclam)) * scaleRate;

        // 绘制纹理
        GUI.DrawTexture(new Rect(
            guiPosition.x - imageSize.x / 2,
            guiPosition.y - imageSize.y, // 从图像上方取目标点
            imageSize.x,
            imageSize.y), bossExclam);
    }
    
    void TankMove(float speed)
    {
        // Only z gets a speed; x and y velocity are reset to zero on every call.
        transform.rigidbody.velocity = new Vector3(0, 0, speed);;
            
	}
	
	float GetCurrentMotoSpeed()
	{
		float motoSpeed = Car.currentSpeed;
		return motoSpeed;
	}

    /// <summary>
    /// Clamps by moving the tank, not by changing its speed: with the car at z 100 and the tank at
    /// 150, the tank is put at 140.
    /// </summary>
    void ControlBossDistance()
    {
        //keep the boss between 15 and 40 units ahead of the player
        if (transform.position.z - Car.currentPostion.z > 40)
        { 
            transform.position = new Vector3(transform.position.x,transform.position.y, Car.currentPostion.z + 40);
        }

        if (transform.position.z - Car.currentPostion.z < 15)
        { 
            transform.position = new Vector3(transform.position.x,transform.position.y, Car.currentPostion.z + 15);
        }
    }
	//Get the Direction for the Turret to Shot
    //0 : left, 1 : middle, 2 : right
	int GetRotDirection()
	{
        // The integer overload excludes the upper bound, so the result is 0, 1 or 2.
        int rotDirection = Random.Range(0, 3);
		return rotDirection;
	}

	//Turn the turret to  the sppecified Direction
	void TurnTurret(int orig, int dest)
	{
        // Each direction maps to a fixed yaw (0 to 20°, 1 to 5°, 2 to -10°); the rotation is set
        // from orig's angle, not from the turret's current one.
        float turnSpeed = Time.time;
        // Looked up by name on every call.
        Transform trans = GameObject.Find("Tanke_paotong").transform;
        trtTurnFinished = false;
        
        Quaternion rotRight = Quaternion.Euler(0, 20, 0);
        Quaternion rotRightLittle = Quaternion.Euler(0, 5, 0);
        Quaternion rotLeft = Quaternion.Euler(0, -10, 0);
        
        Quaternion rotOrig = new Quaternion(0, 0, 0, 0);
        Quaternion rotDest = new Quaternion(0, 0, 0, 0);
        
        
        if (orig == 0)
        {
            rotOrig = rotRight;
            switch (dest)
            {
                case 0:
                    rotDest = rotRight;
                    break;
                case 1:
                    rotDest = rotRightLittle;
                    break;
                case 2:
                    rotDest = rotLeft;
                    break;
            }
        }
        else if (orig == 1)
        {
            rotOrig = rotRightLittle;
            switch (dest)
            {
                case 0:
                    rotDest = rotRight;
                    break;
                case 1:
                    rotDest = rotRightLittle;
                    break;
                case 2:
                    rotDest = rotLeft;
                    break;
            }
        }
        else if (orig == 2)
        {
            rotOrig = rotLeft;
            switch (dest)
            {
                case 0:
                    rotDest = rotRight;
                    break;
                case 1:
                    rotDest = rotRightLittle;
                    break;
                case 2:
                    rotDest = rotLeft;
                    break;
            }            
        }
        // With smoothDeltaTime near 0.02 the turret is set about 2% of the way from orig's angle
        // toward dest's.
        trans.localRotation = Quaternion.Slerp(rotOrig, rotDest, Time.smoothDeltaTime);
        
        // Once these match toTrtDir, the next call has orig equal to dest and sets the new angle
        // exactly; so after each new pick the turret sits a small step off the old angle for one
        // frame, then jumps.
        curDir = toTrtDir;
        origTrtDir = toTrtDir;
        StartCoroutine(WaitSeconds(0.3f));
        // StartCoroutine returns at the coroutine's first yield, so this runs in the same call.
        trtTurnFinished = true;

	}
	
	
	
	//Shot Cannon
	void ShotCannon()
	{
        Vector3 cannonPos;;
		//get Cannon
		GameObject cannons = Instantiate(cannon) as GameObject;
        Quaternion rotCannon = new Quaternion(0, 0, 0, 0);
		//Create Cannon
		if (trtTurnFinished == true)
        {
            // Lanes sit at x -1.65, 0 and 1.65, 5 units behind the tank toward the car, with a
            // slight sideways drift. Update calls TurnTurret before picking toTrtDir, so curDir
            // here is the previous pick.
            switch (curDir)
            {
                case 0:
                    cannonPos = new Vector3(-1.65f, 1.94f, this.transform.position.z - 5);
                    cannons.transform.position = cannonPos;
                    cannons.rigidbody.velocity = new Vector3(-0.1f,0,-0.6f);
                    cannons.rigidbody.useGravity = true;
                    break;
                case 1:
                    cannonPos = new Vector3(0.0f, 1.94f, this.transform.position.z - 5);
                    cannons.transform.position = cannonPos;
                    cannons.rigidbody.velocity = new Vector3(0,0,-0.6f);
                    cannons.rigidbody.useGravity = true;
                    break;
                case 2:
                    cannonPos = new Vector3(1.65f, 1.94f, this.transform.position.z - 5);
                    cannons.transform.position = cannonPos;
                    cannons.rigidbody.velocity = new Vector3(0.1f,0,-0.6f);
                    cannons.rigidbody.useGravity = true;
                    break;
            }
		}
		if (Common.isMusic == true)
        {
			// audioSource must exist whenever music is on.
			audioSource.PlayOneShot(tankShot);
		}
	}

	// Update is called once per frame
	void Update () {
        // An unfinished purchase pauses the boss like the camera pause; returning early stops all
        // movement and shooting.
        if (CameraScript.isPause || !string.IsNullOrEmpty(Dashboard.currentPurchase))
        {
            if (Common.isMusic)
            {
                audioListener.enabled = true;
                audioSource.enabled = true;
                audioSource.Pause();
            }
            else
            {
                audioListener.enabled = false;
                audioSource.enabled = false;
                audio.Pause();
            }
            isPause = true;
            return;
        }
        // Runs on the first frame where neither pause condition holds, since the branch above
        // returns while either does.
        if (!CameraScript.isPause && isPause)
        {
            if (Common.isMusic)
            {
                audioListener.enabled = true;
                audioSource.enabled = true;
                audioSource.Play();
            }
            else
            {
                audioListener.enabled = false;
                audioSource.enabled = false;
                audio.Pause();
            }
            isPause = false;
        }
        // A crash resets the boss state, destroys this tank and removes every fireball-tagged
        // object at once.
        if (Car.isCrash == true)
        {
            ItemsAndMessages.BossReSet();
            ItemsAndMessages.isFirstLoad = true;
            DestroyTank();

            GameObject[] objs = GameObject.FindGameObjectsWithTag("fireball");
            if (objs.Length > 0)
            {
                foreach (GameObject a in objs)
                    DestroyImmediate(a);
            }

            return;
        }
		
		// Start-of-frame speed, used as the starting point of both Lerps below.
		float curSpeed1 = curSpeed;
		if(Time.time - bossStartTime <= bossNearTime)
        {
			// 16 below the car's speed, so the car closes the gap during the approach.
			curSpeed = GetCurrentMotoSpeed() - 16;
			TankMove(curSpeed);
		}
        if(Time.time - bossStartTime > bossNearTime && (Time.time - bossStartTime) <= bossDestroyTime)
        {
            // With the default fixedDeltaTime of 0.02, a speed of 30 chasing a car at 40 becomes
            // 30.2; the tank then moves 10 faster than this.
            curSpeed = Mathf.Lerp(curSpeed1, GetCurrentMotoSpeed(), Time.fixedDeltaTime);
            ControlBossDistance();
            ChangeLvdaiTexture();
            TankMove(curSpeed + 10);
            TurnTurret(origTrtDir, toTrtDir);
			
			//Control Boss Shot Interval
			if (Car.isAcceleration == true)
            {
				// Accelerating doubles the interval, halving the fire rate.
				shotIntv = 1.0f;
			}
            else
            {
				shotIntv = 0.5f;
			}
			// startTime is first set in Start, so the first attack frame already has more than 1 s
			// elapsed and fires at once.
			if(Time.time - startTime > shotIntv)
            {
				toTrtDir = GetRotDirection();
				ShotCannon();
				startTime = Time.time;
			}
		}
        if (Time.time - bossStartTime > bossDestroyTime)
        {
            // Rebuilt from curSpeed, which then moves toward it, so the retreat speed rises a
            // little every frame.
            retreatSpeed = curSpeed + 15;
            curSpeed = Mathf.Lerp(curSpeed1, retreatSpeed, Time.smoothDeltaTime);
            TankMove(retreatSpeed);
        }

        if (Time.time - bossStartTime > bossDestroyTime + retreatLifeTime)
        {
            DestroyTank();
        }
	}

    void ChangeLvdaiTexture()
    {
        // j starts at 0, so the first call shows texture 1, replacing texture 0 set in Start.
        if(j % 2 == 0)
        {
            translvdai.renderer.materials[0].mainTexture = mainLvdaiTexture[1];
        }
        else
        {
            translvdai.renderer.materials[0].mainTexture = mainLvdaiTexture[0];
        }

        j ++;
    }

    void DestroyTank()
    {
        // Clears the static boss flags before the object goes, so another boss can be scheduled
        // from lastBossFinishTime.
        ItemsAndMessages.bossGenerated = false;
        ItemsAndMessages.bossOccurence = false;
        ItemsAndMessages.bossNtfd = false;
        ItemsAndMessages.attackCnt = 0 ;
        ItemsAndMessages.lastBossFinishTime = Time.time;
        
        Destroy(gameObject);
    }

    IEnumerator WaitSeconds(float waitTime)
    {
        // Ends after one wait; nothing follows the yield.
        yield return new WaitForSeconds(waitTime);
    }
}
