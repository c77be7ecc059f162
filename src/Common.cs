/*
 * Holds game-wide settings, progress counters and store catalogue data as mutable static fields,
 * so any script can read or change them without an instance; the missile script, for example,
 * reads isMusic before playing its launch sound. The two methods switch the screen's sleep timeout
 * between the device setting and never sleeping.
 */
using UnityEngine;

public class Common
{
	public static string defaultName = "Player";

	public static int currentVersionCode = 8;

	public static int highScore = 0;

	/// <summary>
	/// Sound starts enabled; when false, the missile adds no audio source at all.
	/// </summary>
	public static bool isMusic = true;

	public static bool isVibrat = true;

	public static int runTime = 0;

	public static string lastRunTime = string.Empty;

	public static bool isRate = false;

	public static string currentUser = string.Empty;

	public static bool isMph = true;

	public static bool isAutoLock = true;

	public static int gameRoad = 0;

	public static int currentMotor = 0;

	public static bool gameVisualAngle = false;

	public static float playTime = 0f;

	public static bool gameIsStart = false;

	public static bool isReborn = false;

	public static bool isFirstSavemeOver = false;

	public static float scoreRecord = 0f;

	/// <summary>
	/// Level numbering starts at 1, unlike the other records, which start at 0.
	/// </summary>
	public static int levelRecord = 1;

	public static float minSpeedRecord = 0f;

	public static float maxSpeedRecord = 0f;

	public static int gemCount = 0;

	public static int giftGemCount = 0;

	/// <summary>
	/// The three gift kinds use distinct codes 0, 1 and 2.
	/// </summary>
	public const int giftGem = 0;

	public const int giftRocket = 1;

	public const int giftNitro = 2;

	public static int nitroCount = 0;

	public static int giftNitroCount = 0;

	public static int rocketCount = 0;

	public static int giftRocketCount = 0;

	public static string giftTime = string.Empty;

	public static int isGiftUsed = 0;

	public const int purchaseGoodsCount = 10;

	public static string nitroIAB = "nitro";

	public static string rocketIAB = "rocket";

	public static string gemIAB = "gem";

	public static string iOSAdUnitId = "YOUR_IOS_AD_UNIT_ID";

	public static string androidAdUnitId = "YOUR_ANDROID_AD_UNIT_ID";

	public static bool isPropsZero = true;

	/// <summary>
	/// Prices are kept as text, so any arithmetic on them needs parsing first.
	/// </summary>
	public static string[] productsPrice = new string[]
	{
		"1",
		"5",
		"10",
		"99"
	};

	public static string[] productsCarPrice = new string[]
	{
		"1",
		"5",
		"10",
		"20"
	};

	public static string[] productsRoadPrice = new string[]
	{
		"2.99",
		"4.99",
		"6.99"
	};

	/// <summary>
	/// Gem entries line up by position with productGemDesc and productGemCount: the ID suffix
	/// matches the count at the same index, e.g. index 2 is gem30 with count 30.
	/// </summary>
	public static string[] productGemID = new string[]
	{
		"gem2",
		"gem12",
		"gem30",
		"gem365"
	};

	public static string[] productGemDesc = new string[]
	{
		"怒火狂飙_宝石x2",
		"怒火狂飙_宝石x12",
		"怒火狂飙_宝石x30",
		"怒火狂飙_宝石x365"
	};

	public static int[] productGemCount = new int[]
	{
		2,
		12,
		30,
		365
	};

	/// <summary>
	/// Rocket packs use the same layout, with the ID ending in the count at the same index, e.g.
	/// rocket28 gives 28.
	/// </summary>
	public static string[] productRocketID = new string[]
	{
		"rocket5",
		"rocket28",
		"rocket58",
		"rocket688"
	};

	public static string[] productRocketDesc = new string[]
	{
		"怒火狂飙_天雷x5",
		"怒火狂飙_天雷x28",
		"怒火狂飙_天雷x58",
		"怒火狂飙_天雷x688"
	};

	public static int[] productRocketCount = new int[]
	{
		5,
		28,
		58,
		688
	};

	/// <summary>
	/// Holds two entries, so valid indexes are 0 and 1.
	/// </summary>
	public static int[] productRocketPresentCount = new int[]
	{
		2,
		18
	};

	public static string[] productNitroID = new string[]
	{
		"nitro2",
		"nitro12",
		"nitro30",
		"nitro365"
	};

	public static string[] productNitroDesc = new string[]
	{
		"怒火狂飙_加速x2",
		"怒火狂飙_加速x12",
		"怒火狂飙_加速x30",
		"怒火狂飙_加速x365"
	};

	public static int[] productNitroCount = new int[]
	{
		2,
		12,
		30,
		365
	};

	public static int[] productNitroPresentCount = new int[]
	{
		5,
		66
	};

	public static string[] productCarID = new string[]
	{
		"car1",
		"car2",
		"car3",
		"car4"
	};

	public static string[] productCarDesc = new string[]
	{
		"怒火狂飙_宝马Z4",
		"怒火狂飙_法拉利LaFerrari",
		"怒火狂飙_兰博基尼",
		"怒火狂飙_宝马I8",
		"怒火狂飙_约翰迪尔904"
	};

	public static string[] productRoadID = new string[]
	{
		"road0",
		"road1",
		"road2",
		"road3"
	};

	public static string[] productRoadDesc = new string[]
	{
		"怒火狂飙_SnowMountain",
		"怒火狂飙_DoomsDay",
		"怒火狂飙_TravelWorld",
		"怒火狂飙_WayHome"
	};

	/// <summary>
	/// Thresholds rise in steps of 10000 and are floats, matching scoreRecord.
	/// </summary>
	public static float[] scoreLevel = new float[]
	{
		10000f,
		20000f,
		30000f
	};

	public static void lockScreen()
	{
		// Hands the sleep timer back to the device.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static void unlockScreen()
	{
		// Keeps the screen on.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
