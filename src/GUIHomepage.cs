/*
 * Runs the game's home menu with Unity's immediate-mode GUI and also acts as the startup point
 * that copies saved progress and settings into the shared static Common values. Awake picks the
 * language and loads the saved data, and Start, on its first run, loads the textures, builds the
 * styles and screen rectangles, reads every saved value and, when the network is reachable, starts
 * background threads that fetch recommendation images and update information. The threads report
 * back through fields such as the static isRecommand flag and isUpdateScreenOn, which Update and
 * OnGUI poll on the main thread. OnGUI draws exactly one screen per call, checked in this order:
 * quit, rate, gift, update, main menu.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Threading;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GUIClass of the main HomePage
/// </summary>
public class GUIHomepage : MonoBehaviour
{
    #region texture

    private Texture2D gameLogo;
    private Texture2D mainBgPic;

    private Texture2D playBtn;
    private Texture2D playPressBtn;
    private Texture2D highScoreBtn;
    private Texture2D highScorePressBtn;
    private Texture2D selectCarBtn;
    private Texture2D selectCarPressBtn;
    private Texture2D selectRoadBtn;
    private Texture2D selectRoadPressBtn;
    private Texture2D rateusBtn;
    private Texture2D rateusPressBtn;
    private Texture2D soundOffBtn;
    private Texture2D soundOnBtn;
    private Texture2D updateBg;

    private Texture2D rateOkBtn;
    private Texture2D rateOkPressBtn;
    private Texture2D rateCancelBtn;
    private Texture2D rateCancelPressBtn;
    private Texture2D rateBg;
    private Texture2D quitBg;
    private Texture2D tryBtn;
    private Texture2D tryPressBtn;
    private Texture2D exitBtn;
    private Texture2D exitPressBtn;
    private Texture2D cancelBtn;
    private Texture2D cancelPressBtn;
    private Texture2D defaultRecommandIcon1;
    private Texture2D defaultRecommandIcon2;

    /// <summary>
    /// Two frames of the gift button; OnGUI draws giftBtn[frameCounter], and PlayLoop flips
    /// frameCounter between 0 and 1 to animate it.
    /// </summary>
    private Texture2D[] giftBtn = new Texture2D[2];
    private Texture2D giftPressBtn;
    private Texture2D giftGemIcon;
    private Texture2D giftRocketIcon;
    private Texture2D giftNitroIcon;
    private Texture2D giftScreenBg;
    private Texture2D giftCloseBtn;
    private Texture2D giftClosePressBtn;
    private Texture2D gift1Icon;
    private Texture2D gift2Icon;
    #endregion

    #region GUIStyle

    private GUIStyle playBtnStyle;
    private GUIStyle highScoreBtnStyle;
    private GUIStyle selectCarBtnStyle;
    private GUIStyle selectRoadBtnStyle;
    private GUIStyle rateusBtnStyle;
    private GUIStyle soundBtnStyle;
    private GUIStyle rateOkBtnStyle;
    private GUIStyle rateCancelBtnStyle;
    private GUIStyle tryBtnstyle;
    private GUIStyle exitBtnStyle;
    private GUIStyle cancelBtnStyle;
    private GUIStyle giftBtnStyle;
    private GUIStyle giftCloseBtnStyle;
    private GUIStyle giftCountStyle;

    private GUIStyle updateTitleStyle;
    private GUIStyle updateDescStyle;
    #endregion

    /// <summary>
    /// The one font used by the gift count labels and by the update title and description styles.
    /// </summary>
    private Font giftCountFont;
    /// <summary>
    /// the gameObject of playing Music
    /// </summary>
    public GameObject playMusic;

    #region rect

    private Rect playRect;
    private Rect highScoreRect;
    private Rect logoRect;
    private Rect rateusRect;
    private Rect soundRect;
    private Rect selectMotoRect;
    private Rect selectRoadRect;

    private Rect okRect;
    private Rect cancelRect;
    private Rect imageThumbRect;
    private Rect tryRect;
    private Rect exitRect;
    /// <summary>
    /// Cancel button of the quit screen; cancelRect, with a different spelling, is the cancel
    /// button of the rate screen.
    /// </summary>
    private Rect cannelRect;
    private Rect giftBtnRect;
    private Rect gift1Rect;
    private Rect gift2Rect;
    private Rect gift1LabelRect;
    private Rect gift2LabelRect;
    private Rect giftScreenBgRect;
    private Rect giftCloseBtnRect;
    private Rect updateBgRect;
    private Rect updateTitleRect;
    private Rect updateDescRect;
    private Rect updateTryRect;
    private Rect updateCancelRect;
    #endregion
    /// <summary>
    /// Index into giftBtn; it only takes the values 0 and 1 because PlayLoop reduces it modulo
    /// giftBtn.Length.
    /// </summary>
    private int frameCounter = 0;
    /// <summary>
    /// Set in Start and refreshed every 90 seconds in Update; Start uses it to decide whether to
    /// start the network threads, and OnGUI uses it to decide whether to show the recommendation
    /// icon on the main screen.
    /// </summary>
    private bool isReachableNetwork = true;//if the network connect is OK
    /// <summary>
    /// Starts true for each new instance, so the loading body of Start runs once per instance.
    /// </summary>
    private bool isFirst = true;//mark if it is the first load
    private DataHandler dataHandler;
    /// <summary>
    /// Toggled by the back key in Update; when true, OnGUI draws the quit screen ahead of every
    /// other screen.
    /// </summary>
    private bool isQuit = false;
    /// <summary>
    /// Loaded from disk by GetRecommandField; while either icon is null, OnGUI shows the matching
    /// built-in default icon instead.
    /// </summary>
    private Texture2D recommandIcon1;
    private Texture2D recommandIcon2;
    /// <summary>
    /// Recommendation item chosen at random in GetRecommandField; its url is opened when a loaded
    /// recommendation icon is clicked. Being static, it keeps the last pick across instances.
    /// </summary>
    private static FieldModel fieldModel;
    //Data path
    private string dataPath;
    //If finish download all right,mark
    private static bool isFinishDownloadRecommand = false;
    /// <summary>
    /// Mark that the recommand data is ready and its icons can be loaded
    /// </summary>
    public static bool isRecommand;

    private int currentVersionCode = 7;
    private static bool flurrySessionRequested = false;
	/// <summary>
	/// Runs before Start, so the language choice is made before LoadResources builds the localized
	/// resource paths. Any system language other than Chinese is switched to English. The data
	/// handler is created and its score data loaded here because Start reads values from its
	/// hashtable straight away.
	/// </summary>
	void Awake()
	{
         if (!GUILanguage.sysLang.Equals(SystemLanguage.Chinese))
		{
			GUILanguage.sysLang = SystemLanguage.English;
			GUILanguage.SwitchToEng();
		}
		
        // Base folder for the downloaded recommendation images and the root that IsInDataFolder
        // checks paths against.
        dataPath = Application.persistentDataPath;
        dataHandler = new DataHandler();
        dataHandler.LoadScoreData();
		Common.unlockScreen();
	}
	
    // 更新网络时间
    float connectNetworkTime = 0.0f;
    

    /// <summary>
    /// Loading all resources.
    /// </summary>
    void LoadResources()
	{
            // Each texture is loaded only while its field is still null, so a second call reuses
            // what was loaded before. Paths with GUILanguage.resourcePath in front pick the
            // localized image set. The rectangle section below reads the width and height of
            // several of these textures, so those assets must exist under Resources.
            if (giftCountFont == null)
            {
                giftCountFont = (Font)Resources.Load("Font/fzy4jw");
            }
            if (mainBgPic == null)
            {
                mainBgPic = (Texture2D)Resources.Load("HomePage/homepage_bg");
            }
            if (playBtn == null)
            {
                playBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_play");
            }
            if (playPressBtn == null)
            {
                playPressBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_play_on");
            }
            if (highScoreBtn == null)
            {
                highScoreBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_high");
            }
            if (highScorePressBtn == null)
            {
                highScorePressBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_high_on");
            }
            if (selectCarBtn == null)
            {
                selectCarBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_car");
            }
            if (selectCarPressBtn == null)
            {
                selectCarPressBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_car_on");
            }
            if (selectRoadBtn == null)
            {
                selectRoadBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_road");
            }
            if (selectRoadPressBtn == null)
            {
                selectRoadPressBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_road_on");
            }
            if (rateusBtn == null)
            {
                rateusBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_btn_rate");
            }
            if (rateusPressBtn == null)
            {
                rateusPressBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_btn_rate_on");
            }
            if (soundOffBtn == null)
            {
                soundOffBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_sound_off");
            }
            if (soundOnBtn == null)
            {
                soundOnBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_sound_on");
            }
            if (rateBg == null)
            {
                rateBg = (Texture2D)Resources.Load(GUILanguage.resourcePath + "RateScreen/bg_rating");
            }
            if (rateOkBtn == null)
            {
                rateOkBtn = (Texture2D)Resources.Load("RateScreen/btn_ok");
            }
            if (rateOkPressBtn == null)
            {
                rateOkPressBtn = (Texture2D)Resources.Load("RateScreen/btn_ok_on");
            }
            if (rateCancelBtn == null)
            {
                rateCancelBtn = (Texture2D)Resources.Load("RateScreen/btn_cancle");
            }
            if (rateCancelPressBtn == null)
            {
                rateCancelPressBtn = (Texture2D)Resources.Load("RateScreen/btn_cancle_on");
            }
            if (quitBg == null)
            {
                quitBg = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/bg_quit");
            }
            if (tryBtn == null)
            {
                tryBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_try");
            }
            if (tryPressBtn == null)
            {
                tryPressBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_try_on");
            }
            if (exitBtn == null)
            {
                exitBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_exit");
            }
            if (exitPressBtn == null)
            {
                exitPressBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_exit_on");
            }
            if (cancelBtn == null)
            {
                cancelBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_cancel");
            }
            if (cancelPressBtn == null)
            {
                cancelPressBtn = (Texture2D)Resources.Load(GUILanguage.resourcePath + "QuitScreen/button_cancel_on");
            }
            if (defaultRecommandIcon1 == null)
            {
                defaultRecommandIcon1 = (Texture2D)Resources.Load("QuitScreen/freecell");
            }
            if (defaultRecommandIcon2 == null)
            {
                defaultRecommandIcon2 = (Texture2D)Resources.Load("QuitScreen/freecell346x200");
            }
            if (giftBtn[0] == null)
            {
                giftBtn[0] = (Texture2D)Resources.Load("HomePage/homepage_btn_liwu");
            }
            if (giftBtn[1] == null)
            {
                giftBtn[1] = (Texture2D)Resources.Load("HomePage/homepage_btn_liwu_2");
            }
            if (giftPressBtn == null)
            {
                giftPressBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_liwu_on");
            }
            if (giftScreenBg == null)
            {
                giftScreenBg = (Texture2D)Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_jiangli_bg");
            }
            if (giftCloseBtn == null)
            {
                giftCloseBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_close");
            }
            if (giftClosePressBtn == null)
            {
                giftClosePressBtn = (Texture2D)Resources.Load("HomePage/homepage_btn_close_on");
            }
            if (giftGemIcon == null)
            {
                giftGemIcon = (Texture2D)Resources.Load("SaveMe/saveme_ico_diamond");
            }
            if (giftRocketIcon == null)
            {
                giftRocketIcon = (Texture2D)Resources.Load("HomePage/homepage_icon_daodan");
            }
            if (giftNitroIcon == null)
            {
                giftNitroIcon = (Texture2D)Resources.Load("HomePage/homepage_icon_zhutui");
            }
            if (gameLogo == null)
            {
                gameLogo = (Texture2D)Resources.Load(GUILanguage.resourcePath + "HomePage/homepage_logo");
            }

            if (updateBg == null)
            {
                updateBg = (Texture2D)Resources.Load("HomePage/update_bg");
            }


		#region GUIStyle
		// Unlike the textures, the styles are created anew on every call; each button style shows
		// its normal image when idle and its pressed image while held.
		playBtnStyle = new GUIStyle();
		playBtnStyle.normal.background = playBtn;
		playBtnStyle.active.background = playPressBtn;
			
		highScoreBtnStyle = new GUIStyle();
		highScoreBtnStyle.normal.background = highScoreBtn;
		highScoreBtnStyle.active.background = highScorePressBtn;
				
        selectCarBtnStyle = new GUIStyle();
        selectCarBtnStyle.normal.background = selectCarBtn;
        selectCarBtnStyle.active.background = selectCarPressBtn;
		
        selectRoadBtnStyle = new GUIStyle();
        selectRoadBtnStyle.normal.background = selectRoadBtn;
        selectRoadBtnStyle.active.background = selectRoadPressBtn;
		
		rateusBtnStyle = new GUIStyle();
		rateusBtnStyle.normal.background = rateusBtn;
		rateusBtnStyle.active.background = rateusPressBtn;
			
		rateOkBtnStyle = new GUIStyle();
		rateOkBtnStyle.normal.background = rateOkBtn;
		rateOkBtnStyle.active.background = rateOkPressBtn;
	
		rateCancelBtnStyle = new GUIStyle();
		rateCancelBtnStyle.normal.background = rateCancelBtn;
		rateCancelBtnStyle.active.background = rateCancelPressBtn;
		
		tryBtnstyle = new GUIStyle();
		tryBtnstyle.normal.background = tryBtn;
		tryBtnstyle.active.background = tryPressBtn;
		
		exitBtnStyle = new GUIStyle();
		exitBtnStyle.normal.background = exitBtn;
		exitBtnStyle.active.background = exitPressBtn;
		
		cancelBtnStyle = new GUIStyle();
		cancelBtnStyle.normal.background = cancelBtn;
		cancelBtnStyle.active.background = cancelPressBtn;
			        
        // No normal background is set, because OnGUI draws the animated giftBtn frame itself under
        // this button; the style only supplies the pressed image.
        giftBtnStyle = new GUIStyle();
		giftBtnStyle.active.background = giftPressBtn;
		            		
        // Its normal background is filled in by Start from the saved music setting and swapped
        // when the sound button is toggled.
        soundBtnStyle = new GUIStyle();

        giftCloseBtnStyle = new GUIStyle();
        giftCloseBtnStyle.normal.background = giftCloseBtn;
		giftCloseBtnStyle.active.background = giftClosePressBtn;
            
        giftCountStyle = new GUIStyle();
        giftCountStyle.font = giftCountFont;
        // Font sizes scale with GUIConfig.scalingX; for example, a scalingX of 1.5 turns 40 into
        // 60 and 55 into 82 after truncation.
        giftCountStyle.fontSize = (int)(40 * GUIConfig.scalingX);
        giftCountStyle.normal.textColor= Color.white;
        giftCountStyle.alignment= TextAnchor.LowerLeft;

        updateDescStyle = new GUIStyle();
        updateDescStyle.font = giftCountFont;
        updateDescStyle.fontSize = (int)(45 * GUIConfig.scalingX);
        updateDescStyle.normal.textColor= Color.white;
        updateDescStyle.alignment= TextAnchor.UpperLeft;

        updateTitleStyle = new GUIStyle();
        updateTitleStyle.font = giftCountFont;
        updateTitleStyle.fontSize = (int)(55 * GUIConfig.scalingX);
        updateTitleStyle.normal.textColor= Color.white;
        updateTitleStyle.alignment= TextAnchor.UpperCenter;
		
		

        // The layout is designed for an 800x1280 screen, and these ratios scale texture pixel
        // sizes to the real screen. For example, on a 1080x1920 screen ratioX is 1.35 and ratioY
        // is 1.5, so a 200x100 texture is drawn at 270x150.
        ratioX = (float)Screen.width / 800;
        ratioY = (float)Screen.height / 1280;
        // Shrinks the three bottom-row buttons (high score, car and road) to 90% of their scaled
        // size.
        float tmpScalingX = 0.9f;


        // The x position is a share of the space left after the button's width: 0.55 puts it
        // slightly right of center, and 0.5 (as for the logo) centers it exactly.
        playRect = new Rect((Screen.width - playBtn.width * ratioX) * 0.55f, (Screen.height) * 0.73f, playBtn.width * ratioX, playBtn.height * ratioY);
        highScoreRect = new Rect((Screen.width - playBtn.width * ratioX) * 0.52f, (Screen.height) * 0.87f, highScoreBtn.width * ratioX * tmpScalingX, highScoreBtn.height * ratioY * tmpScalingX);
        logoRect = new Rect((Screen.width - gameLogo.width * ratioX) * 0.5f, (Screen.height) * 0.12f, gameLogo.width * ratioX, gameLogo.height * ratioY);
        // The rate and sound buttons sit near the top edge (1/60 of the height), at about 60.6%
        // and 80% of the width.
        rateusRect = new Rect((Screen.width) / 1.65f, (Screen.height) / 60f, rateusBtn.width * ratioX, rateusBtn.height * ratioY);
        selectMotoRect = new Rect((Screen.width) * 0.07f, (Screen.height) * 0.87f, selectCarBtn.width * ratioX * tmpScalingX, selectCarBtn.height * ratioY * tmpScalingX);
        selectRoadRect = new Rect((Screen.width) * 0.7f, (Screen.height) * 0.87f, selectRoadBtn.width * ratioX * tmpScalingX, selectRoadBtn.height * ratioY * tmpScalingX);
        soundRect = new Rect((Screen.width) / 1.25f, (Screen.height) / 60f, soundOffBtn.width * ratioX, soundOffBtn.height * ratioY);
        // Sized from the pressed gift image, which is also the image the button style shows while
        // held.
        giftBtnRect = new Rect((Screen.width) / 1.25f, (Screen.height) * 0.32f, giftPressBtn.width * ratioX, giftPressBtn.height * ratioY);
        // Centers the gift panel by splitting the free space equally on both sides.
        giftScreenBgRect = new Rect((Screen.width - giftScreenBg.width * ratioX) * 0.5f, (Screen.height - giftScreenBg.height * ratioY) * 0.5f, giftScreenBg.width * ratioX, giftScreenBg.height * ratioY);
        // Puts the close button's center on the panel's top-right corner: right edge of the panel
        // minus half the button width, top edge minus half its height. For example, with a screen
        // 800 wide, ratio 1, a panel 600 wide and a button 80 wide, the panel spans 100 to 700 and
        // x is 660.
        giftCloseBtnRect = new Rect(Screen.width - ((Screen.width - giftScreenBg.width * ratioX) * 0.5f) - giftCloseBtn.width * ratioX * 0.5f, (Screen.height - giftScreenBg.height * ratioY) * 0.5f - giftCloseBtn.height * ratioY * 0.5f, giftCloseBtn.width * ratioX, giftCloseBtn.height * ratioY);
        // Both gift slots take their size from the gem icon, so they match in size whichever icon
        // is later shown in them.
        gift1Rect = new Rect((Screen.width - giftGemIcon.width * ratioX) * 0.3f, (Screen.height - giftGemIcon.height * ratioY) * 0.54f, giftGemIcon.width * ratioX, giftGemIcon.height * ratioY);
        gift2Rect = new Rect((Screen.width - giftGemIcon.width * ratioX) * 0.65f, (Screen.height - giftGemIcon.height * ratioY) * 0.54f, giftGemIcon.width * ratioX, giftGemIcon.height * ratioY);
        gift1LabelRect = new Rect((Screen.width) * 0.40f, (Screen.height) * 0.52f, 100 * ratioX, 50 * ratioY);
        gift2LabelRect = new Rect((Screen.width) * 0.70f, (Screen.height) * 0.52f, 100 * ratioX, 50 * ratioY);
        // The update screen's background covers the whole screen.
        updateBgRect =  new Rect(0, 0, Screen.width, Screen.height);
        updateTitleRect = new Rect(0, Screen.height * 0.2f, Screen.width, 50 * ratioY);
        updateDescRect = new Rect(Screen.width * 0.15f, Screen.height * 0.3f, 100 * ratioX, 50 * ratioY);
        // The update try and cancel buttons mirror each other: try's left edge and cancel's right
        // edge sit at the same 30% share of the free width from their screen sides. Both sit at
        // 3/5 of the height plus 3/4 of their own height.
        updateTryRect = new Rect((Screen.width - tryBtn.width * ratioX) * 0.3f, (Screen.height) * 3 / 5 + (tryBtn.height * ratioY) * 3 / 4, tryBtn.width * ratioX, ratioY * tryBtn.height);
        updateCancelRect = new Rect(Screen.width - ((Screen.width - tryBtn.width * ratioX) * 0.3f) - ratioX * cancelBtn.width, (Screen.height) * 3 / 5 + ratioY * cancelBtn.height * 3 / 4, ratioX * cancelBtn.width, ratioY * cancelBtn.height);
		
		// Quit-screen sizes are truncated to whole pixels, and the placement below uses integer
		// division on Screen.width and Screen.height, so positions round down.
		int tryWitch = (int)(ratioX * tryBtn.width);
		int tryHight = (int)(ratioY * tryBtn.height);
		int exitWitch = (int)(ratioX * exitBtn.width);
		int exitHight = (int)(ratioY * exitBtn.height);
		int cancelWitch = (int)(ratioX * cancelBtn.width);
		int cancelHight = (int)(ratioY * cancelBtn.height);
		int imageWitch = (int)(ratioX * 460);
		int imageHight = (int)(ratioY * 266);
		
		// Quit screen: try starts at 1/8 of the width, exit is centered, and cancel ends at 7/8.
		// All three share the y taken from the try button's height.
		tryRect= new Rect(Screen.width / 8, Screen.height * 3 / 5 + (tryHight * 3 / 4), tryWitch, tryHight);
		exitRect = new Rect(Screen.width / 2 - exitWitch / 2, Screen.height * 3 / 5 + (tryHight * 3 / 4), exitWitch, exitHight);
		cannelRect = new Rect(Screen.width * 7 / 8 - cancelWitch, Screen.height * 3 / 5 + (tryHight * 3 / 4), cancelWitch, cancelHight);
		// The thumbnail area is a 460x266 reference size, placed just right of 1/8 of the width
		// and centered vertically.
		imageThumbRect = new Rect(Screen.width / 8 + 6, Screen.height / 2 - imageHight / 2, imageWitch, imageHight);
			
		// The rate screen's cancel and OK buttons sit at 1/7 and 1/1.5 of the width, at about 71%
		// of the height.
		cancelRect = new Rect(Screen.width / 7, Screen.height / 1.4f, rateCancelBtn.width * ratioX, rateCancelBtn.height * ratioY);
		okRect = new Rect(Screen.width / 1.5f, Screen.height / 1.4f, rateOkBtn.width * ratioX, rateOkBtn.height * ratioY);
		#endregion
	}
    /// <summary>
    /// Set in LoadResources and zero until it runs.
    /// </summary>
    float ratioX;
    float ratioY;
    string lastTime;

    
    /// <summary>
    /// /init the settings which read from file last time
    /// </summary>
    void Start()
    {
		// LoadResources must come first, because it creates soundBtnStyle, which the music branch
		// below assigns to.
		if(isFirst)
		{	
		    LoadResources();
			
		    // WaitForSeconds runs on scaled time, so with timeScale at 0 the PlayLoop and
		    // GetRecommandField coroutines would never resume.
		    Time.timeScale = 1;
		    if (Application.internetReachability != NetworkReachability.NotReachable)
		    {
			    isReachableNetwork = true;
		    }
		    else
		    {
			    isReachableNetwork = false;
		    }
            //Obtain the value from file
            Common.nitroCount = dataHandler.LoadNitroAmount();
            Common.giftNitroCount = dataHandler.LoadGiftNitroAmount();
            Common.rocketCount = dataHandler.LoadRocketAmount();
            Common.giftRocketCount = dataHandler.LoadGiftRocketAmount();
            Common.gemCount = dataHandler.LoadGemAmount();
            Common.giftGemCount = dataHandler.LoadGiftGemAmount();
            Common.giftTime = dataHandler.LoadGiftTime();
            Common.isGiftUsed = dataHandler.LoadIsGiftUsed();
            // Runs after the gift time and the used flag have been loaded into Common.
            GiftConfig.isGift();
            // An isGiftUsed value of 1 means OnGUI will offer the gift button again, so any gift
            // amounts left from an earlier gift are set to zero, both in memory and in storage.
            if (Common.isGiftUsed == 1)
            {
                Common.giftGemCount = 0;
                dataHandler.saveGiftGemAmount(0);
                Common.giftNitroCount = 0;
                dataHandler.SaveGiftNitroAmount(0);
                Common.giftRocketCount = 0;
                dataHandler.SaveGiftRocketAmount(0);
            }
            // Hashtable values are strings converted with int.Parse, which throws if a value is
            // missing or not numeric; the same holds for the other settings parsed below.
            Common.runTime = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.runTime.ToString()).ToString());
            // The first stored user entry's score becomes Common.highScore; with an empty list,
            // highScore keeps its earlier value.
            if (((List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString())).Count > 0)
            {
                UserData data = ((List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString()))[0];
                Common.highScore = data.score;
            }
            // The rate prompt is shown only on run counts that IsRateDisplay accepts and only
            // while the stored rate status is 0. runTime is then raised and saved, so the same
            // count does not trigger it again; for example, 10 becomes 11.
            if (Common.runTime != 0 && IsRateDisplay(Common.runTime))
            {
                if (int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRate.ToString()).ToString()) == 0)
                {
                    Common.isRate = true;
                    Common.runTime = Common.runTime + 1;
                    dataHandler.saveRuntime(Common.runTime);
                }
            }
            // A stored user name is copied into Common. Without one, runTime is raised and saved
            // here as well, so on a rate run with no user it can go up by two, for example from 10
            // to 12.
            if (dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString() != null &&
                dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString().Length>0)
            {
                Common.currentUser = dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString();
            }
            else
            {
                Common.runTime = Common.runTime + 1;
                dataHandler.saveRuntime(Common.runTime);

            }
            // A stored 1 means music is on. The sound button image follows the setting either way,
            // but the music object is started or stopped only while Common.gameIsStart is false.
            if (int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isMusic.ToString()).ToString()) == 1)
            {
                Common.isMusic = true;
                soundBtnStyle.normal.background = soundOnBtn;
                if (!Common.gameIsStart)
                {
                    playMusic.SendMessage("PlayMusic", "homepage");
                }
            }
            else
            {
                Common.isMusic = false;
                soundBtnStyle.normal.background = soundOffBtn;
                if (!Common.gameIsStart)
                {
                    playMusic.SendMessage("CloseMusic");
                }
            }
            // Any stored value other than 0 turns vibration on.
            if (int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isVibrat.ToString()).ToString()) == 0)
            {
                Common.isVibrat = false;
            }
            else
            {
                Common.isVibrat = true;
            }
            // The stored value is inverted: 0 means speeds are shown in mph.
            if (int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isMph.ToString()).ToString()) == 0)
            {
                Common.isMph = true;
            }
            else
            {
                Common.isMph = false;
            }
            // Only a stored 1 turns gameVisualAngle on.
            if (int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.gameVisualAngle.ToString()).ToString()) == 1)
            {
                Common.gameVisualAngle = true;
            }
            else
            {
                Common.gameVisualAngle = false;
            }

            if (isReachableNetwork)
            {
                // RecommandModel.fieldList is static, so once it has been filled, a later start
                // skips the download. GetRecommand runs on its own thread because its web requests
                // block.
                if (Directory.Exists(dataPath))
                {
                    if (RecommandModel.fieldList.Count == 0)
                    {
                        Thread recommandThread = new Thread(new ThreadStart(this.GetRecommand));
                        recommandThread.Start();
                    }
                }
                //Judge if the update info need disPlay
                IsUpdateConfig.IsUpdateDisPlay();
                // IsUpdateDisPlay runs first, and then the stored isUpdateDisplay flag decides
                // whether GetUpdateInfo runs on a worker thread; that thread sets isUpdateScreenOn
                // when the server reports a newer version.
                if (int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isUpdateDisplay.ToString()).ToString()) == 1)
                {
                    Thread updateThread = new Thread(new ThreadStart(this.GetUpdateInfo));
                    updateThread.Start();
                }
            }
            // Copies the stored current motor, road and play time from their hashtable strings
            // into Common.
            if (dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()) != null ||
                Convert.ToInt32(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString())) != 0)
            {
                Common.currentMotor = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString());
            }
            if (dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()) != null ||
                Convert.ToInt32(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString())) != 0)
            {
                Common.gameRoad = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString());
            }
            if (dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString()) != null ||
                Convert.ToSingle(dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString())) != 0)
            {
                Common.playTime = float.Parse(dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString()).ToString());
            }
            //if the downloaded are finished ,display the icon
            if (isFinishDownloadRecommand)
            {
                // Setting this makes the next Update start GetRecommandField, which loads the
                // icons on the main thread.
                isRecommand = true;
            }

			isFirst = false;

            ItemsAndMessages.isFirstLoad = true;
		}
    }
    /// <summary>
    /// Mark if the gift screen is shown
    /// </summary>
    bool isGiftScreenOn = false;
    /// <summary>
    /// Amounts shown beside the two gift icons; they are set when the gift button is pressed.
    /// </summary>
    int gift1Count;
    int gift2Count;
    int giftArrayCounter;

    /// <summary>
    /// each time is 90 second to test the network
    /// </summary>
    void Update()
    {
        // The Android back key, or F12 on any platform, closes the topmost overlay in this order:
        // gift screen, then update screen; otherwise it toggles the quit screen. The rate screen
        // is not closed here, but the quit screen is drawn over it because OnGUI checks isQuit
        // first.
        if (((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12)))
        {
            if (isGiftScreenOn)
            {
                isGiftScreenOn = false;
            }
            else  if (isUpdateScreenOn)
            {
                isUpdateScreenOn = false;
                // Closing the update screen works like its cancel button: it saves flag 0 and
                // records the time through IsUpdateConfig.
                dataHandler.SaveIsUpdateDisplay(0);
                IsUpdateConfig.SaveUpdateDisplayTime();//save sthe download time
            }
            else  if (!isQuit)
            {
                isQuit = true;
            }
            else
            {
                isQuit = false;
            }
        }
        // connectNetworkTime starts at 0, so the first recheck happens once Time.time reaches 90
        // seconds, and after that every 90 seconds.
        if (Time.time - connectNetworkTime >= 90)
        {
            connectNetworkTime = Time.time;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                isReachableNetwork = true;
            }
            else
            {
                isReachableNetwork = false;
            }
        }
        //if webThread has finish
        if (isRecommand)
        {
            // The textures must be built on the main thread, so the worker thread only raises the
            // flag and the load starts here. The flag is cleared so each signal loads once.
            StartCoroutine(GetRecommandField());
            isRecommand = false;
        }
    }

    /// <summary>
    /// playing the gift animation
    /// </summary>
    void FixedUpdate()
    {
        // A new PlayLoop starts on every fixed step, and each one moves frameCounter forward once
        // after 0.2 seconds of scaled time.
        StartCoroutine("PlayLoop", 0.2f);
    }

	
    /// <summary>
    /// Draw the screen
    /// </summary>
    void OnGUI()
    {
        // The background is drawn with the texture-coordinate rectangle from GetBgScale, which
        // crops a little from the image's edges.
        GUI.DrawTextureWithTexCoords(new Rect(0, 0, Screen.width, Screen.height), mainBgPic, GetBgScale());
        GUI.DrawTexture(logoRect, gameLogo);
        // Behind the overlay, the main-menu buttons are drawn as plain textures rather than
        // buttons, so they do not react while the quit screen is open.
        if (isQuit)//if it press the close button
        {
            GUI.DrawTexture(playRect, playBtn);
            GUI.DrawTexture(highScoreRect, highScoreBtn);
            GUI.DrawTexture(rateusRect, rateusBtn);
            GUI.DrawTexture(selectMotoRect, selectCarBtn);
            GUI.DrawTexture(selectRoadRect, selectRoadBtn);
            GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);

            // The recommendation icon is drawn here as a button whose result is ignored, and the
            // full-screen quitBg drawn next covers it.
            if (recommandIcon1 != null)
            {
                GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, GUIStyle.none);
            }
            else
            {
                GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, GUIStyle.none);
            }
            //frame1 bg
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), quitBg);
            //try button rect
            if (GUI.Button(tryRect, string.Empty, tryBtnstyle))
            {
                // recommandIcon2 is assigned only after fieldModel has been checked for null in
                // GetRecommandField, so fieldModel is set whenever this branch opens its url.
                // Otherwise a built-in store page opens.
                if (recommandIcon2 != null)
                {
                    Application.OpenURL(fieldModel.url);
                }
                else
                {
                    Application.OpenURL("http://market.android.com/details?id=com.melrarel.games.luckyfishing.cn");
                }
            }
            //exit button rect
            if (GUI.Button(exitRect, string.Empty, exitBtnStyle))
            {
                Application.Quit();

            }
            //cancel button
            if (GUI.Button(cannelRect, string.Empty, cancelBtnStyle))
            {
                isQuit = false;
            }
            //recommand icon rect
            if (recommandIcon2 != null)
            {
                if (GUI.Button(imageThumbRect, recommandIcon2, GUIStyle.none))
                {
                    Application.OpenURL(fieldModel.url);
                }
            }
            else
            {
                if (GUI.Button(imageThumbRect, defaultRecommandIcon2, GUIStyle.none))
                {
                    Application.OpenURL("http://market.android.com/details?id=com.melrarel.games.luckyfishing.cn");
                }
            }

        }
        else if (Common.isRate)
        {
            //frame1 bg
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), rateBg);
            // OK saves rate status 1, so Start's check against 0 stops the prompt on later runs.
            // Common.isRate stays true here; in this class only the cancel button clears it.
            if (GUI.Button(okRect, string.Empty, rateOkBtnStyle))
            {
                Application.OpenURL("market://details?id=com.melrarel.games.racingcar.cn");
                dataHandler.saveRateStatus(1);
            }
            if (GUI.Button(cancelRect, string.Empty, rateCancelBtnStyle))
            {
                Common.isRate = false;
            }
        }
        else if (isGiftScreenOn)
        {
            GUI.DrawTexture(playRect, playBtn);
            GUI.DrawTexture(highScoreRect, highScoreBtn);
            GUI.DrawTexture(rateusRect, rateusBtn);
            GUI.DrawTexture(selectMotoRect, selectCarBtn);
            GUI.DrawTexture(selectRoadRect, selectRoadBtn);
            GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);
            //gift screen
            GUI.DrawTexture(giftScreenBgRect, giftScreenBg);
            // gift1Icon and gift2Icon are assigned when the gift button is pressed, just before
            // isGiftScreenOn is set.
            GUI.DrawTexture(gift1Rect, gift1Icon);
            GUI.DrawTexture(gift2Rect, gift2Icon);
            // For example, a count of 3 shows as "x 3".
            GUI.Label(gift1LabelRect, "x " + gift1Count, giftCountStyle);
            GUI.Label(gift2LabelRect, "x " + gift2Count, giftCountStyle);
            //close button
            if (GUI.Button(giftCloseBtnRect, string.Empty, giftCloseBtnStyle))
            {
                isGiftScreenOn = false;
            }
        }
        else if (isUpdateScreenOn)
        {
            GUI.DrawTexture(playRect, playBtn);
            GUI.DrawTexture(highScoreRect, highScoreBtn);
            GUI.DrawTexture(rateusRect, rateusBtn);
            GUI.DrawTexture(selectMotoRect, selectCarBtn);
            GUI.DrawTexture(selectRoadRect, selectRoadBtn);
            GUI.DrawTexture(soundRect, soundBtnStyle.normal.background);
            GUI.DrawTexture(updateBgRect, updateBg);
            // The worker thread builds dataUpdate before it sets isUpdateScreenOn, so this screen
            // only appears once dataUpdate holds the parsed values.
            GUI.Label(updateTitleRect, dataUpdate.title, updateTitleStyle);
            GUI.Label(updateDescRect, dataUpdate.desc.ToString(), updateDescStyle);
            if (GUI.Button(updateCancelRect, "", cancelBtnStyle))
            {
                isUpdateScreenOn = false;
                dataHandler.SaveIsUpdateDisplay(0);
                IsUpdateConfig.SaveUpdateDisplayTime();
            }
            // Opening the update link also closes the screen and saves the same state as cancel.
            if (GUI.Button(updateTryRect, "", tryBtnstyle))
            {
                Application.OpenURL(dataUpdate.link);
                isUpdateScreenOn = false;
                dataHandler.SaveIsUpdateDisplay(0);
                IsUpdateConfig.SaveUpdateDisplayTime();
            }
        }
        else
        {
            if (GUI.Button(playRect, string.Empty, playBtnStyle))
            {
                // Loads the scene at build index 0 in mode 1, stops the music and flips
                // Common.gameIsStart, which Start reads before it plays or stops the music.
                Application.LoadLevel(0);
                ScenesInit.mode = 1;
                playMusic.SendMessage("CloseMusic");
                Common.gameIsStart = !Common.gameIsStart;
            }
            if (GUI.Button(highScoreRect, string.Empty, highScoreBtnStyle))
            {
                // Builds "name:score," for each stored user, with a trailing comma; for example,
                // two entries give "p1:120,p2:90,". An empty list passes an empty string.
                string tmpStr = string.Empty;
                List<UserData> dataList = (List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString());
                if (dataList.Count>0)
                {
                    foreach (UserData user in dataList)
                    {
                        tmpStr += user.name + ":" + user.score + ",";
                    }
                }
                AndTrack.ShowHighScore(tmpStr);
                
            }
            if (GUI.Button(rateusRect, string.Empty, rateusBtnStyle))
            {
                Application.OpenURL("market://details?id=com.melrarel.games.racingcar.cn");
            }
            // The car and road buttons switch to their own music track, if music is on, before
            // ScenesInit.initScene opens scene 2 or 3.
            if (GUI.Button(selectMotoRect, string.Empty, selectCarBtnStyle))
            {
                if (Common.isMusic)
                {
                    playMusic.SendMessage("PlayMusic", "selectmoto");
                }
                 ScenesInit.initScene(2);
            }
            if (GUI.Button(selectRoadRect, string.Empty, selectRoadBtnStyle))
            {
                if (Common.isMusic)
                {
                    playMusic.SendMessage("PlayMusic", "selectroad");
                }
                ScenesInit.initScene(3);
            }
            if (GUI.Button(soundRect, string.Empty, soundBtnStyle))
            {
                // Saves 0 or 1 and swaps the button image to match, and only then flips
                // Common.isMusic.
                if (Common.isMusic)
                {
                    playMusic.SendMessage("CloseMusic");
                    dataHandler.saveMusicStatus(0);
                    soundBtnStyle.normal.background = soundOffBtn;
                }
                else
                {
                    playMusic.SendMessage("PlayMusic", "homepage");
                    dataHandler.saveMusicStatus(1);
                    soundBtnStyle.normal.background = soundOnBtn;
                }
                Common.isMusic = !Common.isMusic;
            }
            if (Common.isGiftUsed == 1)
            {
                // The animated frame is drawn first, and the button on top has no normal image, so
                // only its pressed image covers the frame.
                GUI.DrawTexture(giftBtnRect, giftBtn[frameCounter]);
                if (GUI.Button(giftBtnRect, string.Empty, giftBtnStyle))
                {
                    // Marks the gift as taken and saves it with a timestamp, then reads two gift
                    // styles. Element 0 is the kind and element 1 the amount; for example,
                    // {Common.giftRocket, 3} shows the rocket icon with "x 3" and saves 3 rockets.
                    // If both styles have the same kind, the second amount overwrites the first in
                    // storage and in Common.
                    Common.isGiftUsed = 0;
                    dataHandler.saveIsGiftUsed(Common.isGiftUsed);
                    GiftConfig.SaveGiftUsedTime();
                    int[] style1 = GiftConfig.GetGiftStyle1();
                    int[] style2 = GiftConfig.GetGiftStyle2();
                    switch (style1[0])
                    {
                        case Common.giftGem:
                            gift1Icon = giftGemIcon;
                            gift1Count = style1[1];
                            dataHandler.saveGiftGemAmount(style1[1]);
                            Common.giftGemCount = style1[1];
                            break;
                        case Common.giftRocket:
                            gift1Icon = giftRocketIcon;
                            gift1Count = style1[1];
                            dataHandler.SaveGiftRocketAmount(style1[1]);
                            Common.giftRocketCount = style1[1];
                            break;
                        case Common.giftNitro:
                            gift1Icon = giftNitroIcon;
                            gift1Count = style1[1];
                            dataHandler.SaveGiftNitroAmount(style1[1]);
                            Common.giftNitroCount = style1[1];
                            break;
                    }
                    switch (style2[0])
                    {
                        case Common.giftGem:
                            gift2Icon = giftGemIcon;
                            gift2Count = style2[1];
                            dataHandler.saveGiftGemAmount(style2[1]);
                            Common.giftGemCount = style2[1];
                            break;
                        case Common.giftRocket:
                            gift2Icon = giftRocketIcon;
                            gift2Count = style2[1];
                            dataHandler.SaveGiftRocketAmount(style2[1]);
                            Common.giftRocketCount = style2[1];
                            break;
                        case Common.giftNitro:
                            gift2Icon = giftNitroIcon;
                            gift2Count = style2[1];
                            dataHandler.SaveGiftNitroAmount(style2[1]);
                            Common.giftNitroCount = style2[1];
                            break;
                    }
                    isGiftScreenOn = true;
                }
            }
            // The recommendation icon is drawn at the top-left corner at its native pixel size,
            // without the ratio scaling used for the other controls.
            if (isReachableNetwork)
            {
                if (recommandIcon1 != null)
                {
                    if (GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, GUIStyle.none))
                    {
                        Application.OpenURL(fieldModel.url);
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, GUIStyle.none))
                    {
                        Application.OpenURL("http://market.android.com/details?id=com.melrarel.games.slotmachine");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Determine if the rate screen should display
    /// </summary>
    /// <param name="time">Time has run the game</param>
    /// <returns></returns>
    bool IsRateDisplay(int time)
    {
        // Returns true on run counts 10, 30, 60, 100, 150 and so on, where each gap grows by 10.
        // The value 10 is checked on its own because the loop below stops before i reaches 10. For
        // larger counts, each time i reaches the current threshold m, n goes up by one and m moves
        // forward by n*10: 10, then 30, 60, 100. Zero or negative counts return false.
        if (time == 10)
        {
            return true;
        }
        int n = 1;
        int m = 10;
        for (int i = 1; i < time; i++)
        {
            if (i % 10 == 0 && m == i)
            {
                n++;
                m = m + n * 10;
                if (time == m)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// a little animation of gift button
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
    IEnumerator PlayLoop(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Pre-increments and then reduces modulo 2, so the frame goes 0→1→0.
        frameCounter = ++frameCounter % (giftBtn.Length);


        StopCoroutine("PlayLoop");
    }

    /// <summary>
    /// Obtain Update info
    /// </summary>
    void GetUpdateInfo()
    {
        
        // Runs on a worker thread, so it touches only plain fields and never calls the Unity API.
        XmlNodeList configNodeList = null;
        try
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load("http://updates.example/update/gto_racing_google_cn_update.xml");
            // If the root element is missing, SelectSingleNode returns null and reading ChildNodes
            // throws. The catch block then leaves configNodeList null and no update screen
            // appears.
            XmlNode configNode = xmldoc.SelectSingleNode("aeconfig");
            configNodeList = configNode.ChildNodes;
        }
        catch (Exception e)
        {
            Debug.Log("Load xml error: " + e.Message);
        }
        // A new object replaces dataUpdate on every run, even after a failed load.
        dataUpdate = new DataOfUpdate();
        if (configNodeList != null && configNodeList.Count > 0)
        {
            // Every child element overwrites the same dataUpdate, so the last child's title, link
            // and description are kept, while the screen is turned on if any child's versioncode
            // is newer than Common.currentVersionCode. Regex.Unescape turns escape sequences in
            // the description, such as \n, into real characters.
            foreach (XmlElement config in configNodeList)
            {
                dataUpdate.versionCode = int.Parse(config.GetAttribute("versioncode"));
                dataUpdate.title = config.GetAttribute("title");
                dataUpdate.link = config.GetAttribute("link");
                dataUpdate.desc = Regex.Unescape(config.GetAttribute("description").ToString());
                if (dataUpdate.versionCode > Common.currentVersionCode)
                {
                    isUpdateScreenOn = true;
                }
            }
        }
    }

    //mark update display or not
    bool isUpdateScreenOn = false;
    DataOfUpdate dataUpdate;
    /// <summary>
    /// Downlaoding recommand Image and data
    /// </summary>
    void GetRecommand()
    {
        // Runs on a worker thread. Each item has two image files, name.png and name2.png, under
        // dataPath. An item is skipped if either resolved path falls outside that folder, for
        // example a name containing "../". Files already present are not downloaded again.
        RecommandHandler.ObtainRecommand();
        if (RecommandModel.fieldList.Count > 0)
        {
            foreach (FieldModel field in RecommandModel.fieldList)
            {
                string iconFile = dataPath + "/" + field.name + ".png";
                string icon2File = dataPath + "/" + field.name + "2.png";
                if (!IsInDataFolder(iconFile) || !IsInDataFolder(icon2File))
                {
                    continue;
                }
                if (!File.Exists(iconFile))
                {
                    DownLoadWebImage(field.icon, iconFile);
                }
                if (!File.Exists(icon2File))
                {
                    DownLoadWebImage(field.icon2, icon2File);
                }
            }
            // Raised once the loop ends, whether or not every download succeeded;
            // GetRecommandField checks that each file exists before loading it.
            isRecommand = true;
        }
    }

    IEnumerator GetRecommandField()
    {
        if (RecommandModel.fieldList.Count > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so any index of the list
            // can be chosen. With an empty list, the earlier static pick is kept.
            int index = UnityEngine.Random.Range(0, RecommandModel.fieldList.Count);
            fieldModel = RecommandModel.fieldList[index];
        }
        if (fieldModel != null && IsInDataFolder(dataPath + "/" + fieldModel.name + ".png") && IsInDataFolder(dataPath + "/" + fieldModel.name + "2.png"))
        {
            if (File.Exists(dataPath + "/" + fieldModel.name + ".png"))
            {
                string file = dataPath + "/" + fieldModel.name + ".png";
                // The sizes given here are only starting sizes; LoadImage resizes the texture to
                // the image file's own dimensions. The loading finishes before the trailing wait.
                recommandIcon1 = LoadLocalRGBA32Image(file, 165, 225);
            }
            if (File.Exists(dataPath + "/" + fieldModel.name + "2.png"))
            {
                string file = dataPath + "/" + fieldModel.name + "2.png";
                recommandIcon2 = LoadLocalRGBA32Image(file, 346, 200);
            }
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Use file to build a Texture2D
    /// </summary>
    /// <param name="file">image file</param>
    /// <param name="width"></param>
    /// <param name="hight"></param>
    /// <returns></returns>
    Texture2D LoadLocalRGBA32Image(string file, int width, int hight)
    {
        // Any read or decode exception is printed, and null is returned; the caller then stores
        // null, and OnGUI falls back to the default icon.
        try
        {
            byte[] tmpDownloadImageData = File.ReadAllBytes(file);
            Texture2D tmpDownloadImageTexture2D = new Texture2D(width, hight, TextureFormat.RGBA32, false);
            tmpDownloadImageTexture2D.LoadImage(tmpDownloadImageData);
            return tmpDownloadImageTexture2D;
        }
        catch (Exception ex)
        {
            print(ex.ToString());
            return null;
        }
    }

    //check that a file path stays inside the data folder
    private bool IsInDataFolder(string file)
    {
        try
        {
            // GetFullPath resolves ".." segments before the prefix test. Adding a separator to the
            // base stops a neighbouring folder whose name only starts with the data folder's name
            // from matching. The ordinal comparison is case-sensitive, and any path exception
            // counts as outside.
            string baseDir = Path.GetFullPath(dataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(file).StartsWith(baseDir, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    //save the image file
    void DownLoadWebImage(string Url, string Path)
    {
        // The response is copied in 1024-byte chunks until Read returns 0; that last call writes
        // zero bytes. FileMode.Create replaces any file already at the path.
        WebRequest webreq = WebRequest.Create(Url);
        WebResponse webres = null;
        Stream stream = null;
        FileStream fs = null;
        try
        {
            webres = webreq.GetResponse();
            stream = webres.GetResponseStream();
            fs = File.Open(Path, FileMode.Create);
            byte[] buffer = new byte[1024];
            int size = 1;
            while (size > 0)
            {
                size = stream.Read(buffer, 0, 1024);
                fs.Write(buffer, 0, size);
            }
        }
        catch (Exception ex)
        {
            print(ex.ToString());
            //a part of an image is not kept: the next start downloads it again
            if (fs != null)
            {
                fs.Close();
                File.Delete(Path);
            }
        }
        finally
        {
            // Runs after the catch block as well, so the file stream may be closed a second time,
            // after the partial file has been deleted there.
            if (fs != null) fs.Close();
            if (stream != null) stream.Close();
            if (webres != null) webres.Close();
        }
        webreq = null;
        webres = null;
    }

    //Get the Interval time between last time and now;
    int IntervalTime(string last)
    {
        // Whole days since the parsed time, truncated, so 2.9 days gives 2. A time string that
        // cannot be parsed gives 3.
        try
        {
            TimeSpan span = DateTime.Now - DateTime.Parse(last);
            return (int)span.TotalDays;
        }
        catch
        {
            return 3;
        }
    }

    ///รับขนาดรูปสำหรับเครื่องที่ ratio ต่างจาก ratio ของรูป
    ///เช่น ratio รูป 4:3 จะทำให้เหมือน 16:9
    Rect GetBgScale()
    {
        // Texture coordinates run from 0 to 1: this skips the left 4% of the image, leaves 1% on
        // the right and 1% at the top, and keeps the bottom edge.
        return new Rect(0.04f, 0.0f, 0.95f, 0.99f);
    }

    #region  message from message center

    /// <summary>
    /// Only the string "updateData" has an effect. It resets scores, selections, user, run and play
    /// counters and options in Common, but saves only the road, motor and user. Music state is left
    /// unchanged.
    /// </summary>
    public void Message(string str)
    {
        if (str.Equals("updateData"))
        {
            Common.highScore = 0;
            Common.currentMotor = 0;
            Common.gameRoad = 0;
            dataHandler.saveCurrentRoad(0);
            dataHandler.saveCurrentMotor(0);
            Common.currentUser = string.Empty;
            dataHandler.saveCurrentUser(string.Empty);
            Common.runTime = 0;
            Common.playTime = 0;
            Common.isVibrat = true;
            Common.isMph = true;
            Common.lastRunTime = string.Empty;
        }
    }
    #endregion
}
