/*
 * Drives the player's motorbike and the traffic around it on a three-lane road. Start sets the
 * speed band, score and level, either fresh or restored after a reborn. Update then runs audio,
 * input, boss timing, obstacle spawning and scoring each frame, and FixedUpdate moves the
 * rigidbody and runs the nitro sequence. Traffic cars and roadblocks are pooled in the static cars
 * and roadblocks arrays: spawning reuses an idle object of the wanted size, or instantiates one
 * behind the start and rebuilds the array. State is shared with other classes through static
 * fields here and in ItemsAndMessages, Common and CameraScript; after a crash, each frame only
 * clears power-up flags while the bike slows to a stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Car : MonoBehaviour
{
	public GameObject explosion;

	/// <summary>
	/// Lane x positions, indexed by roadway minus one: roadway 1 is x -2, roadway 2 is x 0, roadway
	/// 3 is x 2. GetRoadway only returns 1 to 3, so the index stays in range.
	/// </summary>
	private float[] carStandardPostionX = new float[]
	{
		-2f,
		0f,
		2f
	};

	/// <summary>
	/// Length for each obstacle size, indexed by size minus one for sizes 1 to 11. GetCarPostion
	/// adds the lengths of the leading car and the new car to get the smallest allowed gap; sizes 3
	/// and 4 give 7 + 4 = 11.
	/// </summary>
	private float[] carLength = new float[]
	{
		2f,
		3f,
		7f,
		4f,
		7f,
		3f,
		2f,
		2f,
		2f,
		3f,
		6f
	};

	private float gameStartTime;

	/// <summary>
	/// Gear 1 to 5, recomputed on every SpeedControl call from where currentSpeed lies in the
	/// minSpeed..maxSpeed band. It multiplies the score increment and selects the engine clip.
	/// Start and a throttle release write 0, but SpeedControl overwrites that in the same call.
	/// </summary>
	public static int gear;

	/// <summary>
	/// minSpeed and maxSpeed bound currentSpeed outside a crash. They are static, so a reborn run
	/// can restore them from Common and other classes can read them.
	/// </summary>
	public static float minSpeed;

	public static float maxSpeed;

	public GameObject objDaodan;

	private float minSpeedIncrement;

	private float maxSpeedIncrement;

	private float speedLimit;

	private float acceleration;

	private float deceleration;

	/// <summary>
	/// Forward speed along z, applied as the rigidbody velocity in MotoDriveManage and used to
	/// scale the score and playTime.
	/// </summary>
	public static float currentSpeed;

	/// <summary>
	/// Speeds saved by SetNitrogenSpeed before nitro raises them, and written back by
	/// SetDefaultSpeed when ResetNitro ends the boost.
	/// </summary>
	private float oricurSpeed;

	private float orimaxSpeed;

	/// <summary>
	/// Time the current throttle press began, or 0 when none is held. FireControl and ShadowControl
	/// treat non-zero as accelerating, and a crash clears it.
	/// </summary>
	public static float speedUpStartTime;

	/// <summary>
	/// Last read player position, refreshed at the top of Update and by the nitro helpers before
	/// they move the transform.
	/// </summary>
	public static Vector3 currentPostion;

	private float startTime;

	public static bool isAcceleration = false;

	private bool isNitro = false;

	/// <summary>
	/// Set by OnCollisionEnter; in this class it is cleared only in Start, so a crash lasts for the
	/// rest of the run.
	/// </summary>
	public static bool isCrash = false;

	/// <summary>
	/// Crash time; Update stops the crash sound two seconds after it.
	/// </summary>
	public static float CrashStartTime;

	/// <summary>
	/// Tailpipe flames shown while accelerating without nitro; fireSystems are shown instead during
	/// nitro. Start fills both arrays from the TailpipeLeft and TailpipeRight children.
	/// </summary>
	private ParticleSystem[] fireEmitters = new ParticleSystem[2];

	private ParticleSystem[] fireSystems = new ParticleSystem[2];

	/// <summary>
	/// Headlight skins: index 0 is the normal texture, and index 1 is put on the left or right
	/// light while steering that way.
	/// </summary>
	public Texture[] mainCarLightTexture = new Texture[2];

	public GameObject boss;

	/// <summary>
	/// Smoothed steering value that DirectionControl eases toward the input, staying within -0.2 to
	/// 0.2. MotoDriveManage multiplies it by currentSpeed to get sideways speed and uses it to lean
	/// the bike.
	/// </summary>
	private float rotationSpeed;

	/// <summary>
	/// Time of the last once-per-second playTime update in Update.
	/// </summary>
	private float milesTime = 0f;

	/// <summary>
	/// Resting height of the bike, read in Start. Nitro lifts the bike to originY + 2, and
	/// ResetMoto brings it back down.
	/// </summary>
	private float originY;

	/// <summary>
	/// Smallest distance ahead of the player at which traffic is placed, and the gap below which a
	/// new car batch starts. A quarter of it, 15, is how far the player must ride before the first
	/// car appears.
	/// </summary>
	public static float carDistanceForMoto = 60f;

	/// <summary>
	/// Smallest distance ahead for roadblocks, and the z the player must pass before the first
	/// roadblock spawns.
	/// </summary>
	public static float rbDistanceForMoto = 80f;

	public Transform car1;

	public Texture car1Black;

	public Texture car1Blue;

	public Texture car1Red;

	public Texture car1White;

	public Texture car1Yellow;

	public Texture car1DefLight;

	public Transform car2;

	public Texture car2Black;

	public Texture car2Blue;

	public Texture car2Red;

	public Texture car2White;

	public Texture car2Yellow;

	public Texture car2DefLight;

	public Transform car3;

	public Texture car3Black;

	public Texture car3Blue;

	public Texture car3Red;

	public Texture car3White;

	public Texture car3Yellow;

	public Texture car3DefLight;

	public Transform bus;

	public Texture busMain;

	public Texture busDefLight;

	public Transform fireTrack;

	public Texture fireTrackMain;

	public Texture fireTrackDefLight;

	public Transform jeep;

	public Texture jeepMain;

	public Texture jeepDefLight;

	public Transform juguar;

	public Texture juguarMain;

	public Texture juguarDefLight;

	public Transform medium;

	public Texture mediumMain;

	public Texture mediumDefLight;

	public Transform mussclear;

	public Texture mussclearMain;

	public Texture mussclearDefLight;

	public Transform pika;

	public Texture pikaMain;

	public Texture pikaDefLight;

	public Transform schoolBus;

	public Texture schoolBusMain;

	public Texture schoolDefLight;

	public Transform roadBlock0;

	public Transform roadBlock1;

	public Transform roadBlock2;

	/// <summary>
	/// True until the first car batch has started; that batch waits for the player to pass z 15.
	/// </summary>
	private bool isFirstProduce = true;

	/// <summary>
	/// True until the first roadblock attempt, made once the player passes z 80.
	/// </summary>
	private bool isFirstRb = true;

	public AudioClip slow;

	public AudioClip idling;

	public AudioClip oiling1;

	public AudioClip oiling2;

	public AudioClip crash;

	public AudioClip nitro;

	/// <summary>
	/// Record which engine clip is playing, so AudioControl starts each clip once instead of every
	/// frame. A pause clears them so the right clip restarts afterwards.
	/// </summary>
	private bool playIdling = false;

	private bool playSlow = false;

	private bool playOiling1 = false;

	private bool playOiling2 = false;

	private bool playCrash = false;

	private static bool playNitro = false;

	/// <summary>
	/// Cars still to place in the current batch. While it is non-zero, Update places one more car
	/// each frame; at zero, the next batch draws a new count.
	/// </summary>
	private int produceCarCount;

	/// <summary>
	/// Roadblocks still to place in the current batch. Each placement also waits 5 seconds after
	/// the previous one.
	/// </summary>
	private int produceRoadBlockCnt;

	/// <summary>
	/// Base spawn point for newly instantiated pooled objects, 50 units behind the origin;
	/// initZCount pushes each new one further back.
	/// </summary>
	public static Vector3 initPosition;

	/// <summary>
	/// Rotation given to every car and roadblock when it is spawned or reused.
	/// </summary>
	public static Quaternion initRoation;

	/// <summary>
	/// Height at which cars, roadblocks and the boss are placed. Start sets it to 0.06 on road 2
	/// and 0.02 on roads 0 and 1; any other road keeps the previous value.
	/// </summary>
	public static float initCarY = 0.02f;

	/// <summary>
	/// Running offset, starting at 0, that moves each new instance further back: cars add 10 and
	/// roadblocks add 30. So the first new car sits at z -60, and a new roadblock after it sits at
	/// z -90.
	/// </summary>
	private int initZCount;

	public Camera currentCamera;

	/// <summary>
	/// Pools of every object tagged car or roadblock. They are found in Start and rebuilt whenever
	/// a new instance is made, and every loop over them checks entries for null.
	/// </summary>
	public static GameObject[] cars;

	public static GameObject[] roadblocks;

	/// <summary>
	/// Colliders of the car or roadblock most recently spawned; they are re-enabled when it is
	/// placed.
	/// </summary>
	public static BoxCollider[] boxColliders;

	public static BoxCollider[] rbColliders;

	private float alertTextOffset = 30f;

	public static GameObject destoryCar;

	/// <summary>
	/// Score store: Update reads the score, adds to it and writes it back every frame, and
	/// BossOccur reads it.
	/// </summary>
	private DataHandler datahandler;

	/// <summary>
	/// Sets up a run. Speeds must be assigned before getAcceleration and the deceleration are
	/// derived from them, and flames and pools are set up only after all state flags are reset.
	/// </summary>
	private void Start()
	{
		if (Common.gameRoad == 0)
		{
			initCarY = 0.02f;
		}
		else if (Common.gameRoad == 1)
		{
			initCarY = 0.02f;
		}
		else if (Common.gameRoad == 2)
		{
			initCarY = 0.06f;
		}
		this.datahandler = new DataHandler();
		Car.initPosition = new Vector3(0f, Car.initCarY, -50f);
		Car.initRoation = new Quaternion(0f, 180f, 0f, 0f);
		this.milesTime = Time.time;
		Car.gear = 0;
		// On the first load of the session the boss cooldown starts now, so no boss is considered
		// before bossOccurInterval has passed.
		if (ItemsAndMessages.isFirstLoad)
		{
			ItemsAndMessages.lastBossFinishTime = Time.time;
			ItemsAndMessages.isFirstLoad = false;
		}
		// After a reborn, the score, level and speeds saved in Common are restored; otherwise the
		// run starts at score 0, level 1 and the default speed band.
		if (Common.isReborn)
		{
			Common.isReborn = false;
			this.datahandler.SaveScoreCount(Common.scoreRecord);
			CameraScript.gameLevel = Common.levelRecord;
			Car.minSpeed = Common.minSpeedRecord;
			Car.maxSpeed = Common.maxSpeedRecord;
		}
		else
		{
			this.datahandler.SaveScoreCount(0f);
			CameraScript.gameLevel = 1;
			Car.minSpeed = 15.6464f;
			Car.maxSpeed = 26.8224f;
		}
		this.speedLimit = 53.6448f;
		this.minSpeedIncrement = 2.2352f;
		this.maxSpeedIncrement = 4.4704f;
		this.originY = base.transform.position.y;
		// Every run starts at the bottom of the speed band.
		Car.currentSpeed = Car.minSpeed;
		// With the default band the range is 26.8224 - 15.6464 = 11.176. Deceleration is 11.176 /
		// 1.5 = 7.45 per second, taking the bike from max to min in 1.5 seconds, and on motor 0
		// acceleration is 11.176 / 9 = 1.24.
		this.acceleration = this.getAcceleration();
		this.deceleration = (Car.maxSpeed - Car.minSpeed) / 1.5f;
		Car.isAcceleration = false;
		Car.isCrash = false;
		CameraScript.isGameOver = false;
		CameraScript.isPause = false;
		this.isFirstProduce = true;
		this.isFirstRb = true;
		this.playIdling = false;
		this.playSlow = false;
		this.playOiling1 = false;
		this.playOiling2 = false;
		this.playCrash = false;
		Car.playNitro = false;
		// Engine clips loop; only the crash clip turns looping off.
		base.audio.loop = true;
		Common.unlockScreen();
		this.gameStartTime = Time.time;
		this.produceCarCount = 0;
		this.produceRoadBlockCnt = 0;
		this.ResetStatus();
		// Collect the cars and roadblocks already in the scene; GetCar and GetRoadblock add to
		// these lists when they instantiate more.
		Car.cars = GameObject.FindGameObjectsWithTag("car");
		Car.roadblocks = GameObject.FindGameObjectsWithTag("roadblock");
		this.fireEmitters[0] = base.transform.FindChild("TailpipeLeft").GetComponentInChildren<ParticleSystem>();
		this.fireEmitters[1] = base.transform.FindChild("TailpipeRight").GetComponentInChildren<ParticleSystem>();
		this.fireSystems[0] = base.transform.Find("TailpipeLeft").GetComponentInChildren<ParticleSystem>();
		this.fireSystems[1] = base.transform.Find("TailpipeRight").GetComponentInChildren<ParticleSystem>();
		// Flames start hidden; FireControl shows them once the throttle is held.
		this.fireEmitters[0].renderer.enabled = false;
		this.fireEmitters[1].renderer.enabled = false;
		this.fireSystems[0].renderer.enabled = false;
		this.fireSystems[1].renderer.enabled = false;
	}

	/// <summary>
	/// Restores the speeds saved by the last SetNitrogenSpeed call.
	/// </summary>
	public void SetDefaultSpeed()
	{
		Car.currentSpeed = this.oricurSpeed;
		Car.maxSpeed = this.orimaxSpeed;
	}

	/// <summary>
	/// While nitro is active, touching a car or roadblock knocks it away instead of crashing. Its
	/// collider is turned off so it cannot hit again, a car's CarAI stops driving it, an explosion
	/// is spawned 2 units ahead of the player and destroyed after 10 seconds, and a CarFly
	/// component is added. Outside nitro this does nothing.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		if (ItemsAndMessages.isNitro && (col.gameObject.tag.Equals("car") || col.gameObject.tag.Equals("roadblock")))
		{
			GameObject gameObject = col.gameObject;
			gameObject.collider.enabled = false;
			if (col.gameObject.tag.Equals("car"))
			{
				gameObject.GetComponent<CarAI>().enabled = false;
			}
			Vector3 explosionPosition = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z + 2f);
			GameObject explosionClone = UnityEngine.Object.Instantiate(this.explosion, explosionPosition, Quaternion.identity) as GameObject;
			UnityEngine.Object.Destroy(explosionClone, 10f);
			gameObject.AddComponent("CarFly");
		}
	}

	public float GetCurrentSpeed()
	{
		return Car.currentSpeed;
	}

	/// <summary>
	/// Per-frame game flow with early exits in priority order. A pause, an open purchase or a
	/// defeated boss silences everything; a crash only clears power-ups and stops the sound after 2
	/// seconds; the first 2 seconds of a run play the idle clip once. Only after these come audio,
	/// input, boss timing, spawning and score.
	/// </summary>
	private void Update()
	{
		Car.currentPostion = base.transform.position;
		// The crash clip starts once, before the pause check, so it plays even if a pause begins
		// in the same frame; turning looping off lets it end by itself.
		if (Car.isCrash && !this.playCrash && Common.isMusic)
		{
			base.audio.Stop();
			base.audio.clip = this.crash;
			base.audio.Play();
			this.playCrash = true;
			base.audio.loop = false;
		}
		// Clearing the play flags makes AudioControl restart the proper clip when play resumes.
		if (CameraScript.isPause || !string.IsNullOrEmpty(Dashboard.currentPurchase) || ItemsAndMessages.bossDefeated)
		{
			this.playSlow = false;
			this.playOiling1 = false;
			this.playOiling2 = false;
			Car.playNitro = false;
			base.audio.Stop();
			return;
		}
		if (Car.isCrash)
		{
			// Every crashed frame clears the nitro, rocket and glow flags so no power-up keeps
			// running.
			this.ResetStatus();
			if (Time.time - Car.CrashStartTime > 2f)
			{
				base.audio.Stop();
			}
			return;
		}
		// Nothing moves during the first 2 seconds, and FixedUpdate waits on the same gap.
		if (Time.time - this.gameStartTime <= 2f)
		{
			if (!this.playIdling && Common.isMusic)
			{
				this.playIdling = true;
				base.audio.PlayOneShot(this.idling);
			}
			return;
		}
		this.AudioControl();
		this.GetInput();
		// A boss is considered only once bossOccurInterval has passed since the last boss ended,
		// and not during nitro; BossOccur then decides from the score.
		if (!ItemsAndMessages.bossOccurence && Time.time - ItemsAndMessages.lastBossFinishTime > ItemsAndMessages.bossOccurInterval && !ItemsAndMessages.isNitro)
		{
			this.BossOccur();
		}
		// Traffic spawns only while no boss is active, starting 2 seconds after the last one
		// ended.
		if (!ItemsAndMessages.bossOccurence && Time.time - ItemsAndMessages.lastBossFinishTime > 2f)
		{
			if (this.isFirstProduce && base.transform.position.z > Car.carDistanceForMoto / 4f)
			{
				this.isFirstProduce = false;
				this.ProduceObstacles();
			}
			else if (!this.isFirstProduce)
			{
				// An unfinished batch places one car per frame. Otherwise a new batch starts when
				// no car has positive z, or when the farthest car is less than 60 ahead; with the
				// player at z 100 and the farthest car at z 150 the gap is 50, so a batch starts.
				if (this.produceCarCount != 0)
				{
					this.ProduceObstacles();
				}
				else
				{
					GameObject obstaclesOfMaxZ = this.GetObstaclesOfMaxZ();
					if (obstaclesOfMaxZ == null)
					{
						this.ProduceObstacles();
					}
					else
					{
						float z = obstaclesOfMaxZ.transform.position.z;
						if (z - base.transform.position.z < Car.carDistanceForMoto)
						{
							this.ProduceObstacles();
						}
					}
				}
			}
			// The first roadblock needs the player past z 80 and 5 seconds since the last
			// roadblock. isFirstRb is cleared even when the 5-second check fails, so later
			// roadblocks go through the branch below.
			if (this.isFirstRb && base.transform.position.z > Car.rbDistanceForMoto)
			{
				this.isFirstRb = false;
				if (Time.time - ItemsAndMessages.lastRBGenTime > 5f)
				{
					this.ProduceRoadBlocks();
					ItemsAndMessages.lastRBGenTime = Time.time;
				}
			}
			else if (!this.isFirstRb)
			{
				// Roadblocks in a batch come at least 5 seconds apart. A new batch starts when
				// none has positive z, or when the farthest is less than 12 (60 * 0.2) ahead,
				// again only after 5 seconds.
				if (this.produceRoadBlockCnt != 0)
				{
					if (Time.time - ItemsAndMessages.lastRBGenTime > 5f)
					{
						this.ProduceRoadBlocks();
						ItemsAndMessages.lastRBGenTime = Time.time;
					}
				}
				else
				{
					GameObject roadBlockOfMaxZ = this.GetRoadBlockOfMaxZ();
					if (roadBlockOfMaxZ == null)
					{
						if (Time.time - ItemsAndMessages.lastRBGenTime > 5f)
						{
							this.ProduceRoadBlocks();
							ItemsAndMessages.lastRBGenTime = Time.time;
						}
					}
					else
					{
						float z = roadBlockOfMaxZ.transform.position.z;
						if (z - base.transform.position.z < Car.carDistanceForMoto * 0.2f && Time.time - ItemsAndMessages.lastRBGenTime > 5f)
						{
							this.ProduceRoadBlocks();
							ItemsAndMessages.lastRBGenTime = Time.time;
						}
					}
				}
			}
		}
		else if (ItemsAndMessages.bossOccurence)
		{
			// When a boss is due, all pooled cars and roadblocks are torn down once, guarded by
			// rBsAndCarsDestroyed, which BossOccur clears. Each object's own cleanup method runs
			// before Destroy, and the arrays keep the destroyed entries, which the null checks
			// elsewhere skip.
			if (!ItemsAndMessages.rBsAndCarsDestroyed)
			{
				foreach (GameObject car in Car.cars)
				{
					if (car != null)
					{
						CarAI carAI = car.GetComponent("CarAI") as CarAI;
						carAI.CarAIDestroy();
						UnityEngine.Object.Destroy(car);
					}
				}
				foreach (GameObject roadblock in Car.roadblocks)
				{
					if (roadblock != null)
					{
						RoadBlock roadBlock = roadblock.GetComponent("RoadBlock") as RoadBlock;
						roadBlock.DestroyRoadBlock();
						UnityEngine.Object.Destroy(roadblock);
					}
				}
				ItemsAndMessages.rBsAndCarsDestroyed = true;
			}
			// Runs every frame of the boss phase, but bossGenerated limits it to one instance.
			this.GenerateBoss();
		}
		// Score grows with speed, gear and a per-motor factor. At 0.02 s per frame, speed 20 and
		// gear 2 on motor 0, that is 0.02 * 20 * 2 * 1.5 = 1.2 points; a motor index outside 0 to
		// 4 adds nothing.
		if (!CameraScript.isPause && !CameraScript.isGameOver)
		{
			float scoreCount = this.datahandler.LoadScoreCount();
			switch (Common.currentMotor)
			{
			case 0:
				scoreCount += Time.deltaTime * Car.currentSpeed * Car.gear * 1.5f;
				break;
			case 1:
				scoreCount += Time.deltaTime * Car.currentSpeed * Car.gear * 1.7f;
				break;
			case 2:
				scoreCount += Time.deltaTime * Car.currentSpeed * Car.gear * 2f;
				break;
			case 3:
				scoreCount += Time.deltaTime * Car.currentSpeed * Car.gear * 2f;
				break;
			case 4:
				scoreCount += Time.deltaTime * Car.currentSpeed * Car.gear * 3f;
				break;
			}
			this.datahandler.SaveScoreCount(scoreCount);
			// Once a second, playTime grows by currentSpeed * 3.6 * 0.6; at speed 20 that is 43.2.
			if (Time.time - this.milesTime > 1f)
			{
				this.milesTime = Time.time;
				Common.playTime += Car.currentSpeed * 3.6f * 0.6f;
			}
		}
	}

	/// <summary>
	/// Physics movement starts after the same 2-second opening as Update. A pending rocket flag
	/// fires one rocket, because GenerateRocket clears it.
	/// </summary>
	private void FixedUpdate()
	{
		if (Time.time - this.gameStartTime > 2f)
		{
			this.MotoDriveManage();
			if (ItemsAndMessages.isRocket)
			{
				this.GenerateRocket();
			}
		}
	}

	/// <summary>
	/// Spawns objDaodan 0.8 above and 0.05 behind the bike, then clears isRocket so each request
	/// yields one instance.
	/// </summary>
	private void GenerateRocket()
	{
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z - 0.05f);
		UnityEngine.Object.Instantiate(this.objDaodan, position, new Quaternion(180f, 0f, 0f, 0f));
		ItemsAndMessages.isRocket = false;
	}

	/// <summary>
	/// Picks the engine clip from throttle, gear and nitro, and the play flags make each branch act
	/// only when the state changes. Without nitro: no throttle plays slow, throttle in gears 2 to 4
	/// plays oiling1, and gear 5 plays oiling2, while throttle in gear 1 keeps whatever clip is
	/// playing. With nitro, the nitro clip plays once per boost.
	/// </summary>
	private void AudioControl()
	{
		if (!Common.isMusic)
		{
			base.audio.Stop();
			return;
		}
		if (Car.isCrash || CameraScript.isPause || CameraScript.isGameOver)
		{
			base.audio.Stop();
		}
		if (!ItemsAndMessages.isNitro)
		{
			if (!Car.isAcceleration && !this.playSlow)
			{
				base.audio.Stop();
				base.audio.clip = this.slow;
				base.audio.Play();
				this.playSlow = true;
				this.playOiling1 = false;
				this.playOiling2 = false;
			}
			else if (Car.isAcceleration && !this.playOiling1 && Car.gear > 1 && Car.gear < 5)
			{
				base.audio.Stop();
				base.audio.clip = this.oiling1;
				base.audio.Play();
				this.playSlow = false;
				this.playOiling1 = true;
				this.playOiling2 = false;
			}
			else if (Car.isAcceleration && !this.playOiling2 && Car.gear == 5)
			{
				base.audio.Stop();
				base.audio.clip = this.oiling2;
				base.audio.Play();
				this.playSlow = false;
				this.playOiling1 = false;
				this.playOiling2 = true;
			}
			// Clearing playNitro lets the nitro clip start again on the next boost.
			Car.playNitro = false;
		}
		else if (ItemsAndMessages.isNitro && !Car.playNitro)
		{
			base.audio.Stop();
			base.audio.clip = this.nitro;
			base.audio.Play();
			this.playSlow = false;
			this.playOiling1 = false;
			this.playOiling2 = false;
			Car.playNitro = true;
		}
	}

	/// <summary>
	/// The first solid contact with an object tagged car, road, roadblock or fireball ends the
	/// ride. It records the crash time, vibrates if enabled, clears speedUpStartTime, hides all
	/// flames through FireControl and sends MotoCrash to the game camera. Later contacts are
	/// ignored because isCrash stays set.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{
		if (!Car.isCrash && (col.gameObject.tag == "car" || col.gameObject.tag == "road" || col.gameObject.tag == "roadblock" || col.gameObject.tag == "fireball"))
		{
			Car.isCrash = true;
			Car.CrashStartTime = Time.time;
			if (Common.isVibrat)
			{
				Handheld.Vibrate();
			}
			Car.speedUpStartTime = 0f;
			this.FireControl();
			ScenesInit.gameCamera.SendMessage("MotoCrash");
		}
	}

	/// <summary>
	/// Reads throttle and steering and runs the per-frame controls. FireControl and ShadowControl
	/// run before SpeedControl updates speedUpStartTime, so they show the throttle state from the
	/// previous frame.
	/// </summary>
	private void GetInput()
	{
		if (Car.isCrash)
		{
			return;
		}
		float axis = Input.GetAxis("Vertical");
		float direction = Input.GetAxis("Horizontal");
		float tilt = Input.acceleration.x;
		// Tilt steers only when the horizontal axis is exactly 0, so keys or a stick take
		// precedence.
		if (direction == 0f && tilt != 0f)
		{
			direction = tilt;
		}
		this.FireControl();
		this.ShadowControl();
		this.SpeedControl(axis);
		this.DirectionControl(direction);
	}

	/// <summary>
	/// Lifts the bike at 3 units per second while shiftTrigger is set; it reaches originY + 2 in
	/// about 0.67 seconds. After that, isOnAir is set and the trigger cleared, so the lift does not
	/// repeat.
	/// </summary>
	public void ShiftMoto()
	{
		Car.currentPostion = base.transform.position;
		if (ItemsAndMessages.shiftTrigger)
		{
			if (Car.currentPostion.y < this.originY + 2f)
			{
				float y = Car.currentPostion.y + Time.deltaTime * 3f;
				base.transform.position = new Vector3(Car.currentPostion.x, y, Car.currentPostion.z);
			}
			else
			{
				ItemsAndMessages.isOnAir = true;
				ItemsAndMessages.shiftTrigger = false;
			}
		}
	}

	/// <summary>
	/// Runs every physics step while nitro is on. It puts the Collider1 object into trigger mode,
	/// raises the speed, lifts and shakes the bike, and keeps x within ±2.5. In the last
	/// nitroGlowDuration seconds of nitroDuration it shows the glow, lowers the bike and clears
	/// isOnAir, which stops the shaking; with a duration of 10 and a glow of 2, that is seconds 8
	/// to 10 after nitroStartTime.
	/// </summary>
	public void NitrogenEvent()
	{
		this.DisableTrigger(true);
		this.SetNitrogenSpeed();
		this.ShiftMoto();
		this.OnAirTremble();
		this.BoundaryCheck();
		if (Time.time - ItemsAndMessages.nitroStartTime >= ItemsAndMessages.nitroDuration - ItemsAndMessages.nitroGlowDuration && Time.time - ItemsAndMessages.nitroStartTime < ItemsAndMessages.nitroDuration)
		{
			GameObject.FindGameObjectWithTag(GameObjectTagName.Glow.ToString()).renderer.enabled = true;
			this.ResetMoto();
			ItemsAndMessages.isOnAir = false;
		}
	}

	/// <summary>
	/// Runs every physics step while nitro is off, and does nothing before any nitro has started
	/// (nitroStartTime 0). Once nitroDuration has passed with oneTimeTrigger still set, it hides
	/// the glow, turns trigger mode off and restores the saved speeds; clearing oneTimeTrigger
	/// makes this happen once per boost.
	/// </summary>
	public void ResetNitro()
	{
		if (ItemsAndMessages.nitroStartTime == 0f)
		{
			return;
		}
		if (Time.time - ItemsAndMessages.nitroStartTime > ItemsAndMessages.nitroDuration && ItemsAndMessages.oneTimeTrigger)
		{
			GameObject.FindGameObjectWithTag(GameObjectTagName.Glow.ToString()).renderer.enabled = false;
			this.DisableTrigger(false);
			this.SetDefaultSpeed();
			ItemsAndMessages.oneTimeTrigger = false;
		}
	}

	/// <summary>
	/// Clamps x to -2.5..2.5, just outside the outer lanes at ±2, and leaves y and z unchanged.
	/// </summary>
	public void BoundaryCheck()
	{
		Car.currentPostion = base.transform.position;
		if (Car.currentPostion.x > 2.5f)
		{
			Car.currentPostion.x = 2.5f;
		}
		if (Car.currentPostion.x < -2.5f)
		{
			Car.currentPostion.x = -2.5f;
		}
		base.transform.position = new Vector3(Car.currentPostion.x, Car.currentPostion.y, Car.currentPostion.z);
	}

	/// <summary>
	/// Shakes the airborne bike each step by up to 0.1 sideways and 0.02 vertically. The offsets
	/// add to the current position, and BoundaryCheck, run right after in NitrogenEvent, keeps the
	/// x drift in bounds.
	/// </summary>
	public void OnAirTremble()
	{
		if (ItemsAndMessages.isOnAir)
		{
			Car.currentPostion = base.transform.position;
			float trembleX = UnityEngine.Random.Range(-0.1f, 0.1f);
			float trembleY = UnityEngine.Random.Range(-0.02f, 0.02f);
			base.transform.position = new Vector3(Car.currentPostion.x + trembleX, Car.currentPostion.y + trembleY, Car.currentPostion.z);
		}
	}

	/// <summary>
	/// Lowers the bike toward originY at 1 unit per second and snaps it back to originY if it has
	/// dropped below; from 2 units up, the descent takes 2 seconds.
	/// </summary>
	public void ResetMoto()
	{
		Car.currentPostion = base.transform.position;
		if (Car.currentPostion.y > this.originY)
		{
			float y = Car.currentPostion.y - Time.deltaTime * 1f;
			base.transform.position = new Vector3(Car.currentPostion.x, y, Car.currentPostion.z);
		}
		else if (Car.currentPostion.y < this.originY)
		{
			base.transform.position = new Vector3(Car.currentPostion.x, this.originY, Car.currentPostion.z);
		}
	}

	/// <summary>
	/// Saves the current speeds and jumps to nitrogenMaxSpeed only when below it. Once currentSpeed
	/// equals nitrogenMaxSpeed, later calls skip, so the saved values stay those from the first
	/// call of the boost.
	/// </summary>
	public void SetNitrogenSpeed()
	{
		if (Car.currentSpeed < ItemsAndMessages.nitrogenMaxSpeed)
		{
			this.oricurSpeed = Car.currentSpeed;
			this.orimaxSpeed = Car.maxSpeed;
			Car.currentSpeed = ItemsAndMessages.nitrogenMaxSpeed;
			Car.maxSpeed = ItemsAndMessages.nitrogenMaxSpeed;
		}
	}

	/// <summary>
	/// Sets the rigidbody velocity each physics step. While riding, forward speed is currentSpeed,
	/// sideways speed is rotationSpeed * currentSpeed capped at ±3, and the bike leans toward a
	/// rotation built from rotationSpeed; then the nitro sequence or its reset runs. After a crash
	/// the bike tips over, gravity is turned on, and forward speed decays to 0, after which this
	/// does nothing.
	/// </summary>
	private void MotoDriveManage()
	{
		if (!Car.isCrash)
		{
			float sidewaysSpeed = this.rotationSpeed * Car.currentSpeed;
			// rotationSpeed 0.2 at speed 20 gives 4, capped to 3; at speed 10 it gives 2.
			if (sidewaysSpeed > 3f)
			{
				sidewaysSpeed = 3f;
			}
			else if (sidewaysSpeed < -3f)
			{
				sidewaysSpeed = -3f;
			}
			base.transform.rigidbody.velocity = new Vector3(sidewaysSpeed, 0f, Car.currentSpeed);
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, new Quaternion(this.rotationSpeed / 7f, 1f, 0f, -this.rotationSpeed / 3f), Time.deltaTime * Car.currentSpeed / 4f);
			if (ItemsAndMessages.isNitro)
			{
				this.NitrogenEvent();
			}
			else
			{
				this.ResetNitro();
			}
		}
		else
		{
			if (Car.currentSpeed == 0f)
			{
				return;
			}
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, new Quaternion(1f, 1f, 0f, 0f), Time.deltaTime);
			// Speed drops by 2% per physics step and is cut to 0 below 5. From 20 this takes 69
			// steps, since 20 * 0.98^69 is about 4.96.
			Car.currentSpeed -= Car.currentSpeed / 50f;
			if (Car.currentSpeed < 5f)
			{
				Car.currentSpeed = 0f;
			}
			base.transform.rigidbody.useGravity = true;
			base.transform.rigidbody.velocity = new Vector3(0f, 0f, Car.currentSpeed);
		}
	}

	/// <summary>
	/// Throttle from the vertical axis, any touch, or nitro raises speed toward maxSpeed; without
	/// it, speed falls at the deceleration rate toward minSpeed. The gear is then recomputed from
	/// the new speed.
	/// </summary>
	private void SpeedControl(float throttle)
	{
		if (throttle != 0f || Input.touchCount > 0 || ItemsAndMessages.isNitro)
		{
			Car.isAcceleration = true;
			if (Car.speedUpStartTime == 0f)
			{
				Car.speedUpStartTime = Time.time;
			}
			if (Car.currentSpeed != Car.maxSpeed)
			{
				// The rate tapers over the band: triple in the lowest third, base in the middle
				// third, half in the top third. With the default band on motor 2 the base is
				// 11.176 / 5 = 2.24, so the lowest 3.73 is climbed at 6.7 per second in about 0.56
				// seconds.
				if (Car.currentSpeed - Car.minSpeed <= (Car.maxSpeed - Car.minSpeed) / 3f)
				{
					Car.currentSpeed += this.acceleration * Time.deltaTime * 3f;
				}
				else if (Car.currentSpeed - Car.minSpeed <= (Car.maxSpeed - Car.minSpeed) * 2f / 3f)
				{
					Car.currentSpeed += this.acceleration * Time.deltaTime;
				}
				else
				{
					Car.currentSpeed += this.acceleration * Time.deltaTime * 0.5f;
				}
				// The clamp stops the last increment from overshooting maxSpeed, which lets the
				// equality test above stop further growth.
				if (Car.currentSpeed > Car.maxSpeed)
				{
					Car.currentSpeed = Car.maxSpeed;
				}
			}
		}
		else
		{
			Car.isAcceleration = false;
			Car.gear = 0;
			Car.speedUpStartTime = 0f;
			if (Car.currentSpeed != Car.minSpeed)
			{
				Car.currentSpeed -= this.deceleration * Time.deltaTime;
				if (Car.currentSpeed < Car.minSpeed)
				{
					Car.currentSpeed = Car.minSpeed;
				}
			}
		}
		// With the default band, gear 1 is at or below 15.65, gear 2 up to 21.23, gear 3 up to
		// 24.03, gear 4 below 26.82, and gear 5 at maxSpeed. The gear 3 and 4 tests compare raw
		// speed against half and three quarters of the range, which the default speeds always
		// exceed.
		if (Car.currentSpeed <= Car.minSpeed)
		{
			Car.gear = 1;
		}
		else if (Car.currentSpeed > Car.minSpeed && Car.currentSpeed - Car.minSpeed <= (Car.maxSpeed - Car.minSpeed) / 2f)
		{
			Car.gear = 2;
		}
		else if (Car.currentSpeed > (Car.maxSpeed - Car.minSpeed) / 2f && Car.currentSpeed - Car.minSpeed <= (Car.maxSpeed - Car.minSpeed) * 3f / 4f)
		{
			Car.gear = 3;
		}
		else if (Car.currentSpeed > (Car.maxSpeed - Car.minSpeed) * 3f / 4f && Car.currentSpeed - Car.minSpeed < Car.maxSpeed - Car.minSpeed)
		{
			Car.gear = 4;
		}
		else if (Car.currentSpeed >= Car.maxSpeed)
		{
			Car.gear = 5;
		}
	}

	private void SpeedUp()
	{
		if (ItemsAndMessages.isNitro)
		{
			if (this.orimaxSpeed + this.maxSpeedIncrement <= this.speedLimit)
			{
				this.orimaxSpeed += this.maxSpeedIncrement;
				Car.minSpeed += this.minSpeedIncrement;
			}
			this.acceleration = this.getAcceleration();
			this.deceleration = (Car.maxSpeed - Car.minSpeed) / 1.5f;
		}
		else if (Car.maxSpeed + this.maxSpeedIncrement <= this.speedLimit && Car.maxSpeed < ItemsAndMessages.nitrogenMaxSpeed)
		{
			Car.maxSpeed += this.maxSpeedIncrement;
			Car.minSpeed += this.minSpeedIncrement;
			this.acceleration = this.getAcceleration();
			this.deceleration = (Car.maxSpeed - Car.minSpeed) / 1.5f;
		}
	}

	/// <summary>
	/// Steering beyond ±0.04 lights the headlight on that side of the current motor model and is
	/// capped at ±0.2; inside that band both lights go back to default. Only the turning side is
	/// changed, so the other keeps its texture, and values inside the band are not zeroed.
	/// rotationSpeed then moves a deltaTime * 10 share of the gap: at 0.02 s that is 20%, so from 0
	/// toward 0.2 it reaches 0.04.
	/// </summary>
	private void DirectionControl(float steer)
	{
		if (steer != 0f)
		{
			if (steer < -0.04f)
			{
				if (steer < -0.2f)
				{
					steer = -0.2f;
				}
				// Child names follow the motor index 0 to 4; any other index changes no light.
				switch (Common.currentMotor)
				{
				case 0:
					base.transform.FindChild("moto000_geo").FindChild("moto000_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 1:
					base.transform.FindChild("moto001_geo").FindChild("moto001_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 2:
					base.transform.FindChild("moto002_geo").FindChild("moto002_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 3:
					base.transform.FindChild("moto003_geo").FindChild("moto003_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 4:
					base.transform.FindChild("moto004_geo").FindChild("moto004_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				}
			}
			else if (steer > 0.04f)
			{
				if (steer > 0.2f)
				{
					steer = 0.2f;
				}
				switch (Common.currentMotor)
				{
				case 0:
					base.transform.FindChild("moto000_geo").FindChild("moto000_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 1:
					base.transform.FindChild("moto001_geo").FindChild("moto001_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 2:
					base.transform.FindChild("moto002_geo").FindChild("moto002_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 3:
					base.transform.FindChild("moto003_geo").FindChild("moto003_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				case 4:
					base.transform.FindChild("moto004_geo").FindChild("moto004_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[1];
					break;
				}
			}
			else
			{
				switch (Common.currentMotor)
				{
				case 0:
					base.transform.FindChild("moto000_geo").FindChild("moto000_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					base.transform.FindChild("moto000_geo").FindChild("moto000_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					break;
				case 1:
					base.transform.FindChild("moto001_geo").FindChild("moto001_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					base.transform.FindChild("moto001_geo").FindChild("moto001_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					break;
				case 2:
					base.transform.FindChild("moto002_geo").FindChild("moto002_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					base.transform.FindChild("moto002_geo").FindChild("moto002_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					break;
				case 3:
					base.transform.FindChild("moto003_geo").FindChild("moto003_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					base.transform.FindChild("moto003_geo").FindChild("moto003_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					break;
				case 4:
					base.transform.FindChild("moto004_geo").FindChild("moto004_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					base.transform.FindChild("moto004_geo").FindChild("moto004_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
					break;
				}
			}
		}
		else
		{
			switch (Common.currentMotor)
			{
			case 0:
				base.transform.FindChild("moto000_geo").FindChild("moto000_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				base.transform.FindChild("moto000_geo").FindChild("moto000_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				break;
			case 1:
				base.transform.FindChild("moto001_geo").FindChild("moto001_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				base.transform.FindChild("moto001_geo").FindChild("moto001_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				break;
			case 2:
				base.transform.FindChild("moto002_geo").FindChild("moto002_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				base.transform.FindChild("moto002_geo").FindChild("moto002_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				break;
			case 3:
				base.transform.FindChild("moto003_geo").FindChild("moto003_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				base.transform.FindChild("moto003_geo").FindChild("moto003_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				break;
			case 4:
				base.transform.FindChild("moto004_geo").FindChild("moto004_geo_left").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				base.transform.FindChild("moto004_geo").FindChild("moto004_geo_right").renderer.materials[0].mainTexture = this.mainCarLightTexture[0];
				break;
			}
		}
		this.rotationSpeed = Mathf.Lerp(this.rotationSpeed, steer, Time.deltaTime * 10f);
	}

	/// <summary>
	/// While throttle is held (speedUpStartTime non-zero), shows the fireSystems during nitro and
	/// the fireEmitters otherwise. Releasing throttle hides only the fireEmitters, and a crash
	/// hides all four.
	/// </summary>
	private void FireControl()
	{
		if (Car.speedUpStartTime != 0f && !Car.isCrash)
		{
			if (ItemsAndMessages.isNitro)
			{
				this.fireEmitters[0].renderer.enabled = false;
				this.fireEmitters[1].renderer.enabled = false;
				this.fireSystems[0].renderer.enabled = true;
				this.fireSystems[0].Play();
				this.fireSystems[1].renderer.enabled = true;
				this.fireSystems[1].Play();
			}
			else
			{
				this.fireSystems[0].renderer.enabled = false;
				this.fireSystems[1].renderer.enabled = false;
				this.fireEmitters[0].renderer.enabled = true;
				this.fireEmitters[0].Play();
				this.fireEmitters[1].renderer.enabled = true;
				this.fireEmitters[1].Play();
			}
		}
		else if (Car.speedUpStartTime == 0f && !Car.isCrash)
		{
			this.fireEmitters[0].renderer.enabled = false;
			this.fireEmitters[1].renderer.enabled = false;
		}
		else if (Car.isCrash)
		{
			this.fireEmitters[0].renderer.enabled = false;
			this.fireEmitters[1].renderer.enabled = false;
			this.fireSystems[0].renderer.enabled = false;
			this.fireSystems[1].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Places one traffic car. The first car of a batch draws the batch size and is spaced further
	/// from the leading car than the rest. GetCar supplies the car from the pool or new, and this
	/// method gives it speed, lane, turning behaviour and position, makes it visible and solid, and
	/// resets its size's collider helper.
	/// </summary>
	private void ProduceObstacles()
	{
		bool isFirst = false;
		if (this.produceCarCount == 0)
		{
			isFirst = true;
			// The drawn count includes this car, which is taken off right below, so a batch of 1
			// ends here.
			this.produceCarCount = this.GetProduceCarCount();
		}
		else
		{
			isFirst = false;
		}
		this.produceCarCount--;
		int carSize = this.GetCarSize();
		int carColor = this.GetCarColor();
		Transform car = this.GetCar(carSize, carColor);
		CarAI carAI = car.GetComponent("CarAI") as CarAI;
		// Traffic moves at 65% of minSpeed, 15.6464 * 0.65 = 10.17 with the default band, below
		// the player's slowest riding speed.
		carAI.speed = this.GetObstacleSpeed();
		carAI.isTurn = this.GetCarBehavior();
		carAI.color = carColor;
		carAI.size = carSize;
		// The lane must be set before GetCarPostion, which reads it for the x position and the
		// gap.
		carAI.roadway = this.GetRoadway();
		car.position = this.GetCarPostion(carAI, isFirst);
		car.rotation = Car.initRoation;
		carAI.isEnable = true;
		carAI.turnCompleted = false;
		carAI.changeMaterialsFinished = false;
		// Integer Random.Range excludes its upper bound, so the turn starts 10 to 24 units out.
		carAI.startToTurnDistance = UnityEngine.Random.Range(10, 25);
		car.rigidbody.velocity = new Vector3(0f, 0f, carAI.speed);
		car.renderer.enabled = true;
		Car.boxColliders = car.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider boxCollider in Car.boxColliders)
		{
			boxCollider.enabled = true;
		}
		// Sizes map to collider helper types: 1, 7, 8 and 9 use SmallCarCollider; 2, 4, 6 and 10
		// use MediumCarCollider; 3, 5 and 11 use BigCarCollider.
		if (carAI.size == 1)
		{
			SmallCarCollider smallCarCollider = car.gameObject.GetComponentInChildren<SmallCarCollider>();
			smallCarCollider.num_three_xy = Vector3.zero;
			smallCarCollider.num_zero_xy = Vector3.zero;
			smallCarCollider.num_five = Vector3.zero;
			smallCarCollider.num_add = Vector3.zero;
			smallCarCollider.levelVector3 = Vector3.zero;
			smallCarCollider.addVector3 = Vector3.zero;
			smallCarCollider.isPerfectSmall = false;
		}
		else if (carAI.size == 2)
		{
			MediumCarCollider mediumCarCollider = car.gameObject.GetComponentInChildren<MediumCarCollider>();
			mediumCarCollider.num_three_xy = Vector3.zero;
			mediumCarCollider.num_zero_xy = Vector3.zero;
			mediumCarCollider.num_five = Vector3.zero;
			mediumCarCollider.num_add = Vector3.zero;
			mediumCarCollider.levelVector3 = Vector3.zero;
			mediumCarCollider.addVector3 = Vector3.zero;
			mediumCarCollider.isPerfectMedium = false;
		}
		else if (carAI.size == 3)
		{
			BigCarCollider bigCarCollider = car.gameObject.GetComponentInChildren<BigCarCollider>();
			bigCarCollider.num_three_xy = Vector3.zero;
			bigCarCollider.num_zero_xy = Vector3.zero;
			bigCarCollider.num_five = Vector3.zero;
			bigCarCollider.num_add = Vector3.zero;
			bigCarCollider.levelVector3 = Vector3.zero;
			bigCarCollider.addVector3 = Vector3.zero;
			bigCarCollider.isPerfectBig = false;
		}
		else if (carAI.size == 4)
		{
			MediumCarCollider mediumCarCollider = car.gameObject.GetComponentInChildren<MediumCarCollider>();
			mediumCarCollider.num_three_xy = Vector3.zero;
			mediumCarCollider.num_zero_xy = Vector3.zero;
			mediumCarCollider.num_five = Vector3.zero;
			mediumCarCollider.num_add = Vector3.zero;
			mediumCarCollider.levelVector3 = Vector3.zero;
			mediumCarCollider.addVector3 = Vector3.zero;
			mediumCarCollider.isPerfectMedium = false;
		}
		else if (carAI.size == 5)
		{
			BigCarCollider bigCarCollider = car.gameObject.GetComponentInChildren<BigCarCollider>();
			bigCarCollider.num_three_xy = Vector3.zero;
			bigCarCollider.num_zero_xy = Vector3.zero;
			bigCarCollider.num_five = Vector3.zero;
			bigCarCollider.num_add = Vector3.zero;
			bigCarCollider.levelVector3 = Vector3.zero;
			bigCarCollider.addVector3 = Vector3.zero;
			bigCarCollider.isPerfectBig = false;
		}
		else if (carAI.size == 6)
		{
			MediumCarCollider mediumCarCollider = car.gameObject.GetComponentInChildren<MediumCarCollider>();
			mediumCarCollider.num_three_xy = Vector3.zero;
			mediumCarCollider.num_zero_xy = Vector3.zero;
			mediumCarCollider.num_five = Vector3.zero;
			mediumCarCollider.num_add = Vector3.zero;
			mediumCarCollider.levelVector3 = Vector3.zero;
			mediumCarCollider.addVector3 = Vector3.zero;
			mediumCarCollider.isPerfectMedium = false;
		}
		else if (carAI.size == 7)
		{
			SmallCarCollider smallCarCollider = car.gameObject.GetComponentInChildren<SmallCarCollider>();
			smallCarCollider.num_three_xy = Vector3.zero;
			smallCarCollider.num_zero_xy = Vector3.zero;
			smallCarCollider.num_five = Vector3.zero;
			smallCarCollider.num_add = Vector3.zero;
			smallCarCollider.levelVector3 = Vector3.zero;
			smallCarCollider.addVector3 = Vector3.zero;
			smallCarCollider.isPerfectSmall = false;
		}
		else if (carAI.size == 8)
		{
			SmallCarCollider smallCarCollider = car.gameObject.GetComponentInChildren<SmallCarCollider>();
			smallCarCollider.num_three_xy = Vector3.zero;
			smallCarCollider.num_zero_xy = Vector3.zero;
			smallCarCollider.num_five = Vector3.zero;
			smallCarCollider.num_add = Vector3.zero;
			smallCarCollider.levelVector3 = Vector3.zero;
			smallCarCollider.addVector3 = Vector3.zero;
			smallCarCollider.isPerfectSmall = false;
		}
		else if (carAI.size == 9)
		{
			SmallCarCollider smallCarCollider = car.gameObject.GetComponentInChildren<SmallCarCollider>();
			smallCarCollider.num_three_xy = Vector3.zero;
			smallCarCollider.num_zero_xy = Vector3.zero;
			smallCarCollider.num_five = Vector3.zero;
			smallCarCollider.num_add = Vector3.zero;
			smallCarCollider.levelVector3 = Vector3.zero;
			smallCarCollider.addVector3 = Vector3.zero;
			smallCarCollider.isPerfectSmall = false;
		}
		else if (carAI.size == 10)
		{
			MediumCarCollider mediumCarCollider = car.gameObject.GetComponentInChildren<MediumCarCollider>();
			mediumCarCollider.num_three_xy = Vector3.zero;
			mediumCarCollider.num_zero_xy = Vector3.zero;
			mediumCarCollider.num_five = Vector3.zero;
			mediumCarCollider.num_add = Vector3.zero;
			mediumCarCollider.levelVector3 = Vector3.zero;
			mediumCarCollider.addVector3 = Vector3.zero;
			mediumCarCollider.isPerfectMedium = false;
		}
		else if (carAI.size == 11)
		{
			BigCarCollider bigCarCollider = car.gameObject.GetComponentInChildren<BigCarCollider>();
			bigCarCollider.num_three_xy = Vector3.zero;
			bigCarCollider.num_zero_xy = Vector3.zero;
			bigCarCollider.num_five = Vector3.zero;
			bigCarCollider.num_add = Vector3.zero;
			bigCarCollider.levelVector3 = Vector3.zero;
			bigCarCollider.addVector3 = Vector3.zero;
			bigCarCollider.isPerfectBig = false;
		}
		// A turning car in lane 1 gets direction 1, one in lane 3 gets 0, and one in the middle
		// lane picks 0 or 1 at random.
		if (carAI.isTurn)
		{
			if (carAI.roadway == 1)
			{
				carAI.turnDirection = 1;
			}
			else if (carAI.roadway == 3)
			{
				carAI.turnDirection = 0;
			}
			else
			{
				carAI.turnDirection = this.GetTurnLeftOrRight();
			}
		}
	}

	/// <summary>
	/// Places one roadblock of size 1 to 3 with the same batching as ProduceObstacles. Every
	/// roadblock resets a SmallCarCollider. If the object has no RoadBlock component, nothing is
	/// placed, but the batch count has already been decremented.
	/// </summary>
	private void ProduceRoadBlocks()
	{
		bool isFirst = false;
		if (this.produceRoadBlockCnt == 0)
		{
			isFirst = true;
			this.produceRoadBlockCnt = this.GetProduceRoadblockCount();
		}
		else
		{
			isFirst = false;
		}
		this.produceRoadBlockCnt--;
		int rBSize = this.GetRBSize();
		Transform roadblock = this.GetRoadblock(rBSize);
		RoadBlock roadBlock = roadblock.GetComponent("RoadBlock") as RoadBlock;
		if (roadBlock != null)
		{
			roadBlock.size = rBSize;
			roadBlock.roadway = this.GetRoadway();
			roadblock.position = this.GetRoadblockPostion(roadBlock, isFirst);
			roadblock.rotation = Car.initRoation;
			roadBlock.isEnabled = true;
			roadblock.renderer.enabled = true;
			Car.rbColliders = roadblock.GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider boxCollider in Car.rbColliders)
			{
				boxCollider.enabled = true;
			}
			SmallCarCollider smallCarCollider = roadblock.gameObject.GetComponentInChildren<SmallCarCollider>();
			smallCarCollider.num_three_xy = Vector3.zero;
			smallCarCollider.num_zero_xy = Vector3.zero;
			smallCarCollider.num_five = Vector3.zero;
			smallCarCollider.num_add = Vector3.zero;
			smallCarCollider.levelVector3 = Vector3.zero;
			smallCarCollider.addVector3 = Vector3.zero;
			smallCarCollider.isPerfectSmall = false;
		}
	}

	/// <summary>
	/// Returns an idle roadblock of the given size from the pool, or instantiates one behind the
	/// start when none is free.
	/// </summary>
	private Transform GetRoadblock(int rbSize)
	{
		Transform transform = null;
		foreach (GameObject roadblock in Car.roadblocks)
		{
			if (roadblock != null)
			{
				RoadBlock roadBlock = roadblock.GetComponent("RoadBlock") as RoadBlock;
				if (roadBlock.size == rbSize && !roadBlock.isEnabled)
				{
					transform = roadblock.transform;
					transform.rotation = Car.initRoation;
					break;
				}
			}
		}
		if (transform == null)
		{
			// A new roadblock is parked 30 further back than the previous new object, so new
			// instances do not overlap.
			this.initZCount -= 30;
			Vector3 position = new Vector3(Car.initPosition.x, Car.initPosition.y, Car.initPosition.z + this.initZCount);
			if (rbSize == 1)
			{
				transform = (UnityEngine.Object.Instantiate(this.roadBlock0, position, Car.initRoation) as Transform);
			}
			if (rbSize == 2)
			{
				transform = (UnityEngine.Object.Instantiate(this.roadBlock1, position, Car.initRoation) as Transform);
			}
			if (rbSize == 3)
			{
				transform = (UnityEngine.Object.Instantiate(this.roadBlock2, position, Car.initRoation) as Transform);
			}
			// Rebuild the pool so later searches and GetRoadBlockOfMaxZ include the new instance.
			Car.roadblocks = GameObject.FindGameObjectsWithTag("roadblock");
		}
		return transform;
	}

	/// <summary>
	/// Reuses an idle car of the given size, clearing its turn, material and restore state, or
	/// instantiates one behind the start; then skins it. Colour 1 to 5 selects a body texture only
	/// for sizes 1 to 3; sizes 4 to 11 always get their single main texture. Both lights are reset
	/// to the default light texture.
	/// </summary>
	private Transform GetCar(int carSize, int carColor)
	{
		Transform transform = null;
		foreach (GameObject car in Car.cars)
		{
			if (car != null)
			{
				CarAI carAI = car.GetComponent("CarAI") as CarAI;
				if (carAI.size == carSize && !carAI.isEnable)
				{
					transform = car.transform;
					transform.rotation = Car.initRoation;
					carAI.turnCompleted = false;
					carAI.changeMaterialsFinished = false;
					carAI.startToRestore = false;
					break;
				}
			}
		}
		// No idle car of this size: a new one is parked 10 further back than the previous new
		// object. GetCarSize only yields 1 to 11, and each has a prefab here.
		if (transform == null)
		{
			this.initZCount -= 10;
			Vector3 position = new Vector3(Car.initPosition.x, Car.initPosition.y, Car.initPosition.z + this.initZCount);
			if (carSize == 1)
			{
				transform = (UnityEngine.Object.Instantiate(this.car1, position, Car.initRoation) as Transform);
			}
			if (carSize == 2)
			{
				transform = (UnityEngine.Object.Instantiate(this.car2, position, Car.initRoation) as Transform);
			}
			if (carSize == 3)
			{
				transform = (UnityEngine.Object.Instantiate(this.car3, position, Car.initRoation) as Transform);
			}
			if (carSize == 4)
			{
				transform = (UnityEngine.Object.Instantiate(this.bus, position, Car.initRoation) as Transform);
			}
			if (carSize == 5)
			{
				transform = (UnityEngine.Object.Instantiate(this.fireTrack, position, Car.initRoation) as Transform);
			}
			if (carSize == 6)
			{
				transform = (UnityEngine.Object.Instantiate(this.jeep, position, Car.initRoation) as Transform);
			}
			if (carSize == 7)
			{
				transform = (UnityEngine.Object.Instantiate(this.juguar, position, Car.initRoation) as Transform);
			}
			if (carSize == 8)
			{
				transform = (UnityEngine.Object.Instantiate(this.medium, position, Car.initRoation) as Transform);
			}
			if (carSize == 9)
			{
				transform = (UnityEngine.Object.Instantiate(this.mussclear, position, Car.initRoation) as Transform);
			}
			if (carSize == 10)
			{
				transform = (UnityEngine.Object.Instantiate(this.pika, position, Car.initRoation) as Transform);
			}
			if (carSize == 11)
			{
				transform = (UnityEngine.Object.Instantiate(this.schoolBus, position, Car.initRoation) as Transform);
			}
			// Rebuild the pool so the new car is reused and counted by GetObstaclesOfMaxZ from now
			// on.
			Car.cars = GameObject.FindGameObjectsWithTag("car");
		}
		switch (carColor)
		{
		case 1:
			switch (carSize)
			{
			case 1:
				transform.renderer.materials[0].mainTexture = this.car1Black;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car1DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car1DefLight;
				break;
			case 2:
				transform.renderer.materials[0].mainTexture = this.car2Black;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car2DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car2DefLight;
				break;
			case 3:
				transform.renderer.materials[0].mainTexture = this.car3Black;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car3DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car3DefLight;
				break;
			}
			break;
		case 2:
			switch (carSize)
			{
			case 1:
				transform.renderer.materials[0].mainTexture = this.car1Blue;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car1DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car1DefLight;
				break;
			case 2:
				transform.renderer.materials[0].mainTexture = this.car2Blue;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car2DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car2DefLight;
				break;
			case 3:
				transform.renderer.materials[0].mainTexture = this.car3Blue;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car3DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car3DefLight;
				break;
			}
			break;
		case 3:
			switch (carSize)
			{
			case 1:
				transform.renderer.materials[0].mainTexture = this.car1Red;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car1DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car1DefLight;
				break;
			case 2:
				transform.renderer.materials[0].mainTexture = this.car2Red;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car2DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car2DefLight;
				break;
			case 3:
				transform.renderer.materials[0].mainTexture = this.car3Red;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car3DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car3DefLight;
				break;
			}
			break;
		case 4:
			switch (carSize)
			{
			case 1:
				transform.renderer.materials[0].mainTexture = this.car1White;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car1DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car1DefLight;
				break;
			case 2:
				transform.renderer.materials[0].mainTexture = this.car2White;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car2DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car2DefLight;
				break;
			case 3:
				transform.renderer.materials[0].mainTexture = this.car3White;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car3DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car3DefLight;
				break;
			}
			break;
		case 5:
			switch (carSize)
			{
			case 1:
				transform.renderer.materials[0].mainTexture = this.car1Yellow;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car1DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car1DefLight;
				break;
			case 2:
				transform.renderer.materials[0].mainTexture = this.car2Yellow;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car2DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car2DefLight;
				break;
			case 3:
				transform.renderer.materials[0].mainTexture = this.car3Yellow;
				transform.FindChild("car_left").renderer.materials[0].mainTexture = this.car3DefLight;
				transform.FindChild("car_right").renderer.materials[0].mainTexture = this.car3DefLight;
				break;
			}
			break;
		}
		switch (carSize)
		{
		case 4:
			transform.renderer.materials[0].mainTexture = this.busMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.busDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.busDefLight;
			break;
		case 5:
			transform.renderer.materials[0].mainTexture = this.fireTrackMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.fireTrackDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.fireTrackDefLight;
			break;
		case 6:
			transform.renderer.materials[0].mainTexture = this.jeepMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.jeepDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.jeepDefLight;
			break;
		case 7:
			transform.renderer.materials[0].mainTexture = this.juguarMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.juguarDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.juguarDefLight;
			break;
		case 8:
			transform.renderer.materials[0].mainTexture = this.mediumMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.mediumDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.mediumDefLight;
			break;
		case 9:
			transform.renderer.materials[0].mainTexture = this.mussclearMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.mussclearDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.mussclearDefLight;
			break;
		case 10:
			transform.renderer.materials[0].mainTexture = this.pikaMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.pikaDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.pikaDefLight;
			break;
		case 11:
			transform.renderer.materials[0].mainTexture = this.schoolBusMain;
			transform.FindChild("car_left").renderer.materials[0].mainTexture = this.schoolDefLight;
			transform.FindChild("car_right").renderer.materials[0].mainTexture = this.schoolDefLight;
			break;
		}
		return transform;
	}

	/// <summary>
	/// Puts the car in its lane at road height, at least one gap past the leading car and at least
	/// 60 ahead of the player. With no leading car at positive z, it goes exactly 60 ahead.
	/// </summary>
	private Vector3 GetCarPostion(CarAI current, bool isFirstCar)
	{
		Vector3 result;
		GameObject obstaclesOfMaxZ = this.GetObstaclesOfMaxZ();
		if (obstaclesOfMaxZ == null)
		{
			result = new Vector3(this.carStandardPostionX[current.roadway - 1], Car.initCarY, base.transform.position.z + Car.carDistanceForMoto);
		}
		else
		{
			CarAI carAI = obstaclesOfMaxZ.GetComponent("CarAI") as CarAI;
			float z = 0f;
			// The smallest gap is the sum of both cars' lengths: a leading car of size 3 (length
			// 7) and a new car of size 1 (length 2) give 9.
			float standardDistance = this.carLength[carAI.size - 1] + this.carLength[current.size - 1];
			if (carAI.roadway == current.roadway)
			{
				z = obstaclesOfMaxZ.transform.position.z + this.GetCarDistanceShift(true, isFirstCar, standardDistance);
			}
			else
			{
				z = obstaclesOfMaxZ.transform.position.z + this.GetCarDistanceShift(false, isFirstCar, standardDistance);
			}
			// A car is never placed less than 60 ahead: a leading car at z 120, a shift of 9 and
			// the player at z 90 give 129, which is raised to 150.
			if (z - base.transform.position.z < Car.carDistanceForMoto)
			{
				z = base.transform.position.z + Car.carDistanceForMoto;
			}
			result = new Vector3(this.carStandardPostionX[current.roadway - 1], Car.initCarY, z);
		}
		return result;
	}

	/// <summary>
	/// Uses 80 as the standard gap, so a roadblock lands at least 80 past the farthest one and at
	/// least 80 ahead of the player. A first-of-batch draw of 30 to 48 is always raised to 80;
	/// later draws of 64 to 160 are raised to at least 80.
	/// </summary>
	private Vector3 GetRoadblockPostion(RoadBlock current, bool isfirst)
	{
		Vector3 result;
		GameObject roadBlockOfMaxZ = this.GetRoadBlockOfMaxZ();
		if (roadBlockOfMaxZ == null)
		{
			result = new Vector3(this.carStandardPostionX[current.roadway - 1], Car.initCarY, base.transform.position.z + Car.rbDistanceForMoto);
		}
		else
		{
			RoadBlock roadBlock = roadBlockOfMaxZ.GetComponent("RoadBlock") as RoadBlock;
			float z = 0f;
			if (roadBlock.roadway == current.roadway)
			{
				z = roadBlock.transform.position.z + this.GetCarDistanceShift(true, isfirst, Car.rbDistanceForMoto);
			}
			else
			{
				z = roadBlock.transform.position.z + this.GetCarDistanceShift(false, isfirst, Car.rbDistanceForMoto);
			}
			if (z - base.transform.position.z < Car.rbDistanceForMoto)
			{
				z = base.transform.position.z + Car.rbDistanceForMoto;
			}
			result = new Vector3(this.carStandardPostionX[current.roadway - 1], Car.initCarY, z);
		}
		return result;
	}

	/// <summary>
	/// Returns the car with the greatest z. The search starts from 0, so only cars ahead of z 0
	/// count, and pooled cars parked at negative z are ignored; with all cars there, the result is
	/// null. Ties keep the first found.
	/// </summary>
	private GameObject GetObstaclesOfMaxZ()
	{
		GameObject result = null;
		float maxZ = 0f;
		foreach (GameObject car in Car.cars)
		{
			if (car != null && maxZ < car.transform.position.z)
			{
				maxZ = car.transform.position.z;
				result = car;
			}
		}
		return result;
	}

	/// <summary>
	/// Same search over roadblocks: only positive z counts, and null means none is ahead of z 0.
	/// </summary>
	private GameObject GetRoadBlockOfMaxZ()
	{
		GameObject result = null;
		float maxZ = 0f;
		foreach (GameObject roadblock in Car.roadblocks)
		{
			if (roadblock != null && maxZ < roadblock.transform.position.z)
			{
				maxZ = roadblock.transform.position.z;
				result = roadblock;
			}
		}
		return result;
	}

	private bool IsHaveTheBigSize(List<Obstacle> tempObsts, Obstacle current)
	{
		if (current.size == 3 || current.size == 5 || current.size == 11)
		{
			foreach (Obstacle current2 in tempObsts)
			{
				if (current2.size == 3 || current2.size == 5 || current2.size == 11)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Batch size by level, with an exclusive upper bound: level 1 always gives 1, and level 2
	/// gives 1 or 2. Above level 6, even levels give 1 to 6 and odd levels 1 to 4.
	/// </summary>
	private int GetProduceCarCount()
	{
		int result = 0;
		int gameLevel = CameraScript.gameLevel;
		int bound = gameLevel + 1;
		if (gameLevel == 1)
		{
			result = UnityEngine.Random.Range(1, 2);
		}
		else if (gameLevel == 2)
		{
			result = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel == 3)
		{
			// At levels 3 and 4, bound / 2 is 2, so the result is always 1; at 5 and 6 it is 3,
			// giving 1 or 2.
			result = UnityEngine.Random.Range(1, bound / 2);
		}
		else if (gameLevel == 4)
		{
			result = UnityEngine.Random.Range(1, bound / 2);
		}
		else if (gameLevel == 5)
		{
			result = UnityEngine.Random.Range(1, bound / 2);
		}
		else if (gameLevel == 6)
		{
			result = UnityEngine.Random.Range(1, bound / 2);
		}
		else if (gameLevel % 2 == 0)
		{
			result = UnityEngine.Random.Range(1, 7);
		}
		else
		{
			result = UnityEngine.Random.Range(1, 5);
		}
		return result;
	}

	/// <summary>
	/// Roadblocks per batch: 1 on levels 1 to 4 and on odd levels above 6; 1 or 2 on levels 5 and 6
	/// and on even levels above 6.
	/// </summary>
	private int GetProduceRoadblockCount()
	{
		int result = 0;
		int gameLevel = CameraScript.gameLevel;
		if (gameLevel == 1)
		{
			result = 1;
		}
		else if (gameLevel == 2)
		{
			result = 1;
		}
		else if (gameLevel == 3)
		{
			result = 1;
		}
		else if (gameLevel == 4)
		{
			result = 1;
		}
		else if (gameLevel == 5)
		{
			result = UnityEngine.Random.Range(1, 3);
		}
		else if (gameLevel == 6)
		{
			result = UnityEngine.Random.Range(1, 3);
		}
		else if (gameLevel % 2 == 0)
		{
			result = UnityEngine.Random.Range(1, 3);
		}
		else
		{
			result = UnityEngine.Random.Range(1, 2);
		}
		return result;
	}

	/// <summary>
	/// Lane 1, 2 or 3; the bound 4 is excluded.
	/// </summary>
	private int GetRoadway()
	{
		return UnityEngine.Random.Range(1, 4);
	}

	/// <summary>
	/// Colour 1 to 5.
	/// </summary>
	private int GetCarColor()
	{
		return UnityEngine.Random.Range(1, 6);
	}

	/// <summary>
	/// A car turns when a roll of 1 to 4 + level reaches 5. Level 1 rolls 1 to 5, a 1 in 5 chance;
	/// level 6 rolls 1 to 10, 6 in 10. Above level 6, even levels roll 1 to 7 (3 in 7) and odd
	/// levels roll 1 to 10 (6 in 10).
	/// </summary>
	private bool GetCarBehavior()
	{
		bool result = false;
		int roll = 0;
		int gameLevel = CameraScript.gameLevel;
		int turnThreshold = 5;
		int bound = turnThreshold + gameLevel;
		if (gameLevel == 1)
		{
			roll = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel == 2)
		{
			roll = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel == 3)
		{
			roll = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel == 4)
		{
			roll = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel == 5)
		{
			roll = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel == 6)
		{
			roll = UnityEngine.Random.Range(1, bound);
		}
		else if (gameLevel % 2 == 0)
		{
			roll = UnityEngine.Random.Range(1, turnThreshold + 3);
		}
		else
		{
			roll = UnityEngine.Random.Range(1, 11);
		}
		if (roll >= turnThreshold)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// 0 or 1.
	/// </summary>
	private int GetTurnLeftOrRight()
	{
		return UnityEngine.Random.Range(0, 2);
	}

	/// <summary>
	/// Uniform size 1 to 11; each roll maps to the same size, and the initial 1 only sets the
	/// variable before the roll.
	/// </summary>
	private int GetCarSize()
	{
		int result = 1;
		int roll = UnityEngine.Random.Range(1, 12);
		if (roll == 1)
		{
			result = 1;
		}
		else if (roll == 2)
		{
			result = 2;
		}
		else if (roll == 3)
		{
			result = 3;
		}
		else if (roll == 4)
		{
			result = 4;
		}
		else if (roll == 5)
		{
			result = 5;
		}
		else if (roll == 6)
		{
			result = 6;
		}
		else if (roll == 7)
		{
			result = 7;
		}
		else if (roll == 8)
		{
			result = 8;
		}
		else if (roll == 9)
		{
			result = 9;
		}
		else if (roll == 10)
		{
			result = 10;
		}
		else if (roll == 11)
		{
			result = 11;
		}
		return result;
	}

	/// <summary>
	/// Roadblock size 1 to 3.
	/// </summary>
	private int GetRBSize()
	{
		return UnityEngine.Random.Range(1, 4);
	}

	/// <summary>
	/// The first car of a batch draws 30 to 48, half to 0.8 of carDistanceForMoto; later cars draw
	/// 0.8 to 2 times standardDistance. The result is then raised to at least standardDistance, so
	/// for 9 a later car lands between 9 and 18, with draws from 7.2 to 9 all becoming 9.
	/// </summary>
	private float GetCarDistanceShift(bool isOnSameWay, bool isFirstCar, float standardDistance)
	{
		float shift = 0f;
		if (isFirstCar)
		{
			shift = UnityEngine.Random.Range(Car.carDistanceForMoto * 0.5f, Car.carDistanceForMoto * 0.8f);
		}
		else
		{
			shift = UnityEngine.Random.Range(standardDistance * 0.8f, standardDistance * 2f);
		}
		if (shift < standardDistance)
		{
			shift = standardDistance;
		}
		return shift;
	}

	private int GetDistanceShiftOnSameWay()
	{
		return UnityEngine.Random.Range(-4, 8);
	}

	/// <summary>
	/// Traffic speed follows the current minSpeed at the moment the car is placed.
	/// </summary>
	private float GetObstacleSpeed()
	{
		return Car.minSpeed * 0.65f;
	}

	/// <summary>
	/// Clears the shared power-up flags; runs at Start and on every crashed frame.
	/// </summary>
	private void ResetStatus()
	{
		ItemsAndMessages.isNitro = false;
		ItemsAndMessages.isRocket = false;
		ItemsAndMessages.isGlow = false;
		ItemsAndMessages.oneTimeTrigger = false;
		ItemsAndMessages.shiftTrigger = false;
	}

	/// <summary>
	/// While throttle is held, hides the current motor's shadow during nitro and shows it
	/// otherwise. Without throttle, or after a crash, the shadow stays as it was.
	/// </summary>
	private void ShadowControl()
	{
		if (Car.speedUpStartTime != 0f && !Car.isCrash)
		{
			if (ItemsAndMessages.isNitro)
			{
				switch (Common.currentMotor)
				{
				case 0:
					base.transform.FindChild("moto000_shadow").renderer.enabled = false;
					break;
				case 1:
					base.transform.FindChild("moto001_shadow").renderer.enabled = false;
					break;
				case 2:
					base.transform.FindChild("moto002_shadow").renderer.enabled = false;
					break;
				case 3:
					base.transform.FindChild("moto003_shadow").renderer.enabled = false;
					break;
				case 4:
					base.transform.FindChild("moto004_shadow").renderer.enabled = false;
					break;
				}
			}
			else
			{
				switch (Common.currentMotor)
				{
				case 0:
					base.transform.FindChild("moto000_shadow").renderer.enabled = true;
					break;
				case 1:
					base.transform.FindChild("moto001_shadow").renderer.enabled = true;
					break;
				case 2:
					base.transform.FindChild("moto002_shadow").renderer.enabled = true;
					break;
				case 3:
					base.transform.FindChild("moto003_shadow").renderer.enabled = true;
					break;
				case 4:
					base.transform.FindChild("moto004_shadow").renderer.enabled = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// true turns trigger mode on for the object named Collider1, and false turns it off.
	/// NitrogenEvent passes true every step, and ResetNitro passes false once the boost ends.
	/// </summary>
	public void DisableTrigger(bool onOroff)
	{
		GameObject gameObject = GameObject.Find("Collider1");
		gameObject.collider.isTrigger = onOroff;
	}

	private Quaternion getRoation(int carSize)
	{
		Quaternion result = new Quaternion(270f, 0f, 0f, 0f);
		switch (carSize)
		{
		case 1:
			result = new Quaternion(0f, 180f, 0f, 0f);
			break;
		case 2:
			result = new Quaternion(0f, 180f, 0f, 0f);
			break;
		case 3:
			result = new Quaternion(0f, 180f, 0f, 0f);
			break;
		case 4:
			result = new Quaternion(270f, 0f, 0f, 0f);
			break;
		case 5:
			result = new Quaternion(0f, 0f, 0f, 0f);
			break;
		case 6:
			result = new Quaternion(270f, 0f, 0f, 0f);
			break;
		case 7:
			result = new Quaternion(270f, 0f, 0f, 0f);
			break;
		case 8:
			result = new Quaternion(270f, 0f, 0f, 0f);
			break;
		case 9:
			result = new Quaternion(270f, 0f, 0f, 0f);
			break;
		case 10:
			result = new Quaternion(0f, 180f, 0f, 0f);
			break;
		case 11:
			result = new Quaternion(0f, 180f, 0f, 0f);
			break;
		}
		return result;
	}

	/// <summary>
	/// Runs only after the cooldown. Between 5000 and 10001 points a boss comes once the score
	/// beats a random 5001 to 10000, so at 7000 each call has a 1999-in-5000 chance. Above 20000
	/// only the part past the last full ten thousand counts: at 24600 the remainder 4600 beats
	/// rolls 4000 to 4599, 600 of 1001. Each boss adds 25 seconds to bossOccurInterval.
	/// </summary>
	private void BossOccur()
	{
		float score = this.datahandler.LoadScoreCount();
		if (score > 5000f && score < 10001f)
		{
			int randomNumber = UnityEngine.Random.Range(5001, 10001);
			if (!ItemsAndMessages.bossOccurence && score > randomNumber)
			{
				ItemsAndMessages.bossOccurence = true;
				ItemsAndMessages.bossOccurInterval += 25f;
			}
		}
		else if (score > 10000f && score < 20001f)
		{
			int randomNumber2 = UnityEngine.Random.Range(10001, 20001);
			if (!ItemsAndMessages.bossOccurence && score > randomNumber2)
			{
				ItemsAndMessages.bossOccurence = true;
				ItemsAndMessages.bossOccurInterval += 25f;
			}
		}
		else if (score > 20000f)
		{
			int randomNumber3 = UnityEngine.Random.Range(4000, 5001);
			int tenThousands = (int)(score / 10000f);
			if (score - tenThousands * 10000 > randomNumber3 && !ItemsAndMessages.bossOccurence)
			{
				ItemsAndMessages.bossOccurence = true;
				ItemsAndMessages.bossOccurInterval += 25f;
			}
		}
		// Clearing rBsAndCarsDestroyed makes Update tear down the traffic once for this boss.
		if (ItemsAndMessages.bossOccurence)
		{
			ItemsAndMessages.rBsAndCarsDestroyed = false;
		}
	}

	/// <summary>
	/// On its first call of a boss phase, instantiates the boss 70 ahead in the middle lane at road
	/// height. bossGenerated is then set on every call, so no further boss appears while it stays
	/// set.
	/// </summary>
	private void GenerateBoss()
	{
		if (ItemsAndMessages.bossOccurence && !ItemsAndMessages.bossGenerated)
		{
			Vector3 position = new Vector3(0f, Car.initCarY, base.transform.position.z + 70f);
			Quaternion rotation = new Quaternion(0f, 180f, 0f, 0f);
			GameObject gameObject = UnityEngine.Object.Instantiate(this.boss) as GameObject;
			gameObject.transform.position = position;
			gameObject.transform.rotation = rotation;
		}
		ItemsAndMessages.bossGenerated = true;
	}

	private void GenerateBonus()
	{
	}

	/// <summary>
	/// Base acceleration as a share of the speed band, larger for higher motor indexes: the band
	/// divided by 9, 7, 5, 3 or 2 for motors 0 to 4, and 0 for any other index. The default band of
	/// 11.176 gives 1.24 on motor 0 and 5.59 on motor 4.
	/// </summary>
	private float getAcceleration()
	{
		float result = 0f;
		switch (Common.currentMotor)
		{
		case 0:
			result = (Car.maxSpeed - Car.minSpeed) / 9f;
			break;
		case 1:
			result = (Car.maxSpeed - Car.minSpeed) / 7f;
			break;
		case 2:
			result = (Car.maxSpeed - Car.minSpeed) / 5f;
			break;
		case 3:
			result = (Car.maxSpeed - Car.minSpeed) / 3f;
			break;
		case 4:
			result = (Car.maxSpeed - Car.minSpeed) / 2f;
			break;
		}
		return result;
	}
}
