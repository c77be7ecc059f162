/*
 * Drives the gameplay camera on its GameObject and draws the in-run overlays with Unity's
 * immediate-mode GUI. Start loads textures and fonts, lays out screen-scaled rects, builds
 * bitmasks of unlocked cars and roads, spawns the vehicle through CreateMoto and sets up one of
 * two camera views. Update handles the back key, blends the camera toward or away from nitro
 * settings in state 1, and in state 4 shakes the camera after a crash before moving into save-me
 * or gem-shortage handling. LateUpdate then keeps the camera a fixed gap behind
 * Car.currentPostion. OnGUI draws the pause menu, game-over panel, save-me countdown and gem
 * purchase flow, switching between them through the static flags isPause, isSaveMe, isGameOver and
 * isGemNotEnough, which Update also checks before moving the camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CameraScript : MonoBehaviour
{
    bool showPic1 = false;
    public GameObject playMusic;
    /// <summary>
    /// When this flag is true, the game-over menu and replay buttons clear it instead of
    /// incrementing ItemsAndMessages.gameOverCnt.
    /// </summary>
    private bool fromCls;
    /// <summary>
    /// Set by the game-over replay button; the back key clears it and fromMenu whenever the game is
    /// not over.
    /// </summary>
    private bool fromRpl;
    private bool fromMenu;

    private Texture2D pauseBg;
    private Texture2D title;
    private Texture2D replayBtn;
    private Texture2D replayPressBtn;
    private Texture2D resumeBtn;
    private Texture2D resumePressBtn;
    private Texture2D menuBtn;
    private Texture2D menuPressBtn;
    private Texture2D soundOffBtn;
    private Texture2D soundOnBtn;
    private Texture2D vibrationOffBtn;
    private Texture2D vibrationOnBtn;
    private Texture2D visualAngleOffBtn;
    private Texture2D visualAngleOnBtn;

    private Texture2D gameOverBg;
    private Texture2D gameOverTitleBg;
    private Texture2D submitBtn;
    private Texture2D submitPressBtn;
    private Texture2D gameOverNewRecordBg;
    private Texture2D gameOverNameBg;
    private Texture2D alertBg;

    private Texture2D saveme_backwards_bg;
    private Texture2D saveme_backwards_mask;
    private Texture2D saveme_bg_mask;
    private Texture2D saveme_ico_diamond;
    private Texture2D saveme_title_bg;
    private Texture2D saveme_smallico_diamond;
    private Texture2D saveme_gemcount_bg;
    private Texture2D saveme_bg_down;

    /// <summary>
    /// Skybox textures that CreateMoto assigns to the child Skybox material's "_FrontTex" slot,
    /// picked by Common.gameRoad.
    /// </summary>
    private Texture skybox1;
    private Texture skybox2;
    private Texture skybox3;

    //推荐界面
    private Texture2D rcmdBg;
    private Texture2D rcmdPic0;
    private Texture2D rcmdPic1;
    private Texture2D rcmdBuyBtn;
    private Texture2D rcmdBuyBtnOn;
    private Texture2D rcmdClsBtn;
    private Texture2D rcmdClsBtnOn;

    /// <summary>
    /// Recommendation art, four car images and three road images; the size of carTxtr[0] also sizes
    /// rcmdPicRect for all of them.
    /// </summary>
    private Texture2D[] carTxtr = new Texture2D[4];
    private Texture2D[] rdTxtr = new Texture2D[3];
    
    /// <summary>
    /// Pixels the alert text rect is raised above the alert background and removed from its height,
    /// scaled by GUIConfig.scalingY; at scalingY 1.5 the text sits 45 px higher and is 45 px
    /// shorter.
    /// </summary>
    const float alertTextOffset = 30;

    /// <summary>
    /// Camera mode read by Update: 1 follows the car with nitro blending, 2 and 3 are set by
    /// IntoHole and OutHole and have no per-frame work, 4 is the crash shake that leads into
    /// save-me.
    /// </summary>
    public static int cameraStatus = 1;

    private bool showPic0 = true;
    private bool gameOverRcmdNotSet = true;
    private bool showCarRcmd = false;
    private bool showRdRcmd = false;

    private Rect rcmdBgRect;
    private Rect rcmdPicRect;
    private Rect rcmdBuyBtnRect;
    private Rect rcmdClsRect;

    private Rect alertBgRect;
    private Rect alertTextRect;

    private Rect titleRect;
    private Rect replayRect;
    private Rect resumeRect;
    private Rect menuRect;
    private Rect soundRect;
    private Rect vibrationRect;
    private Rect visualAngleRect;

    private Rect gameoverBgRect;
    private Rect gameoverTitleBgRect;
    private Rect gameoverNewBgRect;
    private Rect menuRect2;
    private Rect replayRect2;
    private Rect playerNameRect;
    private Rect scoreRect;
    private Rect hightScoreRect;
    private Rect totalMilesRect;

    private Rect saveme_bgRect;
    private Rect saveme_title_bgRect;
    private Rect saveme_bg_downRect;
    private Rect diamondRect;
    private Rect smalldiamondRect;
    private Rect gemcountbgRect;
    private Rect gemcountRect;
    private Rect textRect;

    private Rect backward_bgRect;
    private Rect backward_bgRect2;

    private Rect useBtnRect;
    private Rect quicklyBtnRect;
    private Rect useBtnRect2;
    private Rect black_bgRect;

    private Rect submitRect; 

    private GUIStyle replayBtnStyle;
    private GUIStyle resumeBtnStyle;
    private GUIStyle menuBtnStyle;
    private GUIStyle soundBtnStyle;
    private GUIStyle vibrationBtnStyle;
    private GUIStyle visualAngleBtnStyle;
    private GUIStyle submitBtnStyle;
    private GUIStyle gameOverNameBgStyle;
    private GUIStyle gemCountStyle;
    private GUIStyle textStyle;
    private GUIStyle scoreStyle;
    private GUIStyle highScoreStyle;
    private GUIStyle rcmdBuyStyle;
    private GUIStyle rcmdClsStyle;
    private GUIStyle alertdesc;

    private Font gameOverNameFont;
    private Font gemCountFont;
    private Font scoreFont;
    private Font highScoreFont;

    public static int gameLevel;

    private Quaternion outHoleRotation = new Quaternion(-0.4f, 0, 0, -0.9f);
    private Quaternion inHoleRotation = new Quaternion(-0.3f, 0, 0, -1);

    /// <summary>
    /// Current camera y in follow mode; Update lerps it each frame and SaveMeMethod reuses it when
    /// it puts the camera back after a revive.
    /// </summary>
    float cameraHeight;
    float cameraHeightIntoHole;
    /// <summary>
    /// Distance kept behind the car along z by LateUpdate; it is lerped between 3 and 4.5 (high
    /// view) or 3.5 and 4.5 (low view) as nitro turns on and off.
    /// </summary>
    public static float cameraMotoDistance;
    /// <summary>
    /// Time.time stamp written by IntoHole, OutHole and MotoCrash; state 4 measures its one-second
    /// shake from it, and state 1 uses it in the per-frame lerp step.
    /// </summary>
    float changeStartTime;
    /// <summary>
    /// Camera position captured at the crash, not the car's; state 4 shakes around it, and
    /// SaveMeMethod respawns the vehicle at its z.
    /// </summary>
    public static Vector3 crashPostion;

    //gameover
    private bool isSubmit = true;
    public static bool hsLogged = false;

    /// <summary>
    /// Starts as the default name, is replaced in Start by a non-empty Common.currentUser, and is
    /// edited through the game-over text field.
    /// </summary>
    private string playerName = Common.defaultName;
    private Boolean timeSet = true;

    /// <summary>
    /// Exactly one of these two flags is true once state 1 has run; switching nitro on or off flips
    /// them and zeroes the new lerp parameter, so each blend restarts from t = 0.
    /// </summary>
    private Boolean intervalNitroSet = false;
    private Boolean intervalNormalSet = false;

    /// <summary>
    /// Start sets this to false so that the first game-over OnGUI call computes totalMiles once and
    /// then sets it back to true.
    /// </summary>
    private bool isPlayTime = true;
    
    public static bool isPause;
    /// <summary>
    /// Lerp parameters for the nitro and normal blends; Mathf.Lerp clamps them to 0..1, so once
    /// they pass 1 the camera holds the end values.
    /// </summary>
    private float timeIntervalNitro;
    private float timeIntervalNormal;
    public GameObject[] motor;
    private float totalMiles;
    public static bool isGameOver;
    private bool isNewRecord;
    private bool isGameoverRcmdCar;
    private bool isGameoverRcmdRd;
    private float rePlayCount = 0.0f;
    /// <summary>
    /// The vehicle instance created by CreateMoto; SaveMeMethod destroys it before spawning a
    /// replacement.
    /// </summary>
    public static GameObject moto;
    private DataHandler dataHandler;

    private bool showRandom = true;

    /// <summary>
    /// Bitmasks of unlocked items, bit i for car or road i+1; with cars 1 and 3 unlocked, carBgt is
    /// 1 | 4 = 5.
    /// </summary>
    private int carBgt;
    private int rdBgt;
    /// <summary>
    /// Gems needed for the next revive: 1 at first, then 2 to the power of revives used, capped at
    /// 8, so 1, 2, 4, 8, 8.
    /// </summary>
    private int usedGemCount = 1;
    /// <summary>
    /// Number of steps in the save-me countdown bar; Start divides the bar width by it to get
    /// offset, the width added per step.
    /// </summary>
    private float count = 5;

    //save me
    public static bool isSaveMe;

    /// <summary>
    /// Static, so it counts replays across scene reloads and drives the ad schedule in the replay
    /// button.
    /// </summary>
    private static int replayCnt;
    private int useBtnClick = 0;
    /// <summary>
    /// Guards Start's setup so it runs only once per component instance.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Time.time of the last countdown step; it is not reset when save-me begins, so the first step
    /// after a long run happens on the first drawn frame.
    /// </summary>
    private float gameTime = 0.0f;
    private float offset;
    private float canUseTime;

    bool ItemsAndMessagesStatus = false;

    int showIdx;
    float stTime;
    /// <summary>
    /// Latched to true the first time a networked new record beats both the stored high score and
    /// Common.scoreLevel[0].
    /// </summary>
    private bool isGameOverFlurrySend;

    /// <summary>
    /// Set when a crash finishes and there aren't enough gems to revive; it stops Update's camera
    /// work and lets OnGUI start a gem purchase.
    /// </summary>
    private bool isGemNotEnough;
    
    /// <summary>
    /// Indexes of cars and roads not yet bought, appended by ShowGameOverRecommendCar and
    /// ShowGameOverRecommendRoad.
    /// </summary>
    private List<int> willShowCarRcmd = new List<int>();
    private List<int> willShowRdRcmd = new List<int>();
    /// <summary>
    /// Loads each texture and font only while its field is null, so repeat calls keep existing
    /// assets, then recomputes every rect and style. Rect sizes multiply texture pixel sizes by
    /// GUIConfig.scalingX and scalingY, so GUIConfig.GetGUIConfig must run first, as Start does.
    /// Several textures are dereferenced for their size below, so a missing resource at those paths
    /// throws a NullReferenceException here.
    /// </summary>
    void LoadResourecs()
    {
        if (gameOverNameFont == null)
        {
            // Paths prefixed with GUILanguage.resourcePath are looked up under that prefix; the
            // others use fixed paths.
            gameOverNameFont = Resources.Load(GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
        }
        if (gemCountFont == null)
        {
            gemCountFont = Resources.Load("Font/fzy4jw") as Font;
        }
        if (scoreFont == null)
        {
            scoreFont = Resources.Load("Font/DS-DIGIT-SCORE") as Font;
        }
        if (highScoreFont == null)
        {
            highScoreFont = Resources.Load("Font/DS-DIGIT") as Font;
        }
        if (carTxtr[0] == null)
        {
            carTxtr[0] = Resources.Load("GameOverRcmdt/car_1") as Texture2D;
        }
        if (carTxtr[1] == null)
        {
            carTxtr[1] = Resources.Load("GameOverRcmdt/car_2") as Texture2D;
        }
        if (carTxtr[2] == null)
        {
            carTxtr[2] = Resources.Load("GameOverRcmdt/car_3") as Texture2D;
        }
        if (carTxtr[3] == null)
        {
            carTxtr[3] = Resources.Load("GameOverRcmdt/car_4") as Texture2D;
        }
        if (rdTxtr[0] == null)
        {
            rdTxtr[0] = Resources.Load("GameOverRcmdt/scene_1") as Texture2D;
        }
        if (rdTxtr[1] == null)
        {
            rdTxtr[1] = Resources.Load("GameOverRcmdt/scene_2") as Texture2D;
        }
        if (rdTxtr[2] == null)
        {
            rdTxtr[2] = Resources.Load("GameOverRcmdt/scene_3") as Texture2D;
        }
        if (rcmdPic0 == null)
        {
            rcmdPic0 = Resources.Load("GameOverRcmdt/star_1") as Texture2D;
        }
        if (rcmdPic1 == null)
        {
            rcmdPic1 = Resources.Load("GameOverRcmdt/star_2") as Texture2D;
        }
        if (rcmdBg == null)
        {
            rcmdBg = Resources.Load("GameOverRcmdt/bg") as Texture2D;
        }
        if (rcmdBuyBtn == null)
        {
            rcmdBuyBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock") as Texture2D;
        }
        if (rcmdBuyBtnOn == null)
        {
            rcmdBuyBtnOn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock_on") as Texture2D;
        }
        if (rcmdClsBtn == null)
        {
            rcmdClsBtn = Resources.Load("HomePage/homepage_btn_close") as Texture2D;
        }
        if (rcmdClsBtnOn == null)
        {
            rcmdClsBtnOn = Resources.Load("HomePage/homepage_btn_close_on") as Texture2D;
        }
        if (alertBg == null)
        {
            alertBg = Resources.Load("Dashboard/alert_bg") as Texture2D;
        }
        if (pauseBg == null)
        {
            pauseBg = Resources.Load("Pause/pause_bg") as Texture2D;
        }
        if (title == null)
        {
            title = Resources.Load(GUILanguage.resourcePath + "Pause/pause_logo") as Texture2D;
        }
        if (replayBtn == null)
        {
            replayBtn = Resources.Load("Pause/pause_btn_replay") as Texture2D;
        }
        if (replayPressBtn == null)
        {
            replayPressBtn = Resources.Load("Pause/pause_btn_replay_on") as Texture2D;
        }
        if (resumeBtn == null)
        {
            resumeBtn = Resources.Load("Pause/pause_btn_play") as Texture2D;
        }
        if (resumePressBtn == null)
        {
            resumePressBtn = Resources.Load("Pause/pause_btn_play_on") as Texture2D;
        }
        if (menuBtn == null)
        {
            menuBtn = Resources.Load("Pause/pause_btn_menu") as Texture2D;
        }
        if (menuPressBtn == null)
        {
            menuPressBtn = Resources.Load("Pause/pause_btn_menu_on") as Texture2D;
        }
        if (soundOffBtn == null)
        {
            soundOffBtn = Resources.Load("Pause/pause_btn_sound_off") as Texture2D;
        }
        if (soundOnBtn == null)
        {
            soundOnBtn = Resources.Load("Pause/pause_btn_sound_on") as Texture2D;
        }
        if (vibrationOffBtn == null)
        {
            vibrationOffBtn = Resources.Load("Pause/pause_btn_vibrate_off") as Texture2D;
        }
        if (vibrationOnBtn == null)
        {
            vibrationOnBtn = Resources.Load("Pause/pause_btn_vibrate_on") as Texture2D;
        }
        if (visualAngleOnBtn == null)
        {
            visualAngleOnBtn = Resources.Load("Pause/pause_btn_perspective_on") as Texture2D;
        }
        if (visualAngleOffBtn == null)
        {
            visualAngleOffBtn = Resources.Load("Pause/pause_btn_perspective_off") as Texture2D;
        }
        if (gameOverBg == null)
        {
            gameOverBg = Resources.Load(GUILanguage.resourcePath + "GameOver/gameover_bg") as Texture2D;
        }
        if (gameOverTitleBg == null)
        {
            gameOverTitleBg = Resources.Load(GUILanguage.resourcePath + "GameOver/gameover_logo") as Texture2D;
        }
        if (submitBtn == null)
        {
            submitBtn = Resources.Load(GUILanguage.resourcePath + "GameOver/gameover_btn_submit") as Texture2D;
        }
        if (submitPressBtn == null)
        {
            submitPressBtn = Resources.Load(GUILanguage.resourcePath + "GameOver/gameover_btn_submit_on") as Texture2D;
        }
        if (gameOverNewRecordBg == null)
        {
            gameOverNewRecordBg = Resources.Load("GameOver/gameover_new") as Texture2D;
        }
        if (gameOverNameBg == null)
        {
            gameOverNameBg = Resources.Load("GameOver/gameover_name") as Texture2D;
        }
        if (saveme_backwards_bg == null)
        {
            saveme_backwards_bg = Resources.Load("SaveMe/saveme_backwards_bg") as Texture2D;
        }
        if (saveme_backwards_mask == null)
        {
            saveme_backwards_mask = Resources.Load("SaveMe/saveme_backwards_mask") as Texture2D;
        }
        if (saveme_bg_mask == null)
        {
            saveme_bg_mask = Resources.Load("SaveMe/saveme_bg") as Texture2D;
        }
        if (saveme_ico_diamond == null)
        {
            saveme_ico_diamond = Resources.Load("SaveMe/saveme_ico_diamond") as Texture2D;
        }
        if (saveme_title_bg == null)
        {
            saveme_title_bg = Resources.Load(GUILanguage.resourcePath + "SaveMe/saveme_logo") as Texture2D;
        }
        if (saveme_smallico_diamond == null)
        {
            saveme_smallico_diamond = Resources.Load("SaveMe/store_ico_gems") as Texture2D; ;
        }
        if (saveme_gemcount_bg == null)
        {
            saveme_gemcount_bg = Resources.Load("SaveMe/saveme_dikuang") as Texture2D; ;
        }
        if (saveme_bg_down == null)
        {
            saveme_bg_down = Resources.Load("SaveMe/saveme_bg_down") as Texture2D; ;
        }
        // Loaded as Texture2D and stored in Texture fields, which is all the Skybox material slot
        // needs.
        if (skybox1 == null)
        {
            skybox1 = Resources.Load("SkyBox/tk1") as Texture2D;
        }
        if (skybox2 == null)
        {
            skybox2 = Resources.Load("SkyBox/tk2") as Texture2D;
        }
        if (skybox3 == null)
        {
            skybox3 = Resources.Load("SkyBox/Sunny2_front2") as Texture2D;
        }
        // Full-screen rects cover the whole display; the others are centred with x = (Screen.width
        // - scaled width) / 2, so at 1280 px wide a 400 px texture at scaling 1 starts at 440.
        rcmdBgRect = new Rect(0, 0, Screen.width, Screen.height);
        rcmdPicRect = new Rect((Screen.width - carTxtr[0].width * GUIConfig.scalingX) /   2, Screen.height / 6.2f, carTxtr[0].width * GUIConfig.scalingX, carTxtr[0].height * GUIConfig.scalingY);
        rcmdBuyBtnRect = new Rect((Screen.width - rcmdBuyBtn.width * GUIConfig.scalingX * 0.6f) / 2, Screen.height / 1.25f, rcmdBuyBtn.width * GUIConfig.scalingX * 0.6f, rcmdBuyBtn.height * GUIConfig.scalingY * 0.6f);
        // The close button's right edge sits 10 px in from the screen's right edge, a tenth of the
        // way down.
        rcmdClsRect = new Rect((Screen.width - rcmdClsBtn.width * GUIConfig.scalingX) - 10, Screen.height / 10f, rcmdClsBtn.width * GUIConfig.scalingX, rcmdClsBtn.height * GUIConfig.scalingY);

        titleRect = new Rect(Screen.width * 0.001f, Screen.height / 7.2f, title.width * GUIConfig.scalingX, title.height * GUIConfig.scalingY);
        replayRect = new Rect(Screen.width / 1.4f, Screen.height / 3f, replayBtn.width * GUIConfig.scalingX, replayBtn.height * GUIConfig.scalingY);
        resumeRect = new Rect(Screen.width / 2.8f, Screen.height / 3.2f, resumeBtn.width * GUIConfig.scalingX, resumeBtn.height * GUIConfig.scalingY);
        menuRect = new Rect(Screen.width / 13f, Screen.height / 3f, menuBtn.width * GUIConfig.scalingX, menuBtn.height * GUIConfig.scalingY);
        soundRect = new Rect(Screen.width / 2.7f, Screen.height / 2f, soundOffBtn.width * GUIConfig.scalingX, soundOffBtn.height * GUIConfig.scalingY);
        vibrationRect = new Rect(Screen.width / 14f, Screen.height / 2f, vibrationOffBtn.width * GUIConfig.scalingX, vibrationOffBtn.height * GUIConfig.scalingY);
        // The view-angle button is sized from the vibration texture, so both buttons get the same
        // footprint.
        visualAngleRect = new Rect(Screen.width / 1.45f, Screen.height / 2f, vibrationOffBtn.width * GUIConfig.scalingX, vibrationOffBtn.height * GUIConfig.scalingY);
        // Dividing the leftover height by 1.2 puts the alert below centre; at 720 px high with a
        // 120 px background, y = 600 / 1.2 = 500.
        alertBgRect = new Rect((Screen.width - alertBg.width * GUIConfig.scalingX) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 1.2f, alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY);
        alertTextRect = new Rect((Screen.width - alertBg.width * GUIConfig.scalingX) / 2, (Screen.height - alertBg.height * GUIConfig.scalingY) / 1.2f - alertTextOffset * GUIConfig.scalingY, alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY - alertTextOffset * GUIConfig.scalingY);
        gameoverBgRect = new Rect(0, 0, Screen.width, Screen.height);
        gameoverTitleBgRect = new Rect(Screen.width * 0.001f, Screen.height / 6.2f, gameOverTitleBg.width * GUIConfig.scalingX, gameOverTitleBg.height * GUIConfig.scalingY);
        gameoverNewBgRect = new Rect(Screen.width / 1.3f, Screen.height / 5f, gameOverNewRecordBg.width * GUIConfig.scalingX, gameOverNewRecordBg.height * GUIConfig.scalingY);
        submitRect = new Rect(Screen.width / 3, Screen.height / 1.4f, submitBtn.width * GUIConfig.scalingX, submitBtn.height * GUIConfig.scalingY);
        menuRect2 = new Rect(Screen.width / 13, Screen.height / 1.4f, menuBtn.width * GUIConfig.scalingX, menuBtn.height * GUIConfig.scalingY);
        replayRect2 = new Rect(Screen.width / 1.45f, Screen.height / 1.4f, replayBtn.width * GUIConfig.scalingX, replayBtn.height * GUIConfig.scalingY);
        playerNameRect = new Rect((Screen.width - gameOverNameBg.width * GUIConfig.scalingX) / 2, Screen.height / 1.8f, gameOverNameBg.width * GUIConfig.scalingX, gameOverNameBg.height * GUIConfig.scalingY);
        // Score, high-score and distance labels use fixed pixel sizes, and only their positions
        // scale with the screen.
        scoreRect = new Rect(Screen.width / 2.4f, Screen.height / 3.6f, 160, 50);
        hightScoreRect = new Rect(Screen.width / 1.6f, Screen.height / 2.7f, 200, 30);
        totalMilesRect = new Rect(Screen.width / 1.6f, Screen.height / 2.15f, 200, 30);
        // The save-me title sits directly above the centred save-me panel, one title height above
        // the panel's top.
        saveme_title_bgRect = new Rect((Screen.width - saveme_title_bg.width * GUIConfig.scalingX) / 2, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2 - saveme_title_bg.height * GUIConfig.scalingY, saveme_title_bg.width * GUIConfig.scalingX, saveme_title_bg.height * GUIConfig.scalingY);
        saveme_bgRect = new Rect((Screen.width - saveme_bg_mask.width * GUIConfig.scalingX) / 2, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2, saveme_bg_mask.width * GUIConfig.scalingX, saveme_bg_mask.height * GUIConfig.scalingY);
        diamondRect = new Rect((Screen.width - saveme_ico_diamond.width * GUIConfig.scalingX) / 2, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2 + 100 * GUIConfig.scalingY, saveme_ico_diamond.width * GUIConfig.scalingX, saveme_ico_diamond.height * GUIConfig.scalingY);
        // Placed right of the diamond icon, starting halfway down it, so the "xN" cost label reads
        // beside the icon.
        textRect = new Rect(diamondRect.x + diamondRect.width, diamondRect.y + diamondRect.height / 2, 50 * GUIConfig.scalingX, 40 * GUIConfig.scalingY);
        backward_bgRect = new Rect((Screen.width - saveme_backwards_bg.width * GUIConfig.scalingX) / 2, saveme_bgRect.y + saveme_bgRect.height * 0.7f, saveme_backwards_bg.width * GUIConfig.scalingX, saveme_backwards_bg.height * GUIConfig.scalingY);
        // The countdown mask starts with width 0; OnGUI widens it step by step until it matches
        // backward_bgRect, which ends save-me.
        backward_bgRect2 = new Rect((Screen.width - saveme_backwards_mask.width * GUIConfig.scalingX) / 2, saveme_bgRect.y + saveme_bgRect.height * 0.7f, 0, saveme_backwards_mask.height * GUIConfig.scalingY);
        smalldiamondRect = new Rect((Screen.width - saveme_bg_mask.width * GUIConfig.scalingX) / 2 + 15 * GUIConfig.scalingX, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2 + 30 * GUIConfig.scalingY, saveme_smallico_diamond.width * GUIConfig.scalingX, saveme_smallico_diamond.height * GUIConfig.scalingY);
        gemcountbgRect = new Rect((Screen.width - saveme_bg_mask.width * GUIConfig.scalingX) / 2, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2 + 30 * GUIConfig.scalingY, saveme_gemcount_bg.width * GUIConfig.scalingX, saveme_gemcount_bg.height * GUIConfig.scalingY);
        gemcountRect = new Rect((Screen.width - saveme_bg_mask.width * GUIConfig.scalingX) / 2 + smalldiamondRect.x / 3 * 2, (Screen.height - saveme_bg_mask.height * GUIConfig.scalingY) / 2 + 30 * GUIConfig.scalingY, 100 * GUIConfig.scalingX, 50 * GUIConfig.scalingY);
        saveme_bg_downRect = new Rect(0, 0, Screen.width, Screen.height);

        // Font sizes are scaled from a 40, 36 or 60 px base by the screen scale factor, mostly
        // scalingX and scalingY for the alert text, and cast to whole pixels.
        textStyle = new GUIStyle();
        textStyle.font = gemCountFont;
        textStyle.fontSize = (Int32)(40 * GUIConfig.scalingX);
        textStyle.normal.textColor = new Color(0.980f, 0.670f, 0.09f);

        alertdesc = new GUIStyle();
        alertdesc.font = gameOverNameFont;
        alertdesc.fontSize = (Int32)(36 * GUIConfig.scalingY);
        alertdesc.normal.textColor = new Color(0.08f, 0.886f, 1, 1);
        alertdesc.alignment = TextAnchor.MiddleCenter;

        replayBtnStyle = new GUIStyle();
        replayBtnStyle.normal.background = replayBtn;
        replayBtnStyle.active.background = replayPressBtn;

        rcmdBuyStyle = new GUIStyle();
        rcmdBuyStyle.normal.background = rcmdBuyBtn;
        rcmdBuyStyle.active.background = rcmdBuyBtnOn;
        rcmdClsStyle = new GUIStyle();
        rcmdClsStyle.normal.background = rcmdClsBtn;
        rcmdClsStyle.active.background = rcmdClsBtnOn;

        resumeBtnStyle = new GUIStyle();
        resumeBtnStyle.normal.background = resumeBtn;
        resumeBtnStyle.active.background = resumePressBtn;

        menuBtnStyle = new GUIStyle();
        menuBtnStyle.normal.background = menuBtn;
        menuBtnStyle.active.background = menuPressBtn;

        // These three styles get no background here; OnGUI sets one on every paused call from the
        // current sound, vibration and view flags.
        soundBtnStyle = new GUIStyle();
        vibrationBtnStyle = new GUIStyle();

        visualAngleBtnStyle = new GUIStyle();

        submitBtnStyle = new GUIStyle();
        submitBtnStyle.normal.background = submitBtn;
        submitBtnStyle.active.background = submitPressBtn;

        gameOverNameBgStyle = new GUIStyle();
        gameOverNameBgStyle.normal.background = gameOverNameBg;
        gameOverNameBgStyle.font = gameOverNameFont;
        gameOverNameBgStyle.fontSize = (Int32)(40 * GUIConfig.scalingX);
        gameOverNameBgStyle.normal.textColor = Color.white;
        gameOverNameBgStyle.alignment = TextAnchor.MiddleCenter;

        gemCountStyle = new GUIStyle();
        gemCountStyle.font = gemCountFont;
        gemCountStyle.fontSize = (Int32)(40 * GUIConfig.scalingX);
        gemCountStyle.normal.textColor = Color.white;
        gemCountStyle.alignment = TextAnchor.LowerLeft;

        scoreStyle = new GUIStyle();
        scoreStyle.font = scoreFont;
        scoreStyle.fontSize = (Int32)(60 * GUIConfig.scalingX);
        scoreStyle.normal.textColor = Color.yellow;
        scoreStyle.alignment = TextAnchor.UpperLeft;

        highScoreStyle = new GUIStyle();
        highScoreStyle.font = highScoreFont;
        highScoreStyle.fontSize = (Int32)(60 * GUIConfig.scalingX);
        highScoreStyle.normal.textColor = Color.yellow;
        highScoreStyle.alignment = TextAnchor.UpperLeft;

      
    }
    
    /// <summary>
    /// Unity calls Start once; the isFirst guard also makes any later direct call a no-op.
    /// </summary>
    void Start()
    {
        if(isFirst)
        {
            // Must come before LoadResourecs, whose rects use the scaling factors this fills in.
            GUIConfig.GetGUIConfig();

            LoadResourecs();
            Common.isFirstSavemeOver = false;
            if (dataHandler == null)
            {
                dataHandler = new DataHandler();
            }

            //判断是否需要推荐汽车
            int tmpCarBgt = 0;
            // Each flag is stored as a value whose ToString must parse as "True" or "False", or
            // bool.Parse throws; each unlocked car sets its own bit.
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar1Unlocked.ToString()).ToString()))
            {
                tmpCarBgt |= 1;
            }
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar2Unlocked.ToString()).ToString()))
            {
                tmpCarBgt |= 2;
            }
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar3Unlocked.ToString()).ToString()))
            {
                tmpCarBgt |= 4;
            }
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar4Unlocked.ToString()).ToString()))
            {
                tmpCarBgt |= 8;
            }
            // Merges the unlock flags with the bitmask from LoadCarLock, so an item counts as
            // owned if either source marks it.
            carBgt = dataHandler.LoadCarLock() | tmpCarBgt;

            //判断是否需要推荐地图
            int tmpRdBgt = 0;
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad1Unlocked.ToString()).ToString()))
            {
                tmpRdBgt |= 1;
            }
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad2Unlocked.ToString()).ToString()))
            {
                tmpRdBgt |= 2;
            }
            if (bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad3Unlocked.ToString()).ToString()))
            {
                tmpRdBgt |= 4;
            }
            rdBgt = dataHandler.LoadRoadLock() | tmpRdBgt;
            // Spawns the vehicle at z = -11.8; the skybox textures loaded above must already be
            // set.
            CreateMoto(-11.8f);

            // -1 restores the platform's default frame rate; the game-over panel later drops it to
            // 15.
            Application.targetFrameRate = -1;

            //初始化视角
            if (Common.gameVisualAngle)
            {

                // High view: camera 7 units up and 3 behind with a 200 far plane; its pitch is set
                // each frame by Update (50° normal, 10° on nitro).
                cameraStatus = 1;
                cameraMotoDistance = 3f;
                camera.fieldOfView = 77;
                camera.farClipPlane = 200;
                cameraHeight = 7;
                cameraHeightIntoHole = 2.5f;

            }
            else
            {
                // Low view: camera 1.6 units up and 3.5 behind, pitched 10°, placed at z -14 until
                // LateUpdate starts following.
                cameraStatus = 1;
                cameraHeight = 1.6f;
                cameraMotoDistance = 3.5f;
                camera.fieldOfView = 77;
                camera.farClipPlane = 500;
                cameraHeightIntoHole = 0f;

                transform.rotation = Quaternion.Euler(new Vector3(10f, 0f, 0f));
                transform.position = new Vector3(0, cameraHeight, -14);
            }

            // Either test passes for any non-empty name, and only then does it replace the default
            // player name.
            if (!(Common.currentUser.Equals(string.Empty)) || Common.currentUser.Length > 0)
            {
                playerName = Common.currentUser;
            }
            // These statics keep their values across scene loads, so a fresh run must clear pause
            // and game-over state and restore normal time.
            isPause = false;
            Time.timeScale = 1;
            isGameOver = false;
            isPlayTime = false;
            // Width added per countdown step; with a 500 px bar and count 5 each step adds 100 px,
            // so the bar fills in 5 steps of 0.5 s each.
            offset = backward_bgRect.width / count;

            isFirst = false;

            // Resets the per-run item counters that UnlockRoadMethod reports when a road unlocks.
            ItemsAndMessages.unlockGemUsed = 0;
            ItemsAndMessages.unlockRocketUsed = 0;
            ItemsAndMessages.unlockNitroUsed = 0;
        }

    }

    /// <summary>
    /// Runs input first so the back key works even while the camera logic below is suspended by
    /// pause, save-me, game over or gem shortage.
    /// </summary>
    void Update()
    {

        // Fires on the Android back key or joystick button 2.
        if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.JoystickButton2))
        {
            // Pause toggles only during normal play: not at game over, not in save-me, and with no
            // purchase in progress. Setting timeScale to 0 freezes scaled time while OnGUI keeps
            // drawing the pause menu.
            if (isGameOver == false && (Dashboard.currentPurchase == null || Dashboard.currentPurchase == string.Empty) && !isSaveMe)
            {
                if (isPause)
                {
                    isPause = false;
                    Time.timeScale = 1;
                    Common.unlockScreen();
                }
                else
                {
                    isPause = true;
                    Time.timeScale = 0f;
                }
            }

            // At game over the back key does the same save as the submit button, once thanks to
            // isSubmit, then loads scene 0 with mode 0 and the homepage recommendation flag set.
            if (isGameOver == true && isSubmit)
            {
                // Only a name changed from the default is stored as the current user; an emptied
                // field falls back to the default name before it is saved.
                if (!playerName.Equals(Common.defaultName))
                {
                    if (playerName.Length == 0 || playerName.Equals(string.Empty))
                    {
                        playerName = Common.defaultName;
                    }
                    dataHandler.saveCurrentUser(playerName);
                    Common.currentUser = playerName;
                }
                isSubmit = false;
                dataHandler.SaveData(playerName, (int)dataHandler.LoadScoreCount(), Common.playTime);
                Common.gameIsStart = !Common.gameIsStart;
                Application.LoadLevel(0);
                ScenesInit.mode = 0;
                GUIHomepage.isRecommand = true;
            }

            // Back during save-me fills the countdown bar, so OnGUI's next pass ends save-me and,
            // with no purchase pending, shows game over.
            if (!isGameOver && isSaveMe && !isPause)
            {
                backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, backward_bgRect.width, backward_bgRect2.height);
            }

            if (isGameOver == false)
            {
                if (fromRpl == true)
                {
                    fromRpl = false;
                }
                if (fromMenu == true)
                {
                    fromMenu = false;
                }
            }
        }
        // Camera motion below is skipped while any overlay is up, so once state 4 sets isSaveMe or
        // isGemNotEnough it stops running.
        if (isPause || isSaveMe || isGameOver || isGemNotEnough)
        {
            return;
        }

        switch (cameraStatus)
        {
            case 1:
                // State 1 blends camera height, distance, field of view and, in the high view, far
                // plane between normal and nitro values as ItemsAndMessages.isNitro changes.
                if (ItemsAndMessages.isNitro)
                {
                    if (this.intervalNitroSet == false)
                    {
                        timeIntervalNitro = 0f;
                        this.intervalNitroSet = true;
                        this.intervalNormalSet = false;
                    }
                    // The step grows with time since changeStartTime; with changeStartTime 10 and
                    // Time.time 20 each frame adds 0.01, about 100 frames to finish the blend.
                    timeIntervalNitro += (Time.time - changeStartTime) / 1000;
                    if (Common.gameVisualAngle)
                    {
                        // At t = 0.5 in the high view this gives height 5, distance 3.75, field of
                        // view 83.5 and far plane 350.
                        cameraHeight = Mathf.Lerp(7, 3, timeIntervalNitro);
                        cameraMotoDistance = Mathf.Lerp(3, 4.5f, timeIntervalNitro);
                        camera.fieldOfView = Mathf.Lerp(77, 90, timeIntervalNitro);
                        camera.farClipPlane = Mathf.Lerp(200, 500, timeIntervalNitro);

                        // The high view pitches down only 10° on nitro and 50° otherwise, set
                        // outright rather than blended.
                        transform.rotation = Quaternion.Euler(10, 0, 0);
                        transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);
                    }
                    else
                    {
                        cameraHeight = Mathf.Lerp(1.6f, 3, timeIntervalNitro);
                        cameraMotoDistance = Mathf.Lerp(3.5f, 4.5f, timeIntervalNitro);
                        camera.fieldOfView = Mathf.Lerp(77, 90, timeIntervalNitro);

                        transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);
                    }
                    
                }
                else if(!ItemsAndMessages.isNitro)
                {
                    // The normal blend runs the same values in reverse, from nitro settings back
                    // to the chosen view's defaults.
                    if (this.intervalNormalSet == false)
                    {
                        timeIntervalNormal = 0f;
                        this.intervalNormalSet = true;
                        this.intervalNitroSet = false;
                    }
                    timeIntervalNormal += (Time.time - changeStartTime) / 1000;

                    if (Common.gameVisualAngle)
                    {
                        cameraHeight = Mathf.Lerp(3, 7, timeIntervalNormal);
                        cameraMotoDistance = Mathf.Lerp(4.5f, 3, timeIntervalNormal);
                        camera.fieldOfView = Mathf.Lerp(90, 77, timeIntervalNormal);
                        camera.farClipPlane = Mathf.Lerp(500, 200, timeIntervalNormal);

                        transform.rotation = Quaternion.Euler(50, 0, 0);
                        transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);
                    }
                    else
                    {
                  
                        cameraHeight = Mathf.Lerp(3, 1.6f, timeIntervalNormal);
                        cameraMotoDistance = Mathf.Lerp(4.5f, 3.5f, timeIntervalNormal);
                        camera.fieldOfView = Mathf.Lerp(90, 77, timeIntervalNormal);

                        transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);
                    }
                  
                }
                break;
            // States 2 and 3 change nothing here; the camera only keeps following in LateUpdate.
            case 2:
                break;
            case 3:
                break;
            case 4:
                // State 4 shakes for one second after MotoCrash, then checks gems: with enough
                // (gift plus paid) it enters save-me, otherwise it sets isGemNotEnough for OnGUI's
                // purchase flow.
                if (Time.time - changeStartTime > 1.0f)
                {
                    // Publishes the revive cost before the check so other code sees the current
                    // price.
                    ItemsAndMessages.currentUsedGemCount = usedGemCount;
                    if ((Common.gemCount + Common.giftGemCount) >= usedGemCount)
                    {
                        isSaveMe = true;
                        break;
                    }
                    else
                    {
                        if (!isGemNotEnough)
                        {
                            isGemNotEnough = true;
                        } 
                    }

                    return;
                }
                else
                {
                    transform.position = crashPostion;
                    // Each axis gets a random 0..0.8 offset minus the elapsed seconds around
                    // crashPostion, so the shake drifts downward; at 0.5 s each offset lies in
                    // -0.5..0.3.
                    Vector3 shake = new Vector3(UnityEngine.Random.Range(0f, 1f) * 0.8f - (Time.time - changeStartTime),
                                            UnityEngine.Random.Range(0f, 1f) * 0.8f - (Time.time - changeStartTime),
                                            UnityEngine.Random.Range(0f, 1f) * 0.8f - (Time.time - changeStartTime));
                    transform.position += shake;
                }
                break;

        }


    }

    /// <summary>
    /// Runs after Update so the follow uses this frame's car position; while Car.isCrash is set the
    /// camera stays where the shake or respawn put it.
    /// </summary>
    void LateUpdate()
    {
        if (Car.isCrash == true)
        {
        }
        else
        {
            if (Common.gameVisualAngle)
            {
                // The high view follows the car only along z and keeps its x; the low view also
                // matches the car's x.
                transform.position = new Vector3(transform.position.x, transform.position.y, Car.currentPostion.z - cameraMotoDistance);
            }
            else
            {
                transform.position = new Vector3(Car.currentPostion.x , transform.position.y, Car.currentPostion.z - cameraMotoDistance);
            }
        }
    }

    /// <summary>
    /// Ignored after a crash so it can't override state 4; otherwise it switches to state 2 and
    /// stamps the change time.
    /// </summary>
    void IntoHole()
    {
        if (Car.isCrash == true)
        {
            return;
        }
        cameraStatus = 2;
        changeStartTime = Time.time;
    }

    /// <summary>
    /// Same as IntoHole but switches to state 3.
    /// </summary>
    void OutHole()
    {
        if (Car.isCrash == true)
        {
            return;
        }
        cameraStatus = 3;
        changeStartTime = Time.time;
    }

    /// <summary>
    /// Stores the run's score, level and speed range into Common, disables nitro and rocket, and
    /// starts the state 4 shake from the camera's current position. dataHandler must exist, which
    /// Start ensures.
    /// </summary>
    void MotoCrash()
    {

        Dashboard.isNitroAndRocketEnable = false;
        Common.scoreRecord = dataHandler.LoadScoreCount();
        Common.levelRecord = gameLevel;
        Common.minSpeedRecord = Car.minSpeed;
        Common.maxSpeedRecord = Car.maxSpeed;
        cameraStatus = 4;
        changeStartTime = Time.time;
        crashPostion = transform.position;
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame for layout and events; GUI.Button returns true
    /// only on the pass that handles the click. The time-based countdown below is gated by gameTime
    /// so repeated calls don't speed it up.
    /// </summary>
    void OnGUI()
    {
        
        // Button backgrounds are set again on every paused call from the Common flags, so the
        // icons match settings changed anywhere.
        if (isPause == true)
        {
            if (Common.isMusic)
            {
                soundBtnStyle.normal.background = soundOnBtn;

            }
            else
            {
                soundBtnStyle.normal.background = soundOffBtn;
            }
            if (Common.isVibrat)
            {
                vibrationBtnStyle.normal.background = vibrationOnBtn;
            }
            else
            {
                vibrationBtnStyle.normal.background = vibrationOffBtn;
            }
            if (Common.gameVisualAngle)
            {
                visualAngleBtnStyle.normal.background = visualAngleOnBtn;
            }
            else
            {
                visualAngleBtnStyle.normal.background = visualAngleOffBtn;
            }

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pauseBg);
            GUI.DrawTexture(titleRect, title);
            // Replay resets boss state, restores normal time and reloads scene 0 in mode 1.
            if (GUI.Button(replayRect, "", replayBtnStyle))
            {
                ItemsAndMessages.BossReSet();
                ItemsAndMessages.isFirstLoad = true;
                
                Time.timeScale = 1;
                Application.LoadLevel(0);
                ScenesInit.mode = 1;
            }
            // Resume restores time and keeps the screen from sleeping during play.
            if (GUI.Button(resumeRect, "", resumeBtnStyle))
            {
                isPause = false;
                Time.timeScale = 1;
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
            // Menu returns to scene 0 in mode 0 with the homepage recommendation flag set,
            // flipping Common.gameIsStart.
            if (GUI.Button(menuRect, "", menuBtnStyle))
            {
                ItemsAndMessages.BossReSet();
                ItemsAndMessages.isFirstLoad = true;
                Application.LoadLevel(0);
                ScenesInit.mode = 0;
                GUIHomepage.isRecommand = true;
                Common.gameIsStart = !Common.gameIsStart;
            }

            // Each toggle saves the opposite of the current flag, 0 when it was on and 1 when it
            // was off, then flips the in-memory flag to match.
            if (GUI.Button(soundRect, "", soundBtnStyle))
            {
                if (Common.isMusic)
                {
                    dataHandler.saveMusicStatus(0);
                    soundBtnStyle.normal.background = soundOffBtn;
                }
                else
                {
                    dataHandler.saveMusicStatus(1);
                    soundBtnStyle.normal.background = soundOnBtn;
                }
                Common.isMusic = !Common.isMusic;
            }
            if (GUI.Button(vibrationRect, "", vibrationBtnStyle))
            {
                if (Common.isVibrat)
                {
                    dataHandler.saveVibratStatus(0);
                    vibrationBtnStyle.normal.background = vibrationOffBtn;
                }
                else
                {
                    dataHandler.saveVibratStatus(1);
                    vibrationBtnStyle.normal.background = vibrationOnBtn;
                }
                Common.isVibrat = !Common.isVibrat;
            }
            // Switching view while paused applies the other view's camera settings right away, so
            // resuming continues in the new view.
            if (GUI.Button(visualAngleRect, "", visualAngleBtnStyle))
            {
                if (Common.gameVisualAngle)
                {
                    dataHandler.saveCurrentVisualAngel(0);
                    visualAngleBtnStyle.normal.background = visualAngleOffBtn;
                    cameraStatus = 1;
                    cameraHeight = 1.6f;
                    cameraMotoDistance = 3.5f;
                    camera.fieldOfView = 77;
                    camera.farClipPlane = 500;
                    cameraHeightIntoHole = 0f;

                    transform.rotation = Quaternion.Euler(new Vector3(10f, 0f, 0f));
                    transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);
                }
                else
                {
                    dataHandler.saveCurrentVisualAngel(1); ;
                    visualAngleBtnStyle.normal.background = visualAngleOnBtn;

                    cameraStatus = 1;
                    cameraMotoDistance = 3;
                    camera.fieldOfView = 77;
                    camera.farClipPlane = 200;
                    cameraHeight = 7;
                    cameraHeightIntoHole = 2.5f;

                    transform.rotation = Quaternion.Euler(new Vector3(50f, 0f, 0f));
                    // Entering the high view puts x at 0; LateUpdate then leaves x alone in that
                    // view.
                    transform.position = new Vector3(0, cameraHeight, transform.position.z);
                }
                Common.gameVisualAngle = !Common.gameVisualAngle;
            }
        }
        // The game-over panel waits 1.5 s after Car.CrashStartTime so the crash plays out first.
        if (isGameOver == true && Time.time - Car.CrashStartTime > 1.5f)
        {
            // The game-over screen is static, so the frame rate is dropped to 15.
            Application.targetFrameRate = 15;
            if (!showCarRcmd && !showRdRcmd)
            {
               
                GUI.DrawTexture(gameoverBgRect, gameOverBg);
                GUI.DrawTexture(gameoverTitleBgRect, gameOverTitleBg);
                gameOverRcmdNotSet = true;
                // isNewRecord is set further down in this block, so the badge and road unlocks
                // start on the OnGUI call after the score first beats the high score.
                if (isNewRecord)
                {

                    // Called on every such pass while online, but UnlockRoadMethod checks each
                    // road's unlocked flag, so each road unlocks once.
                    if (Dashboard.NetwokReachable())
                    {
                        UnlockRoadMethod();
                        if (dataHandler.LoadScoreCount() > Common.highScore && dataHandler.LoadScoreCount() > Common.scoreLevel[0])
                        {
                            if (!isGameOverFlurrySend)
                            {
                                isGameOverFlurrySend = true;
                            }

                        }
                    }
                    
                    GUI.DrawTexture(gameoverNewBgRect, gameOverNewRecordBg);

                }
                // Submit sends the score on every press; the local save and high-score update
                // happen only while isSubmit is still set.
                if (GUI.Button(submitRect, "", submitBtnStyle))
                {
                    // Builds a "name:score," list from the stored user data; entries A with 10 and
                    // B with 5 give "A:10,B:5,".
                    string tmpScoreArray = "";
                    List<UserData> tmpData = (List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString());
                    if (tmpData.Count > 0)
                    {
                        foreach (var v in tmpData)
                        {
                            tmpScoreArray += v.name + ":" + v.score + ",";
                        }
                    }
                    AndTrack.SubimtHighScore(dataHandler.LoadScoreCount(), tmpScoreArray);
                    if (isSubmit)
                    {
                        isSubmit = false;
                        if (!playerName.Equals(Common.defaultName))
                        {
                            if (playerName.Length == 0 || playerName.Equals(string.Empty))
                            {
                                playerName = Common.defaultName;
                            }
                            dataHandler.saveCurrentUser(playerName);
                            Common.currentUser = playerName;
                        }

                        dataHandler.SaveData(playerName, (int)dataHandler.LoadScoreCount(), Common.playTime);
                        // Once the high score is raised to the current score, the panel's
                        // high-score label shows Common.highScore from then on.
                        if ((Int32)dataHandler.LoadScoreCount() > Common.highScore)
                        {
                            Common.highScore = (Int32)dataHandler.LoadScoreCount();
                        }
                    }

                }
                // Menu saves the score only if nothing else has yet; either way it stores a
                // changed player name before loading scene 0 in mode 0.
                if (GUI.Button(menuRect2, "", menuBtnStyle))
                {
                    fromMenu = true;
                    if (isSubmit)
                    {
                        isSubmit = false;
                        if (!playerName.Equals(Common.defaultName))
                        {
                            if (playerName.Length == 0 || playerName.Equals(string.Empty))
                            {
                                playerName = Common.defaultName;
                            }
                            dataHandler.saveCurrentUser(playerName);
                            Common.currentUser = playerName;
                        }
                        dataHandler.SaveData(playerName, (int)dataHandler.LoadScoreCount(), Common.playTime);
                    }
                    else
                    {
                        if (!playerName.Equals(Common.defaultName))
                        {
                            if (playerName.Length == 0 || playerName.Equals(string.Empty))
                            {
                                playerName = Common.defaultName;
                            }
                            dataHandler.saveCurrentUser(playerName);
                            Common.currentUser = playerName;
                        }
                    }
                    
                    Common.gameIsStart = !Common.gameIsStart;
                    Application.LoadLevel(0);
                    GUIHomepage.isRecommand = true;
                    
                    // Counts this game over unless fromCls marks that it was already handled.
                    if (fromCls == true)
                    {
                        fromCls = false;
                    }
                    else
                    {
                        ItemsAndMessages.gameOverCnt++;
                    }
                    ScenesInit.mode = 0;
                }
                if (GUI.Button(replayRect2, "", replayBtnStyle))
                {
                    fromRpl = true;
                    if (isSubmit)
                    {
                        isSubmit = false;
                        if (!playerName.Equals(Common.defaultName))
                        {
                            if (playerName.Length == 0 || playerName.Equals(string.Empty))
                            {
                                playerName = Common.defaultName;
                            }
                            dataHandler.saveCurrentUser(playerName);
                            Common.currentUser = playerName;
                        }
                        // Replay raises Common.highScore before SaveData, so the next run starts
                        // with the updated record.
                        if ((Int32)dataHandler.LoadScoreCount() > Common.highScore)
                        {
                            Common.highScore = (Int32)dataHandler.LoadScoreCount();
                        }
                        dataHandler.SaveData(playerName, (int)dataHandler.LoadScoreCount(), Common.playTime);

                    }
                    else
                    {
                        if (!playerName.Equals(Common.defaultName))
                        {
                            if (playerName.Length == 0 || playerName.Equals(string.Empty))
                            {
                                playerName = Common.defaultName;
                            }
                            dataHandler.saveCurrentUser(playerName);
                            Common.currentUser = playerName;
                        }
                    }
                    // Shows an ad on the 5th replay and on every 10th from 10 on: 5, 10, 20, 30
                    // and so on.
                    replayCnt++;
                    if (replayCnt == 5 || (replayCnt >= 10 && replayCnt % 10 == 0))
                    {
                        AndTrack.ShowAd();
                    }
                    // Cleared before the reload so the static flag doesn't carry a game-over state
                    // into the new run.
                    isGameOver = false;

                    if (fromCls == true)
                    {
                        fromCls = false;
                    }
                    else
                    {
                        ItemsAndMessages.gameOverCnt++;
                    }
                    Application.LoadLevel(0);
                    ScenesInit.mode = 1;
                }
                // The returned text replaces playerName on every call, keeping the typed name,
                // limited to 25 characters.
                playerName = GUI.TextField(playerNameRect, playerName, 25, gameOverNameBgStyle);
                // The stored score is cast to Int32 for display, dropping any fraction.
                GUI.Label(scoreRect, ((Int32)dataHandler.LoadScoreCount()).ToString(), scoreStyle);


                if (!isPlayTime)
                {
                    // Computed once per game over; a playTime of 5400 gives 1.5, shown as "1.50".
                    totalMiles = Common.playTime / 3600f;
                    isPlayTime = !isPlayTime;
                }

                GUI.Label(totalMilesRect, totalMiles.ToString("0.00"), highScoreStyle);
                // Shows the current score as the high score while it beats the stored record, and
                // flags a new record for the badge above.
                if ((Int32)dataHandler.LoadScoreCount() > Common.highScore)
                {
                    isNewRecord = true;
                    GUI.Label(hightScoreRect, ((Int32)dataHandler.LoadScoreCount()).ToString(), highScoreStyle);

                }
                else
                {
                    GUI.Label(hightScoreRect, Common.highScore.ToString(), highScoreStyle);
                }
            }
        }
        // Save-me panel: the revive cost, the player's combined gem count and a countdown bar
        // drawn by widening backward_bgRect2 over backward_bgRect.
        if (isSaveMe)
        {
            GUI.DrawTexture(saveme_bg_downRect, saveme_bg_down);
            GUI.DrawTexture(saveme_bgRect, saveme_bg_mask);
            GUI.DrawTexture(gemcountbgRect, saveme_gemcount_bg);
            GUI.DrawTexture(saveme_title_bgRect, saveme_title_bg);
            GUI.DrawTexture(diamondRect, saveme_ico_diamond);
            GUI.Label(textRect, "x" + usedGemCount, textStyle);
            GUI.DrawTexture(backward_bgRect, saveme_backwards_bg);
            GUI.DrawTexture(backward_bgRect2, saveme_backwards_mask);
            GUI.DrawTexture(smalldiamondRect, saveme_smallico_diamond);
            GUI.Label(gemcountRect, (Common.gemCount + Common.giftGemCount).ToString(), gemCountStyle);
            // Every 0.5 s of scaled time the mask grows by offset until it reaches the bar's
            // width.
            if (Time.time - gameTime > 0.5f && backward_bgRect2.width < backward_bgRect.width)
            {
                backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, backward_bgRect2.width + offset, backward_bgRect2.height);
                gameTime = Time.time;
            }
           
            // A full bar ends save-me and shows game over, unless a purchase is in progress.
            if (backward_bgRect2.width >= backward_bgRect.width)
            {
                isSaveMe = false;
                if (string.IsNullOrEmpty(Dashboard.currentPurchase))
                {
                    isGameOver = true;
                }
            }
            // An invisible button over the whole panel triggers the revive; SaveMeMethod does
            // nothing if gems are short.
            if (GUI.Button(saveme_bgRect, "", GUIStyle.none))
            {
                SaveMeMethod();
            }
        }

        // Gem shortage flow: the first pass starts a gem purchase; later passes wait until
        // Dashboard.currentPurchase is empty again and then act on the result.
        if (isGemNotEnough)
        {
            if (string.IsNullOrEmpty(Dashboard.currentPurchase))
            {
                // A full bar means the purchase was already started; with no success and no
                // failure alert showing, the run ends in game over.
                if (backward_bgRect2.width >= backward_bgRect.width)
                {
                    if (!Dashboard.isGemPurSuccess && !Dashboard.showPurchaseFailedAlert)
                    {
                        isGameOver = true;
                        isGemNotEnough = false;

                    }
                    else if (Dashboard.isGemPurSuccess && !Dashboard.showPurchaseSuccessAlert)
                    {
                        // After a successful purchase and once its success alert is gone, normal
                        // time returns and the revive is applied with the new gems.
                        Dashboard.isGemPurSuccess = false;
                        Time.timeScale = 1f;
                        SaveMeMethod();
                    }
                }
                else
                {
                       // Starts the gem purchase, freezes time and fills the bar at once, so later
                       // passes take the result branch above.
                       Dashboard.inPurOther = true;
                    Dashboard.currentPurchase = Common.gemIAB;
                    Dashboard.isGemPurSuccess = false;
                    Time.timeScale = 0;
                    backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, backward_bgRect.width, backward_bgRect2.height);
                }
            }
        }
    }

    /// <summary>
    /// Checks combined gems again, spends them, respawns the vehicle at the crash z and returns the
    /// camera to state 1. It raises the next revive cost and resets the countdown bar.
    /// </summary>
    void SaveMeMethod()
    {
        if ((Common.gemCount + Common.giftGemCount) >= usedGemCount)
        {
            ItemsAndMessages.unlockGemUsed += usedGemCount;
            // Puts the camera at x 0 and the current follow height before the new vehicle appears.
            transform.position = new Vector3(0, cameraHeight, transform.position.z);
            // Gift gems are spent first; with 1 gift gem, 10 gems and a cost of 4, gems drop to 10
            // - (4 - 1) = 7 and gift gems to 0.
            if (Common.giftGemCount >= usedGemCount)
            {
                Common.giftGemCount -= usedGemCount;
                dataHandler.saveGiftGemAmount(Common.giftGemCount);
            }
            else
            {
                Common.gemCount -= (usedGemCount - Common.giftGemCount);
                dataHandler.saveGemAmount(Common.gemCount);
                Common.giftGemCount = 0;
                dataHandler.saveGiftGemAmount(Common.giftGemCount);
            }
            Common.isFirstSavemeOver = true;
            Common.isReborn = true;
            // The crashed vehicle is destroyed before CreateMoto replaces the static reference.
            Destroy(moto);
            isSaveMe = false;
            isGemNotEnough = false;
            cameraStatus = 1;
            useBtnClick++;
            // After the first revive useBtnClick is 1, so the cost becomes 2; after the third it
            // is 8, and it stays 8 after that.
            usedGemCount = ((int)Mathf.Pow(2, useBtnClick) > 8) ? 8 : (int)Mathf.Pow(2, useBtnClick);
            backward_bgRect2.Set(backward_bgRect2.x, backward_bgRect2.y, 0, backward_bgRect2.height);
            ScenesInit.mode = 1;
            // crashPostion is the camera's position, so the vehicle reappears at the camera's z
            // from the moment of the crash.
            CreateMoto(crashPostion.z);
            GameInfo.start_time = Time.time;
            // A crash during a boss restores the boss state so it comes back after the revive.
            if (ItemsAndMessages.isCrashWhenBoss)
            {
                ItemsAndMessages.bossOccurence = true;
                ItemsAndMessages.bossGenerated = false;
                ItemsAndMessages.LoadBossStatus();
                ItemsAndMessages.isCrashWhenBoss = false;
            }
        }
    }

    /// <summary>
    /// Marks owned cars in ItemsAndMessages.carBought from carBgt, bit 1 for index 0 up to bit 8
    /// for index 3, then lists each index still unowned. With carBgt 5 and no other marks, indexes
    /// 1 and 3 are added. Returns true when the list is non-empty. carBought needs at least four
    /// entries.
    /// </summary>
    bool ShowGameOverRecommendCar()
    {
        if ((carBgt & 1) == 1)
        {
            ItemsAndMessages.carBought[0] = true;
        }
        if ((carBgt & 2) == 2)
        {
            ItemsAndMessages.carBought[1] = true;
        }
        if ((carBgt & 4) == 4)
        {
            ItemsAndMessages.carBought[2] = true;
        }
        if ((carBgt & 8) == 8)
        {
            ItemsAndMessages.carBought[3] = true;
        }

        // Only sets entries to true from the bitmask; entries already true from elsewhere stay
        // true.
        for (int i = 0; i < ItemsAndMessages.carBought.Length; i++)
        {
            if (!ItemsAndMessages.carBought[i])
            {
                willShowCarRcmd.Add(i);
            }
        }

        if (willShowCarRcmd.Count != 0)
        { 
            return true;
        }

        return false;
        
    }

    /// <summary>
    /// Road version of ShowGameOverRecommendCar, using bits 1, 2 and 4 of rdBgt for rdBought
    /// indexes 0 to 2.
    /// </summary>
    bool ShowGameOverRecommendRoad()
    {
        if ((rdBgt & 1) == 1)
        {
            ItemsAndMessages.rdBought[0] = true;
        }
        if ((rdBgt & 2) == 2)
        {
            ItemsAndMessages.rdBought[1] = true;
        }
        if ((rdBgt & 4) == 4)
        {
            ItemsAndMessages.rdBought[2] = true;
        }

        for (int i = 0; i < ItemsAndMessages.rdBought.Length; i++)
        {
            if (!ItemsAndMessages.rdBought[i])
            {
                willShowRdRcmd.Add(i);
            }
        }

        if (willShowRdRcmd.Count != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Picks the skybox front texture and spawn height from Common.gameRoad: roads 0 and 3 use the
    /// first skybox at y 0.02, road 1 the second at 0.02, and road 2 the third at 0.06. Any other
    /// value spawns nothing and leaves moto unchanged. Common.currentMotor must index into motor.
    /// </summary>
    void CreateMoto(float posZ)
    {
        if (Common.gameRoad == 0)
        {
            transform.GetComponentInChildren<Skybox>().material.SetTexture("_FrontTex", skybox1); ;
            moto = Instantiate(motor[Common.currentMotor],
                        new Vector3(0.0f, 0.02f, posZ),
                        motor[Common.currentMotor].transform.rotation) as GameObject;
        }
        else if (Common.gameRoad == 1)
        {
            transform.GetComponentInChildren<Skybox>().material.SetTexture("_FrontTex", skybox2); ;

            moto = Instantiate(motor[Common.currentMotor],
                        new Vector3(0, 0.02f, posZ),
                        motor[Common.currentMotor].transform.rotation) as GameObject;
        }
        else if (Common.gameRoad == 2)
        {
            transform.GetComponentInChildren<Skybox>().material.SetTexture("_FrontTex", skybox3); ;
            moto = Instantiate(motor[Common.currentMotor],
                        new Vector3(0, 0.06f, posZ),
                        motor[Common.currentMotor].transform.rotation) as GameObject;
        }
        else if (Common.gameRoad == 3)
        {
            transform.GetComponentInChildren<Skybox>().material.SetTexture("_FrontTex", skybox1); ;
            moto = Instantiate(motor[Common.currentMotor],
                        new Vector3(0f, 0.02f, posZ),
                        motor[Common.currentMotor].transform.rotation) as GameObject;
        }
    }

    /// <summary>
    /// Unlocks road N+1 once the score beats SelectRoad.highScore[N] and the road isn't already
    /// unlocked, and reports the unlock with this run's item counts.
    /// </summary>
    void UnlockRoadMethod()
    {
        // The score is read once for the report; the comparisons below reload it.
        float roadScore = dataHandler.LoadScoreCount();
        if (dataHandler.LoadScoreCount() > SelectRoad.highScore[0] && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad1Unlocked.ToString()).ToString()))
        {
            dataHandler.SaveIsRoad1Unlocked(true);
            AndTrack.RoadsTrack(Common.productRoadID[1], Common.productRoadDesc[1], 0);//解锁场景
            AndTrack.PropsUsedInRoadUnlockTrack(Common.productRoadDesc[Common.gameRoad], Common.productCarDesc[Common.currentMotor], roadScore,
                                                Common.productRoadDesc[1], ItemsAndMessages.unlockGemUsed,
                                                ItemsAndMessages.unlockRocketUsed, ItemsAndMessages.unlockNitroUsed);//解锁之后的道具使用情况
        }
        if (dataHandler.LoadScoreCount() > SelectRoad.highScore[1] && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad2Unlocked.ToString()).ToString()))
        {
            dataHandler.SaveIsRoad2Unlocked(true);
            AndTrack.RoadsTrack(Common.productRoadID[2], Common.productRoadDesc[2], 0);//解锁场景
            AndTrack.PropsUsedInRoadUnlockTrack(Common.productRoadDesc[Common.gameRoad], Common.productCarDesc[Common.currentMotor], roadScore,
                                                Common.productRoadDesc[2], ItemsAndMessages.unlockGemUsed,
                                                ItemsAndMessages.unlockRocketUsed, ItemsAndMessages.unlockNitroUsed);
        }
        if (dataHandler.LoadScoreCount() > SelectRoad.highScore[2] && !bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad3Unlocked.ToString()).ToString()))
        {
            dataHandler.SaveIsRoad3Unlocked(true);
            AndTrack.RoadsTrack(Common.productRoadID[3], Common.productRoadDesc[3], 0);//解锁场景
            AndTrack.PropsUsedInRoadUnlockTrack(Common.productRoadDesc[Common.gameRoad], Common.productCarDesc[Common.currentMotor], roadScore,
                                                Common.productRoadDesc[3], ItemsAndMessages.unlockGemUsed,
                                                ItemsAndMessages.unlockRocketUsed, ItemsAndMessages.unlockNitroUsed);
        }
    }

    /// <summary>
    /// Pauses the run when the application is paused, except at game over or in save-me. During a
    /// purchase it keeps time frozen but clears isPause, so the pause menu is not drawn over the
    /// purchase.
    /// </summary>
    void OnApplicationPause()
    {
        if (!isGameOver && !isSaveMe)
        {
            isPause = true;
            Time.timeScale = 0;
        }

        if (!string.IsNullOrEmpty(Dashboard.currentPurchase))
        {
            isPause = false;
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// The string argument is ignored; this re-arms isSubmit so the next submit, menu, replay or
    /// back press saves the score again.
    /// </summary>
    public void ActExit(string str)
    {
        isSubmit = true;
    }
}
