/*
 * Awards score when the player's bike passes through this object's trigger, and shows score digits
 * near the spot that rise and fade. OnTriggerEnter finds the bike clone for the current motor,
 * measures the gap along x and calls DisplayMessage. DisplayMessage adds 30 points plus a gear
 * bonus, twice when the gap is under 1.5, and saves after each step through DataHandler. It also
 * clones GUITexture digits from the scroeGui prefabs into fields. Update passes those fields to
 * fadeout every frame, which lowers the shared color alphas and lifts the clones; a crash or
 * pause, a new pass and OnDestroy each remove them.
 */
using UnityEngine;

/// <summary>
/// PlayOneShot in OnTriggerEnter goes through the audio property, so an AudioSource has to be on
/// the same object.
/// </summary>
[RequireComponent(typeof(AudioSource))]  //添加组件依赖
public class BigCarCollider : MonoBehaviour
{
		public GUITexture addGui_blue;
		public GUITexture addGui_green;
		/// <summary>
		/// Digit prefabs indexed by the digit they draw: indexes 3 and 0 build the "30", and the
		/// gear number picks the index for the bonus rows.
		/// </summary>
		public GUITexture[] scroeGui = new GUITexture[10];

		public AudioClip score;  //获分音乐
		/// <summary>
		/// Subtracted from an alpha once per frame, so a fully opaque clone fades out in about 20
		/// frames.
		/// </summary>
		private float fadeSpeed = 0.05f;  //渐变消失速度
		/// <summary>
		/// Per-frame rise of each row: the "30" row moves fastest, the gear row and green label use
		/// offsetY2, and the bonus row and blue label use offsetY3.
		/// </summary>
		private float offsetY = 0.006f;  //移动偏移量1（移动X小）
		private float offsetY2 = 0.005f; //移动偏移量2
		private float offsetY3 = 0.004f; //移动偏移量3（移动X最大）
		/// <summary>
		/// Nothing assigns z, so every clone is placed at depth 0.
		/// </summary>
		private float z; //z坐标
		/// <summary>
		/// These colors hold the alpha that fadeout lowers, and each frame it writes them onto the
		/// matching clone, replacing the clone's own color.
		/// </summary>
		private Color color1;  //颜色1
		private Color color2;  //颜色2
		private Color color3;  //颜色3
		private Color blue_color; //蓝色
		private Color green_color; //绿色
		private Color speedLevelColor; //速度颜色
		/// <summary>
		/// Set by a close pass in DisplayMessage and cleared only in Start; while it is true,
		/// Update also fades the bonus digit and the blue label.
		/// </summary>
		public bool isPerfectBig;  //Perfect座标记
		public Vector3 num_three_xy; //数字三匹城的坐标
		public Vector3 num_zero_xy; //数字零（0）的坐标
		public Vector3 num_five; //获加分数字的坐标
		public Vector3 num_add; //加分Bule的坐标
		public Vector3 levelVector3; //速度等级的坐标
		public Vector3 addVector3; //加速分数的坐标
		public GUITexture addTexture;  //加速显示Texture
		public GUITexture levelTexture;  //分数等级显示Texture
		public GUITexture zeroNomalTexture;  //0显示Texture
		public GUITexture threeNomalTexture; //3显示Texture
		public GUITexture fiveNomalTexture;  //5显示Texture
		public GUITexture addBlueNomalTexture;  //PERFECT显示Texture
		public GUITexture addGreenNomalTexture;  //速度显示Texture
		public Vector3 playerPos;  //玩家车子的坐标
		private DataHandler datahandler;  //数据处理器，存储和管理获得的分数

		void Start ()
		{
				num_three_xy = new Vector3 (0, 0, 0);
				num_zero_xy = new Vector3 (0, 0, 0);
				num_five = new Vector3 (0, 0, 0);
				num_add = new Vector3 (0, 0, 0);
				levelVector3 = new Vector3 (0, 0, 0);
				addVector3 = new Vector3 (0, 0, 0);
				isPerfectBig = false;
				datahandler = new DataHandler ();
		}
	
		/// <summary>
		/// While crashed or paused this runs every frame, and Unity's null checks skip clones that
		/// are already gone.
		/// </summary>
		void Update ()
		{     
				//The game is over or pause
				if (Car.isCrash || CameraScript.isPause) {
						if (addTexture != null) Destroy (addTexture.gameObject);
						DestroyShownNumbers ();
				} else {   
						//get isPerfectBig	
						if (isPerfectBig) {
								// After a close pass the bonus row and both labels fade; otherwise
								// the bonus digit is left out and only the green label fades.
								fadeout (threeNomalTexture, zeroNomalTexture, levelTexture, fiveNomalTexture, true, true);
						} else {
								fadeout (threeNomalTexture, zeroNomalTexture, levelTexture, null, false, true);
						}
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
		void DestroyShownNumbers ()
		{
				if (levelTexture != null) Destroy (levelTexture.gameObject);
				if (zeroNomalTexture != null) Destroy (zeroNomalTexture.gameObject);
				if (threeNomalTexture != null) Destroy (threeNomalTexture.gameObject);
				if (fiveNomalTexture != null) Destroy (fiveNomalTexture.gameObject);
				if (addBlueNomalTexture != null) Destroy (addBlueNomalTexture.gameObject);
				if (addGreenNomalTexture != null) Destroy (addGreenNomalTexture.gameObject);
		}

		void OnTriggerEnter (Collider col)
		{

				// Only the player's collider counts, and only before a crash; Car.isCrash and
				// Common are static state read here.
				if (Car.isCrash == false && col.gameObject.collider.tag == "Player") {  //碰撞并名stag=Player的物体是玩家控制的 
						// Each motor index maps to the name of its spawned clone; an index outside
						// 0 to 4 leaves playerPos from the previous pass, which is zero before the
						// first pass.
						switch (Common.currentMotor) {
						case 0:
								playerPos = GameObject.Find ("moto000_full(Clone)").transform.position;
								break;
						case 1:
								playerPos = GameObject.Find ("moto001_full(Clone)").transform.position;
								break;
						case 2:
								playerPos = GameObject.Find ("moto002_full(Clone)").transform.position;
								break;
						case 3:
								playerPos = GameObject.Find ("moto003_full(Clone)").transform.position;
								break;
						case 4:
								playerPos = GameObject.Find ("moto004_full(Clone)").transform.position;
								break;
						}

						// Despite the name, this is this trigger object's x, while playerPos holds
						// the bike's.
						float player_x = base.transform.position.x;  //X
						float collider_x = GetDistance (playerPos.x, player_x);  //等同于玩家与碰撞物品的距离
						// The gap is an absolute x distance in world units: a bike at 3.2 and a
						// trigger at 2.0 give 1.2, a close pass, while a gap of exactly 1.5 is not
						// one.
						if (collider_x < 1.5f) {  //触发获得分数的X轴范围下
								DisplayMessage (true);
						} else {
								DisplayMessage (false);
						}
						// The sound comes after the display step and is skipped when music is off
						// in Common.
						if (Common.isMusic) {
								audio.PlayOneShot (score);
						}
				}
		}
		/// <summary>
		/// Builds up to three rows of clones: the "30" at y 0.4, a green label with the gear digit
		/// 0.05 lower, and, on a close pass, a blue label with the gear digit again 0.1 lower.
		/// Gears 2 to 5 add their number once, or twice on a close pass, so in gear 4 a close pass
		/// scores 30 + 4 + 4 = 38 and an ordinary pass 34. Any other gear gives only the 30.
		/// </summary>
		private void DisplayMessage (bool isPerfect)
		{  
				// A new pass takes the place of the numbers still shown.
				DestroyShownNumbers ();
				//需要获得赚来的分数
				float ox = GetGuiDisplayVector ().x;
				
				// Only x follows the cars on screen; the y returned by GetGuiDisplayVector is not
				// used, so the rows always start at this fixed height.
				float oy = 0.4f;  //Y坐标
				
				// Each award below reloads and saves the total on its own, so the stored score
				// grows in steps within one call.
				float all_scoreGui = datahandler.LoadScoreCount ();

				all_scoreGui = all_scoreGui + 30f;

				datahandler.SaveScoreCount (all_scoreGui);
				//基本的30分显示
				num_three_xy.Set (ox, oy, z);
				// The "3" sits at ox and the "0" 0.06 to the right, which together read as 30.
				threeNomalTexture = Instantiate (scroeGui [3], num_three_xy, transform.rotation) as GUITexture;
				color1 = Color.yellow;  //数字3是黄色的
				scroeGui [3].color = Color.yellow;
				threeNomalTexture.transform.position = num_three_xy;  
				num_zero_xy.Set (ox + 0.06f, oy, z);   //数字0X坐标向右偏移0.06
				zeroNomalTexture = Instantiate (scroeGui [0], num_zero_xy, transform.rotation) as GUITexture;
				color2 = Color.yellow;  //数字0是黄色的
				scroeGui [0].color = Color.yellow;
				zeroNomalTexture.transform.position = num_zero_xy;
				
				// 换的其他颜色9速度等级加分的显示
				switch (Car.gear) {
				// The level row and green label are created only for gears 2 to 5; other gears
				// create neither.
				case 2:
						float all_scoreGui2 = datahandler.LoadScoreCount ();

						all_scoreGui2 = all_scoreGui2 + 2f;

						datahandler.SaveScoreCount (all_scoreGui2);

						levelVector3.Set (ox + 0.06f, oy - 0.05f, z); //速度加分
						levelTexture = Instantiate (scroeGui [2], levelVector3, transform.rotation) as GUITexture;
						speedLevelColor = Color.green;
						scroeGui [2].color = Color.green;

						levelTexture.transform.position = levelVector3;
					
					
						addVector3.Set (ox, oy - 0.05f, z);
						addGreenNomalTexture = Instantiate (addGui_green, addVector3, transform.rotation) as GUITexture;
						// green_color ends up plain green whatever the clone's prefab color is,
						// and fadeout then applies it to the label.
						green_color = addGreenNomalTexture.color;
						green_color = Color.green;

						addGreenNomalTexture.transform.position = addVector3;
				
						break;
				case 3:

						float all_scoreGui3 = datahandler.LoadScoreCount ();

						all_scoreGui3 = all_scoreGui3 + 3f;

						datahandler.SaveScoreCount (all_scoreGui3);

						levelVector3.Set (ox + 0.06f, oy - 0.05f, z);
						levelTexture = Instantiate (scroeGui [3], levelVector3, transform.rotation) as GUITexture;
						speedLevelColor = Color.green;
						scroeGui [3].color = Color.green;

						levelTexture.transform.position = levelVector3;
					
					
						addVector3.Set (ox, oy - 0.05f, z);
						addGreenNomalTexture = Instantiate (addGui_green, addVector3, transform.rotation) as GUITexture;
						green_color = addGreenNomalTexture.color;
						green_color = Color.green;

						addGreenNomalTexture.transform.position = addVector3;
				
						break;
				case 4:

						float all_scoreGui4 = datahandler.LoadScoreCount ();

						all_scoreGui4 = all_scoreGui4 + 4f;

						datahandler.SaveScoreCount (all_scoreGui4);

						levelVector3.Set (ox + 0.06f, oy - 0.05f, z);
						levelTexture = Instantiate (scroeGui [4], levelVector3, transform.rotation) as GUITexture;
						speedLevelColor = Color.green;
						scroeGui [4].color = Color.green;

						levelTexture.transform.position = levelVector3;

						addVector3.Set (ox, oy - 0.05f, z);
						addGreenNomalTexture = Instantiate (addGui_green, addVector3, transform.rotation) as GUITexture;
						green_color = addGreenNomalTexture.color;
						green_color = Color.green;

						addGreenNomalTexture.transform.position = addVector3;
				
						break;
				case 5:

						float all_scoreGui_gear5 = datahandler.LoadScoreCount ();

						all_scoreGui_gear5 = all_scoreGui_gear5 + 5f; 

						datahandler.SaveScoreCount (all_scoreGui_gear5);

						levelVector3.Set (ox + 0.06f, oy - 0.05f, z);
						levelTexture = Instantiate (scroeGui [5], levelVector3, transform.rotation) as GUITexture;
						speedLevelColor = Color.green;
						scroeGui [5].color = Color.green;
					
						levelTexture.transform.position = levelVector3;


						addVector3.Set (ox, oy - 0.05f, z);
						addGreenNomalTexture = Instantiate (addGui_green, addVector3, transform.rotation) as GUITexture;
						green_color = addGreenNomalTexture.color;
						green_color = Color.green;	
	
						addGreenNomalTexture.transform.position = addVector3;
				
						break;
				}
				
				
				// A close pass repeats the gear award on a third row and sets isPerfectBig, so
				// Update starts fading that row.
				if (isPerfect) {
						switch (Car.gear) {
						case 2:
								float all_scoreGui5 = datahandler.LoadScoreCount ();
								all_scoreGui5 = all_scoreGui5 + 2f;
								datahandler.SaveScoreCount (all_scoreGui5);
								num_five.Set (ox + 0.06f, oy - 0.1f, z); 

								fiveNomalTexture = Instantiate (scroeGui [2], num_five, transform.rotation) as GUITexture;
								color3 = Color.cyan;
								scroeGui [2].color = Color.cyan;

								fiveNomalTexture.transform.position = num_five;
								//BONUS加分的显示

								num_add.Set (ox, oy - 0.1f, z);
								addBlueNomalTexture = Instantiate (addGui_blue, num_add, transform.rotation) as GUITexture;
								// Unlike green_color, blue_color keeps the color the clone got
								// from its prefab.
								blue_color = addBlueNomalTexture.color;
								addBlueNomalTexture.transform.position = num_add;
								isPerfectBig = true;
								break;

						case 3:

								float all_scoreGui6 = datahandler.LoadScoreCount ();
								all_scoreGui6 = all_scoreGui6 + 3f;
								datahandler.SaveScoreCount (all_scoreGui6);

								num_five.Set (ox + 0.06f, oy - 0.1f, z); //获得加速等级和BONUS分数
								
								fiveNomalTexture = Instantiate (scroeGui [3], num_five, transform.rotation) as GUITexture;
								color3 = Color.cyan;
								scroeGui [3].color = Color.cyan;

								fiveNomalTexture.transform.position = num_five;
								num_add.Set (ox, oy - 0.1f, z);

								addBlueNomalTexture = Instantiate (addGui_blue, num_add, transform.rotation) as GUITexture;
								blue_color = addBlueNomalTexture.color;
								addBlueNomalTexture.transform.position = num_add;
								isPerfectBig = true;
								break;

						case 4:

								float all_scoreGui7 = datahandler.LoadScoreCount ();
								all_scoreGui7 = all_scoreGui7 + 4f;
								datahandler.SaveScoreCount (all_scoreGui7);

								num_five.Set (ox + 0.06f, oy - 0.1f, z); 
								
								fiveNomalTexture = Instantiate (scroeGui [4], num_five, transform.rotation) as GUITexture;
								color3 = Color.cyan;
								scroeGui [4].color = Color.cyan;

								fiveNomalTexture.transform.position = num_five;
					
								num_add.Set (ox, oy - 0.1f, z);
								addBlueNomalTexture = Instantiate (addGui_blue, num_add, transform.rotation) as GUITexture;

								blue_color = addBlueNomalTexture.color;
								addBlueNomalTexture.transform.position = num_add;
								isPerfectBig = true;
								break;

						case 5:

								float all_scoreGui8 = datahandler.LoadScoreCount ();
								all_scoreGui8 = all_scoreGui8 + 5f;
								datahandler.SaveScoreCount (all_scoreGui8);
								num_five.Set (ox + 0.06f, oy - 0.1f, z); 
								fiveNomalTexture = Instantiate (scroeGui [5], num_five, transform.rotation) as GUITexture;
								color3 = Color.cyan;
								scroeGui [5].color = Color.cyan;

								fiveNomalTexture.transform.position = num_five;
								num_add.Set (ox, oy - 0.1f, z);
								addBlueNomalTexture = Instantiate (addGui_blue, num_add, transform.rotation) as GUITexture;
								blue_color = addBlueNomalTexture.color;
								addBlueNomalTexture.transform.position = num_add;
								isPerfectBig = true;
								break;
						}
				}
		}

		/// <summary>
		/// Returns a viewport x halfway between the bike and this object on screen. Both branches
		/// reduce to (player + car) / (2 * width): with a width of 1000, a bike at 600 and a car at
		/// 400 px, 0.6 - 200/2000 = 0.5.
		/// </summary>
		private Vector2 GetGuiDisplayVector ()
		{ 
				//获得坐标
				Vector2 vector = new Vector2 ();  
				Vector3 carScreenPos = Camera.main.WorldToScreenPoint (base.transform.position);  
				Vector3 playerScreenPos = Camera.main.WorldToScreenPoint (playerPos);  
				if (playerScreenPos.x > carScreenPos.x) {
						vector.x = playerScreenPos.x / Screen.width - (playerScreenPos.x - carScreenPos.x) / (Screen.width * 2);
						vector.y = carScreenPos.y / Screen.height;
				} else {
						vector.x = (playerScreenPos.x / Screen.width) + (carScreenPos.x - playerScreenPos.x) / (Screen.width * 2);
						vector.y = carScreenPos.y / Screen.height;
				}
				
				// Clamping x to 0.05–0.9 keeps the "30", whose "0" sits 0.06 further right, on
				// screen near either edge.
				if (vector.x > 0.9f) {  
						vector.x = 0.9f;
				} else if (vector.x < 0.05f) {
						vector.x = 0.05f;
				}
				
				return vector;
		}

		/// <summary>
		/// Absolute difference of the two values: (1.0, 2.5) and (2.5, 1.0) both give 1.5.
		/// </summary>
		private float GetDistance (float player_x, float collider_x)
		{
				float result;
				if (player_x>collider_x) {
						result = player_x - collider_x;
				} else {
						result = collider_x - player_x;
				}
				return result;//玩家与碰撞物品的距离
		}
		
		//	弹出数字使数字渐逐消失函数
		private void fadeout (GUITexture nomal1, GUITexture nomal2, GUITexture level, GUITexture additional, bool isBule, bool isGreen)
		{ 
				// Everything depends on the first clone: once the "3" is gone or fully
				// transparent, no other row moves or fades, even if its own alpha is still above
				// zero. Faded clones are not destroyed here and stay until the next pass, a crash
				// or pause, or OnDestroy.
				if (nomal1 != null) {
						//返回GameObject组件的飞出透明度>0
						if (nomal1.color.a > 0) {  
								if (nomal1 != null) {  
										color1.a -= fadeSpeed;  //使数字渐渐的消失
										nomal1.color = color1;
										num_three_xy.Set (nomal1.transform.position.x, nomal1.transform.position.y + offsetY, nomal1.transform.position.z); //用于数字渐渐飙出的位移
										nomal1.transform.position = num_three_xy;
								}
								if (nomal2 != null) {
										color2.a -= fadeSpeed;
										nomal2.color = color2;
										num_zero_xy.Set (nomal2.transform.position.x, nomal2.transform.position.y + offsetY, nomal2.transform.position.z);
										nomal2.transform.position = num_zero_xy;
								}
								if (level != null) {
										speedLevelColor.a -= fadeSpeed;
										level.color = speedLevelColor;
										levelVector3.Set (level.transform.position.x, level.transform.position.y + offsetY2, level.transform.position.z);
										level.transform.position = levelVector3;
								}
								if (additional != null) {
										color3.a -= fadeSpeed;
										additional.color = color3;
										num_five.Set (additional.transform.position.x, additional.transform.position.y + offsetY3, additional.transform.position.z);
										additional.transform.position = num_five;
								}
								// The labels are read from the fields rather than passed in, and
								// the two flags decide whether each one is animated.
								if (isBule) {
										if (addBlueNomalTexture != null) {
												blue_color.a -= fadeSpeed;
												addBlueNomalTexture.color = blue_color;
												num_add.Set (addBlueNomalTexture.transform.position.x, addBlueNomalTexture.transform.position.y + offsetY3, addBlueNomalTexture.transform.position.z);
												addBlueNomalTexture.transform.position = num_add;
										}
								}
								if (isGreen) {
										if (addGreenNomalTexture != null) {
												green_color.a -= fadeSpeed;
												addGreenNomalTexture.color = green_color;
												addVector3.Set (addGreenNomalTexture.transform.position.x, addGreenNomalTexture.transform.position.y + offsetY2, addGreenNomalTexture.transform.position.z);
												addGreenNomalTexture.transform.position = addVector3;
										}
								}
						}
				}
		}
}
