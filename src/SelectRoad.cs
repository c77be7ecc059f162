/*
 * Lets the player page through the four roads, start a race on an open one, or buy a locked one.
 * Start reads the saved current road and builds the styles and rectangles once. OnGUI redraws
 * every frame and uses IsOpen to choose between the start and unlock buttons. While isStart or
 * isPurchase is set, OnGUI draws only Alerts and Update ignores the back key. A purchase ends when
 * PurchaseSuccess or PurchaseFailed arrives by message, and StartGame leaves the screen by loading
 * level 0 with ScenesInit.mode set to 1.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// The road selection, the road counterpart of SelectMoto: road 0 is always open, road n opens
/// once a score passed highScore[n - 1] (isRoadNUnlocked) or its bit in the road lock is bought.
/// </summary>
public class SelectRoad : MonoBehaviour {
	/// <summary>
	/// The scores that open roads 1 to 3.
	/// </summary>
	public static float[] highScore = Common.scoreLevel;

	public GameObject playMusic;//音乐对象
	public Texture2D next,nextOn;//向后
	public Texture2D prew,prewOn;//向前
	public Texture2D backBtn,backBtnOn;//返回按钮

	private GUIStyle nextBtnStyle, prewBtnStyle, backBtnStyle, startBtnStyle, unlockBtnStyle, alertBtnStyle;
	private GUIStyle roadDesc;//文字样式
	private Texture2D alertBg;//提示框背景
	private Rect nextRect, prewRect, backBtnRect, startBtnRect, roadDescRect, alertBgRect, alertOkBtnRect;
	private DataHandler dataHandler;
	private int selectRoad;//选择的道路
	private bool isStart;//是否开始
	private bool isPurchase;//是否在购买中
	private bool showPurchaseFailedAlert;//是否显示购买失败
	private bool showNetWorkAlert;//是否显示网络提示

	void Start() {
		dataHandler = new DataHandler();
		// The saved current road is the first one shown. It must parse as an int, and OnGUI
		// indexes arrays with it, so it is expected to be 0..3.
		selectRoad = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString());
		float ratioX = Screen.width / 800.0f, ratioY = Screen.height / 1280.0f;
		Texture2D startBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start") as Texture2D;
		Texture2D unlockBtn = Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock") as Texture2D;
		Texture2D alertOkBtn = Resources.Load("Dashboard/alert_btn_ok") as Texture2D;
		alertBg = Resources.Load("Dashboard/alert_bg") as Texture2D;

		nextBtnStyle = Style(next, nextOn);
		prewBtnStyle = Style(prew, prewOn);
		backBtnStyle = Style(backBtn, backBtnOn);
		startBtnStyle = Style(startBtn, Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_start_on") as Texture2D);
		unlockBtnStyle = Style(unlockBtn, Resources.Load(GUILanguage.resourcePath + "SelectRoad/selectecar_btn_unlock_on") as Texture2D);
		alertBtnStyle = Style(alertOkBtn, Resources.Load("Dashboard/alert_btn_ok_on") as Texture2D);
		roadDesc = new GUIStyle();
		roadDesc.font = Resources.Load(GUILanguage.resourcePath + "Font/AFPEPSI_") as Font;
		roadDesc.fontSize = (int)(30 * GUIConfig.scalingY);
		roadDesc.normal.textColor = new Color(180.0f/255, 1.0f, 10.0f/255, 1);
		roadDesc.alignment = TextAnchor.MiddleCenter;

		nextRect = new Rect(Screen.width - next.width * ratioX, Screen.height / 1.9f, next.width * ratioX, next.height * ratioY);
		prewRect = new Rect(0, Screen.height / 1.9f, prew.width * ratioX, prew.height * ratioY);
		backBtnRect = new Rect(0, Screen.height / 95f, backBtn.width * ratioX, backBtn.height * ratioY);
		startBtnRect = new Rect((Screen.width - startBtn.width * ratioX) / 2.0f, Screen.height / 1.2f, startBtn.width * ratioX, startBtn.height * ratioY);
		roadDescRect = new Rect(Screen.width / 8f, Screen.height / 8f, Screen.width * 0.75f, Screen.height / 3f);
		// The alert uses GUIConfig's shared scaling instead of the local ratios, so the two agree
		// only if GUIConfig was refreshed for the current screen size.
		alertBgRect = new Rect((Screen.width - alertBg.width * GUIConfig.scalingX) / 2.0f, (Screen.height - alertBg.height * GUIConfig.scalingY) / 2.0f,
		                       alertBg.width * GUIConfig.scalingX, alertBg.height * GUIConfig.scalingY);
		alertOkBtnRect = new Rect((Screen.width - alertOkBtn.width * GUIConfig.scalingX) / 2.0f, alertBgRect.y + alertBgRect.height * 3f / 4f,
		                          alertOkBtn.width * GUIConfig.scalingX, alertOkBtn.height * GUIConfig.scalingY);
	}

	static GUIStyle Style(Texture2D normal, Texture2D active) {
		GUIStyle style = new GUIStyle();
		style.normal.background = normal;
		style.active.background = active;
		return style;
	}

	/// <summary>
	/// Road 0 always; road n once its score was passed or its purchase bit is set.
	/// </summary>
	bool IsOpen(int road) {
		if (road == 0) {
			return true;
		}
		// For road 2 this reads the isRoad2Unlocked flag and tests bit 1 (mask 2) of the road
		// lock, the same bit PurchaseSuccess sets for that road.
		ItemKeys unlocked = (ItemKeys)Enum.Parse(typeof(ItemKeys), "isRoad" + road + "Unlocked");
		return bool.Parse(dataHandler.GetValueFromHashTable(unlocked.ToString()).ToString()) || (dataHandler.LoadRoadLock() & (1 << (road - 1))) != 0;
	}

	void Update() {
		//Android的返回键，或F12键
		if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12)) {
			if (!isStart && !isPurchase) {
				Back();
			}
		}
	}

	void Back() {
		// 播放主页音乐
		if (Common.isMusic) {
			playMusic.SendMessage("PlayMusic", "homepage");
		}
		ScenesInit.initScene(0);
	}

	void OnGUI() {
		bool open = IsOpen(selectRoad);
		// Road 0 takes its name from the text after the first underscore of its product
		// description, or the whole text if there is none; roads 1..3 use rdName[selectRoad - 1].
		string name = selectRoad == 0 ? Common.productRoadDesc[0].Substring(Common.productRoadDesc[0].IndexOf('_') + 1) : GUILanguage.rdName[selectRoad - 1];
		if (open) {
			GUI.Label(roadDescRect, name, roadDesc);
		} else {
			GUI.Label(roadDescRect, name + "\n\n" + GUILanguage.purRdDesc + "\n\n" + GUILanguage.unlockDesc + "\n" +
			          GUILanguage.bestScoreDesc + highScore[selectRoad - 1] + "\n" + GUILanguage.orDesc + "\n" +
			          GUILanguage.purchaseDesc + " " + GUILanguage.roadPrice[selectRoad - 1] + " " + GUILanguage.toUnlockDesc, roadDesc);
		}
		// Returning here keeps the buttons from being drawn, so no second start or purchase can
		// begin while one is pending.
		if (isStart || isPurchase) {
			Alerts();
			return;
		}
		if (GUI.Button(prewRect, string.Empty, prewBtnStyle)) {
			// Adding 3 modulo 4 steps back with wraparound: from 0 it gives 3, and from 2 it gives
			// 1.
			selectRoad = (selectRoad + 3) % 4;
		}
		if (GUI.Button(nextRect, string.Empty, nextBtnStyle)) {
			selectRoad = (selectRoad + 1) % 4;
		}
		if (GUI.Button(backBtnRect, string.Empty, backBtnStyle)) {
			Back();
		}
		// Start and unlock share one rectangle, and only one of them is drawn: start when the road
		// is open, unlock otherwise.
		if (open && GUI.Button(startBtnRect, string.Empty, startBtnStyle)) {
			isStart = true;
			Common.gameRoad = selectRoad;
			dataHandler.saveCurrentRoad(selectRoad);
			StartCoroutine(StartGame());
		} else if (!open && GUI.Button(startBtnRect, string.Empty, unlockBtnStyle)) {
			if (Dashboard.NetwokReachable()) {
				isPurchase = true;
				AndTrack.PurchaseClick(Common.productRoadID[selectRoad], Common.productRoadDesc[selectRoad], Common.productsRoadPrice[selectRoad - 1]);
			} else {
				// With no network the purchase flag still locks the screen, so the alert's OK
				// button is the only way back to the other buttons.
				isPurchase = true;
				showNetWorkAlert = true;
			}
		}
	}

	void Alerts() {
		if (showPurchaseFailedAlert || showNetWorkAlert) {
			GUI.DrawTexture(alertBgRect, alertBg);
			GUI.Label(alertBgRect, showNetWorkAlert ? GUILanguage.networkAlertDesc : GUILanguage.purFailDesc + "\n\n\n" + GUILanguage.retryDesc, roadDesc);
			if (GUI.Button(alertOkBtnRect, string.Empty, alertBtnStyle)) {
				isPurchase = false;
				showPurchaseFailedAlert = false;
				showNetWorkAlert = false;
			}
		}
	}

	/// <summary>
	/// 购买成功：保存道路的购买位
	/// </summary>
	void PurchaseSuccess(string str) {
		int road = Array.IndexOf(Common.productRoadID, str);
		// An id not in the list gives -1, and road 0 gives 0. Neither sets a bit, but both still
		// end the purchase below.
		if (road > 0) {
			dataHandler.SaveRoadLock(dataHandler.LoadRoadLock() | (1 << (road - 1)));
		}
		isPurchase = false;
	}

	void PurchaseFailed(string str) {
		// isPurchase stays set, so the screen stays locked on the failure alert until its OK
		// button clears both flags.
		showPurchaseFailedAlert = true;
	}

	/// <summary>
	/// 协程等待2秒关闭音乐，开始游戏
	/// </summary>
	IEnumerator StartGame() {
		yield return new WaitForSeconds(2);
		playMusic.SendMessage("CloseMusic");
		Common.gameIsStart = !Common.gameIsStart;
		Application.LoadLevel(0);
		// ScenesInit.MainLevel reads mode when level 1 loads, so setting it to 1 makes that load
		// build the race instead of the home page.
		ScenesInit.mode = 1;
	}
}
