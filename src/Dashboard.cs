/*
 * Draws the in-race heads-up display with Unity's immediate-mode GUI and runs the two boost items,
 * the in-app purchase panel, the reward screen and several modal alerts. Start loads the textures,
 * fonts and layout rectangles once through LoadResources. OnGUI then redraws everything on each
 * GUI event in a fixed order: purchase prompts, item buttons and touch handling, cooldown and
 * flash animations, an early return on game over, the reward screen, the purchase panel and
 * alerts, and last the gauge, gear badge, pause button and score. State is shared through static
 * flags on this class (currentPurchase, inPurOther, the alert flags) and on Car, Common,
 * CameraScript and ItemsAndMessages. Time.timeScale is set to 0 when a modal screen opens and back
 * to 1 when it is dismissed. PurchaseSuccess and PurchaseFailed credit items or record a failure,
 * and OnGUI then shows the matching alert.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Dashboard : MonoBehaviour
{
	/// <summary>
	/// Drawn at the top-left corner on every GUI event at its texture size times GUIConfig scaling,
	/// after the modal screens, so it sits on top of them.
	/// </summary>
	private Texture2D bashboardBg;
	private Texture2D speed0Texture;
	private Texture2D mphBg;
	private Texture2D gearLevel1;
	private Texture2D gearLevel2;
	private Texture2D gearLevel3;
	private Texture2D gearLevel4;
	private Texture2D gearLevel5;
	
	private Texture2D levelbg;
	private Texture2D levelpressbg;
	private Texture2D levelTextBg;
	
	private Texture2D rocketBtn;
	private Texture2D rocketPressBtn;
	private Texture2D nitroBtn;
	private Texture2D nitroPressBtn;

	private Texture2D alertOkBtn;
	private Texture2D alertOkBtnOn;
	private Texture2D screenFlashBg;
	/// <summary>
	/// Real-time start of the purchase-success alert. Real time is used because game time is frozen
	/// while that alert is up.
	/// </summary>
	private float sTime = 0;
	
	private Texture2D alertBg;
	private Texture2D purchaseBg;
	private Texture2D purchaseBtn;
	private Texture2D purchasePressBtn;
	private Texture2D purchase1Icon;
	private Texture2D purchase2Icon;
	private Texture2D purchase3Icon;
	private Texture2D purchase4Icon;
	private Texture2D purchaseCloseBtn;
	private Texture2D purchaseClosePressBtn;
	
	private Texture2D nitro1Icon;
	private Texture2D nitro2Icon;
	private Texture2D nitro3Icon;
	private Texture2D nitro4Icon;
	
	private Texture2D rocket1Icon;
	private Texture2D rocket2Icon;
	private Texture2D rocket3Icon;
	private Texture2D rocket4Icon;
	
	private Texture2D gem1Icon;
	private Texture2D gem2Icon;
	private Texture2D gem3Icon;
	private Texture2D gem4Icon;
	
	/// <summary>
	/// Seconds the rocket cooldown overlay takes to play all 36 loading frames: 1.5 / 36 is about
	/// 0.042 s per frame.
	/// </summary>
	private float rocketDuration = 1.5f;
	/// <summary>
	/// One frame per speed band. OnGUI maps the car's speed to an index from 0 to 10.
	/// </summary>
	private Texture2D[] speedTexture = new Texture2D[11];
	/// <summary>
	/// The 36 frames of the cooldown overlay. Both the rocket and the nitro buttons use them, each
	/// with its own frame index.
	/// </summary>
	private Texture2D[] loading = new Texture2D [36];
	/// <summary>
	/// True means the item can be used. False while its overlay plays. Crash and game over force
	/// both flags back to true.
	/// </summary>
	private bool isNitroCD = true;
	private bool isRocketCD = true;
	/// <summary>
	/// Twelve frames cycled over the rocket button while ItemsAndMessages.bossOccurence is set.
	/// </summary>
	private Texture2D[] btnFlash = new Texture2D [12];
	
	private Texture2D giftGemIcon;
	private Texture2D giftRocketIcon;
	private Texture2D giftNitroIcon;
	private Texture2D giftScreenBg;
	private Texture2D giftCloseBtn;
	private Texture2D giftClosePressBtn;
	private Texture2D gift1Icon;
	private Texture2D gift2Icon;
	/// <summary>
	/// Amounts granted by the last reward. They are kept so the labels can be redrawn on every
	/// event after the one-time grant.
	/// </summary>
	private int gift1Count;
	private int gift2Count;
	
	private Font mileFont;
	private Font levelFont;
	private Font scoreFont;
	private Font purchaseFont;
	private Font bossNoticeFont;
	private Font giftCountFont;
	
	private GUIStyle mileStyle;
	private GUIStyle pauseBtnStyle;
	private GUIStyle levelStyle;
	private GUIStyle scoreStyle;
	private GUIStyle purchaseBtnStyle;
	private GUIStyle diamondCountStyle;
	private GUIStyle purchaseGoodsCountStyle;
	private GUIStyle fontStyle;
	private GUIStyle gemPurchaseLabelStyle;
	
	private GUIStyle rocketBtnStyle;
	private GUIStyle nitroBtnStyle;
	private GUIStyle purchaseCloseBtnStyle;
	
	private GUIStyle alertBtnStyle;
	
	private GUIStyle alertdesc;
	
	private Rect bashboardRect;
	private Rect speed0Rect;
	private Rect arrowRect;
	private Rect mileRect;
	private Rect mileBgRect;
	private Rect scroeTextRect;
	private Rect levelBgRect;		
	private Rect levelTextRect;
	private Rect levelTextBgRect;
	
	private Rect levelRect1;
	private Rect levelRect2;
	private Rect levelRect3;		
	private Rect levelRect4;
	private Rect levelRect5;
	
	private Rect rocketRect;
	private Rect nitroRect;
	
	private Rect rocketNumRect;
	private Rect nitroNumRect;
	
	private Rect purchaseBgRect;
	private Rect gemPurchaseLabelRect;
	
	private Rect purchase1IconRect;
	private Rect purchase1BtnRect;
	private Rect purchase2IconRect;
	private Rect purchase2BtnRect;
	private Rect purchase3IconRect;
	private Rect purchase3BtnRect;
	private Rect purchase4IconRect;
	private Rect purchase4BtnRect;
	private Rect purchase1LabelRect;
	private Rect purchase2LabelRect;
	private Rect purchase3LabelRect;
	private Rect purchase4LabelRect;	
	private Rect purchaseCloseBtnRect;
	
	private Rect alertBgRect;
	private Rect alertOkBtnRect;
	
	private Rect alertTextRect;
	private float alertTextOffset = 30;
	
	/// <summary>
	/// Scale factors against an 800 x 1280 reference screen, used for the reward-screen layout. For
	/// example, 1080 x 1920 gives 1.35 and 1.5.
	/// </summary>
	private float ratioX;
	private float ratioY;
	
	private Rect gift1Rect;
	private Rect gift2Rect;
	private Rect gift1LabelRect;
	private Rect gift2LabelRect;
	private Rect giftScreenBgRect;
	private Rect giftCloseBtnRect;
	
	private GUIStyle giftCloseBtnStyle;
	private GUIStyle giftCountStyle;
	
	/// <summary>
	/// Timing pairs: index1 is the rocket overlay, index2 the nitro overlay, index3 the button
	/// flash, and index4Time marks the start of the current screen-flash cycle. Each *Time holds
	/// when its frame last advanced.
	/// </summary>
	private float index1Time;
	private float index2Time;
	private float index3Time;
	private float index4Time;
	private int index1New;
	private int index2New;
	private int index3New;
	
	/// <summary>
	/// isOffset alternates the needle angle in Offset. isOffsetFirst and isOffsetCannel make sure
	/// the repeating invoke is started and cancelled only once per entry into or exit from the top
	/// speed band.
	/// </summary>
	private bool isOffset;
	private bool isOffsetFirst;
	private bool isOffsetCannel;
	private float gameStartTime;
	private float rotAngle = 0.0f;
	/// <summary>
	/// Per-call step of the gear badge animation: width and height change by 2, left by 0.85 and
	/// top by 1.14. The badge therefore grows up and to the left while its lower-right area stays
	/// roughly in place.
	/// </summary>
	private float offectRect = 2f;
	private float offectX = 0.85f;
	private float offectY = 1.14f;
	
	private float delayTime = 0;
	private float gameTimeNitro = 0;
	private float gameTimeRocket = 0;
	private float intervalNitro = 0;
	private float intervalRocket = 0;
	private bool isDraw = true;
	private bool isPlay = true;
	
	private int level = 1;
	
	//colorful
	private float gearLevelWidth;
	/// <summary>
	/// Together with gearLevelWidth, these hold the current animated size and position of the gear
	/// badge. They are shared by all gears, so only one badge animates at a time.
	/// </summary>
	private float gearLevelHeight;
	private float gearleft;
	private float geartop;
	/// <summary>
	/// Base badge size from gearLevel1. The shrink phase of gearUp stops once both dimensions fall
	/// below it.
	/// </summary>
	private float widthMin;
	private float heightMin;
	
	//score
	private int score;
	
	/// <summary>
	/// Last gear seen. A difference from Car.gear restarts the badge animation.
	/// </summary>
	private int currentGear;
	
	/// <summary>
	/// Per-instance guard, so LoadResources and its setup run once per component.
	/// </summary>
	private bool isFirst = true;
	
	DataHandler dataHandler;
	
    static int bonusCnt = 0;
	static bool isBonus = false;
	static bool calcScoreBonus = true;
	static bool scoreCntAdded = true;
	
	/// <summary>
	/// A non-empty value opens the purchase panel. Common.rocketIAB, Common.nitroIAB or
	/// Common.gemIAB choose the icon set and product arrays. Empty hides the panel. It is static,
	/// so code outside this class can open or close the panel.
	/// </summary>
	public static String currentPurchase = String.Empty;
	
	/// <summary>
	/// When false, the item buttons, counters and touch handling are skipped entirely.
	/// </summary>
	public static bool isNitroAndRocketEnable = true;
	/// <summary>
	/// Set whenever this class opens the panel. While true, taps on empty items do not reopen it.
	/// Cleared on close, success and failure.
	/// </summary>
	public static bool inPurOther = false;
	/// <summary>
	/// Name-to-hit-rectangle map for touch handling. It is static and outlives the component, so
	/// Start clears it before adding, because Dictionary.Add throws on an existing key.
	/// </summary>
	public static Dictionary<String, Rect> itemDic = new Dictionary<String, Rect>(); 
	
	/// <summary>
	/// Set to true after a gem purchase is credited. It is public so code outside this class can
	/// react to it.
	/// </summary>
	public static bool isGemPurSuccess = false;
	
	/// <summary>
	/// Shows the failure alert until its OK button is pressed. It is set by PurchaseFailed.
	/// </summary>
	public static bool showPurchaseFailedAlert = false;
	
	/// <summary>
	/// Shows the success alert. It is set by PurchaseSuccess and cleared by the OK button or after
	/// 1.5 s of real time.
	/// </summary>
	public static bool showPurchaseSuccessAlert = false;
	
	/// <summary>
	/// While true, the buy buttons are ignored and the close button shows the wait alert instead of
	/// closing.
	/// </summary>
	private bool isPur;
	private bool showNetWorkAlert = false;
	private bool showWaitPurchaseAlert = false;
	
	/// <summary>
	/// Marks that the next success-alert draw must record sTime. It is reset when the alert closes.
	/// </summary>
	private bool firstTime = true;
	
	
	/// <summary>
	/// Loads each asset only when its field is null, computes all layout rectangles and GUI styles,
	/// and calls levelInit. The rectangle code reads .width and .height of the loaded textures, so
	/// each path must resolve to a Texture2D. Resources.Load gives null for a missing path, and the
	/// as cast gives null for a wrong type.
	/// </summary>
	private void LoadResources () 
	{
		// Screen.width / 800f is float division. A 720-wide screen gives 0.9.
		ratioX = Screen.width / 800f;
		ratioY = Screen.height / 1280f;
		//Load the fonts
		if (mileFont == null) {
			mileFont = Resources.Load ("Font/04B_24__") as Font;
		}
		
		if (levelFont == null) {
			levelFont = Resources.Load ("Font/fzy4jw-level") as Font;
		}
		
		if (scoreFont == null) {
			scoreFont = Resources.Load ("Font/fzy4jw") as Font;
		}
		
		if (purchaseFont == null) {
			// The path is prefixed with GUILanguage.resourcePath, so each language setting can
			// supply its own font file.
			purchaseFont = Resources.Load (GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
		}
		
		if (giftCountFont == null) {
			giftCountFont = Resources.Load ("Font/fzy4jw") as Font;
		}
		//Load gift pic
		if (giftGemIcon == null) {
			giftGemIcon = Resources.Load ("SaveMe/saveme_ico_diamond") as Texture2D;
		}
		
		if (giftRocketIcon == null) {
			giftRocketIcon = Resources.Load ("HomePage/homepage_icon_daodan") as Texture2D;
		}
		
		if (giftNitroIcon == null) {
			giftNitroIcon = Resources.Load ("HomePage/homepage_icon_zhutui") as Texture2D;
		}
		
		if (giftScreenBg == null) {
			giftScreenBg = Resources.Load ("Dashboard/alert_bg") as Texture2D;
		}
		
		if (giftCloseBtn == null) {
			giftCloseBtn = Resources.Load ("HomePage/homepage_btn_close") as Texture2D;
		}
		
		if (giftClosePressBtn == null) {
			giftClosePressBtn = Resources.Load ("HomePage/homepage_btn_close_on") as Texture2D;
		}

		if (bashboardBg == null) {
			bashboardBg = Resources.Load ("Dashboard/gamepage_yibiao") as Texture2D;
		}
		if (mphBg == null) {
			mphBg = Resources.Load ("Dashboard/gamepage_mph") as Texture2D;
		}
		if (speed0Texture == null) {
			speed0Texture = Resources.Load ("Dashboard/gamepage_flash_1") as Texture2D;
		}	
		if (gearLevel1 == null) {
			gearLevel1 = Resources.Load ("Dashboard/gamepage_speed_x1") as Texture2D;
		}
		if (gearLevel2 == null) {
			gearLevel2 = Resources.Load ("Dashboard/gamepage_speed_x2") as Texture2D;
		}
		
		if (gearLevel3 == null) {
			gearLevel3 = Resources.Load ("Dashboard/gamepage_speed_x3") as Texture2D;
		}
		if (gearLevel4 == null) {
			gearLevel4 = Resources.Load ("Dashboard/gamepage_speed_x4") as Texture2D;
		}
		if (gearLevel5 == null) {
			gearLevel5 = Resources.Load ("Dashboard/gamepage_speed_x5") as Texture2D;
		}
		
		
		if (levelbg == null) {
			levelbg = Resources.Load ("Dashboard/gamepage_btn_pause") as Texture2D;
		}
		
		if (levelpressbg == null) {
			levelpressbg = Resources.Load ("Dashboard/gamepage_btn_pause_on") as Texture2D;
		}
		
		if (rocketBtn == null) {
			rocketBtn = Resources.Load ("Dashboard/gamepage_btn_paodan") as Texture2D;
		}
		
		if (rocketPressBtn == null) {
			rocketPressBtn = Resources.Load ("Dashboard/gamepage_btn_paodan_on") as Texture2D;
		}
		
		if (nitroBtn == null) {
			nitroBtn = Resources.Load ("Dashboard/gamepage_btn_zhutuiqi") as Texture2D;
		}
		
		if (nitroPressBtn == null) {
			nitroPressBtn = Resources.Load ("Dashboard/gamepage_btn_zhutuiqi_on") as Texture2D;
		}
		
		if (levelTextBg == null) {
			levelTextBg = Resources.Load ("Dashboard/gamepage_level") as Texture2D;
		}
		
		if (purchaseBg == null) {
			purchaseBg = Resources.Load ("BuyScreen/buy_bg") as Texture2D;
		}
		
		if (purchaseBtn == null) {
			purchaseBtn = Resources.Load ("BuyScreen/buy_btn_buy") as Texture2D;
		}
		
		if (purchasePressBtn == null) {
			purchasePressBtn = Resources.Load ("BuyScreen/buy_btn_buy_on") as Texture2D;
		}
		
		if (nitro1Icon == null) {
			nitro1Icon = Resources.Load ("BuyScreen/buy_boost_2") as Texture2D;
		}
		
		if (nitro2Icon == null) {
			nitro2Icon = Resources.Load ("BuyScreen/buy_boost_12") as Texture2D;
		}
		
		if (nitro3Icon == null) {
			nitro3Icon = Resources.Load ("BuyScreen/buy_boost_30_5") as Texture2D;
		}
		
		if (nitro4Icon == null) {
			nitro4Icon = Resources.Load ("BuyScreen/buy_boost_365_66") as Texture2D;
		}
		
		if (rocket1Icon == null) {
			rocket1Icon = Resources.Load ("BuyScreen/buy_tired_5") as Texture2D;
		}
		
		if (rocket2Icon == null) {
			rocket2Icon = Resources.Load ("BuyScreen/buy_tired_28") as Texture2D;
		}
		
		if (rocket3Icon == null) {
			rocket3Icon = Resources.Load ("BuyScreen/buy_tired_58_2") as Texture2D;
		}
		
		if (rocket4Icon == null) {
			rocket4Icon = Resources.Load ("BuyScreen/buy_tired_688_18") as Texture2D;
		}
		
		if (gem1Icon == null) {
			gem1Icon = Resources.Load ("BuyScreen/buy_gem_2") as Texture2D;
		}
		
		if (gem2Icon == null) {
			gem2Icon = Resources.Load ("BuyScreen/buy_gem_12") as Texture2D;
		}
		
		if (gem3Icon == null) {
			gem3Icon = Resources.Load ("BuyScreen/buy_gem_30") as Texture2D;
		}
		
		if (gem4Icon == null) {
			gem4Icon = Resources.Load ("BuyScreen/buy_gem_365") as Texture2D;
		}
		
		// Frame 0 is the same asset as speed0Texture, which is drawn when the car is below the
		// first band or during the first 2 seconds.
		if (speedTexture[0] == null) {
			speedTexture[0] = Resources.Load ("Dashboard/gamepage_flash_1") as Texture2D;
		}
		if (speedTexture[1] == null) {
			speedTexture[1] = Resources.Load ("Dashboard/gamepage_flash_2") as Texture2D;
		}
		if (speedTexture[2] == null) {
			speedTexture[2] = Resources.Load ("Dashboard/gamepage_flash_3") as Texture2D;
		}
		if (speedTexture[3] == null) {
			speedTexture[3] = Resources.Load ("Dashboard/gamepage_flash_4") as Texture2D;
		}
		if (speedTexture[4] == null) {
			speedTexture[4] = Resources.Load ("Dashboard/gamepage_flash_5") as Texture2D;
		}
		if (speedTexture[5] == null) {
			speedTexture[5] = Resources.Load ("Dashboard/gamepage_flash_6") as Texture2D;
		}
		if (speedTexture[6] == null) {
			speedTexture[6] = Resources.Load ("Dashboard/gamepage_flash_7") as Texture2D;
		}
		if (speedTexture[7] == null) {
			speedTexture[7] = Resources.Load ("Dashboard/gamepage_flash_8") as Texture2D;
		}
		if (speedTexture[8] == null) {
			speedTexture[8] = Resources.Load ("Dashboard/gamepage_flash_9") as Texture2D;
		}
		if (speedTexture[9] == null) {
			speedTexture[9] = Resources.Load ("Dashboard/gamepage_flash_10") as Texture2D;
		}
		if (speedTexture[10] == null) {
			speedTexture[10] = Resources.Load ("Dashboard/gamepage_flash_11") as Texture2D;
		}
//nitro
		if (loading[0] == null) {
			loading[0] = Resources.Load ("Dashboard/Loading/loading_01") as Texture2D;
		}
		if (loading[1] == null) {
			loading[1] = Resources.Load ("Dashboard/Loading/loading_02") as Texture2D;
		}
		if (loading[2] == null) {
			loading[2] = Resources.Load ("Dashboard/Loading/loading_03") as Texture2D;
		}
		if (loading[3] == null) {
			loading[3] = Resources.Load ("Dashboard/Loading/loading_04") as Texture2D;
		}
		if (loading[4] == null) {
			loading[4] = Resources.Load ("Dashboard/Loading/loading_05") as Texture2D;
		}
		if (loading[5] == null) {
			loading[5] = Resources.Load ("Dashboard/Loading/loading_06") as Texture2D;
		}
		if (loading[6] == null) {
			loading[6] = Resources.Load ("Dashboard/Loading/loading_07") as Texture2D;
		}
		if (loading[7] == null) {
			loading[7] = Resources.Load ("Dashboard/Loading/loading_08") as Texture2D;
		}
		if (loading[8] == null) {
			loading[8] = Resources.Load ("Dashboard/Loading/loading_09") as Texture2D;
		}
		if (loading[9] == null) {
			loading[9] = Resources.Load ("Dashboard/Loading/loading_10") as Texture2D;
		}
		if (loading[10] == null) {
			loading[10] = Resources.Load ("Dashboard/Loading/loading_11") as Texture2D;
		}
		if (loading[11] == null) {
			loading[11] = Resources.Load ("Dashboard/Loading/loading_12") as Texture2D;
		}
		if (loading[12] == null) {
			loading[12] = Resources.Load ("Dashboard/Loading/loading_13") as Texture2D;
		}
		if (loading[13] == null) {
			loading[13] = Resources.Load ("Dashboard/Loading/loading_14") as Texture2D;
		}
		if (loading[14] == null) {
			loading[14] = Resources.Load ("Dashboard/Loading/loading_15") as Texture2D;
		}
		if (loading[15] == null) {
			loading[15] = Resources.Load ("Dashboard/Loading/loading_16") as Texture2D;
		}
		if (loading[16] == null) {
			loading[16] = Resources.Load ("Dashboard/Loading/loading_17") as Texture2D;
		}
		if (loading[17] == null) {
			loading[17] = Resources.Load ("Dashboard/Loading/loading_18") as Texture2D;
		}
		if (loading[18] == null) {
			loading[18] = Resources.Load ("Dashboard/Loading/loading_19") as Texture2D;
		}
		if (loading[19] == null) {
			loading[19] = Resources.Load ("Dashboard/Loading/loading_20") as Texture2D;
		}
		if (loading[20] == null) {
			loading[20] = Resources.Load ("Dashboard/Loading/loading_21") as Texture2D;
		}
		if (loading[21] == null) {
			loading[21] = Resources.Load ("Dashboard/Loading/loading_22") as Texture2D;
		}
		if (loading[22] == null) {
			loading[22] = Resources.Load ("Dashboard/Loading/loading_23") as Texture2D;
		}
		if (loading[23] == null) {
			loading[23] = Resources.Load ("Dashboard/Loading/loading_24") as Texture2D;
		}
		
		if (loading[24] == null) {
			loading[24] = Resources.Load ("Dashboard/Loading/loading_25") as Texture2D;
		}
		if (loading[25] == null) {
			loading[25] = Resources.Load ("Dashboard/Loading/loading_26") as Texture2D;
		}
		if (loading[26] == null) {
			loading[26] = Resources.Load ("Dashboard/Loading/loading_27") as Texture2D;
		}
		if (loading[27] == null) {
			loading[27] = Resources.Load ("Dashboard/Loading/loading_28") as Texture2D;
		}
		if (loading[28] == null) {
			loading[28] = Resources.Load ("Dashboard/Loading/loading_29") as Texture2D;
		}
		if (loading[29] == null) {
			loading[29] = Resources.Load ("Dashboard/Loading/loading_30") as Texture2D;
		}
		if (loading[30] == null) {
			loading[30] = Resources.Load ("Dashboard/Loading/loading_31") as Texture2D;
		}
		if (loading[31] == null) {
			loading[31] = Resources.Load ("Dashboard/Loading/loading_32") as Texture2D;
		}
		if (loading[32] == null) {
			loading[32] = Resources.Load ("Dashboard/Loading/loading_33") as Texture2D;
		}
		if (loading[33] == null) {
			loading[33] = Resources.Load ("Dashboard/Loading/loading_34") as Texture2D;
		}
		if (loading[34] == null) {
			loading[34] = Resources.Load ("Dashboard/Loading/loading_35") as Texture2D;
		}
		if (loading[35] == null) {
			loading[35] = Resources.Load ("Dashboard/Loading/loading_36") as Texture2D;
		}	
		
		if (purchaseCloseBtn == null) {
			purchaseCloseBtn = Resources.Load ("HomePage/homepage_btn_close") as Texture2D;
		}
		
		if (purchaseClosePressBtn == null) {
			purchaseClosePressBtn = Resources.Load ("HomePage/homepage_btn_close_on") as Texture2D;
		}
		
		if (alertBg == null) {
			alertBg = Resources.Load ("Dashboard/alert_bg") as Texture2D;
		}
		
		if (alertOkBtn == null) {
			alertOkBtn = Resources.Load ("Dashboard/alert_btn_ok") as Texture2D;
		}
		
		if (alertOkBtnOn == null) {
			alertOkBtnOn = Resources.Load ("Dashboard/alert_btn_ok_on") as Texture2D;
		}
		
		
		// Frames gamepage_daoju_1 to _12 fill indices 0 to 11.
		if (btnFlash[0] == null) {
			btnFlash[0] = Resources.Load ("Boss/gamepage_daoju_1") as Texture2D;
		}
		if (btnFlash[1] == null) {
			btnFlash[1] = Resources.Load ("Boss/gamepage_daoju_2") as Texture2D;
		}
		if (btnFlash[2] == null) {
			btnFlash[2] = Resources.Load ("Boss/gamepage_daoju_3") as Texture2D;
		}
		if (btnFlash[3] == null) {
			btnFlash[3] = Resources.Load ("Boss/gamepage_daoju_4") as Texture2D;
		}
		if (btnFlash[4] == null) {
			btnFlash[4] = Resources.Load ("Boss/gamepage_daoju_5") as Texture2D;
		}
		if (btnFlash[5] == null) {
			btnFlash[5] = Resources.Load ("Boss/gamepage_daoju_6") as Texture2D;
		}
		if (btnFlash[6] == null) {
			btnFlash[6] = Resources.Load ("Boss/gamepage_daoju_7") as Texture2D;
		}
		if (btnFlash[7] == null) {
			btnFlash[7] = Resources.Load ("Boss/gamepage_daoju_8") as Texture2D;
		}
		if (btnFlash[8] == null) {
			btnFlash[8] = Resources.Load ("Boss/gamepage_daoju_9") as Texture2D;
		}
		if (btnFlash[9] == null) {
			btnFlash[9] = Resources.Load ("Boss/gamepage_daoju_10") as Texture2D;
		}
		if (btnFlash[10] == null) {
			btnFlash[10] = Resources.Load ("Boss/gamepage_daoju_11") as Texture2D;
		}
		if (btnFlash[11] == null) {
			btnFlash[11] = Resources.Load ("Boss/gamepage_daoju_12") as Texture2D;
		}
		
		if (screenFlashBg == null) {
			screenFlashBg = Resources.Load ("Boss/gamepage_bg_boss") as Texture2D;
		}
		

		
		
		//split the rect
		bashboardRect = new Rect(0, 0, GUIConfig.scalingX * bashboardBg.width, GUIConfig.scalingY * bashboardBg.height);

		// Both item buttons sit at 80% of screen width, the rocket at 45% and the nitro at 65% of
		// the height. On 1080 x 1920 the nitro button's top-left is (864, 1248). The same
		// rectangles are stored in itemDic for touch hit-testing.
		nitroRect = new Rect (Screen.width*0.8f, Screen.height*0.65f, nitroBtn.width * GUIConfig.scalingX, nitroBtn.height * GUIConfig.scalingY);
		rocketRect = new Rect (Screen.width*0.8f, Screen.height*0.45f, rocketBtn.width * GUIConfig.scalingX, rocketBtn.height * GUIConfig.scalingY);
		
		// Count labels are offset 3.5% of the width right of the buttons and 10.5% of the height
		// below their tops, placing them on the lower part of each button.
		nitroNumRect = new Rect (Screen.width*0.835f, Screen.height*0.755f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		rocketNumRect = new Rect (Screen.width*0.835f, Screen.height*0.555f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		
		// Centred with (Screen − scaled size) / 2 on each axis. For example, a 600-wide scaled
		// panel on a 1080 screen starts at x = 240.
		alertBgRect = new Rect ((Screen.width - alertBg.width * GUIConfig.scalingX) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2, alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY);
		// Same frame as the alert background but moved up and shortened by alertTextOffset ×
		// scalingY. The middle-centred text therefore sits above centre, clear of the OK button in
		// the lower quarter.
		alertTextRect = new Rect ((Screen.width - alertBg.width * GUIConfig.scalingX) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2 - alertTextOffset * GUIConfig.scalingY, alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY - alertTextOffset * GUIConfig.scalingY);
		
		purchaseBgRect = new Rect ((Screen.width - purchaseBg.width * GUIConfig.scalingX) / 2, (Screen.height - purchaseBg.height * GUIConfig.scalingY) / 2, purchaseBg.width * GUIConfig.scalingX, purchaseBg.height * GUIConfig.scalingY);
		
		// The gem shortfall label starts 15 scaled units above the panel's top edge and spans the
		// panel's width.
		gemPurchaseLabelRect = new Rect (purchaseBgRect.x, purchaseBgRect.y - 15 * GUIConfig.scalingY, purchaseBg.width * GUIConfig.scalingX, 100 * GUIConfig.scalingY);
		
		// Four rows spaced 12% of the screen height apart. All four icon rectangles take their
		// size from nitro1Icon, so rocket and gem icons are drawn at that same size.
		purchase1IconRect = new Rect (Screen.width*0.1f, Screen.height * 0.26f, nitro1Icon.width * GUIConfig.scalingX, nitro1Icon.height * GUIConfig.scalingY);
		purchase2IconRect = new Rect (Screen.width*0.1f, Screen.height * 0.38f, nitro1Icon.width * GUIConfig.scalingX, nitro1Icon.height * GUIConfig.scalingY);
		purchase3IconRect = new Rect (Screen.width*0.1f, Screen.height * 0.50f, nitro1Icon.width * GUIConfig.scalingX, nitro1Icon.height * GUIConfig.scalingY);
		purchase4IconRect = new Rect (Screen.width*0.1f, Screen.height * 0.62f, nitro1Icon.width * GUIConfig.scalingX, nitro1Icon.height * GUIConfig.scalingY);
		
		// Buy buttons step 11.8% of the height from 30%. The price labels below are placed 1%
		// lower and 8% further right, so each label lies over its button.
		purchase1BtnRect = new Rect (Screen.width*0.6f, Screen.height * 0.30f, purchaseBtn.width * GUIConfig.scalingX, purchaseBtn.height * GUIConfig.scalingY);
		purchase2BtnRect = new Rect (Screen.width*0.6f, Screen.height * 0.418f, purchaseBtn.width * GUIConfig.scalingX, purchaseBtn.height * GUIConfig.scalingY);
		purchase3BtnRect = new Rect (Screen.width*0.6f, Screen.height * 0.536f, purchaseBtn.width * GUIConfig.scalingX, purchaseBtn.height * GUIConfig.scalingY);
		purchase4BtnRect = new Rect (Screen.width*0.6f, Screen.height * 0.654f, purchaseBtn.width * GUIConfig.scalingX, purchaseBtn.height * GUIConfig.scalingY);
		
		purchase1LabelRect = new Rect (Screen.width*0.68f, Screen.height * 0.31f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		purchase2LabelRect = new Rect (Screen.width*0.68f, Screen.height * 0.428f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		purchase3LabelRect = new Rect (Screen.width*0.68f, Screen.height * 0.546f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		purchase4LabelRect = new Rect (Screen.width*0.68f, Screen.height * 0.664f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		
		// The x value is the right edge of the centred panel minus half the button width, and the
		// y value is the panel top minus half the button height. The close button therefore
		// straddles the panel's top-right corner.
		purchaseCloseBtnRect = new Rect (Screen.width - purchaseBgRect.x - purchaseCloseBtn.width * GUIConfig.scalingX * 0.5f, purchaseBgRect.y - purchaseCloseBtn.height * GUIConfig.scalingY * 0.5f, purchaseCloseBtn.width * GUIConfig.scalingX, purchaseCloseBtn.height * GUIConfig.scalingY);
		
		// Both gift icons use giftGemIcon's size scaled by ratioX/ratioY. Their x positions take
		// 30% and 65% of the width left over after the icon, and y takes 54% of the height left
		// over.
		gift1Rect = new Rect ((Screen.width - giftGemIcon.width * ratioX) * 0.3f, (Screen.height - giftGemIcon.height * ratioY) * 0.54f, giftGemIcon.width * ratioX, giftGemIcon.height * ratioY);
		gift2Rect = new Rect ((Screen.width - giftGemIcon.width * ratioX) * 0.65f, (Screen.height - giftGemIcon.height * ratioY) * 0.54f, giftGemIcon.width * ratioX, giftGemIcon.height * ratioY);
		
		gift1LabelRect = new Rect (Screen.width*0.4f, Screen.height * 0.52f, 100*ratioX, 50*ratioY);
		gift2LabelRect = new Rect (Screen.width*0.7f, Screen.height * 0.52f, 100*ratioX, 50*ratioY);
		
		// The reward screen reuses the alert background's frame, so it lines up with the alert
		// text and close button.
		giftScreenBgRect = new Rect (alertBgRect);

		// Both size factors here use GUIConfig.scalingX.
		speed0Rect = new Rect(Screen.width / 11, Screen.height / 75, GUIConfig.scalingX * speed0Texture.width, GUIConfig.scalingX * speed0Texture.height);
		
		// Horizontally centred. The top sits three quarters of the way down the alert background:
		// panel top + 0.75 × panel height.
		alertOkBtnRect = new Rect ((Screen.width - GUIConfig.scalingX * alertOkBtn.width) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2  + alertBg.height * GUIConfig.scalingY * 3 / 4, GUIConfig.scalingX * alertOkBtn.width, alertOkBtn.height * GUIConfig.scalingY);
		
		// Font sizes are scaled by GUIConfig.scalingX and truncated. For example, 30 × 1.35 = 40.5
		// becomes 40.
		purchaseGoodsCountStyle = new GUIStyle ();
		purchaseGoodsCountStyle.font = purchaseFont;
		purchaseGoodsCountStyle.fontSize = (int)(30f * GUIConfig.scalingX);
		purchaseGoodsCountStyle.normal.textColor = new Color (0.08f, 0.886f, 1f, 1f);
		purchaseGoodsCountStyle.alignment = TextAnchor.MiddleCenter;
		
		// levelInit reads the sizes of gearLevel1, levelTextBg, mphBg and levelbg, so it must run
		// after they are loaded.
		levelInit();
		// Seeding currentGear with the current gear keeps OnGUI from treating the first frame as a
		// gear change.
		currentGear = Car.gear;
		// This start time anchors the 1–2 s purchase prompt window and the 2 s delay before the
		// gauge and item buttons become live.
		gameStartTime = Time.time;
		
		// Seconds per overlay frame for nitro. OnGUI recomputes it each time, so a later change to
		// nitroDuration takes effect.
		intervalNitro = ItemsAndMessages.nitroDuration / loading.Length;
		
		fontStyle = new GUIStyle ();
		fontStyle.fontSize = (int)(30f * GUIConfig.scalingX);
		fontStyle.fontStyle = FontStyle.Bold;
		fontStyle.normal.textColor = new Color (0.278f, 0.11f, 0.0157f, 1f);
		fontStyle.alignment = TextAnchor.UpperCenter;
		
		mileStyle = new GUIStyle ();
		mileStyle.font = mileFont;
		mileStyle.fontSize = (int)(30f * GUIConfig.scalingX);
		mileStyle.normal.textColor = Color.white;
		
		// Button styles with an empty caption. The normal and active backgrounds give the pressed
		// look while the pointer is held down.
		pauseBtnStyle = new GUIStyle();
		pauseBtnStyle.normal.background = levelbg;
		pauseBtnStyle.active.background = levelpressbg;
		
		alertBtnStyle = new GUIStyle();
		alertBtnStyle.normal.background = alertOkBtn;
		alertBtnStyle.active.background = alertOkBtnOn;
		
		levelStyle = new GUIStyle();
		levelStyle.font = levelFont;
		levelStyle.fontSize = (int)(50f * GUIConfig.scalingX);
		levelStyle.normal.textColor = new Color(0.08f, 0.886f, 1f, 1f);
		levelStyle.alignment = TextAnchor.MiddleCenter;
		
		gemPurchaseLabelStyle = new GUIStyle();
		gemPurchaseLabelStyle.font = purchaseFont;
		gemPurchaseLabelStyle.fontSize = (int)(30f * GUIConfig.scalingX);
		gemPurchaseLabelStyle.normal.textColor = new Color (0.08f, 0.886f, 1f, 1f);
		gemPurchaseLabelStyle.alignment = TextAnchor.MiddleCenter;
		
		alertdesc = new GUIStyle();
		alertdesc.font = purchaseFont;
		alertdesc.fontSize = (int)(26f * GUIConfig.scalingX);
		alertdesc.normal.textColor = new Color (0.08f, 0.886f, 1f, 1f);
		alertdesc.alignment = TextAnchor.MiddleCenter;
		
		giftCloseBtnStyle = new GUIStyle ();
		giftCloseBtnStyle.normal.background = giftCloseBtn;
		giftCloseBtnStyle.active.background = giftClosePressBtn;
		
		giftCountStyle = new GUIStyle ();
		giftCountStyle.font = giftCountFont;
		giftCountStyle.fontSize = (int) (40f * GUIConfig.scalingX);
		giftCountStyle.normal.textColor = Color.white;
		giftCountStyle.alignment = TextAnchor.LowerLeft;
	
		scoreStyle = new GUIStyle();
		scoreStyle.font = scoreFont;
		scoreStyle.fontSize = (int)(40f * GUIConfig.scalingX);
		scoreStyle.normal.textColor = new Color (0.9f, 0.71f, 0.01f, 1f);
		scoreStyle.alignment = TextAnchor.MiddleCenter;
		
		purchaseBtnStyle = new GUIStyle ();
		purchaseBtnStyle.normal.background = purchaseBtn;
		purchaseBtnStyle.active.background = purchasePressBtn;
		
		rocketBtnStyle = new GUIStyle();
		rocketBtnStyle.normal.background = rocketBtn;
		rocketBtnStyle.active.background = rocketPressBtn;
		
		nitroBtnStyle = new GUIStyle();
		nitroBtnStyle.normal.background = nitroBtn;
		nitroBtnStyle.active.background = nitroPressBtn;
		
		purchaseCloseBtnStyle = new GUIStyle ();
		purchaseCloseBtnStyle.normal.background = purchaseCloseBtn;
		purchaseCloseBtnStyle.active.background = purchaseClosePressBtn;
		
		// Same corner-straddling placement as the purchase close button, but computed from
		// giftScreenBg and the 800 x 1280 ratios.
		giftCloseBtnRect = new Rect (Screen.width - (Screen.width - giftScreenBg.width * ratioX) * 0.5f - giftCloseBtn.width * ratioX * 0.5f, (Screen.height - giftScreenBg.height * ratioY) * 0.5f - giftCloseBtn.height * ratioY * 0.5f, giftCloseBtn.width * ratioX, giftCloseBtn.height * ratioY);
	}
	
	/// <summary>
	/// Recomputes the reference ratios, rebuilds the touch map and performs one-time setup on the
	/// first Start of this instance.
	/// </summary>
	private void Start() {
		
		ratioX = Screen.width / 800f;
		ratioY = Screen.height / 1280f;
		
		itemDic.Clear();
		
		if (isFirst) {
			if (dataHandler == null) {
				dataHandler = new DataHandler();
			}
			// GUIConfig.GetGUIConfig runs before LoadResources because every rectangle below
			// multiplies by GUIConfig.scalingX/Y.
			GUIConfig.GetGUIConfig();
			// Rest arms the offset flags before the first OnGUI reads them.
			Rest();
			LoadResources();
			isFirst = false;
		}
		
		// These keys must match the strings compared in OnGUI's touch loop.
		itemDic.Add("Nitrogen", nitroRect);
		itemDic.Add("Rocket", rocketRect);
	}
	
	/// <summary>
	/// Lets the Android back key, or F12 on any platform, dismiss the purchase panel and resume
	/// game time.
	/// </summary>
	private void Update() {
		if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || 
			 Input.GetKeyDown(KeyCode.F12)) {
			// Only acts when the panel is open. Unlike the close button in OnGUI, this path does
			// not check isPur.
			if (!String.IsNullOrEmpty(currentPurchase)) {
				currentPurchase = String.Empty;

  				isPur = false;

				inPurOther = false;
				Time.timeScale = 1;
			}
		}
	}
	
	/// <summary>
	/// Unity calls this several times per frame, once per GUI event, so time-based steps below are
	/// gated by elapsed-time checks rather than call counts. The order of the blocks is also the
	/// draw order: later draws appear on top.
	/// </summary>
	private void OnGUI()
	{
		// A crash makes both items ready, which also stops their overlays, because those draw only
		// while the flag is false.
		if (Car.isCrash) {
			isNitroCD = true;
			isRocketCD = true;
		}
		
		// One-shot prompt between 1 and 2 seconds after start. If rockets total zero, the rocket
		// panel opens whatever the nitro count. If only nitro is zero, the nitro panel opens. For
		// example, 0 nitro and 3 rockets opens nitro. Clearing Common.isPropsZero stops it from
		// firing again. If both are stocked, nothing happens.
		if (Time.time - gameStartTime > 1 && Time.time - gameStartTime < 2 && Common.isPropsZero) {
			if (Common.nitroCount + Common.giftNitroCount != 0 && Common.rocketCount + Common.giftRocketCount == 0) {
				inPurOther = true;
				currentPurchase = Common.rocketIAB;
				
				Time.timeScale = 0;
				
				Common.isPropsZero = false;
			} else if (Common.nitroCount + Common.giftNitroCount == 0 && Common.rocketCount + Common.giftRocketCount != 0) {
				inPurOther = true;
				currentPurchase = Common.nitroIAB;
				
				Time.timeScale = 0;
				
				Common.isPropsZero = false;
			} else if (Common.nitroCount + Common.giftNitroCount == 0 && Common.rocketCount + Common.giftRocketCount == 0) {
				inPurOther = true;
				currentPurchase = Common.rocketIAB;
				
				Time.timeScale = 0;
				
				Common.isPropsZero = false;
			}
		}
		
		// Item controls appear only after 2 seconds, outside game over, and while items are
		// enabled.
		if (Time.time - gameStartTime > 2 && !CameraScript.isGameOver && isNitroAndRocketEnable) {
			// The GUI.Button path only opens the shop. Actual use happens in the touch loop below.
			// The shop opens only when the total is exactly zero, the item is ready and no panel
			// is open. A click during cooldown does nothing.
			if (GUI.Button (nitroRect, "", nitroBtnStyle)) {
				if (Common.nitroCount + Common.giftNitroCount <= 0 || !isNitroCD) {
					if (Common.nitroCount + Common.giftNitroCount == 0 && isNitroCD && !inPurOther) {
						inPurOther = true;
						currentPurchase = Common.nitroIAB;
						
						Time.timeScale = 0;
					}
				}
			}
				
			if (GUI.Button (rocketRect, "", rocketBtnStyle)) {
				if (Common.rocketCount + Common.giftRocketCount <= 0 || !isRocketCD) {
					if (Common.rocketCount + Common.giftRocketCount == 0 && isRocketCD && !inPurOther) {
						inPurOther = true;
						currentPurchase = Common.rocketIAB;
						
						Time.timeScale = 0;
					}
				}
			}
			
			// Counts show paid plus gift stock as one number.
			GUI.Label (nitroNumRect, (Common.nitroCount + Common.giftNitroCount).ToString(), fontStyle);
			GUI.Label (rocketNumRect, (Common.rocketCount + Common.giftRocketCount).ToString(), fontStyle);

			// Touches in Began, Ended or Canceled phase are tested against itemDic. After a use,
			// the cooldown flag blocks a second trigger from the same tap's later phase.
			if (Input.touchCount > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					Touch touch = Input.GetTouch(i);

					if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					
						// Touch y counts from the bottom and GUI y from the top, so it is flipped.
						// On a 1920-high screen, touch y 1800 becomes 120.
						Vector2 pos = new Vector2(touch.position.x, Screen.height - touch.position.y);
						
						foreach (KeyValuePair<String, Rect> item in itemDic) {
							if (item.Value.Contains(pos)) {
								if (item.Key.Equals("Nitrogen")) {
									// Nitro needs stock, readiness, items enabled, no pause, no
									// save-me screen, running time and no boss.
									if (Common.nitroCount + Common.giftNitroCount > 0 && isNitroCD && isNitroAndRocketEnable && !CameraScript.isPause && !CameraScript.isSaveMe && Time.timeScale != 0 && !ItemsAndMessages.bossOccurence) {
										// isNitro blocks a second activation while one is running.
										// A crash also blocks it.
										if (!ItemsAndMessages.isNitro && !Car.isCrash) {
											ItemsAndMessages.isNitro = true;
											ItemsAndMessages.nitroStartTime = Time.time;
											ItemsAndMessages.shiftTrigger = true;
											// Gift stock is consumed before paid stock, both in
											// memory and through dataHandler.
											if (Common.giftNitroCount > 0) {
												dataHandler.GiftNitroUsed();
												Common.giftNitroCount--;
											} else {
												// With no gift stock left, the gift count is forced
												// to 0 in memory and storage before one paid nitro
												// is taken.
												Common.giftNitroCount = 0;
												dataHandler.SaveGiftNitroAmount(0);
												dataHandler.NitroUsed();
												Common.nitroCount--;
											}
											// Starting the cooldown overlay also times the nitro
											// itself: the overlay's last frame clears
											// ItemsAndMessages.isNitro below.
											isNitroCD = false;
											ItemsAndMessages.unlockNitroUsed++;
									
										}
									} else {
										// Otherwise, a tap opens the nitro shop only if stock is
										// zero. Taps blocked for other reasons (cooldown, pause,
										// boss, frozen time) are ignored.
										if (Common.nitroCount + Common.giftNitroCount == 0 && isNitroCD && !CameraScript.isPause && !inPurOther && !CameraScript.isGameOver && !CameraScript.isSaveMe) {
											inPurOther = true;
											currentPurchase = Common.nitroIAB;
											
											Time.timeScale = 0;
										}
									}
								} else {
									if (item.Key.Equals("Rocket")) {

										// Rocket uses the same checks as nitro, except that it is
										// refused while nitro is active and is not refused during
										// a boss.
										if (Common.rocketCount + Common.giftRocketCount > 0 && isNitroAndRocketEnable && isRocketCD && !ItemsAndMessages.isNitro && !CameraScript.isPause && !CameraScript.isSaveMe && Time.timeScale != 0) {
											if (Common.giftRocketCount > 0) {
												dataHandler.GiftRocketUsed();
												Common.giftRocketCount--;
											} else {
												Common.giftRocketCount = 0;
												dataHandler.SaveGiftRocketAmount(0);
												dataHandler.RocketUsed();
												Common.rocketCount--;
											}
											ItemsAndMessages.unlockRocketUsed++;
											isRocketCD = false;
									
											// This only raises ItemsAndMessages.isRocket. Its
											// effect is handled by whatever reads that flag.
											ItemsAndMessages.isRocket = true;
										} else {
											// A zero rocket count opens the rocket shop under the
											// same pause, panel, game-over and save-me checks as
											// nitro.
											if (Common.rocketCount + Common.giftRocketCount == 0 && isRocketCD && !CameraScript.isPause && !inPurOther && !CameraScript.isGameOver && !CameraScript.isSaveMe && Time.timeScale != 0) {
												inPurOther = true;
												currentPurchase = Common.rocketIAB;
												
												Time.timeScale = 0;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Advances one frame whenever more than intervalRocket has passed since the last step.
		// After frame 35 it wraps to 0 and the rocket is ready again, about 36 × 0.042 = 1.5 s.
		// Time.time stops while timeScale is 0, so the overlay pauses with the game.
		if (!isRocketCD) {
			intervalRocket = rocketDuration / loading.Length;
			if ((Time.time - index1Time) > intervalRocket) {
				index1New ++;
				if (index1New >= loading.Length) {
					index1New = 0;
					isRocketCD = true;
				}
				index1Time = Time.time;
			}
			// The current loading frame is drawn over the rocket button.
			GUI.DrawTexture (rocketRect, loading [index1New]);
		}
		
		// The nitro overlay's completion ends the nitro effect by clearing
		// ItemsAndMessages.isNitro and setting oneTimeTrigger. ItemsAndMessages.nitroDuration
		// therefore sets how long nitro lasts.
		if (!isNitroCD) {
			intervalNitro = (ItemsAndMessages.nitroDuration) / loading.Length;
			
			if ((Time.time - index2Time) > intervalNitro) {
				index2New ++;
					if (index2New >= loading.Length) {
						index2New = 0;
						isNitroCD = true;
						ItemsAndMessages.isNitro = false;
						ItemsAndMessages.oneTimeTrigger = true;
					}
				index2Time = Time.time;
			}
			GUI.DrawTexture (nitroRect, loading [index2New]);
		}
		
		// While bossOccurence is set, the 12 flash frames loop endlessly over the rocket button,
		// one every btnFlashDuration / 12 seconds.
		if (ItemsAndMessages.bossOccurence) {
			float btnTime = ItemsAndMessages.btnFlashDuration / btnFlash.Length;
			if ((Time.time - index3Time) > btnTime) {
				index3New ++;
				if (index3New >= btnFlash.Length) {
					index3New = 0;
				}
				index3Time = Time.time;
			}
			
			GUI.DrawTexture(rocketRect, btnFlash[index3New]);
			
			// The red overlay shows for the first half of each cycle. With screenFlashDuration 1,
			// it is drawn while 0–0.5 s have passed, hidden from 0.5–1 s, and the cycle restarts
			// after 1 s.
			if ((Time.time - index4Time) < ItemsAndMessages.screenFlashDuration * 0.5f) {
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screenFlashBg);
			} else if ((Time.time - index4Time) > ItemsAndMessages.screenFlashDuration) {
				index4Time = Time.time;
			}
		}
		
		//Game over
		if (CameraScript.isGameOver) {
			// On game over both cooldowns are reset and the method returns. The reward screen,
			// purchase panel, alerts, gauge, pause button and score are then not drawn by this
			// component.
			index1New = 0;
			isNitroCD = true;
			index2New = 0;
			isRocketCD = true;
			return;
		}
		
		if (ItemsAndMessages.bossDefeated) {
			// calcBonus makes the grant happen once. Time freezes until the close button is
			// pressed.
			if (ItemsAndMessages.calcBonus) {
				// Each array holds a gift kind at [0] and a base amount at [1], and the granted
				// count is double the amount. For example, {Common.giftRocket, 3} adds 6 rockets
				// to storage and to Common.rocketCount.
				int[] giftStyle1 = GiftConfig.GetGiftStyle1();
				int[] giftStyle2 = GiftConfig.GetGiftStyle2();
				
				Time.timeScale = 0;
				
				switch (giftStyle1 [0]) {
				case Common.giftGem:
					gift1Icon = giftGemIcon;
					gift1Count = 2 * giftStyle1 [1];
					
					dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + gift1Count);
					Common.gemCount += gift1Count;
					break;
				
				case Common.giftRocket:
					gift1Icon = giftRocketIcon;
					gift1Count = 2 * giftStyle1 [1];
					
					dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + gift1Count);
					Common.rocketCount += gift1Count;
					break;
				
				case Common.giftNitro:
					gift1Icon = giftNitroIcon;
					gift1Count = 2 * giftStyle1 [1];
					
					dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + gift1Count);
					Common.nitroCount += gift1Count;
					break;
				}
				
				switch (giftStyle2 [0]) {
				case Common.giftGem:
					gift2Icon = giftGemIcon;
					gift2Count = 2 * giftStyle2 [1];
					
					dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + gift2Count);
					Common.gemCount += gift2Count;
					break;
				
				case Common.giftRocket:
					gift2Icon = giftRocketIcon;
					gift2Count = 2 * giftStyle2 [1];
					
					dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + gift2Count);
					Common.rocketCount += gift2Count;
					break;
				
				case Common.giftNitro:
					gift2Icon = giftNitroIcon;
					gift2Count = 2 * giftStyle2 [1];
					
					dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + gift2Count);
					Common.nitroCount += gift2Count;
					break;
				}
				
				
				// After clearing calcBonus, later GUI events only redraw the screen with the
				// stored icons and counts.
				ItemsAndMessages.calcBonus = false;
			}
			
			GUI.DrawTexture (giftScreenBgRect, giftScreenBg);
				
			GUI.DrawTexture (gift1Rect, gift1Icon);
			GUI.DrawTexture (gift2Rect, gift2Icon);
				
			GUI.Label (gift1LabelRect, "x " + gift1Count.ToString(), giftCountStyle);
			GUI.Label (gift2LabelRect, "x " + gift2Count.ToString(), giftCountStyle);
			
			GUI.Label(alertTextRect, GUILanguage.bossNtfDesc, alertdesc);
			
			// Closing resumes time and clears bossDefeated, which hides the screen.
			if (GUI.Button(giftCloseBtnRect, "", giftCloseBtnStyle)) {
				Time.timeScale = 1;
				ItemsAndMessages.bossDefeated = false;
			}
		}
		
		
		// The purchase panel is drawn whenever currentPurchase is non-empty, whichever code set
		// it.
		if (!String.IsNullOrEmpty(currentPurchase)) {
		
			// The icon set follows the panel kind. Any other value keeps the icons from the
			// previous panel.
			if (currentPurchase.Equals(Common.rocketIAB)) {
				purchase1Icon = rocket1Icon;
				purchase2Icon = rocket2Icon;
				purchase3Icon = rocket3Icon;
				purchase4Icon = rocket4Icon;
			} else if (currentPurchase.Equals(Common.nitroIAB)) {
				purchase1Icon = nitro1Icon;
				purchase2Icon = nitro2Icon;
				purchase3Icon = nitro3Icon;
				purchase4Icon = nitro4Icon;
			} else if (currentPurchase.Equals(Common.gemIAB)) {
				purchase1Icon = gem1Icon;
				purchase2Icon = gem2Icon;
				purchase3Icon = gem3Icon;
				purchase4Icon = gem4Icon;
			}
			
			GUI.DrawTexture (purchaseBgRect, purchaseBg);
			
			GUI.DrawTexture (purchase1IconRect, purchase1Icon);
			GUI.DrawTexture (purchase2IconRect, purchase2Icon);
			GUI.DrawTexture (purchase3IconRect, purchase3Icon);
			GUI.DrawTexture (purchase4IconRect, purchase4Icon);
			
			if (currentPurchase.Equals(Common.gemIAB)) {
				// Shows how many gems are missing: ItemsAndMessages.currentUsedGemCount minus paid
				// plus gift gems. For example, 10 needed with 3 held shows 7.
				GUI.Label (gemPurchaseLabelRect, String.Format(GUILanguage.gemPurchaseLabelStr, (ItemsAndMessages.currentUsedGemCount - (Common.gemCount + Common.giftGemCount))), gemPurchaseLabelStyle);
			}
			
			// While a purchase is pending, the close button only shows the wait alert. Otherwise
			// it clears the panel and resumes time.
			if (GUI.Button (purchaseCloseBtnRect, "", purchaseCloseBtnStyle)) {
				if (isPur) {
					showWaitPurchaseAlert = true;
				} else {
					currentPurchase = String.Empty;
	  				
					isPur = false;
					
					inPurOther = false;
					Time.timeScale = 1;
				}
			}
			
			// Row i sends product i of the current kind to AndTrack.PurchaseClick, paired with
			// Common.productsPrice[i], which all three kinds share. With no network, the alert is
			// shown instead.
			if (GUI.Button (purchase1BtnRect, "", purchaseBtnStyle)) {
				if (!isPur) {
					if (NetwokReachable()) {
						if (currentPurchase.Equals(Common.rocketIAB)) {
							AndTrack.PurchaseClick(Common.productRocketID [0], Common.productRocketDesc [0], Common.productsPrice [0]);
						} else if (currentPurchase.Equals(Common.nitroIAB)) {
							AndTrack.PurchaseClick(Common.productNitroID [0], Common.productNitroDesc [0], Common.productsPrice [0]);
						} else if (currentPurchase.Equals(Common.gemIAB)) {
							AndTrack.PurchaseClick(Common.productGemID [0], Common.productGemDesc [0], Common.productsPrice [0]);
						}
					} else {
						showNetWorkAlert = true;
					}
				}
			}
			
			if (GUI.Button (purchase2BtnRect, "", purchaseBtnStyle)) {
				if (!isPur) {
					if (NetwokReachable()) {
						if (currentPurchase.Equals(Common.rocketIAB)) {
							AndTrack.PurchaseClick(Common.productRocketID [1], Common.productRocketDesc [1], Common.productsPrice [1]);
						} else if (currentPurchase.Equals(Common.nitroIAB)) {
							AndTrack.PurchaseClick(Common.productNitroID [1], Common.productNitroDesc [1], Common.productsPrice [1]);
						} else if (currentPurchase.Equals(Common.gemIAB)) {
							AndTrack.PurchaseClick(Common.productGemID [1], Common.productGemDesc [1], Common.productsPrice [1]);
						}
					} else {
						showNetWorkAlert = true;
					}
				}
			}
			
			if (GUI.Button (purchase3BtnRect, "", purchaseBtnStyle)) {
				if (!isPur) {
					if (NetwokReachable()) {
						if (currentPurchase.Equals(Common.rocketIAB)) {
							AndTrack.PurchaseClick(Common.productRocketID [2], Common.productRocketDesc [2], Common.productsPrice [2]);
						} else if (currentPurchase.Equals(Common.nitroIAB)) {
							AndTrack.PurchaseClick(Common.productNitroID [2], Common.productNitroDesc [2], Common.productsPrice [2]);
						} else if (currentPurchase.Equals(Common.gemIAB)) {
							AndTrack.PurchaseClick(Common.productGemID [2], Common.productGemDesc [2], Common.productsPrice [2]);
						}
					} else {
						showNetWorkAlert = true;
					}
				}
			}
			
			if (GUI.Button (purchase4BtnRect, "", purchaseBtnStyle)) {
				if (!isPur) {
					if (NetwokReachable()) {
						if (currentPurchase.Equals(Common.rocketIAB)) {
							AndTrack.PurchaseClick(Common.productRocketID [3], Common.productRocketDesc [3], Common.productsPrice [3]);
						} else if (currentPurchase.Equals(Common.nitroIAB)) {
							AndTrack.PurchaseClick(Common.productNitroID [3], Common.productNitroDesc [3], Common.productsPrice [3]);
						} else if (currentPurchase.Equals(Common.gemIAB)) {
							AndTrack.PurchaseClick(Common.productGemID [3], Common.productGemDesc [3], Common.productsPrice [3]);
						}
					} else {
						showNetWorkAlert = true;
					}
				}
			}
			
			// Price labels read the same shared price array for every kind.
			GUI.Label (purchase1LabelRect, "￥" + Common.productsPrice [0].ToString(), purchaseGoodsCountStyle);
			GUI.Label (purchase2LabelRect, "￥" + Common.productsPrice [1].ToString(), purchaseGoodsCountStyle);
			GUI.Label (purchase3LabelRect, "￥" + Common.productsPrice [2].ToString(), purchaseGoodsCountStyle);
			GUI.Label (purchase4LabelRect, "￥" + Common.productsPrice [3].ToString(), purchaseGoodsCountStyle);
		}
		
		// Time is forced to 0 on every event while this alert shows. OK only hides the alert.
		if (showNetWorkAlert) {
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.networkAlertDesc, alertdesc);

			Time.timeScale = 0;
			if (GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				showNetWorkAlert = false;
			}
		}
		
		// Dismissing the failure alert resumes game time.
		if (showPurchaseFailedAlert) {
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.purFailDesc + "\n\n\n" + GUILanguage.retryDesc, alertdesc);
			
			if (GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				Time.timeScale = 1;
				showPurchaseFailedAlert = false;
			}
		}
		
		if (showPurchaseSuccessAlert) {
			
			// Time.realtimeSinceStartup keeps running while timeScale is 0, so the alert closes
			// itself 1.5 s after it first appeared even with the game frozen.
			if (firstTime) {
				sTime = Time.realtimeSinceStartup;
				firstTime = false;
			}		
				
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.purSuccDesc + "\n\n\n" + GUILanguage.enjoyDesc, alertdesc);
			
			if (GUI.Button(alertOkBtnRect, "", alertBtnStyle) || Time.realtimeSinceStartup - sTime >=1.5f) {
				Time.timeScale = 1;
				showPurchaseSuccessAlert = false;
				firstTime = true;
			}
		}
		
		// The wait alert closes on OK and leaves time and the panel unchanged.
		if (showWaitPurchaseAlert) {
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.plsWaitDesc + "\n\n\n" + GUILanguage.purNtfDesc, alertdesc);
			
			if (GUI.Button(alertOkBtnRect, "", alertBtnStyle)) {
				showWaitPurchaseAlert = false;
			}
		}
		
		GUI.DrawTexture (bashboardRect, bashboardBg);		
		GUI.DrawTexture (mileBgRect, mphBg);
							
		/******************Speed******************************/
		if (Time.time - gameStartTime > 2) {
			// Splits the speed range into 11 bands. With min 0 and max 110, a speed of 55 gives
			// 5.5, truncated to 5. Exactly max gives 11, clamped to 10. Truncation toward zero
			// maps speeds up to one band below min to 0.
			int index = (int)((Car.currentSpeed - Car.minSpeed) / ((Car.maxSpeed - Car.minSpeed) / 11f));
			if (index == 11) {
				index = 10;
			}
			
			// Negative indices, more than one band below min, draw no speed frame.
			if (index >= 0) {
				GUI.DrawTexture (speed0Rect, speedTexture[index]);
			}
			
			// Entering the top band starts Offset every 0.1 s. Leaving it cancels the invoke once.
			if (index == 10) {
				if (isOffsetFirst) {
					isOffsetFirst = false;
					isOffsetCannel = true;
					InvokeRepeating("Offset", 0f, 0.1f);
				}
			} else {
				if (isOffsetCannel) {
					isOffsetCannel = false;
					isOffsetFirst = true;
					CancelInvoke("Offset");
				}
				// Sixteen degrees per band: band 5.5 gives 88.
				rotAngle = ((Car.currentSpeed - Car.minSpeed) / ((Car.maxSpeed - Car.minSpeed) / 11f)) * 16f;
			}
			
			// Converts metres per second to miles per hour: × 3.6 gives km/h and × 0.6213712 gives
			// mph. For example, 20 m/s gives 44.74, shown as 44. The added 0.001 lifts values that
			// fall just under a whole number.
			GUI.Label(mileRect, ((int)((Car.currentSpeed * 3.6f * 0.6213712f) + 0.001f)).ToString(), mileStyle);
		} else {
			// During the first 2 seconds the gauge shows 0 and the resting frame.
			GUI.Label(mileRect, "0", mileStyle);
			GUI.DrawTexture(speed0Rect, speed0Texture);
		}
		
		if (rotAngle < 0) {
			rotAngle = 0;
		}
		
		/***********************Level*****************************/
		if (Car.isCrash) {
			// After a crash the first gear badge and resting speed frame are drawn over the
			// others.
			GUI.DrawTexture (levelRect1, gearLevel1);
			GUI.DrawTexture(speed0Rect, speed0Texture);
		} else {
			// Gears 0 and 1 show the static first badge with no animation.
			if ((currentGear == 1) || (currentGear == 0)) {
				GUI.DrawTexture(levelRect1, gearLevel1);
			}

			// On a gear change the shared badge size and position are reset to the base values,
			// and isPlay restarts the grow phase for the new gear.
			if (currentGear != Car.gear) {
				isPlay = true;
				isDraw = true;
				currentGear = Car.gear;
				if (currentGear == 2) {
					if (isDraw) {
						levelValueInit();
						levelRect2 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} else if (currentGear == 3) {
					if (isDraw) {
						levelValueInit();
						levelRect3 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} else if (currentGear == 4) {
					if (isDraw) {
						levelValueInit();
						levelRect4 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} else if (currentGear == 5) {
					if (isDraw) {
						levelValueInit();
						levelRect5 = new Rect(gearleft, geartop, gearLevelWidth, gearLevelHeight);
						isDraw = false;
					}
				} 
			}
			
			// Called on every GUI event, so the badge moves one step per event, not per frame.
			switch (currentGear) {
 				case 2:
					gearUp(levelRect2, gearLevel2);

					break;
				case 3:
					gearUp(levelRect3, gearLevel3);
					break;
				case 4:
					gearUp(levelRect4, gearLevel4);
					break;
				
				case 5:
					gearUp(levelRect5, gearLevel5);			
			
					break;
				default:
					break;
			}
		}
		
		// GUI.Button is evaluated before the panel check, so the button still takes the click
		// while a panel is open but only pauses when none is.
		if (!CameraScript.isPause && !CameraScript.isGameOver) {
			if (GUI.Button(levelBgRect, "", pauseBtnStyle) && String.IsNullOrEmpty(currentPurchase)) {
				if (!CameraScript.isSaveMe) {
					CameraScript.isPause = true;
					Time.timeScale = 0;
					// Restores the system screen-sleep setting while paused.
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
				}
			}
		} 
		
		// While paused, the button is drawn as a plain texture so it no longer responds.
		if (CameraScript.isPause || CameraScript.isGameOver) {
			GUI.DrawTexture(levelBgRect, levelbg);
		}
		
		// Score is drawn last, on top of the dashboard.
		scoreDisplay(); //Score display
	}
	
	/// <summary>
	/// Grows the badge by offectRect per call until either side reaches 100 × scaling, then shrinks
	/// it until both sides are below the base size. For example, with a base of 80 x 60 at scale 1:
	/// ten calls reach 100 x 80, then eleven calls shrink it to 78 x 58, where it stays. Rect is a
	/// struct passed by value, so Set changes only this local copy, rebuilt each call from the gear
	/// fields.
	/// </summary>
	private void gearUp(Rect rect, Texture2D texture) {
		
		if (gearLevelWidth >= 100 * GUIConfig.scalingX || gearLevelHeight >= 100 * GUIConfig.scalingY) {
			isPlay = false;
		}
		
		if (gearLevelWidth <= 100 * GUIConfig.scalingX && gearLevelHeight <= 100 * GUIConfig.scalingY && isPlay) {
			gearLevelWidth = gearLevelWidth + offectRect;
			gearLevelHeight = gearLevelHeight + offectRect;
				
			gearleft = gearleft - offectX;
			geartop = geartop - offectY;
			rect.Set(gearleft, geartop, gearLevelWidth, gearLevelHeight);
		} else if (!isPlay) {
			if (gearLevelWidth < widthMin && gearLevelHeight < heightMin) {
				rect.Set(gearleft, geartop, gearLevelWidth, gearLevelHeight);
			} else {
				gearLevelWidth = gearLevelWidth - offectRect;
				gearLevelHeight = gearLevelHeight - offectRect;
					
				gearleft = gearleft + offectX;
				geartop = geartop + offectY;
				rect.Set(gearleft, geartop, gearLevelWidth, gearLevelHeight);
			}
		}
		
		GUI.DrawTexture (rect, texture);
	}
	
	/// <summary>
	/// Alternates the needle angle between 180 and 190 degrees on each invoke, giving a jitter
	/// while at top speed.
	/// </summary>
	private void Offset() {
		if (isOffset) {
			rotAngle = 180f;
			
		} else {
			rotAngle = 190f;
		}
		isOffset = ! isOffset;
	}
	
	/// <summary>
	/// Places the fixed HUD elements relative to the screen edges and records the badge's base
	/// size.
	/// </summary>
	private void levelInit() {
		levelRect1 = new Rect(20 * GUIConfig.scalingX, 20 * GUIConfig.scalingY, gearLevel1.width * GUIConfig.scalingX, gearLevel1.height * GUIConfig.scalingY);
		
		scroeTextRect = new Rect (Screen.width / 9, Screen.height / 15.5f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingX);
		
		// (width × scaling) / 5 * 2 is 0.4 of the scaled background width. With a 200-wide
		// background at scale 1, x is Screen.width − 80.
		levelTextRect = new Rect (Screen.width - (levelTextBg.width * GUIConfig.scalingX) / 5*2, Screen.height / 12f, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		levelTextBgRect = new Rect (Screen.width - (levelTextBg.width * GUIConfig.scalingX), Screen.height / 12f, levelTextBg.width * GUIConfig.scalingX, levelTextBg.height * GUIConfig.scalingY);
		
		mileRect = new Rect(Screen.width / 7, Screen.height / 24.0f, GUIConfig.scalingX * 100, GUIConfig.scalingY * 50);
		mileBgRect = new Rect(Screen.width / 5, Screen.height / 22.0f, GUIConfig.scalingX * mphBg.width, GUIConfig.scalingY * mphBg.height);
		
		levelBgRect = new Rect (Screen.width - (levelbg.width * GUIConfig.scalingX), 0, levelbg.width * GUIConfig.scalingX, levelbg.height * GUIConfig.scalingY);
		
		widthMin = gearLevel1.width * GUIConfig.scalingX;
		heightMin = gearLevel1.height * GUIConfig.scalingY;
	}
	
	/// <summary>
	/// Resets the shared animation state to the first badge's size at (20, 20) scaled. It must run
	/// before the new gear's rectangle is built from these fields.
	/// </summary>
	private void levelValueInit() {
		gearLevelWidth = gearLevel1.width * GUIConfig.scalingX;
		gearLevelHeight = gearLevel1.height * GUIConfig.scalingY;
		
		gearleft = 20 * GUIConfig.scalingX;
		geartop = 20 * GUIConfig.scalingY;
	}
	
	/// <summary>
	/// Reads the score from storage on every GUI event and pads it to six digits: 42 shows as
	/// 000042. Values with more digits print in full.
	/// </summary>
	private void scoreDisplay() {
		score = (int)dataHandler.LoadScoreCount();
		
		GUI.Label (scroeTextRect, score.ToString("000000"), scoreStyle);
	}
	
	/// <summary>
	/// Levels up to 99 show with their background. Higher levels show "99" without it.
	/// </summary>
	private void gameLevel() {
		level = CameraScript.gameLevel;
		if (level <= 99) {
			GUI.DrawTexture(levelTextBgRect, levelTextBg);
			GUI.Label (levelTextRect, level.ToString(), levelStyle);
		} else {
			GUI.Label (levelTextRect, "99", levelStyle);
		}
	}
	
	/// <summary>
	/// Both offset flags start true, so the first frame outside the top band runs a harmless
	/// CancelInvoke and the first frame inside it starts Offset.
	/// </summary>
	private void Rest() {
		isOffsetFirst = true;
		isOffsetCannel = true;
		rotAngle = 0f;
	}
	
	/// <summary>
	/// Returns true for any reachability other than NotReachable, which covers both carrier and
	/// local-network connections.
	/// </summary>
	public static bool NetwokReachable() {
		bool check = false;
		
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			check = true;
		} else {
			check = false;
		}
		
		return check;
	}
	
	/// <summary>
	/// Credits the product whose ID matches, then closes the panel and shows the success alert. The
	/// kind is taken from currentPurchase, so it must still hold the panel kind when this runs.
	/// With it empty, or an unmatched ID, nothing is credited but the success alert still shows.
	/// </summary>
	public void PurchaseSuccess(string productID) {
		// This uses a new local DataHandler rather than the component's field.
		DataHandler dataHandler = new DataHandler();
		
		if (currentPurchase.Equals(Common.gemIAB)) {
			if (productID.Equals(Common.productGemID[0])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[0]);
			} else if (productID.Equals(Common.productGemID[1])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[1]);
			} else if (productID.Equals(Common.productGemID[2])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[2]);
			} else if (productID.Equals(Common.productGemID[3])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[3]);
			}
			
			// The in-memory gem count is refreshed from storage after the save.
			Common.gemCount = dataHandler.LoadGemAmount();
			
			
			isGemPurSuccess = true;
			
		} else if (currentPurchase.Equals(Common.nitroIAB)) {
			if (productID.Equals(Common.productNitroID[0])) {
				dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + Common.productNitroCount[0]);
			} else if (productID.Equals(Common.productNitroID[1])) {
				dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + Common.productNitroCount[1]);
			} else if (productID.Equals(Common.productNitroID[2])) {
				// Product index 2 of each kind also adds a bonus of the other item:
				// productNitroPresentCount[0] rockets here, productRocketPresentCount[0] nitro
				// below. Index 3 uses the [1] entries.
				dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + Common.productNitroCount[2]);
				
				dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + Common.productNitroPresentCount[0]);
				Common.rocketCount = dataHandler.LoadRocketAmount();
			} else if (productID.Equals(Common.productNitroID[3])) {
				dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + Common.productNitroCount[3]);
				
				dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + Common.productNitroPresentCount[1]);
				Common.rocketCount = dataHandler.LoadRocketAmount();
			}
			
			Common.nitroCount = dataHandler.LoadNitroAmount();
		
		} else if (currentPurchase.Equals(Common.rocketIAB)) {
			if (productID.Equals(Common.productRocketID[0])) {
				dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + Common.productRocketCount[0]);
			} else if (productID.Equals(Common.productRocketID[1])) {
				dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + Common.productRocketCount[1]);
			} else if (productID.Equals(Common.productRocketID[2])) {
				dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + Common.productRocketCount[2]);
				
				dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + Common.productRocketPresentCount[0]);
				Common.nitroCount = dataHandler.LoadNitroAmount();
			} else if (productID.Equals(Common.productRocketID[3])) {
				dataHandler.SaveRocketAmount(dataHandler.LoadRocketAmount() + Common.productRocketCount[3]);
				
				dataHandler.SaveNitroAmount(dataHandler.LoadNitroAmount() + Common.productRocketPresentCount[1]);
				Common.nitroCount = dataHandler.LoadNitroAmount();
			}
			
			Common.rocketCount = dataHandler.LoadRocketAmount();
		}
			
		// Clears panel state and leaves only the success alert flag set. Its OK button, or the 1.5
		// s real-time timeout, resumes game time.
		currentPurchase = String.Empty;

		isPur = false;
		
		inPurOther = false;
		
		showPurchaseSuccessAlert = true;
		showWaitPurchaseAlert = false;
		showPurchaseFailedAlert = false;
	}
	
	/// <summary>
	/// No counts change. The panel closes and the failure alert's OK button resumes game time.
	/// </summary>
	public void PurchaseFailed(string str) {
		currentPurchase = String.Empty;
		
		inPurOther = false;

		isPur = false;
		
		showPurchaseSuccessAlert = false;
		showWaitPurchaseAlert = false;
		showPurchaseFailedAlert = true;
	}
}
