using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static state shared across scenes; values persist between games until reset by hand.
/// </summary>
public static class ItemsAndMessages {
				
		#region Start and end of each game

		public static bool calcScoreBonus = true;
		
		//used for mathine killed and item purchased record
		public static int selectMotor = 0;
		public static int selectRd = 0;
		public static bool isSetSelectRd = false;
		public static bool isSetSelectMotor = false;
		public static int gameOverCnt = 0;
		public static bool gameOverCntAdded = false;
		
		// for mathine purchased action	
		
		public static bool[] carBought = new bool[4];
		
		// for road purchased action
		
		public static bool[] rdBought = new bool[3];

		#endregion
		
		// For Boss #############################
		public static bool isCrashWhenBoss = false;
		public static bool isFirstLoad = false;
		public static bool isFirstLoadTemp = false;
		/// <summary>
		/// The last rubbish generation time.
		/// 
		/// </summary>
		public static float lastRBGenTime = 0;
		
		/// <summary>
		/// every TBoss seconds each time
		/// </summary>
		public static float bossOccurInterval = 1 * 60;
		/// <summary>
		/// Both intervals are 60 seconds.
		/// </summary>
		public static float bossOccurIntervalTemp = 1 * 60;
		public static float lastBossFinishTime = 0;
		public static float lastBossFinishTimeTemp = 0;
		
		public static bool calcBonus = false;
		public static int attackCnt = 0;
		public static int maxAttkCnt = 3;
		// Is the prefab instance in scene.
		public static bool bossGenerated = false;
		//Has enent occured=
		public static bool bossOccurence = false;
		public static bool bossDefeated = false;
		public static bool bossNtfd = false;
	
		/// <summary>
		/// Resets boss state for a new run; isFirstLoad and lastRBGenTime are left as they are.
		/// </summary>
		public static void BossReSet()
		{
			lastBossFinishTime = 0;
			bossOccurInterval = 1 * 60;
			bossGenerated = false;
			bossOccurence = false;
			bossDefeated = false;
			bossNtfd = false;
			attackCnt = 0;	
		}
		
	#region Save boss occurance status/time, first trigger status	
		/// <summary>
		/// Only timing and the first-load flag are snapshotted; LoadBossStatus restores exactly
		/// these three.
		/// </summary>
		public static void SaveBossStatus()
		{
			lastBossFinishTimeTemp = lastBossFinishTime;
			bossOccurIntervalTemp = bossOccurInterval;
			isFirstLoadTemp = isFirstLoad;	
		}
		
		
		public static void LoadBossStatus()
		{
			lastBossFinishTime = lastBossFinishTimeTemp;
			bossOccurInterval = bossOccurIntervalTemp;
			isFirstLoad = isFirstLoadTemp;	
		}
		#endregion

		
		//For shared varible and property variable ###############
		public static bool isNitro = false;
		public static bool isRocket = false;
		public static bool isGlow = false;
		public static bool oneTimeTrigger = false;
		public static bool isOnAir = false;
		public static bool shiftTrigger = false;
		public static float nitroStartTime = 0;
		/// <summary>
		/// This is in metres per second: 53.6448 m/s × 3.6 = 193.1 kph.
		/// </summary>
		public static float nitrogenMaxSpeed = 53.6448f;   //192.5 kph
		public static bool htNewable = true;
		
		public static float nitroDuration = 10;  					// Nitro Skill times
		public static float btnFlashDuration = 1;					// keep time of nitro button flashing
		public static float screenFlashDuration = 1;  			// keep time of screen flashing
		
		public static bool rBsAndCarsDestroyed = false;			// identify if cars and rubbish
																// has being destroyed
		public static int currentUsedGemCount = 0;  			// display how many gems are used.
		public static float nitroGlowDuration = 3;				// nitro glow time	
		public static string currentPurchaseProdId = string.Empty;
		public static int currentCarlock = 0;
		public static int currentRoadlock = 0;
		public static int unlockGemUsed = 0;
		public static int unlockRocketUsed = 0;
		public static int unlockNitroUsed = 0;
		
		public static List<ItemType> useItemTypeList = new List<ItemType>();
		
		// ###############
}
