/*
 * Moves one car object along a three-lane road, positioned relative to the static Car fields. Each
 * frame it holds the car on its lane centre. Once the Car position comes within
 * startToTurnDistance behind it, it slides the car one lane left or right while blinking an
 * indicator child, then swaps the body to its plain texture. The flags isTurn, startToRestore and
 * turnCompleted change in that order and gate both the motion and the texture code. CarAIDestroy
 * is the shared teardown: it disables colliders, stops the rigidbody and clears the texture
 * objects held by the size-specific collider component. Update calls it before a delayed Destroy
 * when the car falls 30 units behind the Car position or a crash is flagged.
 */
using UnityEngine;
public class CarAI : MonoBehaviour {
	/// <summary>
	/// Used only in the crash branch of Update, as the units per second the car is pushed along its
	/// local back axis.
	/// </summary>
	public float speed = 0;
	/// <summary>
	/// True while a lane change is pending or under way. While it is set, Update stops snapping the
	/// car to its lane centre and heading. It is cleared when the target lane's x is reached.
	/// </summary>
	public bool isTurn = false;
	/// <summary>
	/// 0 moves the car toward smaller x (roadway 3 to 2, or 2 to 1) and blinks the car_left child.
	/// 1 moves it toward larger x (1 to 2, or 2 to 3) and blinks car_right. Any other value leaves
	/// the car unmoved and unblinking during the turn phase.
	/// </summary>
	public int turnDirection;
	/// <summary>
	/// Picks the final body texture only for sizes 1 to 3. Sizes 4 to 11 ignore it. The default 0
	/// with size 1 to 3 matches no branch, so no texture is ever applied.
	/// </summary>
	public int color = 0;
	/// <summary>
	/// Selects the texture set in Update and the collider component that CarAIDestroy resets. Sizes
	/// 1, 7, 8 and 9 use SmallCarCollider; 2, 4, 6 and 10 use MediumCarCollider; 3, 5 and 11 use
	/// BigCarCollider.
	/// </summary>
	public int size;
	/*color 1黑 2蓝 3红 4白 5黄;
	 * size 1小 2中 3大 4公交车 5救火车 6吉普 7捷豹 8麦当劳 9肌 10皮卡丘 11校巴
	 */
	public int roadway;
	/// <summary>
	/// Lane centre x for roadways 1, 2 and 3. Halves of these values mark where a lane change
	/// starts straightening. For example, moving from roadway 2 to 1 straightens at x &lt;= -1 and
	/// ends at x &lt;= -2.
	/// </summary>
	private float[] carStandardPostionX = new float[3] {-2, 0, 2};
	/// <summary>
	/// Static, so shared by every instance without one. Its 11 entries match the 11 size codes.
	/// </summary>
	public static float[] carLength = new float[11]{4,5,9,6,9,5,4,4,4,5,8};
	private float turnDelay = 0;
	/// <summary>
	/// Seconds accumulated since the indicator last toggled. It grows only while the car is inside
	/// the startToTurnDistance window. It is reset to 0 on each toggle, dropping any remainder.
	/// </summary>
	private float turnLightShift = 0;
	/// <summary>
	/// The lane change starts once this car's z minus Car.currentPostion.z is at or below this
	/// value. For example, with 20 a car 25 units ahead keeps waiting, while one 19 units ahead
	/// starts moving.
	/// </summary>
	public float startToTurnDistance;
	/// <summary>
	/// Set when the target lane x is reached and never cleared here. It keeps the turn block
	/// running so the texture switch can happen, while stopping further sliding and yawing.
	/// </summary>
	public bool turnCompleted = false;
	/// <summary>
	/// Set right after the plain body texture is applied, so the texture code stops running from
	/// the next frame on.
	/// </summary>
	public bool changeMaterialsFinished = false;
	/// <summary>
	/// Body textures for size 1, one per color code. car1Light holds the indicator frames. The
	/// blink code compares against element 1 and swaps between elements 1 and 0, so the array needs
	/// at least two entries.
	/// </summary>
	public Texture car1Black;
	public Texture car1Blue;
	public Texture car1Red;
	public Texture car1White;
	public Texture car1Yellow;
	public Texture[] car1Light;
	
	/// <summary>
	/// Same layout for size 2: five body colors plus a two-frame indicator array.
	/// </summary>
	public Texture car2Black;
	public Texture car2Blue;
	public Texture car2Red;
	public Texture car2White;
	public Texture car2Yellow;
	public Texture[] car2Light;
	
	/// <summary>
	/// Same layout for size 3.
	/// </summary>
	public Texture car3Black;
	public Texture car3Blue;
	public Texture car3Red;
	public Texture car3White;
	public Texture car3Yellow;
	public Texture[] car3Light;

	
	/// <summary>
	/// Sizes 4 to 11 each have one body texture, used whatever color is, plus a two-frame indicator
	/// array. In order they are 4 bus, 5 fireTrack, 6 jeep, 7 juguar, 8 medium, 9 mussclear, 10
	/// pika and 11 schoolBus.
	/// </summary>
	public Texture bus;
	public Texture[] busLight;
	public Texture fireTrack;
	public Texture[] fireTrackLight;
	public Texture jeep;
	public Texture[] jeepLight;
	public Texture juguar;
	public Texture[] juguarLight;
	public Texture medium;
	public Texture[] mediumLight;
	public Texture mussclear;
	public Texture[] mussclearLight;
	public Texture pika;
	public Texture[] pikaLight;
	public Texture schoolBus;
	public Texture[] schoolBusLight;
	
	/// <summary>
	/// The indicator toggles once turnLightShift exceeds this. At 60 fps (about 0.0167 s per frame)
	/// the sum passes 0.2 after about 13 frames, so each indicator frame shows for roughly 0.22 s.
	/// </summary>
	private float turnLightShiftDelay = 0.2f;
	/// <summary>
	/// Base yaw rate. Multiplied by 1.5 in Update, it turns the car 6 degrees per second until
	/// straightening begins.
	/// </summary>
	private float rotateOffset = 4;
	/// <summary>
	/// Set when the car passes the halfway x of a lane change. From then on the yaw is no longer
	/// pushed further and is slerped back toward the straight heading. It is never cleared here.
	/// </summary>
	public bool startToRestore = false;
	/// <summary>
	/// Update returns at once while this is false. It is cleared after the out-of-range teardown,
	/// so that teardown branch runs only once.
	/// </summary>
	public bool isEnable = false;
	void Start () {
	}
	/// <summary>
	/// Runs in a fixed order: enable gate, out-of-range teardown, pause gate, crash handling, lane
	/// holding, then lane-change motion and texture switching. The out-of-range test comes before
	/// the pause check, so cars left behind are removed even while paused.
	/// </summary>
	void Update () {
		if(!isEnable){
			return;
		}
		// Fires when the Car position is more than 30 units past this car in z. For example, Car
		// at z=100 and this car at z=69 gives 31, so the car is torn down and destroyed after 1 s.
		if(Car.currentPostion.z - gameObject.transform.position.z >30){
			CarAIDestroy();
			Destroy(transform.gameObject,1);
			isEnable = false;
			return;
		}
		if(CameraScript.isPause)
		{
			return;
		}
		// The car is set to Car.initCarY height and pushed along its local back axis, which is
		// world +z under the usual half-turn heading. There is no return, so the rest of Update
		// still runs this frame. The branch repeats every frame while Car.isCrash stays set.
		// CarAIDestroy leaves the renderer visible in this case.
		if(Car.isCrash){
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,Car.initCarY,gameObject.transform.position.z);
			gameObject.transform.Translate(Vector3.back * speed * Time.deltaTime);
			CarAIDestroy();
			Destroy(transform.gameObject,1);
		}
		// Outside a lane change the car is held each frame at its lane centre x, keeping y and z,
		// and at a fixed heading. Quaternion(0,1,0,0) is a half turn about the y axis. This also
		// overrides any yaw left from the restore slerp on the frame after a turn completes.
		if(!isTurn){
			gameObject.transform.position = new Vector3(carStandardPostionX[roadway-1],gameObject.transform.position.y,gameObject.transform.position.z);
			gameObject.transform.rotation = new Quaternion(0,1,0,0);
		}
		// turnCompleted keeps this block alive after isTurn is cleared, so the texture switch
		// below still runs on later frames.
		if(isTurn || turnCompleted) 
		{
			// Everything inside, blinking included, waits until the car is at most
			// startToTurnDistance ahead of the Car position. A car already behind it, with a
			// negative difference, also qualifies.
			if(gameObject.transform.position.z - Car.currentPostion.z <= startToTurnDistance)
			{
				turnLightShift+=Time.deltaTime;
				//设定直接切入原理
				if(turnDirection == 0){
					if(!turnCompleted){
						if(!startToRestore)
						{
							// Yaw keeps building at -6 degrees per second until the halfway point
							// sets startToRestore.
							gameObject.transform.Rotate(0,-rotateOffset*Time.deltaTime*1.5f,0);
						}
						// The sideways rate is fixed at 0.8 units per second, so a 2-unit lane
						// change takes about 2.5 s while the heading stays near straight.
						gameObject.transform.Translate(Vector3.right * Time.deltaTime*0.8f);
					}
					if(startToRestore){
						// Slerp with t = deltaTime closes that fraction of the remaining angle
						// each frame, about 1.7% at 60 fps, so the heading eases back rather than
						// snapping.
						gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, new Quaternion(0,1,0,0), Time.deltaTime);
					}
					// From roadway 2 the target is roadway 1 at x = -2; straightening starts at x
					// <= -1.
					if(roadway == 2){
						if(gameObject.transform.position.x <= carStandardPostionX[0]/2){
							startToRestore = true;
						}
						// Reaching or passing the target x ends the turn. x is snapped exactly to
						// the lane centre so the last step's overshoot is removed. roadway is
						// updated, and isTurn is cleared so the lane-holding code takes over next
						// frame.
						if(gameObject.transform.position.x <= carStandardPostionX[0]){
							turnCompleted = true;
							gameObject.transform.position = new Vector3(carStandardPostionX[0],gameObject.transform.position.y,gameObject.transform.position.z);
							roadway = 1;
							isTurn =false;
				}
			}else if(roadway == 3){
				// From roadway 3 the target is roadway 2 at x = 0; straightening starts at x <= 1.
				// Only roadways 2 and 3 have a completion check for direction 0.
				if(gameObject.transform.position.x <= carStandardPostionX[2]/2){
					startToRestore = true;
				}
				if(gameObject.transform.position.x <= carStandardPostionX[1]){
					turnCompleted = true;
					gameObject.transform.position = new Vector3(carStandardPostionX[1],gameObject.transform.position.y,gameObject.transform.position.z);
					roadway = 2;
					isTurn =false;
				}
			}
		}else if(turnDirection == 1){
			// Direction 1 mirrors direction 0 with positive yaw and local left, which is world +x
			// under the half-turn heading.
			if(!turnCompleted){
				if(!startToRestore)
				{
					gameObject.transform.Rotate(0,rotateOffset*Time.deltaTime*1.5f,0);
				}
				gameObject.transform.Translate(Vector3.left * Time.deltaTime*0.8f);
			}
			if(startToRestore){
						gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, new Quaternion(0,1,0,0), Time.deltaTime);
					}
			if(roadway == 1){
				// From roadway 1 the target is roadway 2 at x = 0; straightening begins at x >=
				// -1, half of roadway 1's centre.
				if(gameObject.transform.position.x >= carStandardPostionX[0]/2){
						startToRestore = true;
					}
				if(gameObject.transform.position.x >= carStandardPostionX[1]){
					turnCompleted = true;
					gameObject.transform.position = new Vector3(carStandardPostionX[1],gameObject.transform.position.y,gameObject.transform.position.z);
					roadway = 2;
					isTurn =false;
				}
			}else if(roadway == 2){
					// From roadway 2 the target is roadway 3 at x = 2; straightening begins at x
					// >= 1.
					if(gameObject.transform.position.x >= carStandardPostionX[2]/2){
						startToRestore = true;
					}
				if(gameObject.transform.position.x >= carStandardPostionX[2]){
					turnCompleted = true;
					gameObject.transform.position = new Vector3(carStandardPostionX[2],gameObject.transform.position.y,gameObject.transform.position.z);
					roadway = 3;
					isTurn =false;
				}
			}
		}
		//切换材质
		if(!changeMaterialsFinished){
			// For sizes 1 to 3, the color picks which body texture is applied once the turn
			// completes. The indicator frames depend only on size.
			if(color == 1 ){
				if(size == 1)
				{
					if(turnCompleted){//如果转弯完成则车关灯，切换材质为小黑
						transform.renderer.materials[0].mainTexture =car1Black;
						changeMaterialsFinished = true;
					}else{
						// When enough time has passed, the indicator child named by the direction
						// swaps between frame 1 and frame 0. Any texture other than frame 1, the
						// starting one included, becomes frame 1. The child must exist, because
						// FindChild's result is used directly.
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[1];
								}
							}
						}
					}
				}else if(size == 2)
				{
					// Size 2 in black blinks car2Light and finishes on car2Black.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car2Black;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[1];
								}
							}
						}
					}
				}else if(size == 3)
				{
					// Size 3 in black blinks car3Light and finishes on car3Black.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car3Black;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[1];
								}
							}
						}
					}
				}
			}else if(color == 2 ){
				// Blue (color 2) repeats the black branches. Only the final body texture differs:
				// car1Blue, car2Blue or car3Blue by size.
				if(size == 1)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car1Blue;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[1];
								}
							}
						}
					}
				}else if(size == 2)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car2Blue;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[1];
								}
							}
						}
					}
				}else if(size == 3)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car3Blue;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[1];
								}
							}
						}
					}
				}
			}else if(color == 3 ){
				// Red (color 3) has the same structure, ending on car1Red, car2Red or car3Red.
				if(size == 1)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car1Red;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[1];
								}
							}
						}
					}
				}else if(size == 2)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car2Red;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[1];
								}
							}
						}
					}
				}else if(size == 3)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car3Red;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[1];
								}
							}
						}
					}
				}
			}else if(color == 4 ){
				// White (color 4) has the same structure, using the White textures.
				if(size == 1)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car1White;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[1];
								}
							}
						}
					}
				}else if(size == 2)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car2White;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[1];
								}
							}
						}
					}
				}else if(size == 3)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car3White;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[1];
								}
							}
						}
					}
				}
			}else if(color == 5 ){
				// Yellow (color 5) has the same structure, using the Yellow textures.
				if(size == 1)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car1Yellow;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car1Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car1Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car1Light[1];
								}
							}
						}
					}
				}else if(size == 2)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car2Yellow;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car2Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car2Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car2Light[1];
								}
							}
						}
					}
				}else if(size == 3)
				{
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =car3Yellow;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = car3Light[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == car3Light[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = car3Light[1];
								}
							}
						}
					}
				}
			}
				// Sizes 4 to 11 are checked in a separate chain after the color chain, so they
				// switch textures whatever the color. For example, color 3 with size 4 fails every
				// size test in the red branch and ends on bus.
				if(size == 4){//如果是公交车
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =bus;
						changeMaterialsFinished = true;
						}
						else{
							if(turnLightShift > turnLightShiftDelay){
								turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == busLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = busLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = busLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == busLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = busLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture =busLight[1];
								}
							}
						}
					}
				}else if(size == 5){
					// Size 5 blinks fireTrackLight and finishes on fireTrack.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =fireTrack;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
						if(turnDirection == 0){
							if(transform.FindChild("car_left").renderer.materials[0].mainTexture == fireTrackLight[1]){
								transform.FindChild("car_left").renderer.materials[0].mainTexture = fireTrackLight[0];
							}else{
								transform.FindChild("car_left").renderer.materials[0].mainTexture = fireTrackLight[1];
							}
						}else if(turnDirection == 1){
							if(transform.FindChild("car_right").renderer.materials[0].mainTexture == fireTrackLight[1]){
								transform.FindChild("car_right").renderer.materials[0].mainTexture = fireTrackLight[0];
							}else{
								transform.FindChild("car_right").renderer.materials[0].mainTexture = fireTrackLight[1];
							}
						}
						}
					}
				}else if(size == 6){
					// Size 6 uses jeep and jeepLight.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =jeep;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == jeepLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = jeepLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = jeepLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == jeepLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = jeepLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = jeepLight[1];
								}
							}
						}
					}
				}else if(size == 7){
					// Size 7 uses juguar and juguarLight.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =juguar;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == juguarLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = juguarLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = juguarLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == juguarLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = juguarLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = juguarLight[1];
								}
							}
						}
					}
				}else if(size == 8){
					// Size 8 uses medium and mediumLight, which are separate fields from the size
					// 2 car2 textures.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =medium;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == mediumLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = mediumLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = mediumLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == mediumLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = mediumLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = mediumLight[1];
								}
							}
						}
					}
				}else if(size == 9){
					// Size 9 uses mussclear and mussclearLight.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =mussclear;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == mussclearLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = mussclearLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = mussclearLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == mussclearLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = mussclearLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = mussclearLight[1];
								}
							}
						}
					}
				}else if(size == 10){
					// Size 10 uses pika and pikaLight.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =pika;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == pikaLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = pikaLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = pikaLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == pikaLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = pikaLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = pikaLight[1];
								}
							}
						}
					}
				}else if(size == 11){
					// Size 11 uses schoolBus and schoolBusLight. A size above 11 or below 1
					// matches no branch, so changeMaterialsFinished stays false and no indicator
					// ever blinks.
					if(turnCompleted){
						transform.renderer.materials[0].mainTexture =schoolBus;
						changeMaterialsFinished = true;
					}else{
						if(turnLightShift > turnLightShiftDelay){
							turnLightShift = 0;
							if(turnDirection == 0){
								if(transform.FindChild("car_left").renderer.materials[0].mainTexture == schoolBusLight[1]){
									transform.FindChild("car_left").renderer.materials[0].mainTexture = schoolBusLight[0];
								}else{
									transform.FindChild("car_left").renderer.materials[0].mainTexture = schoolBusLight[1];
								}
							}else if(turnDirection == 1){
								if(transform.FindChild("car_right").renderer.materials[0].mainTexture == schoolBusLight[1]){
									transform.FindChild("car_right").renderer.materials[0].mainTexture = schoolBusLight[0];
								}else{
									transform.FindChild("car_right").renderer.materials[0].mainTexture = schoolBusLight[1];
								}
							}
						}
					}
				}
			}
		}
	}
	}
	
	/// <summary>
	/// Teardown shared by both exits in Update. It disables the BoxColliders so nothing more is
	/// hit, zeroes the rigidbody velocity, and hides the root renderer unless a crash is under way.
	/// It then resets the collider component that matches size. The object itself is not destroyed
	/// here; both callers pair this with a delayed Destroy.
	/// </summary>
	public void CarAIDestroy(){
		// This overload of GetComponentsInChildren searches the object itself and its active
		// children; colliders on inactive children are left as they are.
		BoxCollider[] bcArr = transform.gameObject.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider bc in bcArr){
			bc.enabled = false;
		}
		// Needs a Rigidbody on the root. Clearing velocity keeps the car from drifting while the
		// delayed Destroy is pending.
		transform.rigidbody.velocity = new Vector3(0,0,0);
		// During a crash the car stays visible until the delayed Destroy removes it.
		if(!Car.isCrash){
			transform.renderer.enabled =false;
		}
		// GetComponentInChildren also searches the object itself. If no SmallCarCollider is found,
		// s is null and the next line throws, so every size 1 object needs one.
		if(size == 1){
			SmallCarCollider s = base.gameObject.GetComponentInChildren<SmallCarCollider>();
			s.isPerfectSmall =false;
			// Each of the six texture objects is destroyed only when set, and then all six fields
			// are nulled. Destroy takes effect only at the end of the frame, so the nulling lets a
			// second call in the same frame skip them.
			if(s.levelTexture !=null){
				Destroy(s.levelTexture.gameObject);
			}
			if(s.zeroNomalTexture!=null){
				Destroy(s.zeroNomalTexture.gameObject);
			}
			if(s.threeNomalTexture!=null){
				Destroy(s.threeNomalTexture.gameObject);
			}
			if(s.fiveNomalTexture!=null){
				Destroy(s.fiveNomalTexture.gameObject);
			}
			if(s.addBlueNomalTexture!=null){
				Destroy(s.addBlueNomalTexture.gameObject);
			}
			if(s.addGreenNomalTexture!=null){
				Destroy(s.addGreenNomalTexture.gameObject);
			}
			s.levelTexture = null;
			s.zeroNomalTexture = null;
			s.threeNomalTexture = null;
			s.fiveNomalTexture = null;
			s.addBlueNomalTexture = null;
			s.addGreenNomalTexture = null;
		}else if (size ==2){
			// Size 2 uses MediumCarCollider, with the same six texture fields and isPerfectMedium
			// in place of isPerfectSmall.
			MediumCarCollider m = base.gameObject.GetComponentInChildren<MediumCarCollider>();
			m.isPerfectMedium =false;
			if(m.levelTexture !=null){
				Destroy(m.levelTexture.gameObject);
			}
			if(m.zeroNomalTexture!=null){
				Destroy(m.zeroNomalTexture.gameObject);
			}
			if(m.threeNomalTexture!=null){
				Destroy(m.threeNomalTexture.gameObject);
			}
			if(m.fiveNomalTexture!=null){
				Destroy(m.fiveNomalTexture.gameObject);
			}
			if(m.addBlueNomalTexture!=null){
				Destroy(m.addBlueNomalTexture.gameObject);
			}
			if(m.addGreenNomalTexture!=null){
				Destroy(m.addGreenNomalTexture.gameObject);
			}
			m.levelTexture = null;
			m.zeroNomalTexture = null;
			m.threeNomalTexture = null;
			m.fiveNomalTexture = null;
			m.addBlueNomalTexture = null;
			m.addGreenNomalTexture = null;
		}else if (size ==3){
			// Size 3 uses BigCarCollider and isPerfectBig.
			BigCarCollider  b = base.gameObject.GetComponentInChildren<BigCarCollider>();
			b.isPerfectBig =false;
			if(b.levelTexture!=null){
				Destroy(b.levelTexture.gameObject);
			}
			if(b.zeroNomalTexture!=null){
				Destroy(b.zeroNomalTexture.gameObject);
			}
			if(b.threeNomalTexture!=null){
				Destroy(b.threeNomalTexture.gameObject);
			}
			if(b.fiveNomalTexture!=null){
				Destroy(b.fiveNomalTexture.gameObject);
			}
			if(b.addBlueNomalTexture!=null){
				Destroy(b.addBlueNomalTexture.gameObject);
			}
			if(b.addGreenNomalTexture!=null){
				Destroy(b.addGreenNomalTexture.gameObject);
			}
			b.levelTexture = null;
			b.zeroNomalTexture = null;
			b.threeNomalTexture = null;
			b.fiveNomalTexture = null;
			b.addBlueNomalTexture = null;
			b.addGreenNomalTexture = null;
		}else if (size ==4){
			// Size 4 takes the same MediumCarCollider path as size 2.
			MediumCarCollider m = base.gameObject.GetComponentInChildren<MediumCarCollider>();
			m.isPerfectMedium =false;
			if(m.levelTexture !=null){
				Destroy(m.levelTexture.gameObject);
			}
			if(m.zeroNomalTexture!=null){
				Destroy(m.zeroNomalTexture.gameObject);
			}
			if(m.threeNomalTexture!=null){
				Destroy(m.threeNomalTexture.gameObject);
			}
			if(m.fiveNomalTexture!=null){
				Destroy(m.fiveNomalTexture.gameObject);
			}
			if(m.addBlueNomalTexture!=null){
				Destroy(m.addBlueNomalTexture.gameObject);
			}
			if(m.addGreenNomalTexture!=null){
				Destroy(m.addGreenNomalTexture.gameObject);
			}
			m.levelTexture = null;
			m.zeroNomalTexture = null;
			m.threeNomalTexture = null;
			m.fiveNomalTexture = null;
			m.addBlueNomalTexture = null;
			m.addGreenNomalTexture = null;
		}else if (size ==5){
			// Size 5 takes the same BigCarCollider path as size 3.
			BigCarCollider b = base.gameObject.GetComponentInChildren<BigCarCollider>();
			b.isPerfectBig =false;
			if(b.levelTexture !=null){
				Destroy(b.levelTexture.gameObject);
			}
			if(b.zeroNomalTexture!=null){
				Destroy(b.zeroNomalTexture.gameObject);
			}
			if(b.threeNomalTexture!=null){
				Destroy(b.threeNomalTexture.gameObject);
			}
			if(b.fiveNomalTexture!=null){
				Destroy(b.fiveNomalTexture.gameObject);
			}
			if(b.addBlueNomalTexture!=null){
				Destroy(b.addBlueNomalTexture.gameObject);
			}
			if(b.addGreenNomalTexture!=null){
				Destroy(b.addGreenNomalTexture.gameObject);
			}
			b.levelTexture = null;
			b.zeroNomalTexture = null;
			b.threeNomalTexture = null;
			b.fiveNomalTexture = null;
			b.addBlueNomalTexture = null;
			b.addGreenNomalTexture = null;

		}else if (size ==6){
			// Size 6 also uses MediumCarCollider.
			MediumCarCollider m = base.gameObject.GetComponentInChildren<MediumCarCollider>();
			m.isPerfectMedium =false;
			if(m.levelTexture !=null){
				Destroy(m.levelTexture.gameObject);
			}
			if(m.zeroNomalTexture!=null){
				Destroy(m.zeroNomalTexture.gameObject);
			}
			if(m.threeNomalTexture!=null){
				Destroy(m.threeNomalTexture.gameObject);
			}
			if(m.fiveNomalTexture!=null){
				Destroy(m.fiveNomalTexture.gameObject);
			}
			if(m.addBlueNomalTexture!=null){
				Destroy(m.addBlueNomalTexture.gameObject);
			}
			if(m.addGreenNomalTexture!=null){
				Destroy(m.addGreenNomalTexture.gameObject);
			}
			m.levelTexture = null;
			m.zeroNomalTexture = null;
			m.threeNomalTexture = null;
			m.fiveNomalTexture = null;
			m.addBlueNomalTexture = null;
			m.addGreenNomalTexture = null;
		}else if (size ==7){
			// Size 7 uses SmallCarCollider, as size 1 does.
			SmallCarCollider s = base.gameObject.GetComponentInChildren<SmallCarCollider>();
			s.isPerfectSmall =false;
			if(s.levelTexture !=null){
				Destroy(s.levelTexture.gameObject);
			}
			if(s.zeroNomalTexture!=null){
				Destroy(s.zeroNomalTexture.gameObject);
			}
			if(s.threeNomalTexture!=null){
				Destroy(s.threeNomalTexture.gameObject);
			}
			if(s.fiveNomalTexture!=null){
				Destroy(s.fiveNomalTexture.gameObject);
			}
			if(s.addBlueNomalTexture!=null){
				Destroy(s.addBlueNomalTexture.gameObject);
			}
			if(s.addGreenNomalTexture!=null){
				Destroy(s.addGreenNomalTexture.gameObject);
			}
			s.levelTexture = null;
			s.zeroNomalTexture = null;
			s.threeNomalTexture = null;
			s.fiveNomalTexture = null;
			s.addBlueNomalTexture = null;
			s.addGreenNomalTexture = null;

		}else if (size ==8){
			// Size 8 uses SmallCarCollider too.
			SmallCarCollider  s = base.gameObject.GetComponentInChildren<SmallCarCollider>();
			s.isPerfectSmall =false;
			if(s.levelTexture !=null){
				Destroy(s.levelTexture.gameObject);
			}
			if(s.zeroNomalTexture!=null){
				Destroy(s.zeroNomalTexture.gameObject);
			}
			if(s.threeNomalTexture!=null){
				Destroy(s.threeNomalTexture.gameObject);
			}
			if(s.fiveNomalTexture!=null){
				Destroy(s.fiveNomalTexture.gameObject);
			}
			if(s.addBlueNomalTexture!=null){
				Destroy(s.addBlueNomalTexture.gameObject);
			}
			if(s.addGreenNomalTexture!=null){
				Destroy(s.addGreenNomalTexture.gameObject);
			}
			s.levelTexture = null;
			s.zeroNomalTexture = null;
			s.threeNomalTexture = null;
			s.fiveNomalTexture = null;
			s.addBlueNomalTexture = null;
			s.addGreenNomalTexture = null;

		}else if (size ==9){
			// Size 9 uses SmallCarCollider too.
			SmallCarCollider s = base.gameObject.GetComponentInChildren<SmallCarCollider>();
			s.isPerfectSmall =false;
			if(s.levelTexture !=null){
				Destroy(s.levelTexture.gameObject);
			}
			if(s.zeroNomalTexture!=null){
				Destroy(s.zeroNomalTexture.gameObject);
			}
			if(s.threeNomalTexture!=null){
				Destroy(s.threeNomalTexture.gameObject);
			}
			if(s.fiveNomalTexture!=null){
				Destroy(s.fiveNomalTexture.gameObject);
			}
			if(s.addBlueNomalTexture!=null){
				Destroy(s.addBlueNomalTexture.gameObject);
			}
			if(s.addGreenNomalTexture!=null){
				Destroy(s.addGreenNomalTexture.gameObject);
			}
			s.levelTexture = null;
			s.zeroNomalTexture = null;
			s.threeNomalTexture = null;
			s.fiveNomalTexture = null;
			s.addBlueNomalTexture = null;
			s.addGreenNomalTexture = null;

		}else if (size ==10){
			// Size 10 uses MediumCarCollider.
			MediumCarCollider m = base.gameObject.GetComponentInChildren<MediumCarCollider>();
			m.isPerfectMedium =false;
			if(m.levelTexture !=null){
				Destroy(m.levelTexture.gameObject);
			}
			if(m.zeroNomalTexture!=null){
				Destroy(m.zeroNomalTexture.gameObject);
			}
			if(m.threeNomalTexture!=null){
				Destroy(m.threeNomalTexture.gameObject);
			}
			if(m.fiveNomalTexture!=null){
				Destroy(m.fiveNomalTexture.gameObject);
			}
			if(m.addBlueNomalTexture!=null){
				Destroy(m.addBlueNomalTexture.gameObject);
			}
			if(m.addGreenNomalTexture!=null){
				Destroy(m.addGreenNomalTexture.gameObject);
			}
			m.levelTexture = null;
			m.zeroNomalTexture = null;
			m.threeNomalTexture = null;
			m.fiveNomalTexture = null;
			m.addBlueNomalTexture = null;
			m.addGreenNomalTexture = null;

		}else if (size ==11){
			// Size 11 uses BigCarCollider. Sizes outside 1 to 11 skip the collider reset entirely,
			// leaving only the collider disabling, velocity stop and hiding above.
			BigCarCollider  b = base.gameObject.GetComponentInChildren<BigCarCollider>();
			b.isPerfectBig =false;
			if(b.levelTexture !=null){
				Destroy(b.levelTexture.gameObject);
			}
			if(b.zeroNomalTexture!=null){
				Destroy(b.zeroNomalTexture.gameObject);
			}
			if(b.threeNomalTexture!=null){
				Destroy(b.threeNomalTexture.gameObject);
			}
			if(b.fiveNomalTexture!=null){
				Destroy(b.fiveNomalTexture.gameObject);
			}
			if(b.addBlueNomalTexture!=null){
				Destroy(b.addBlueNomalTexture.gameObject);
			}
			if(b.addGreenNomalTexture!=null){
				Destroy(b.addGreenNomalTexture.gameObject);
			}
			b.levelTexture = null;
			b.zeroNomalTexture = null;
			b.threeNomalTexture = null;
			b.fiveNomalTexture = null;
			b.addBlueNomalTexture = null;
			b.addGreenNomalTexture = null;
		}
	}
}
