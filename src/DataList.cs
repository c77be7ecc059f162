/// <summary>
/// Holds one player's saved game state as plain values: the launch count, rating and unit flags,
/// the chosen car, road and view, play time, currency and item counts, gift amounts, unlock
/// numbers, per-car and per-road unlock flags, the score, settings and a list of score records.
/// Each private field has a public property whose setter stores the value as given and whose getter
/// returns it, with no checks, conversions or links between fields. Several yes/no settings are
/// held as int, while the unlock flags are bool. Fields without an initializer start at zero or
/// false.
/// </summary>
public class DataList
{
    /// <summary>
    /// Starts at 0 on a new instance, and nothing here increments it, so the count changes only
    /// when a caller writes RunTime.
    /// </summary>
    private int runTime;              //記錄遊戲啟動次數
    private int isRate;               //該版本遊戲是否已評分
    private int isMph;                //是否使用英哩
    private int isAutoLock;           //控制方向盤快速鎖定
    private int currentMotor;         //目前引擎
    private int currentRoad;          //目前賽道
    private int gameVisualAngle;      //遊戲第一人稱視角

    /// <summary>
    /// Held as a float, unlike the int counters around it, and it starts at 0.
    /// </summary>
    private float playTime;           //花費在各階段的時間

    private int isGiftUsed;           //贈品是否已領取
    /// <summary>
    /// The setter accepts any int, negatives included, and no bound is applied here.
    /// </summary>
    private int gem;                  //儲蓄金額
    private int rocket;               //火箭道具數量
    private int nitro;                //氮氣道具數量

    private int giftGem;              //贈品金額道具
    private int giftRocket;           //贈品火箭道具數量
    private int giftNitro;            //贈品氮氣道具數量

    private int carlock;              //解鎖車輛編號
    private int roadlock;             //解鎖道路編號

    /// <summary>
    /// As bool fields these start false, so on a fresh instance every car and road reads as locked
    /// until its property is set to true.
    /// </summary>
    private bool isCar1Unlocked;     //依編號道路解鎖布林值
    private bool isCar2Unlocked;     //1代表車輛已解鎖可駕駛
    private bool isCar3Unlocked;
    private bool isCar4Unlocked;
    private bool isRoad1Unlocked;    //0代表未解鎖
    private bool isRoad2Unlocked;
    private bool isRoad3Unlocked;

    private float scoreCount;
    public float ScoreCount        //最終得分
    {
        set { scoreCount = value; }
        get { return scoreCount; }
    }

    /// <summary>
    /// Initialized to 2 rather than 0, so a new instance reports version 2 unless the setter
    /// overwrites it.
    /// </summary>
    private int fileVersion = 2;   //資料記錄版本號
    public int FileVersion
    {
        set { fileVersion = value; }
        get { return fileVersion; }
    }

    /// <summary>
    /// The list is created with the instance, so UserDataList on a new object returns an empty list
    /// rather than null, and the setter replaces the whole list reference.
    /// </summary>
    System.Collections.Generic.List<UserData> userDataList = new System.Collections.Generic.List<UserData>();  //成績列表
    public System.Collections.Generic.List<UserData> UserDataList
    {
        set { userDataList = value; }
        get { return userDataList; }
    }

    /// <summary>
    /// Starts at 1, unlike the zero-default int fields above, so music and vibration read as on for
    /// a new instance.
    /// </summary>
    private int isMusic = 1;       //背景音樂開或關
    public int IsMusic
    {
        set { isMusic = value; }
        get { return isMusic; }
    }
    private int isVibrat = 1;      //是否震動
    public int IsVibrat
    {
        set { isVibrat = value; }
        get { return isVibrat; }
    }
    public int RunTime
    {
        set { runTime = value; }
        get { return runTime; }
    }
    public int IsRate
    {
        set { isRate = value; }
        get { return isRate; }
    }
    /// <summary>
    /// The strings start as string.Empty rather than null, so a new instance returns a zero-length
    /// value.
    /// </summary>
    private string currentUser = string.Empty;               //玩家姓名
    public string CurrentUser
    {
        set { currentUser = value; }
        get { return currentUser; }
    }
    public int IsMph
    {
        set { isMph = value; }
        get { return isMph; }
    }
    public int IsAutoLock
    {
        set { isAutoLock = value; }
        get { return isAutoLock; }
    }
    private string lastRunTime = string.Empty;    //最近啟動時間
    public string LastRunTime
    {
        set { lastRunTime = value; }
        get { return lastRunTime; }
    }
    public int CurrentMotor
    {
        set { currentMotor = value; }
        get { return currentMotor; }
    }
    public int CurrentRoad
    {
        set { currentRoad = value; }
        get { return currentRoad; }
    }
    public int GameVisualAngle
    {
        set { gameVisualAngle = value; }
        get { return gameVisualAngle; }
    }
    public float PlayTime
    {
        set { playTime = value; }
        get { return playTime; }
    }
    private string giftTime = string.Empty;   //領取贈品的時間
    public string GiftTime
    {
        set { giftTime = value; }
        get { return giftTime; }
    }
    public int IsGiftUsed
    {
        set { isGiftUsed = value; }
        get { return isGiftUsed; }
    }
    public int Gem
    {
        set { gem = value; }
        get { return gem; }
    }
    public int Rocket
    {
        set { rocket = value; }
        get { return rocket; }
    }
    public int Nitro
    {
        set { nitro = value; }
        get { return nitro; }
    }
    public int GiftGem
    {
        set { giftGem = value; }
        get { return giftGem; }
    }
    public int GiftRocket
    {
        set { giftRocket = value; }
        get { return giftRocket; }
    }
    public int GiftNitro
    {
        set { giftNitro = value; }
        get { return giftNitro; }
    }
    public int Carlock
    {
        set { carlock = value; }
        get { return carlock; }
    }
    public int Roadlock
    {
        set { roadlock = value; }
        get { return roadlock; }
    }
    /// <summary>
    /// Defaults to 1, like the music and vibration settings.
    /// </summary>
    private int isUpdateDisplay = 1;    //更新提醒版面開或關
    public int IsUpdateDisplay
    {
        set { isUpdateDisplay = value; }
        get { return isUpdateDisplay; }
    }
    private string updateDisplayTime = string.Empty;       //更新提醒版面啟動時間
    public string UpdateDisplayTime
    {
        set { updateDisplayTime = value; }
        get { return updateDisplayTime; }
    }

    /// <summary>
    /// Five values are packed into one string, separated by a comma and a space. This class never
    /// splits or validates it, so the text is stored exactly as assigned.
    /// </summary>
    private string carUpdateLevel = "0, 0, 0, 0, 0";     //目前升級內容，預設0, 0, 0, 0, 0
    public string CarUpdateLevel
    {
        set { carUpdateLevel = value; }
        get { return carUpdateLevel; }
    }

    public bool IsCar1Unlocked
    {
        set { isCar1Unlocked = value; }
        get { return isCar1Unlocked; }
    }
    public bool IsCar2Unlocked
    {
        set { isCar2Unlocked = value; }
        get { return isCar2Unlocked; }
    }
    public bool IsCar3Unlocked
    {
        set { isCar3Unlocked = value; }
        get { return isCar3Unlocked; }
    }
    public bool IsCar4Unlocked
    {
        set { isCar4Unlocked = value; }
        get { return isCar4Unlocked; }
    }
    public bool IsRoad1Unlocked
    {
        set { isRoad1Unlocked = value; }
        get { return isRoad1Unlocked; }
    }
    public bool IsRoad2Unlocked
    {
        set { isRoad2Unlocked = value; }
        get { return isRoad2Unlocked; }
    }
    public bool IsRoad3Unlocked
    {
        set { isRoad3Unlocked = value; }
        get { return isRoad3Unlocked; }
    }
}
