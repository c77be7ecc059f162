/*
 * Runs the vehicle-selection screen. Awake and Start load textures, size every GUI rectangle from
 * the screen, read the saved selection, unlock bits and per-vehicle upgrade levels, then tween
 * this object to the selected vehicle's viewpoint. OnGUI draws the whole screen on each GUI event
 * and moves between three views through isCarUpdate and isGemPurchase: browsing, the upgrade panel
 * and the gem-purchase panel. isStart and isPurchase freeze the browsing controls. Purchases start
 * through AndTrack; PurchaseSuccess, PurchaseFailed and PurchaseCancel only set flags, which OnGUI
 * then draws as alerts and clears. Upgrade levels are stored as one comma-separated string, read
 * by getCarUpdateList and written by saveCarUpdateLevel.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// The object carrying this component is what iTween moves to each entry of motoCameraPos and turns
/// to each entry of motoCameraRot, so it serves as the viewpoint that circles the vehicles.
/// </summary>
public class SelectMoto : MonoBehaviour {
	/// <summary>
	/// Assigned in the inspector. It receives the string messages "PlayMusic", "GameStart" and
	/// "CloseMusic" through SendMessage, and none of those calls checks it for null.
	/// </summary>
	public GameObject playMusic;//音乐对象
	/// <summary>
	/// Found by tag in Awake. Every change of selection hides it, tweens it onto the newly chosen
	/// vehicle, then shows it again.
	/// </summary>
	private GameObject portal;//光门
	private float x,y;//拖拽坐标
	
	/// <summary>
	/// Entry i is the unlock threshold for vehicle i+1, compared against Common.playTime / 3600.
	/// For example, vehicle 2 unlocks once playTime reaches 150 * 3600 = 540000.
	/// </summary>
	int[] miles = new int[]{50,150,200,300,400}; //设置需要总的里程

	//各皮肤图片
	public Texture2D next,nextOn;//向后
	public Texture2D prew,prewOn;//向前
	public Texture2D backBtn,backBtnOn;//返回按钮
	/// <summary>
	/// Its pixel size sets motoDescBgRect. Through that rectangle it also sets the vertical
	/// position of the whole upgrade panel in CarUpdateInit.
	/// </summary>
	public Texture2D motoDescBg;//摩托车描述背景图标

	//弹出窗相关
	private Texture2D alertOkBtn;//购买车辆确定按钮
	private Texture2D alertOkBtnOn;//购买车辆确定按钮准备
	private Texture2D alertBg;//购买车辆提示框背景

	private Texture2D selectBtn;//选择按钮
	private Texture2D selectBtnOn;//选择按钮-选中
	private Texture2D unlockBtn;//解锁按钮
	private Texture2D unlockBtnOn;//解锁按钮-选中

	/// <summary>
	/// Upgrade-panel art is loaded in CarUpdateInit, not in Awake, together with the gem-purchase
	/// art below.
	/// </summary>
	private Texture2D carUpdateBg;//增加里程背景图片
	private Texture2D carUpdateBtn;//增加里程按钮
	private Texture2D carUpdateBtnOn;//增加里程按钮-选中
	private Texture2D carUpdateGemUsedBtn;//里程兑换按钮
	private Texture2D carUpdateGemUsedBtnOn;//里程兑换按钮-选中
	private Texture2D carUpdateGemCountBg;//宝石数量背景
	private Texture2D carUpdateGemIcon;//宝石图标
	private Texture2D carUpdateCloseBtn;//关闭按钮
	private Texture2D carUpdateCloseBtnOn;//关闭按钮-选中
	private Texture2D carUpdateShowOn;//亮符号
	private Texture2D carUpdateShowOff;//暗符号

	/// <summary>
	/// The four icons are gem-pack pictures. All four icon rectangles take their size from
	/// gemPurchase1Icon.
	/// </summary>
	private Texture2D gemPurchaseBg;//宝石购买面板
	private Texture2D gemPurchaseBtn;//宝石购买按钮
	private Texture2D gemPurchasePressBtn;//宝石购买按钮-选中
	private Texture2D gemPurchase1Icon;//宝石购买图标1
	private Texture2D gemPurchase2Icon;//宝石购买图标2
	private Texture2D gemPurchase3Icon;//宝石购买图标3
	private Texture2D gemPurchase4Icon;//宝石购买图标4
	private Texture2D gemPurchaseCloseBtn;//宝石购买面板关闭按钮
	private Texture2D gemPurchaseClosePressBtn;//宝石购买面板关闭按钮-选中
	
	//各样式相关
	private GUIStyle alertBtnStyle;//购买车辆提示框确定按钮样式
	private GUIStyle motodesc;//文字样式
	private GUIStyle alertdesc;//提示文字样式

	private GUIStyle selectBtnStyle;//选择按钮样式
	private GUIStyle prewBtnStyle;//向前样式
	private GUIStyle nextBtnStyle;//向后样式
	private GUIStyle backBtnStyle;//返回按钮样式
	private GUIStyle unlockBtnStyle;//解锁按钮样式

	private GUIStyle carUpdateBtnStyle;//增加里程按钮样式
	private GUIStyle carUpdateGemUsedBtnStyle;//里程兑换按钮样式
	private GUIStyle carUpdateGemCountStyle;//当前宝石数量文字样式
	private GUIStyle carUpdateCloseBtnStyle;//增加里程面板-关闭按钮样式
	private GUIStyle carUpdateGemUsedCountStyle;//兑换所需宝石数量文字样式

	private GUIStyle gemPurchaseCloseBtnStyle;//宝石购买面板-关闭按钮样式
	private GUIStyle gemPurchaseBtnStyle;//宝石购买面板-购买按钮样式
	private GUIStyle gemPurchaseGoodsCountStyle;//宝石价格文字样式

	//皮肤按钮位置
	private Rect nextRect;//向后的按钮位置
	private Rect prewRect;//向前的按钮位置
	private Rect selectBtnRect;//选择的按钮位置
	private Rect backBtnRect;//返回按钮位置
	private Rect lockBtnRect;//锁住按钮位置
	private Rect unlockBtnRect;//解锁按钮位置
	private Rect motoDescBgRect;//摩托车描述背景图位置
	private Rect motoDescTextRect;//摩托车文字区域坐标
	private Rect alertBgRect;//购买车辆提示框背景坐标
	private Rect alertOkBtnRect;//购买车辆提示框确定按钮坐标
	private Rect alertTextRect;//购买车辆提示框文字坐标

	private Rect carUpdateBgRect;//增加里程背景图标位置
	private Rect carUpdateBtnRect;//增加里程按钮位置
	private Rect carUpdateGemUsedBtnRect;//里程兑换按钮位置
	private Rect carUpdateGemCountBgRect;//宝石数量背景区域位置
	private Rect carUpdateGemIconRect;//宝石数量图标位置
	private Rect carUpdateGemIcon2Rect;//兑换所需宝石数量图标位置
	private Rect carUpdateGemCountRect;//增加里程-当前宝石数量文字坐标
	private Rect carUpdateGemUsedCountRect;//增加里程-兑换所需宝石数量文字坐标
	private Rect carUpdateTitleRect;//增加里程按钮区域位置
	private Rect carUpdateCloseBtnRect;//增加里程-关闭按钮
	/// <summary>
	/// Five level indicators sit in one row, each one indicator-width from the next and centred on
	/// the screen. With indicator width w and centre slot x0 = (Screen.width - w) / 2, the slots
	/// are at x0-2w, x0-w, x0, x0+w and x0+2w.
	/// </summary>
	private Rect carUpdateShowRect1;
	private Rect carUpdateShowRect2;
	private Rect carUpdateShowRect3;
	private Rect carUpdateShowRect4;
	private Rect carUpdateShowRect5;

	private Rect gemPurchaseBgRect;//宝石购买-背景区域坐标
	private Rect gemPurchase1IconRect;//宝石购买-宝石1图标坐标
	private Rect gemPurchase1BtnRect;//宝石购买-宝石1按钮坐标
	private Rect gemPurchase2IconRect;//宝石购买-宝石2图标坐标
	private Rect gemPurchase2BtnRect;//宝石购买-宝石2按钮坐标
	private Rect gemPurchase3IconRect;//宝石购买-宝石3图标坐标
	private Rect gemPurchase3BtnRect;//宝石购买-宝石3按钮坐标
	private Rect gemPurchase4IconRect;//宝石购买-宝石4图标坐标
	private Rect gemPurchase4BtnRect;//宝石购买-宝石4按钮坐标
	private Rect gemPurchase1LabelRect;//宝石购买-宝石1价格坐标
	private Rect gemPurchase2LabelRect;//宝石购买-宝石2价格坐标
	private Rect gemPurchase3LabelRect;//宝石购买-宝石3价格坐标
	private Rect gemPurchase4LabelRect;//宝石购买-宝石4价格坐标
	private Rect gemPurchaseCloseBtnRect;//宝石购买-关闭按钮坐标

	//其它
	private string curPurProdId = string.Empty;//当前产品Id
	/// <summary>
	/// Scale factors from an 800x1280 layout to the real screen, set in Awake.
	/// </summary>
	private float ratioX,ratioY;//比例
	/// <summary>
	/// Set once a select button is pressed. From then on the browse block in OnGUI and the back key
	/// in Update are ignored until StartGame loads the next level.
	/// </summary>
	private bool isStart;//是否开始
	/// <summary>
	/// True while a store purchase is in progress. It switches off the whole browse block of OnGUI,
	/// including both panels, until an alert's OK button or PurchaseCancel clears it.
	/// </summary>
	public  static bool isPurchase;//是否打开购买弹出框
	/// <summary>
	/// The two panel flags are switched so that at most one panel is open: the gem panel opens by
	/// closing the upgrade panel, and closing the gem panel reopens the upgrade panel.
	/// </summary>
	private bool isCarUpdate;//是否打开增加里程车面板
	private bool isGemPurchase;//是否打开宝石购买面板
	/// <summary>
	/// Mouse positions at button-down and button-up, compared in OnGUI to detect a horizontal
	/// swipe.
	/// </summary>
	private Vector2 first, second;//相关设置及记录第一点位置和第二点位置
	private Touch touch;//定义触摸
	/// <summary>
	/// Time.time when a gem purchase failure was reported. The failure alert closes by itself 2.5
	/// seconds later.
	/// </summary>
	private float sTime;
	private bool isMoving;//是否可点击摩拖车，如果摩拖车正在移动时，屏蔽第二点击
	
	/// <summary>
	/// Alert flags are set by the purchase callbacks or by a failed network check. OnGUI draws each
	/// alert until its OK button clears the flag.
	/// </summary>
	private bool showNetWorkAlert;//是否显示网络提示
	private bool showPurchaseFailedAlert;//是否显示购买失败
	private bool showPurchaseSuccessAlert;//是否显示购买成功
	private bool showWaitPurchaseAlert;//是否显示等待购买
	/// <summary>
	/// These two are static, so they can be set and cleared from outside this instance.
	/// </summary>
	public  static bool showGemPurchaseFailedAlert;//是否显示宝石购买失败
	public  static bool showGemPurchaseSuccessAlert;//是否显示宝石购买成功

	private DataHandler dataHandler;//数据管理
	/// <summary>
	/// Index 0 to 4 into motor, motoCameraPos, motoCameraRot and carUpdateLevel. Every switch wraps
	/// around, so 4 goes to 0 and 0 goes to 4.
	/// </summary>
	private int selectMotor;//选择的摩托车
	/// <summary>
	/// Bit mask of purchased vehicles, using bit values 1, 2, 4 and 8 for vehicles 1 to 4, the same
	/// values written to ItemsAndMessages.currentCarlock.
	/// </summary>
	private int carLock;//摩托车是否锁住 
	private bool firstTime = true;//是否第一次
	/// <summary>
	/// Recomputed in OnGUI for the vehicle on screen. It decides whether the select button or the
	/// unlock button appears, and whether leaving the screen saves the selection.
	/// </summary>
	private bool isUnlocked = true;//摩托车是否解锁 

	/// <summary>
	/// Bonus text such as "+3%" shown in the description, built from the current upgrade level.
	/// </summary>
	private string currentCarUpdatePercent = string.Empty;//当前选择摩托车提速的百分数
	/// <summary>
	/// Upgrade level from 0 to 5 for each vehicle. getCarUpdateList overwrites these starting
	/// values with as many entries as the stored string holds.
	/// </summary>
	private int[] carUpdateLevel = new int[] { 1, 2, 0, 5, 4 };//摩托车的升级状态记录 
	/// <summary>
	/// Gem cost of the next upgrade for the shown vehicle. It is 0 at level 5, which hides the
	/// spend button.
	/// </summary>
	private int currentGemUpdateCount;//当前在增加里程面板的宝石数量
	private int currentCarUpdateLevel;//当前宝石的升级级别
	/// <summary>
	/// carUpdateGemUsedCount[n] is the gem cost of going from level n to level n+1. For example,
	/// level 2 costs 3 gems.
	/// </summary>
	private int[] carUpdateGemUsedCount = new int[] { 1, 2, 3, 4, 5 };//升级所需宝石级别
	/// <summary>
	/// carUpdatePercentCount[n-1] is the bonus shown at level n.
	/// </summary>
	private int[] carUpdatePercentCount = new int[] { 1, 2, 3, 4, 5 };//摩托车升级时加速的百分比
	private Font carUpdateGemCountFont;//增加里程面板-宝石数量字体
	private Font purchaseFont;//购买弹出框使用的字体	
	/// <summary>
	/// Static, and false while a purchase dialog is in progress. The unlock button is drawn only
	/// while it is true.
	/// </summary>
	public static bool notInPur = true;//是否进入购买弹窗
	
	/// <summary>
	/// Vehicle prices as display strings, filled in Start and indexed by selectMotor-1, so vehicle
	/// 1 uses price[0].
	/// </summary>
	private string[] price = new string[4];//购买车辆价格数组
	/// <summary>
	/// These three arrays are indexed by selectMotor and filled in Awake.
	/// </summary>
	private GameObject[] motor = new GameObject[5]; //摩托车数组
	private Vector3[] motoCameraPos = new Vector3[5]; //摩托车镜头位置数组
	private Vector3[] motoCameraRot = new Vector3[5]; //摩托车镜头角度数组
	/// <summary>
	/// Raises the alert text above the centre of the alert background, in reference pixels before
	/// scaling.
	/// </summary>
	private float alertTextOffset = 30f;//弹出框偏移
	/// <summary>
	/// Description font size at reference scale. Awake picks it per language and Start multiplies
	/// it by GUIConfig.scalingY.
	/// </summary>
	private int motoDescFontSize = 26;//描述文字大小
	
	
	/// <summary>
	/// 相关参数的设置
	/// </summary>
	void Awake() {		
		//初始化
		dataHandler = new DataHandler();
		
		//初始化GUI配置
		GUIConfig.GetGUIConfig();

		//设置关系比例
		ratioX = Screen.width / 800.0f;
		// Both ratios scale art made for an 800x1280 layout. On a 1080x1920 screen ratioX = 1.35
		// and ratioY = 1.5, so a 100x60 button is drawn 135x90.
		ratioY = Screen.height / 1280.0f;

		// Chinese text gets 26 and every other language gets 23. Start then scales this size into
		// motodesc.
		if(GUILanguage.sysLang.Equals(SystemLanguage.Chinese)){
			motoDescFontSize = 26;
		}else{
			motoDescFontSize = 23;
		}
		

		//初始化赋值摩托车对象
		motor[0] = GameObject.Find("BMWZ4Mdl");
		// GameObject.Find returns null when no active object has the name. Start reads
		// motor[selectMotor].transform, so every one of these five objects, including motor[0]
		// just above, must exist in the scene.
		motor[1] = GameObject.Find("FerrariMdl");
		motor[2] = GameObject.Find("LambMdl");
		motor[3] = GameObject.Find("BMWI8Mdl");
		motor[4] = GameObject.Find("TractorMdl");

		// Throws or returns null if no object carries the tag. Later code calls SetActive on the
		// result without checking it.
		portal = GameObject.FindGameObjectWithTag("PorEff");//获取光门对象

		//镜头坐标位置及角度
		motoCameraPos[0] = new Vector3(2752.669f,28.92628f,11.50749f);
		// All five viewpoints share one height and one pitch. The yaw grows by about 70 degrees
		// per index, so stepping selectMotor swings the view from one vehicle to the next around
		// the group.
		motoCameraRot[0] = new Vector3(35.38556f,102.3f,0);

		motoCameraPos[1] = new Vector3(2793.856f,28.92628f,48.31605f);
		motoCameraRot[1] = new Vector3(35.38556f,171.679f,0);

		motoCameraPos[2] = new Vector3(2842.208f,28.92628f,22.3624f);
		motoCameraRot[2] = new Vector3(35.38556f,241.2884f,0);

		motoCameraPos[3] = new Vector3(2833.895f,28.92628f,-33.55176f);
		motoCameraRot[3] = new Vector3(35.38556f,314.5542f,0);

		motoCameraPos[4] = new Vector3(2777.87f,28.92628f,-42.6045f);
		motoCameraRot[4] = new Vector3(35.38556f,387.4612f,0);

		//弹出窗相关资源
		if (alertBg == null) {
			// Resources.Load returns null for a missing path, and the "as Texture2D" cast gives
			// null for a different asset type. Start reads alertBg.height and alertOkBtn.width, so
			// these must load.
			alertBg = Resources.Load("Dashboard/alert_bg") as Texture2D;
		}
		if( alertOkBtn == null){
			alertOkBtn = Resources.Load("Dashboard/alert_btn_ok") as Texture2D;
		}
		if( alertOkBtnOn == null){
			alertOkBtnOn = Resources.Load("Dashboard/alert_btn_ok_on") as Texture2D;
		}
		if (purchaseFont == null) {
			// The path is prefixed with GUILanguage.resourcePath so that the language-specific
			// font loads. motodesc, alertdesc and gemPurchaseGoodsCountStyle all use this font.
			purchaseFont = Resources.Load( GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
		}

		if (selectBtn == null) {
			// The select and unlock buttons also come from the language folder, because their
			// images carry text.
			selectBtn = Resources.Load( GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start") as Texture2D;
		}
		if (selectBtnOn == null) {
			selectBtnOn = Resources.Load( GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start_on") as Texture2D;
		}
		if (unlockBtn == null) {
			unlockBtn = Resources.Load( GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock") as Texture2D;
		}
		if (unlockBtnOn == null) {
			unlockBtnOn = Resources.Load( GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock_on") as Texture2D;
		}
	}
	
	/// <summary>
	/// 增加里程
	/// </summary>
	private void CarUpdateInit(){
		//背景
		if (carUpdateGemCountFont == null) {
			// Called once from Start after motoDescBgRect has been set. It loads the upgrade-panel
			// and gem-panel textures and then builds their rectangles and styles. The texture
			// loads must come first, because every rectangle below reads a texture width or
			// height.
			carUpdateGemCountFont = Resources.Load("Font/fzy4jw") as Font;
		}
		if (carUpdateBg == null) {
			carUpdateBg = Resources.Load("SaveMe/saveme_bg") as Texture2D;
		}
		if (carUpdateBtn == null) {
			carUpdateBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_upgrade") as Texture2D;
		}
		if (carUpdateBtnOn == null) {
			carUpdateBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_upgrade_on") as Texture2D;
		}
		if (carUpdateGemUsedBtn == null) {
			// The spend-gems button reuses the same buy-button images as the gem-purchase panel,
			// loaded into separate fields.
			carUpdateGemUsedBtn = Resources.Load("BuyScreen/buy_btn_buy") as Texture2D;
		}
		if (carUpdateGemUsedBtnOn == null) {
			carUpdateGemUsedBtnOn = Resources.Load("BuyScreen/buy_btn_buy_on") as Texture2D;
		}
		if (carUpdateGemCountBg == null) {
			carUpdateGemCountBg = Resources.Load("SaveMe/saveme_dikuang") as Texture2D;
		}
		if (carUpdateGemIcon == null) {
			carUpdateGemIcon = Resources.Load("SaveMe/store_ico_gems") as Texture2D;
		}
		if (carUpdateCloseBtn == null) {
			carUpdateCloseBtn = Resources.Load("HomePage/homepage_btn_close") as Texture2D;
		}
		if (carUpdateCloseBtnOn == null) {
			carUpdateCloseBtnOn = Resources.Load("HomePage/homepage_btn_close_on") as Texture2D;
		}

		if (carUpdateShowOn == null) {
			carUpdateShowOn = Resources.Load("CarUpdate/upgrade_show_on") as Texture2D;
		}
		if (carUpdateShowOff == null) {
			carUpdateShowOff = Resources.Load("CarUpdate/upgrade_show_off") as Texture2D;
		}
		
		//宝石购买面板
		if (gemPurchaseBg == null) {
			// The gem-purchase panel art is loaded here as well, because the gem panel is opened
			// only from the upgrade panel.
			gemPurchaseBg = Resources.Load("BuyScreen/buy_bg") as Texture2D;
		}
		if (gemPurchaseBtn == null) {
			gemPurchaseBtn = Resources.Load("BuyScreen/buy_btn_buy") as Texture2D;
		}
		if (gemPurchasePressBtn == null) {
			gemPurchasePressBtn = Resources.Load("BuyScreen/buy_btn_buy_on") as Texture2D;
		}
		if (gemPurchaseCloseBtn == null) {
			gemPurchaseCloseBtn = Resources.Load("HomePage/homepage_btn_close") as Texture2D;
		}
		if (gemPurchaseClosePressBtn == null) {
			gemPurchaseClosePressBtn = Resources.Load("HomePage/homepage_btn_close_on") as Texture2D;
		}
		if (gemPurchase1Icon == null) {
			gemPurchase1Icon = Resources.Load("BuyScreen/buy_gem_2") as Texture2D;
		}
		if (gemPurchase2Icon == null) {
			gemPurchase2Icon = Resources.Load("BuyScreen/buy_gem_12") as Texture2D;
		}
		if (gemPurchase3Icon == null) {
			gemPurchase3Icon = Resources.Load("BuyScreen/buy_gem_30") as Texture2D;
		}
		if (gemPurchase4Icon == null) {
			gemPurchase4Icon = Resources.Load("BuyScreen/buy_gem_365") as Texture2D;
		}

		// The panel is centred horizontally. Its top sits at 1.1 times the bottom edge of the
		// description background. For example, with motoDescBgRect.y = 1280/9 ≈ 142.2 and a
		// 400-pixel-tall background at ratio 1, the bottom is at 542.2 and the panel top at about
		// 596.4.
		carUpdateBgRect = new Rect ((Screen.width - carUpdateBg.width * GUIConfig.scalingX) / 2.0f, (motoDescBgRect.y + motoDescBg.height * ratioY) * 1.1f,
		                            carUpdateBg.width * GUIConfig.scalingX, carUpdateBg.height * GUIConfig.scalingY);
		// x is one tenth of the free width, mirroring the select button at nine tenths. y is
		// Screen.height / 1.2, five sixths down the screen. On an 800-wide screen with a 200-wide
		// button that gives x = 60, while the select button sits at 540.
		carUpdateBtnRect = new Rect ((Screen.width - carUpdateBtn.width * ratioX)/10.0f * 1f, Screen.height / 1.2f, carUpdateBtn.width * ratioX, carUpdateBtn.height * ratioY);

		// Several panel parts are placed at a multiple of carUpdateBgRect.y rather than at an
		// offset from it. Here the spend button's top is 1.4 times the panel's top edge.
		carUpdateGemUsedBtnRect = new Rect ((Screen.width - carUpdateGemUsedBtn.width * GUIConfig.scalingX) / 2.0f, carUpdateBgRect.y * 1.4f,
		                                    carUpdateGemUsedBtn.width * GUIConfig.scalingX, carUpdateGemUsedBtn.height * GUIConfig.scalingY);
		// The gem-count strip is left-aligned with the panel and sits at 1.05 times the panel top.
		carUpdateGemCountBgRect = new Rect ((Screen.width - carUpdateBg.width * GUIConfig.scalingX) / 2.0f, carUpdateBgRect.y * 1.05f,
		                              carUpdateGemCountBg.width * GUIConfig.scalingX, carUpdateGemCountBg.height * GUIConfig.scalingY);
		// The icon is 15 scaled units in from the panel's left edge and centred vertically in the
		// count strip: y = strip top + (strip height - icon height) / 2.
		carUpdateGemIconRect = new Rect ((Screen.width - carUpdateBg.width * GUIConfig.scalingX) / 2.0f + 15 *GUIConfig.scalingX, 
		                                 carUpdateGemCountBgRect.y + (carUpdateGemCountBg.height * GUIConfig.scalingY - carUpdateGemIcon.height * GUIConfig.scalingY) * 0.5f, 
		                                 carUpdateGemIcon.width * GUIConfig.scalingX, carUpdateGemIcon.height * GUIConfig.scalingY);
		// The second icon sits inside the spend button, 30 scaled units from its left edge and
		// centred vertically in it.
		carUpdateGemIcon2Rect = new Rect ((Screen.width - carUpdateGemUsedBtn.width * GUIConfig.scalingX) / 2.0f + 30 *GUIConfig.scalingX, 
		                                 carUpdateGemUsedBtnRect.y + (carUpdateGemUsedBtn.height * GUIConfig.scalingY - carUpdateGemIcon.height * GUIConfig.scalingY) * 0.5f, 
		                                 carUpdateGemIcon.width * GUIConfig.scalingX, carUpdateGemIcon.height * GUIConfig.scalingY);
		// x = panel left + two thirds of the icon's x. For example, with the panel left at 100 and
		// the icon at 115, the text starts at 100 + 76.67 = 176.67.
		carUpdateGemCountRect = new Rect ((Screen.width - carUpdateBg.width * GUIConfig.scalingX) / 2.0f + carUpdateGemIconRect.x/3*2, carUpdateGemCountBgRect.y,
		                              100 * GUIConfig.scalingX, carUpdateGemCountBg.height *GUIConfig.scalingY);
		// The cost label is right-aligned by its style, 80 scaled units into the spend button, and
		// spans the button's height.
		carUpdateGemUsedCountRect = new Rect ((Screen.width - carUpdateGemUsedBtn.width * GUIConfig.scalingX) / 2.0f + 80 *GUIConfig.scalingX, carUpdateGemUsedBtnRect.y,
		                               100 * GUIConfig.scalingX, carUpdateGemUsedBtn.height *GUIConfig.scalingY);
		// Centres the close button on the panel's top-right corner: x is the panel's right edge
		// minus half the button width, and y is the panel top minus half the button height.
		carUpdateCloseBtnRect = new Rect (carUpdateBgRect.x + carUpdateBg.width * GUIConfig.scalingX - carUpdateCloseBtn.width * ratioX * 0.5f, 
		                                  carUpdateBgRect.y - carUpdateCloseBtn.height * ratioY * 0.5f, 
		                                  carUpdateCloseBtn.width * ratioX, carUpdateCloseBtn.height * ratioY);

		// The row of indicators sits at 1.25 times the panel top. The leftmost slot is two
		// indicator-widths left of the centre slot.
		carUpdateShowRect1 = new Rect ((Screen.width - carUpdateShowOn.width*GUIConfig.scalingX)/2.0f - carUpdateShowOn.width*GUIConfig.scalingX * 2, 
		                              carUpdateBgRect.y * 1.25f, 
		                              carUpdateShowOn.width*GUIConfig.scalingX,
		                              carUpdateShowOn.height*GUIConfig.scalingY);
		carUpdateShowRect2 = new Rect ((Screen.width - carUpdateShowOn.width*GUIConfig.scalingX)/2.0f - carUpdateShowOn.width*GUIConfig.scalingX, 
		                               carUpdateBgRect.y * 1.25f, 
		                               carUpdateShowOn.width*GUIConfig.scalingX,
		                               carUpdateShowOn.height*GUIConfig.scalingY);
		carUpdateShowRect3 = new Rect ((Screen.width - carUpdateShowOn.width*GUIConfig.scalingX)/2.0f, 
		                               carUpdateBgRect.y * 1.25f, 
		                               carUpdateShowOn.width*GUIConfig.scalingX,
		                               carUpdateShowOn.height*GUIConfig.scalingY);
		carUpdateShowRect4 = new Rect ((Screen.width - carUpdateShowOn.width*GUIConfig.scalingX)/2.0f + carUpdateShowOn.width*GUIConfig.scalingX, 
		                               carUpdateBgRect.y * 1.25f, 
		                               carUpdateShowOn.width*GUIConfig.scalingX,
		                               carUpdateShowOn.height*GUIConfig.scalingY);
		carUpdateShowRect5 = new Rect ((Screen.width - carUpdateShowOn.width*GUIConfig.scalingX)/2.0f + carUpdateShowOn.width*GUIConfig.scalingX * 2, 
		                               carUpdateBgRect.y * 1.25f, 
		                               carUpdateShowOn.width*GUIConfig.scalingX,
		                               carUpdateShowOn.height*GUIConfig.scalingY);

		// The gem panel is centred on the screen in both directions.
		gemPurchaseBgRect = new Rect ((Screen.width - gemPurchaseBg.width * GUIConfig.scalingX) / 2.0f, (Screen.height - gemPurchaseBg.height * GUIConfig.scalingY) * 0.5f, 
		                              gemPurchaseBg.width * GUIConfig.scalingX, gemPurchaseBg.height * GUIConfig.scalingY);
		// Icon rows sit at 26%, 38%, 50% and 62% of the screen height, at 10% of its width. The
		// buy buttons sit at 60% of the width, from 30% down in steps of 11.8%. Each price label
		// sits one point lower than its button, at 68% of the width.
		gemPurchase1IconRect = new Rect (Screen.width * 0.1f, Screen.height * 0.26f, 
		                                 gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase2IconRect = new Rect (Screen.width * 0.1f, Screen.height * 0.38f, 
		                                 gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase3IconRect = new Rect (Screen.width * 0.1f, Screen.height * 0.5f, 
		                                 gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase4IconRect = new Rect (Screen.width * 0.1f, Screen.height * 0.62f, 
		                                 gemPurchase1Icon.width * GUIConfig.scalingX, gemPurchase1Icon.height * GUIConfig.scalingY);
		gemPurchase1BtnRect = new Rect(Screen.width * 0.6f, Screen.height * 0.3f, 
		                               gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase2BtnRect = new Rect(Screen.width * 0.6f, Screen.height * 0.418f, 
		                               gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase3BtnRect = new Rect(Screen.width * 0.6f, Screen.height * 0.536f, 
		                               gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase4BtnRect = new Rect(Screen.width * 0.6f, Screen.height * 0.654f, 
		                               gemPurchaseBtn.width * GUIConfig.scalingX, gemPurchaseBtn.height * GUIConfig.scalingY);
		gemPurchase1LabelRect = new Rect(Screen.width * 0.68f, Screen.height * 0.31f, 
		                                 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		gemPurchase2LabelRect = new Rect(Screen.width * 0.68f, Screen.height * 0.428f, 
		                                 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		gemPurchase3LabelRect = new Rect(Screen.width * 0.68f, Screen.height * 0.546f, 
		                                 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		gemPurchase4LabelRect = new Rect(Screen.width * 0.68f, Screen.height * 0.664f, 
		                                 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
		// Screen.width minus the right-hand margin gives the panel's right edge, so the close
		// button is centred on the panel's top-right corner, as in the upgrade panel.
		gemPurchaseCloseBtnRect = new Rect(Screen.width - (Screen.width-gemPurchaseBg.width*GUIConfig.scalingX) * 0.5f - gemPurchaseCloseBtn.width*GUIConfig.scalingX * 0.5f, 
		                                   (Screen.height-gemPurchaseBg.height*GUIConfig.scalingX) * 0.5f - gemPurchaseCloseBtn.height*GUIConfig.scalingY * 0.5f, 
		                                   gemPurchaseCloseBtn.width*GUIConfig.scalingX, gemPurchaseCloseBtn.height*GUIConfig.scalingY);

		// Button styles get only backgrounds. Their content is string.Empty, so the image alone
		// forms the button.
		carUpdateBtnStyle = new GUIStyle();
		carUpdateBtnStyle.normal.background = carUpdateBtn;
		carUpdateBtnStyle.active.background = carUpdateBtnOn;

		carUpdateGemUsedBtnStyle = new GUIStyle();
		carUpdateGemUsedBtnStyle.normal.background = carUpdateGemUsedBtn;
		carUpdateGemUsedBtnStyle.active.background = carUpdateGemUsedBtnOn;
		carUpdateCloseBtnStyle = new GUIStyle();
		carUpdateCloseBtnStyle.normal.background = carUpdateCloseBtn;
		carUpdateCloseBtnStyle.active.background = carUpdateCloseBtnOn;

		carUpdateGemCountStyle = new GUIStyle ();
		carUpdateGemCountStyle.font = carUpdateGemCountFont;
		// The font size scales with the screen width, and the cast drops the fraction. For
		// example, 40 * 1.35 = 54.
		carUpdateGemCountStyle.fontSize = (int)(40 * GUIConfig.scalingX);
		carUpdateGemCountStyle.normal.textColor = Color.white;
		carUpdateGemCountStyle.alignment = TextAnchor.MiddleLeft;

		carUpdateGemUsedCountStyle = new GUIStyle ();
		carUpdateGemUsedCountStyle.font = carUpdateGemCountFont;
		carUpdateGemUsedCountStyle.fontSize = (int)(40 * GUIConfig.scalingX);
		carUpdateGemUsedCountStyle.normal.textColor = Color.white;
		// The cost label is right-aligned, so its number stays next to the gem icon on the right
		// of its rectangle.
		carUpdateGemUsedCountStyle.alignment = TextAnchor.MiddleRight;

		gemPurchaseCloseBtnStyle = new GUIStyle();
		gemPurchaseCloseBtnStyle.normal.background = gemPurchaseCloseBtn;
		gemPurchaseCloseBtnStyle.active.background = gemPurchaseClosePressBtn;

		gemPurchaseBtnStyle = new GUIStyle();
		gemPurchaseBtnStyle.normal.background = gemPurchaseBtn;
		gemPurchaseBtnStyle.active.background = gemPurchasePressBtn;

		gemPurchaseGoodsCountStyle = new GUIStyle ();
		gemPurchaseGoodsCountStyle.font = purchaseFont;
		gemPurchaseGoodsCountStyle.fontSize = (int)(30 * GUIConfig.scalingX);
		// The price colour is RGB (20, 226, 255), the same as alertdesc.
		gemPurchaseGoodsCountStyle.normal.textColor = new Color (20.0f / 255.0f, 226.0f / 255.0f, 255.0f / 255.0f, 1);
		gemPurchaseGoodsCountStyle.alignment = TextAnchor.MiddleCenter;
	}

	/// <summary>
	/// 开始前的初始化Init
	/// </summary>
	void Start() {			
		//获取选择车的序号及锁定车辆
		selectMotor = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString());
		// selectMotor is parsed from the stored currentMotor value just above. int.Parse throws on
		// a non-numeric string, and the value must be 0 to 4, because it indexes the viewpoint
		// arrays at the end of Start.
		carLock = dataHandler.LoadCarLock();

		//获取每辆摩托车的升级状态
		string carUpdateLevelStr = dataHandler.GetValueFromHashTable(ItemKeys.carUpdateLevel.ToString()).ToString();
		print("carUpdateLevelData1: " + carUpdateLevelStr);
		// Replaces the starting levels with the stored ones. Entries missing from the stored
		// string keep their starting values.
		getCarUpdateList(carUpdateLevelStr);
		
		//让前后方向键和确定键显示不同的材质
		
		selectBtnStyle = new GUIStyle();
		selectBtnStyle.normal.background = selectBtn;
		selectBtnStyle.active.background = selectBtnOn;

		unlockBtnStyle = new GUIStyle();
		unlockBtnStyle.normal.background = unlockBtn;
		unlockBtnStyle.active.background = unlockBtnOn;
		
		backBtnStyle = new GUIStyle();
		backBtnStyle.normal.background = backBtn;
		backBtnStyle.active.background = backBtnOn;
		
		nextBtnStyle = new GUIStyle();
		nextBtnStyle.normal.background = next;
		nextBtnStyle.active.background = nextOn;
		
		prewBtnStyle = new GUIStyle();
		prewBtnStyle.normal.background = prew;
		prewBtnStyle.active.background = prewOn;

		//设置车辆描述
		motodesc = new GUIStyle();
		motodesc.font = purchaseFont;
		motodesc.fontStyle = FontStyle.Italic;
		// The description size scales with height, unlike the panel counters, which scale with
		// width.
		motodesc.fontSize = (int)(motoDescFontSize * GUIConfig.scalingY);
		motodesc.normal.textColor = new Color(180.0f/255,1.0f,10.0f/255,1);
		
		//弹出窗相关样式
		alertBtnStyle = new GUIStyle();
		alertBtnStyle.normal.background = alertOkBtn;
		alertBtnStyle.active.background = alertOkBtnOn;
		
		alertdesc = new GUIStyle();
		alertdesc.font = purchaseFont;
		alertdesc.fontSize = (int)(36 * GUIConfig.scalingY);	
		alertdesc.normal.textColor = new Color (20.0f / 255.0f, 226.0f / 255.0f, 255.0f / 255.0f, 1);
		alertdesc.alignment = TextAnchor.MiddleCenter;
		
		// The OK button is centred horizontally, with its top three quarters of the way down the
		// alert background. For example, on a 1280-tall screen with a 400-tall background at scale
		// 1, the background starts at 440 and the button at 740.
		alertOkBtnRect = new Rect ((Screen.width - GUIConfig.scalingX * alertOkBtn.width) / 2.0f, (Screen.height - alertBg.height*GUIConfig.scalingY)/2.0f+alertBg.height*GUIConfig.scalingY * 3f/4f, 
		                           GUIConfig.scalingX * alertOkBtn.width, alertOkBtn.height * GUIConfig.scalingY);

		alertBgRect = new Rect ((Screen.width - alertBg.width * GUIConfig.scalingX) / 2.0f, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2.0f, 
		                        alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY);

		// The text area starts alertTextOffset above the background and is the same amount
		// shorter, so centred text sits above the OK button.
		alertTextRect = new Rect ((Screen.width - alertBg.width * GUIConfig.scalingX) / 2.0f, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2.0f - alertTextOffset * GUIConfig.scalingY, 
		                          alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY - alertTextOffset*GUIConfig.scalingY);

		//设置按钮位置
		nextRect = new Rect(Screen.width-next.width * ratioX, (Screen.height / 1.9f), next.width * ratioX, next.height * ratioY);
		prewRect = new Rect(0, (Screen.height / 1.9f), prew.width * ratioX, prew.height * ratioY);		
		// selectBtnRect sits at nine tenths of the free width, and unlockBtnRect is centred.
		// Vehicle 0 shows its select button in unlockBtnRect, because it has no upgrade button
		// beside it.
		selectBtnRect = new Rect((Screen.width - selectBtn.width * ratioX)/10.0f*9f, Screen.height / 1.2f, selectBtn.width * ratioX, selectBtn.height * ratioY);
		unlockBtnRect = new Rect((Screen.width - unlockBtn.width * ratioX)/2.0f, Screen.height / 1.2f, unlockBtn.width * ratioX, unlockBtn.height * ratioY);
		// The description background is centred horizontally, one ninth of the way down. The text
		// rectangle below starts at a quarter-ish of the width and slightly lower.
		motoDescBgRect = new Rect((Screen.width - motoDescBg.width * ratioX) * 0.5f, Screen.height / 9f, 
		                          motoDescBg.width * ratioX, motoDescBg.height * ratioY);

		//摩托车描述文字的坐标位置
		motoDescTextRect = new Rect((Screen.width/4.5f), Screen.height / 8.5f, 
		                                           motoDescBg.width * ratioX, motoDescBg.height * ratioY);
		
		// The back button sits at the top-left, a small margin down (height / 95).
		backBtnRect = new Rect(0, Screen.height / 95f, backBtn.width * ratioX, backBtn.height * ratioY);
		
		
		// Must follow motoDescBgRect, because the upgrade panel's position is derived from it.
		CarUpdateInit ();//初始化增加里程面板
		
		//摩托车位置移动适配
		iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
		// The viewpoint moves over 1.5 seconds and turns over 1 second, while the portal moves to
		// the vehicle in 0.1 seconds. Every selection change in this class repeats the same three
		// calls.
		iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
		iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
		
		//初始化价格
		price[0] = "￥" + Common.productsCarPrice[0];
		// Prices come from Common.productsCarPrice with a currency sign in front. Entry k is for
		// vehicle k+1.
		price[1] = "￥" + Common.productsCarPrice[1];
		price[2] = "￥" + Common.productsCarPrice[2];
		price[3] = "￥" + Common.productsCarPrice[3];		
		
	}
	/// <summary>
	/// 判断键盘按键及相关设置
	/// </summary>
	void Update() {
		//Android及WP8平台下的返回键，或F12键
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player) && Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.F12)) {
			// The key is ignored once a game start is under way. Otherwise it closes the topmost
			// layer: the gem panel goes back to the upgrade panel, the upgrade panel closes, and
			// with no panel open it leaves for scene 0. Because && binds tighter than ||, Escape
			// counts only on Android or WP8, while F12 counts on any platform.
			if (!isStart) {
				if (isGemPurchase){
					isGemPurchase = false;
					isCarUpdate = true;
				}else if (isCarUpdate){
					isCarUpdate = false;
				}else{
					// 播放主页音乐
					if (Common.isMusic) {
						playMusic.SendMessage ("PlayMusic", "homepage");
					}
					if (isUnlocked) {
						// The selection is stored only when the shown vehicle is unlocked, so
						// leaving while viewing a locked vehicle keeps the last saved choice.
						Common.currentMotor = selectMotor;
						dataHandler.saveCurrentMotor (selectMotor);
					}
					ScenesInit.initScene(0);
				}
			}
		}
	}
	/// <summary>
	/// 设置GUI的Style样式
	/// </summary>
	void OnGUI() {
		//判断startt是否为滑动状态，购买焦点，当为true进入阻断增加里程、宝石购买面板和背景墙
		if (!isStart && !isPurchase){
			//判断是否增加推进里程或宝石购买
			if (!isCarUpdate && !isGemPurchase){
				//按下第一个点
				if (Event.current.type == EventType.MouseDown) {
					// OnGUI runs several times per frame, for layout, repaint and input, so the
					// swipe logic reacts only to the matching event type. Mouse-down records the
					// start point.
					first = Event.current.mousePosition;
				}
				//松开位置设置
				if (Event.current.type == EventType.MouseUp) {
					//从左向右拖动，右滑
					second = Event.current.mousePosition;
					// A drag of more than 20 pixels to the right moves to the next vehicle, with 4
					// wrapping to 0. For example, down at x = 100 and up at x = 150 gives 50 > 20,
					// so selectMotor 4 becomes 0.
					if (second.x > first.x && Mathf.Abs(second.x - first.x) > 20.0f) {
						// The portal is hidden first and shown again after its tween starts, so it
						// does not stay on the old vehicle.
						portal.SetActive (false);
						if (selectMotor == 4) {
							selectMotor = 0;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive (true);
						} else {
							selectMotor++;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive (true);
						}
					}
					
					//从右向左拖动，左滑
					if (second.x < first.x && Mathf.Abs(second.x - first.x) > 20.0f) {
						// A drag of more than 20 pixels to the left moves to the previous vehicle,
						// with 0 wrapping to 4. A drag of 20 pixels or less changes nothing.
						portal.SetActive (false);
						if (selectMotor == 0) {
							selectMotor = 4;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive (true);
						} else {
							selectMotor--;
							iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
							iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
							iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
							portal.SetActive (true);
						}
					}		
					// Resetting the start point means a later mouse-up without a new mouse-down
					// measures from this release.
					first = second;	
				}			
				/*
				 * 在场景设置左右切换按钮，和ios的操作一样进行切换，位置进行设置而已
				 */
				if (GUI.Button(prewRect, string.Empty, prewBtnStyle)) {
					// The previous-button follows the same path as a left swipe.
					portal.SetActive(false);
					if (selectMotor == 0) {
						selectMotor = 4;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					} else {
						selectMotor--;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					}
				}	
						
				// The next-button follows the same path as a right swipe.
				if (GUI.Button(nextRect, string.Empty, nextBtnStyle)) {	
					portal.SetActive(false);
					if (selectMotor == 4) {
						selectMotor = 0;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					} else {
						selectMotor++;
						iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
						iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
						iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
						portal.SetActive(true);
					}
				}
				
				// Does what the back key in Update does with no panel open: it plays home music if
				// music is on, saves the selection if unlocked, and loads scene 0.
				if (GUI.Button(backBtnRect, string.Empty, backBtnStyle)) {
					// 播放主页音乐
					if (Common.isMusic) {
						playMusic.SendMessage ("PlayMusic", "homepage");
					}
					if (isUnlocked) {
						Common.currentMotor = selectMotor;
						dataHandler.saveCurrentMotor (selectMotor);
					}
					ScenesInit.initScene(0);
				}
			}

			//点击选择车辆后进行初始化车辆的操作
			if (isUnlocked && !isCarUpdate && !isGemPurchase) {
				//背景墙变化进行车辆相关参数的设置，加速宽度大小都是随着车辆的变化而变化
				if (selectMotor == 0) {
					// Vehicle 0 gets only a start button, drawn at the centred unlock position
					// with the select style. Only vehicles 1 to 4 get the upgrade button.
					if (GUI.Button(unlockBtnRect, string.Empty, selectBtnStyle)) {
						// isStart is set before the coroutine, so input stays frozen during
						// StartGame's 2-second wait.
						isStart = true;
						dataHandler.saveCurrentMotor (selectMotor);
						Common.currentMotor = selectMotor;
						// 关闭音乐
						if (Common.isMusic) {
							playMusic.SendMessage ("GameStart", "selectmoto");
						}
						StartCoroutine(StartGame ());
					}
				} else {
					// Vehicles 1 to 4 show the select button on the right and the upgrade button
					// on the left.
					if (GUI.Button(selectBtnRect, string.Empty, selectBtnStyle)) {
						isStart = true;
						dataHandler.saveCurrentMotor (selectMotor);
						Common.currentMotor = selectMotor;
						// 关闭音乐
						if (Common.isMusic) {
							playMusic.SendMessage ("GameStart", "selectmoto");
						}
						StartCoroutine(StartGame ());
					}
					//点击增加里程面板
					if (GUI.Button(carUpdateBtnRect, string.Empty, carUpdateBtnStyle) && !isCarUpdate && !isGemPurchase) {
						// Opens the upgrade panel. The next pass then skips the browse controls,
						// because isCarUpdate is now true.
						isCarUpdate = true;
					}
				}
			}
			//增加里程面板初始化
			currentCarUpdateLevel = carUpdateLevel [selectMotor];
			
			//点击加速按钮弹出加速界面
			if (isCarUpdate) {
				// currentCarUpdateLevel is read again from carUpdateLevel on every pass, just
				// above, so an upgrade lasts only because it is also written into the array.
				GUI.DrawTexture (carUpdateBgRect, carUpdateBg);//增加里程面板显示到主UI
				GUI.DrawTexture (carUpdateGemCountBgRect, carUpdateGemCountBg);//增加里程面板中当前宝石数量显示区域
				GUI.DrawTexture (carUpdateGemIconRect, carUpdateGemIcon);//增加里程面板的宝石图标
				// Level n lights the first n indicators and sets the cost to
				// carUpdateGemUsedCount[n]. Level 5 lights all five and sets the cost to 0. For
				// example, level 2 lights two and costs 3 gems.
				switch (currentCarUpdateLevel) {
				case 0:
					currentGemUpdateCount = carUpdateGemUsedCount[0];
					GUI.DrawTexture(carUpdateShowRect1, carUpdateShowOff);//增加里程+50%-加速
					GUI.DrawTexture(carUpdateShowRect2, carUpdateShowOff);//增加里程+100%-加速
					GUI.DrawTexture(carUpdateShowRect3, carUpdateShowOff);//增加里程+150%-加速
					GUI.DrawTexture(carUpdateShowRect4, carUpdateShowOff);//增加里程+200%-加速
					GUI.DrawTexture(carUpdateShowRect5, carUpdateShowOff);//增加里程+300%-加速
					break;
				case 1:
					currentGemUpdateCount = carUpdateGemUsedCount[1];
					GUI.DrawTexture(carUpdateShowRect1, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2, carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect3, carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect4, carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5, carUpdateShowOff);
					break;
				case 2:
					currentGemUpdateCount = carUpdateGemUsedCount[2];
					GUI.DrawTexture(carUpdateShowRect1, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3, carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect4, carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5, carUpdateShowOff);
					break;
				case 3:
					currentGemUpdateCount = carUpdateGemUsedCount[3];
					GUI.DrawTexture(carUpdateShowRect1, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect4, carUpdateShowOff);
					GUI.DrawTexture(carUpdateShowRect5, carUpdateShowOff);
					break;
				case 4:
					currentGemUpdateCount = carUpdateGemUsedCount[4];
					GUI.DrawTexture(carUpdateShowRect1, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect4, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect5, carUpdateShowOff);
					break;
				case 5:
					currentGemUpdateCount = 0;
					GUI.DrawTexture(carUpdateShowRect1, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect2, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect3, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect4, carUpdateShowOn);
					GUI.DrawTexture(carUpdateShowRect5, carUpdateShowOn);
					break;
				default:
					break;
				}
				// The count shown is paid gems plus gift gems.
				GUI.Label (carUpdateGemCountRect, (Common.gemCount + Common.giftGemCount).ToString(), carUpdateGemCountStyle);
				
				// At level 5 the cost is 0, so the spend button, its icon and its label are all
				// hidden.
				if (currentGemUpdateCount != 0) {
					if (GUI.Button(carUpdateGemUsedBtnRect, string.Empty, carUpdateGemUsedBtnStyle)) {
						// Gift gems are spent first. For example, with gift = 2, paid = 5 and cost
						// = 4, gift is below 4, so paid drops by 4 - 2 to 3 and gift becomes 0.
						// Both counters are saved separately.
						if (Common.gemCount + Common.giftGemCount >= currentGemUpdateCount) {
							if (Common.giftGemCount >= currentGemUpdateCount) {
								Common.giftGemCount -= currentGemUpdateCount;
								dataHandler.saveGiftGemAmount (Common.giftGemCount);
							} else {
								Common.gemCount -= currentGemUpdateCount - Common.giftGemCount;
								dataHandler.saveGemAmount (Common.gemCount);
								Common.giftGemCount = 0;
								dataHandler.saveGiftGemAmount (Common.giftGemCount);
							}
							// The new level goes back into the array and is saved at once as the
							// whole comma-separated list.
							currentCarUpdateLevel++;
							carUpdateLevel [selectMotor] = currentCarUpdateLevel;
							saveCarUpdateLevel ();
						} else {
							// With too few gems, the upgrade panel gives way to the gem-purchase
							// panel.
							isGemPurchase = true;
							isCarUpdate = false;
						}
					}
					GUI.DrawTexture (carUpdateGemIcon2Rect, carUpdateGemIcon);
					GUI.Label (carUpdateGemUsedCountRect, currentGemUpdateCount.ToString(), carUpdateGemUsedCountStyle);
				}
				
				// Closing the panel returns to browsing on the next pass.
				if (GUI.Button(carUpdateCloseBtnRect, string.Empty, carUpdateCloseBtnStyle)) {
					isCarUpdate = false;
				}
			}
			
			// The gem panel is drawn only while no purchase is pending. A purchase that starts
			// here sets isPurchase, which hides the panel until an alert reopens the upgrade
			// panel.
			if (isGemPurchase) {
				GUI.DrawTexture(gemPurchaseBgRect, gemPurchaseBg);
				GUI.DrawTexture(gemPurchase1IconRect, gemPurchase1Icon);
				GUI.DrawTexture(gemPurchase2IconRect, gemPurchase2Icon);
				GUI.DrawTexture(gemPurchase3IconRect, gemPurchase3Icon);
				GUI.DrawTexture(gemPurchase4IconRect, gemPurchase4Icon);
				
				// Closing goes back to the upgrade panel and sets Time.timeScale to 1.
				if (GUI.Button(gemPurchaseCloseBtnRect, string.Empty, gemPurchaseCloseBtnStyle)) {
					isGemPurchase = false;
					isCarUpdate = true;
					Time.timeScale = 1;
				}
				//宝石购买确定按钮事件
				if (GUI.Button(gemPurchase1BtnRect, string.Empty, gemPurchaseBtnStyle)) {
					// Each of the four buttons checks Dashboard.NetwokReachable first. If
					// reachable, it marks a purchase as pending and hands pack k's id, description
					// and price to AndTrack.PurchaseClick. If not, it raises the network alert.
					if (Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[0], Common.productGemDesc[0], Common.productsPrice[0], true);
					}else{
						showNetWorkAlert = true;
					}
				}
				if (GUI.Button(gemPurchase2BtnRect, string.Empty, gemPurchaseBtnStyle)) {
					if (Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[1], Common.productGemDesc[1], Common.productsPrice[1], true);
					} else {
						showNetWorkAlert = true;
					}
				}
				if (GUI.Button(gemPurchase3BtnRect, string.Empty, gemPurchaseBtnStyle)) {
					if (Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[2], Common.productGemDesc[2], Common.productsPrice[2], true);
					} else {
						showNetWorkAlert = true;
					}
				}
				if (GUI.Button(gemPurchase4BtnRect, string.Empty, gemPurchaseBtnStyle)) {
					if (Dashboard.NetwokReachable()) {
						isPurchase = true;
						notInPur = false;
						AndTrack.PurchaseClick(Common.productGemID[3], Common.productGemDesc[3], Common.productsPrice[3], true);
					} else {
						showNetWorkAlert = true;
					}
				}
				// The price labels are drawn after the buttons, so they appear on top of the
				// button images.
				GUI.Label (gemPurchase1LabelRect, "￥" + Common.productsPrice[0].ToString(), gemPurchaseGoodsCountStyle);
				GUI.Label (gemPurchase2LabelRect, "￥" + Common.productsPrice[1].ToString(), gemPurchaseGoodsCountStyle);
				GUI.Label (gemPurchase3LabelRect, "￥" + Common.productsPrice[2].ToString(), gemPurchaseGoodsCountStyle);
				GUI.Label (gemPurchase4LabelRect, "￥" + Common.productsPrice[3].ToString(), gemPurchaseGoodsCountStyle);
			}

			//判断摩托车加速级别
			if (!isGemPurchase) {
				// Converts the current level into bonus text. For example, level 3 gives "+" +
				// carUpdatePercentCount[2] + "%" = "+3%". Level 0 gives no text.
				switch (currentCarUpdateLevel)
				{
				case 0:
					currentCarUpdatePercent = string.Empty;
					break;
					case 1:
					currentCarUpdatePercent = "+" + carUpdatePercentCount[0].ToString() + "%";
					break;
					case 2:
					currentCarUpdatePercent = "+" + carUpdatePercentCount[1].ToString() + "%";
					break;
					case 3:
					currentCarUpdatePercent = "+" + carUpdatePercentCount[2].ToString() + "%";
					break;
					case 4:
					currentCarUpdatePercent = "+" + carUpdatePercentCount[3].ToString() + "%";
					break;
					case 5:
					currentCarUpdatePercent = "+" + carUpdatePercentCount[4].ToString() + "%";
					break;
					default:
					break;
				}
				//根据不同的摩托车来解锁，并显示对应的里程描述
				switch (selectMotor) {
				// Vehicle 0 is always unlocked and draws no description panel.
				case 0:
					isUnlocked = true;
					break;
				case 1:
					// Records this vehicle's lock bit. A later purchase success ORs it into
					// carLock.
					ItemsAndMessages.currentCarlock = 1;
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					// Unlocked when Common.playTime / 3600 reaches the threshold or when bit 1 of
					// carLock is set. For example, playTime 180000 gives 50.00 ≥ 50.
					if (Common.playTime / 3600.0f >= miles[0] || (carLock &1) == 1) {
						isUnlocked = true;
						// Runs only while the network is reachable and the stored isCar1Unlocked
						// flag is still false. It saves the flag and reports the unlock once
						// through AndTrack.CarsTrack: id 0 if the threshold was reached, id 1 if
						// the vehicle was bought. Boolean.Parse throws unless the stored value
						// reads as true or false.
						if (Dashboard.NetwokReachable() && !(Boolean.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar1Unlocked.ToString()).ToString()))) {
							dataHandler.SaveIsCar1Unlocked(true);
							int id = 0;
							if (Common.playTime / 3600.0f >= miles[selectMotor - 1]) {
								id = 0;
							} else if ((carLock & 1) == 1) {
								id = 1; 
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor - 1], 
							                   Common.productCarDesc[selectMotor], id);
						}
					} else {
						isUnlocked = false;
					}
					//菜单里程描述					
					if (GUILanguage.sysLang == SystemLanguage.Chinese) {
						// The description is rebuilt as one string on every pass. The three
						// layouts differ only in the number of tabs, picked by screen size.
						// Screens at least 720 wide and taller than 1200 take the first layout,
						// wider screens under 1200 tall take the second, and the rest take the
						// third.
						if (Screen.width >= 720 && Screen.height > 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[0] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "10%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[0] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[0] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[0] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "10%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[0] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[0] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[0] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "10%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[0] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[0] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
					//--------------------以上为中文，以下为英语	
					}else{
						// The non-Chinese text uses double line breaks and puts the "or" text on
						// the same line as the distance, after two tabs.
						if (Screen.width >= 720 && Screen.height >= 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[0] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "10%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[0] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[0] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[0] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "10%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[0] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[0] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[0] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "10%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[0] + "\t\t" + GUILanguage.orDesc + "\n\n" +
							           GUILanguage.purchaseDesc + " " + price[0] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
					}
					break;
				case 2:
					// The same logic as vehicle 1, with lock bit 2, threshold miles[1], flag
					// isCar2Unlocked and a 15% base bonus.
					ItemsAndMessages.currentCarlock = 2;
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					if (Common.playTime / 3600.0f >= miles[1] || (carLock &2)==2) {
						isUnlocked = true;
						if (Dashboard.NetwokReachable() && !(Boolean.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar2Unlocked.ToString()).ToString()))) {
							dataHandler.SaveIsCar2Unlocked(true);
							int id = 0;
							if (Common.playTime / 3600.0f >= miles[selectMotor - 1]) {
								id = 0;
							} else if ((carLock & 2) == 2) {
								id = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor - 1], 
							                   Common.productCarDesc[selectMotor], id);
						}
					} else {
						isUnlocked = false;
					}
					//菜单里程描述					
					if (GUILanguage.sysLang == SystemLanguage.Chinese) {
						if (Screen.width >= 720 && Screen.height > 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[1] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "15%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[1] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[1] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[1] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "15%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[1] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[1] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[1] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "15%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[1] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[1] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
						//--------------------以上为中文，以下为英语	
					}else{
						if (Screen.width >= 720 && Screen.height >= 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[1] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "15%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[1] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[1] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[1] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "15%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[1] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[1] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[1] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "15%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[1] + "\t\t" + GUILanguage.orDesc + "\n\n" +
							           GUILanguage.purchaseDesc + " " + price[1] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
					}
					break;
				case 3:
					// The same logic as vehicle 1, with lock bit 4, threshold miles[2], flag
					// isCar3Unlocked and a 20% base bonus.
					ItemsAndMessages.currentCarlock = 4;
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					if (Common.playTime / 3600.0f >= miles[2] || (carLock &4)==4) {
						isUnlocked = true;
						if (Dashboard.NetwokReachable() && !(Boolean.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar3Unlocked.ToString()).ToString()))) {
							dataHandler.SaveIsCar3Unlocked(true);
							int id = 0;
							if (Common.playTime / 3600.0f >= miles[selectMotor - 1]) {
								id = 0;
							} else if ((carLock & 4) == 4) {
								id = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor - 1], 
							                   Common.productCarDesc[selectMotor], id);
						}
					} else {
						isUnlocked = false;
					}
					//菜单里程描述					
					if (GUILanguage.sysLang == SystemLanguage.Chinese) {
						if (Screen.width >= 720 && Screen.height > 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[2] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "20%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[2] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[2] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[2] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "20%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[2] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[2] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[2] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "20%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[2] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[2] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
						//--------------------以上为中文，以下为英语	
					}else{
						if (Screen.width >= 720 && Screen.height >= 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[2] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "20%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[2] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[2] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[2] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "20%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[2] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[2] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[2] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "20%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[2] + "\t\t" + GUILanguage.orDesc + "\n\n" +
							           GUILanguage.purchaseDesc + " " + price[2] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
					}
					break;
				case 4:
					// The same logic as vehicle 1, with lock bit 8, threshold miles[3], flag
					// isCar4Unlocked and a 25% base bonus.
					ItemsAndMessages.currentCarlock = 8;
					GUI.DrawTexture(motoDescBgRect, motoDescBg);
					if (Common.playTime / 3600.0f >= miles[3] || (carLock &8)==8) {
						isUnlocked = true;
						if (Dashboard.NetwokReachable() && !(Boolean.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar4Unlocked.ToString()).ToString()))) {
							dataHandler.SaveIsCar4Unlocked(true);
							int id = 0;
							if (Common.playTime / 3600.0f >= miles[selectMotor - 1]) {
								id = 0;
							} else if ((carLock & 8) == 8) {
								id = 1;
							}
							AndTrack.CarsTrack(Common.productCarID[selectMotor - 1],
							                   Common.productCarDesc[selectMotor], id);
						}
					} else {
						isUnlocked = false;
					}
					//菜单里程描述					
					if (GUILanguage.sysLang == SystemLanguage.Chinese) {
						if (Screen.width >= 720 && Screen.height > 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[3] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "25%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[3] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[3] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[3] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "25%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[3] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[3] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[3] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "25%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n" + 
							           GUILanguage.totalMileDesc + miles[3] + "\n" + GUILanguage.orDesc + "\n" + 
							           GUILanguage.purchaseDesc + " " + price[3] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
						//--------------------以上为中文，以下为英语	
					}else{
						if (Screen.width >= 720 && Screen.height >= 1200) {
							//720X1280;1080x1920;1536X2048
							GUI.Label (motoDescTextRect, GUILanguage.carName[3] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "25%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[3] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[3] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						} else if (Screen.width > 720 && Screen.height < 1200) {
							//720X1132;1440x2452
							GUI.Label (motoDescTextRect, GUILanguage.carName[3] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "25%"  + "\t" + currentCarUpdatePercent +
							           "\n\n\t\t\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[3] + "\t\t" + GUILanguage.orDesc + "\n\n" + 
							           GUILanguage.purchaseDesc + " " + price[3] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t\t\t" +
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}else {
							//480X416&800x640			
							GUI.Label (motoDescTextRect, GUILanguage.carName[3] + "\n\n" + 
							           GUILanguage.scoreBonusDesc + "25%" + "\t" + currentCarUpdatePercent + 
							           "\n\n\t\t\t\t" + GUILanguage.unlockDesc + "\n\n" + 
							           GUILanguage.totalMileDesc + miles[3] + "\t\t" + GUILanguage.orDesc + "\n\n" +
							           GUILanguage.purchaseDesc + " " + price[3] + 
							           " " + GUILanguage.toUnlockDesc + "\n\n\t\t\t\t" + 
							           GUILanguage.currentStatusDesc + "\n\n" + GUILanguage.totalMileDesc + 
							           (Common.playTime / 3600.0f).ToString("0.00") + "\n\n" + GUILanguage.bestScoreDesc + Common.highScore,
							           motodesc);
						}
					}
					break;
				default:
					break;
				}
			}
		}
		
		//点击购买弹出对话框，确认购买框，则点击购买车辆确定按钮打开购买弹出面板
		if (!isUnlocked && notInPur && GUI.Button(unlockBtnRect, string.Empty, unlockBtnStyle)) {
			// This button sits outside the browse block. Because && short-circuits, GUI.Button is
			// called, and so drawn, only while the vehicle is locked and no purchase dialog is in
			// progress. Only cases 1 to 4 set isUnlocked to false, so selectMotor-1 below falls in
			// 0 to 3.
			if (Dashboard.NetwokReachable()) {
				isPurchase = true;
				notInPur = false;
				// Starts the vehicle purchase with the id and price at index selectMotor-1, then
				// marks a purchase as pending, which freezes the browse controls.
				AndTrack.PurchaseClick(Common.productCarID[selectMotor-1], Common.productCarDesc[selectMotor],
				                       Common.productsCarPrice[selectMotor-1]);
				// Remembers which vehicle purchase was started.
				curPurProdId = Common.productCarID[selectMotor-1];
			} else {
				showNetWorkAlert = true;
			}
		}
		
		//当网络不正常时弹出的提示--确定按钮失去点击焦点，提示框不显示了
		if (showNetWorkAlert) {
			// The network alert's OK button clears every purchase-pending flag, so the browse
			// controls and the unlock button return.
			GUI.DrawTexture(alertBgRect, alertBg);	
			GUI.Label(alertTextRect, GUILanguage.networkAlertDesc, alertdesc);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle)) {
				showNetWorkAlert = false;
				isPurchase = false;
				notInPur = true;
			}
		}		
		//当购买失败时提示购买失败显示按钮
		if (showPurchaseFailedAlert) {
			// A failed vehicle purchase shows failure and retry text. OK clears the pending flags.
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.purFailDesc + "\n\n\n" + 
			          GUILanguage.retryDesc, alertdesc);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle)) {
				isPurchase = false;
				notInPur = true;
				showPurchaseFailedAlert = false;
			}
		}
		//当购买成功时进行的相关操作，将购买的车，提示购买成功消息删除，将车辆已经购买的数据放置到数据库中
		if (showPurchaseSuccessAlert) {
			// While this alert is on screen, every pass ORs ItemsAndMessages.currentCarlock into
			// carLock and saves it. The vehicle shown when the purchase finished becomes unlocked,
			// and the next pass's switch sees the bit. The local DataHandler shadows the field of
			// the same name.
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.purSuccDesc + "\n\n\n" + GUILanguage.enjoyDesc, alertdesc);
			DataHandler dataHandler = new DataHandler();
			carLock = carLock | ItemsAndMessages.currentCarlock;
			dataHandler.SaveCarLock(carLock);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle)) {				
				isPurchase = false;
				notInPur = true;
				showPurchaseSuccessAlert = false;
			}
		}
		//购买进行等待操作，提示购买通知
		if (showWaitPurchaseAlert) {
			// The waiting alert only hides itself and leaves the pending flags as they are.
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.plsWaitDesc + "\n\n\n" + GUILanguage.purNtfDesc, alertdesc);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle)) {
				showWaitPurchaseAlert = false;
			}
		}
		//宝石购买失败操作如何处理
		if (showGemPurchaseFailedAlert) {
			// Closes on OK or by itself once 2.5 seconds have passed since PurchaseFailed set
			// sTime, then goes back to the upgrade panel.
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.purFailDesc + "\n\n\n" + GUILanguage.retryDesc, alertdesc);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle) || Time.time - sTime >= 2.5f) {
				isPurchase = false;
				notInPur = true;
				isGemPurchase = false;
				isCarUpdate = true;
				showGemPurchaseFailedAlert = false;
			}
		}
		//宝石购买成功操作如何处理
		if (showGemPurchaseSuccessAlert) {
			// On OK, returns to the upgrade panel, where the count now includes the purchased
			// gems.
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertTextRect, GUILanguage.purSuccDesc + "\n\n\n" + GUILanguage.enjoyDesc, alertdesc);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle)) {
				isPurchase = false;
				notInPur = true;
				isGemPurchase = false;
				isCarUpdate = true;
				showGemPurchaseSuccessAlert = false;
			}
		}
	}
	
	/// <summary>
	/// 启用时恢复已设置的摩托车选择
	/// </summary>
	void OnEnable() {
		//判断isSetSelectMotor是否是已经设置车辆了
		if (ItemsAndMessages.isSetSelectMotor) {
			// Another component sets the index and the flag, and the flag is cleared so the
			// handoff is used once. On the first enable this runs after Awake, which fills the
			// viewpoint arrays, and before Start, whose read of the stored index then replaces it.
			// On later re-enables the handed-off index stays.
			selectMotor = ItemsAndMessages.selectMotor;
			ItemsAndMessages.isSetSelectMotor = false;
			iTween.MoveTo(gameObject,motoCameraPos[selectMotor],1.5f);
			iTween.RotateTo(gameObject,motoCameraRot[selectMotor],1);
			iTween.MoveTo(portal, motor[selectMotor].transform.position, 0.1f);
		}
	}
		
	void OnDisable() {
	}

	/// <summary>
	/// function:购买成功之后处理的相关内容
	/// </summary>
	/// <param name="str">
	/// A <see cref="System.String"/>
	/// </param>
	void PurchaseSuccess(string str) {
		// Gem products are recognised by their membership in Common.productGemID; the array is
		// cast to IList to use Contains. The matching pack count is added to the stored gem
		// amount, and Common.gemCount is reloaded from storage. Any other id counts as a vehicle
		// purchase. That raises only the success alert, and OnGUI writes the lock bit while the
		// alert shows.
		if(((IList)Common.productGemID).Contains(str)){
			DataHandler dataHandler = new DataHandler();
			if (str.Equals(Common.productGemID[0])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[0]);
			}else if (str.Equals(Common.productGemID[1])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[1]);
			}else if (str.Equals(Common.productGemID[2])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[2]);
			}else if (str.Equals(Common.productGemID[3])) {
				dataHandler.saveGemAmount(dataHandler.LoadGemAmount() + Common.productGemCount[3]);
			}
			// Only the paid counter is refreshed. Gift gems are untouched by a purchase.
			Common.gemCount = dataHandler.LoadGemAmount();
			showGemPurchaseFailedAlert = false;		
			showGemPurchaseSuccessAlert = true;
		} else {
			// A vehicle success replaces any failure or waiting alert still showing.
			showPurchaseFailedAlert = false;
			showWaitPurchaseAlert = false;
			showPurchaseSuccessAlert = true;
		}	
	}
	
	/// <summary>
	/// 购买取消
	/// </summary>
	/// <param name="str">
	/// A <see cref="System.String"/>
	/// </param>
	void PurchaseCancel(string str) {
		// Clears both pending flags, which brings back the browse controls and the unlock button.
		// Any alert already raised stays up.
		isPurchase = false;
		notInPur = true;
	}
	
	/// <summary>
	/// 当购买宝石失败时显示购买宝石失败,如果Common.productGemID中包含有此字符说明是购买相关信息
	/// </summary>
	/// <param name="str">
	/// A <see cref="System.String"/>
	/// </param>
	void PurchaseFailed(string str) {
		// A gem failure records the time for the 2.5-second auto-close and replaces a gem success
		// alert. A vehicle failure replaces the waiting and success alerts.
		if(((IList)Common.productGemID).Contains(str)){
			sTime = Time.time;
			showGemPurchaseFailedAlert = true;
			showGemPurchaseSuccessAlert = false;
		} else {
			showPurchaseFailedAlert = true;
			showWaitPurchaseAlert = false;
			showPurchaseSuccessAlert = false;
		}	
	}

	/// <summary>
	/// 协程等待2秒关闭音乐，开始游戏
	/// </summary>
	/// <returns>
	/// A <see cref="IEnumerator"/>
	/// </returns>
	IEnumerator StartGame() {
		// WaitForSeconds counts scaled time, so the delay stretches if Time.timeScale is below 1.
		// After the wait, the music is closed, Common.gameIsStart is flipped, level 0 is loaded,
		// and ScenesInit.mode is set to 1 once the load call returns.
		yield return new WaitForSeconds(2);	
		playMusic.SendMessage ("CloseMusic");
		//游戏当前状态切换
		Common.gameIsStart = !Common.gameIsStart;
		//加载0号主场景
		Application.LoadLevel(0);
		//模式设置
		ScenesInit.mode = 1;
	}
	
	/// <summary>
	/// function：获取增加里程列表
	/// </summary>
	/// <param name="carUpdateStr">A <see cref="System.String"/></param>
	void getCarUpdateList(string carUpdateStr) {
		//上次增加里程操作记录的字符串
		string[] carUpdateLevelStr = carUpdateStr.Split(',');
		print ("carUpdateLevelDataList: " + carUpdateLevelStr);
		// The stored string is split on commas. Extra fields beyond the five levels are ignored,
		// fewer fields leave the remaining starting values in place, and int.Parse throws on an
		// empty or non-numeric field. For example, "3,0,5" gives {3, 0, 5, 5, 4}.
		for (int i = 0; i < carUpdateLevelStr.Length; i++) {
			if (i < carUpdateLevel.Length) {
				carUpdateLevel[i] = int.Parse(carUpdateLevelStr[i]);
			}
		}//for
	}
	
	/// <summary>
	/// 储存增加里程操作记录
	/// </summary>
	void saveCarUpdateLevel() {
		// Joins the five levels with commas and no trailing comma. For example, {1, 2, 0, 5, 4}
		// becomes "1,2,0,5,4", which getCarUpdateList reads back into the same array.
		string carUpdateLevelStr = string.Empty;
		for (int i = 0; i < carUpdateLevel.Length; i++) {
			if (i != carUpdateLevel.Length - 1) {
				carUpdateLevelStr += carUpdateLevel[i] + ",";
			}
			else {
				carUpdateLevelStr += carUpdateLevel[i];
			}
		}
		print ("carUpdateLevelData2: " + carUpdateLevelStr);
		// Writes the whole list each time, so any saved upgrade updates every vehicle's stored
		// level at once.
		dataHandler.SaveCarUpdateLevel(carUpdateLevelStr);
	}
}
