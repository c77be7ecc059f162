/*
 * Holds every piece of text shown by the interface, plus the resource folder prefix and the price
 * labels, each kept in a Chinese and an English form. Every public field starts out pointing at
 * its Chinese form. SwitchToEng points the switched fields at their English forms, but only when
 * the device's system language is English. Callers read the public fields directly, for example
 * GameInfo builds Resources.Load paths from resourcePath. So SwitchToEng has to run before those
 * reads, and anything already read keeps its Chinese text. Nothing here points the fields back to
 * Chinese.
 */
using UnityEngine;

public class GUILanguage {
	
	//system language
	public static SystemLanguage sysLang = Application.systemLanguage;

	//product name
	public static string productNameCn = "怒火狂飙";
	/// <summary>
	/// Neither product name is changed by SwitchToEng; callers choose between the two fields
	/// themselves.
	/// </summary>
	public static string productNameEn = "GTO Racing";
	
	// resource path
	private static string resourcePathCn = "CN/";
	private static string resourcePathEn = "EN/";
	/// <summary>
	/// Prefix joined to sub-paths before loading resources, for example "CN/" +
	/// "GameInfoPrefabs/Ready" gives "CN/GameInfoPrefabs/Ready". After switching, every such asset
	/// must also exist under the English folder, because Resources.Load returns null for a missing
	/// path.
	/// </summary>
	public static string resourcePath = resourcePathCn;
	
	// road name
	private static string[] rdNameCn = new string[]{"末日怒火","环游世界","回家过年"};
	private static string[] rdNameEn = new string[]{"Road of Fury","Around the World","The Way Home"};
	/// <summary>
	/// The public array is the same array object as one of the private ones, so writing an element
	/// changes that language's table. Index i names road i, and the three entries line up with the
	/// three entries of roadPrice and ItemsAndMessages.rdBought.
	/// </summary>
	public static string[] rdName = rdNameCn;
	
	// car name
	private static string[] carNameCn = new string[]{"法拉利 LAFERRARI","兰博基尼 埃文塔多 ","宝马 I8","约翰迪尔 904"};
	private static string[] carNameEn = new string[]{"Ferrari LAFERRARI","Lamborghini Aventador","BMW I8","John deere 904"};
	/// <summary>
	/// Four entries, matching carPrice and ItemsAndMessages.carBought by index.
	/// </summary>
	public static string[] carName = carNameCn;
		

	// score bonus desc
	private static string scoreBonusDescCn = "分数加成：";
	private static string scoreBonusDescEn = "Score Bonus : ";
	/// <summary>
	/// Label text followed by a value, so each form ends with its own separator.
	/// </summary>
	public static string scoreBonusDesc = scoreBonusDescCn;

	// unlock desc
	private static string unlockDescCn = "解锁条件：";
	private static string unlockDescEn = "Unlock Condition: ";
	public static string unlockDesc = unlockDescCn;
	
	// Total Miles
	private static string totalMileDescCn = "总里程：";
	private static string totalMileDescEn = "Total Miles: ";
	public static string totalMileDesc = totalMileDescCn;
	
	// Best Score
	private static string bestScoreDescCn = "最高分：";
	private static string bestScoreDescEn = "Best Score: ";
	public static string bestScoreDesc = bestScoreDescCn;
	
	// purchase
	private static string purchaseDescCn = "支付";
	private static string purchaseDescEn = "Purchase";
	public static string purchaseDesc = purchaseDescCn;
	
	// to unlock
	private static string toUnlockDescCn = "以解锁";
	private static string toUnlockDescEn = "to unlock";
	public static string toUnlockDesc = toUnlockDescCn;
	
	// current status
	private static string currentStatusDescCn = "当前状态：";
	private static string currentStatusDescEn = "Current Status: ";
	public static string currentStatusDesc = currentStatusDescCn;
	
	// or
	private static string orDescCn = "或";
	private static string orDescEn = "Or";
	public static string orDesc = orDescCn;
	
	// network error
	private static string networkAlertDescCn = "网络当前不可用!";
	private static string networkAlertDescEn = "Network unavailable!";
	public static string networkAlertDesc = networkAlertDescCn;
	
	// purchase failed
	private static string purFailDescCn = "支付失败！";
	private static string purFailDescEn = "Purchase failed!";
	public static string purFailDesc = purFailDescCn;
	
	// restore failed
	private static string rstFailDescCn = "恢复失败！";
	private static string rstFailDescEn = "Restore failed!";
	public static string rstFailDesc = rstFailDescCn;
	
	// retry
	private static string retryDescCn = "稍后请重试！";
	private static string retryDescEn = "Please retry later!";
	public static string retryDesc = retryDescCn;
	
	// purchase succRst
	private static string purSuccDescCn = "支付成功！";
	private static string purSuccDescEn = "Purchase succeeded!";
	public static string purSuccDesc = purSuccDescCn;
	
	// restore successful
	private static string rstSuccDescCn = "恢复购买成功！";
	private static string rstSuccDescEn = "Restore succeeded!";
	public static string rstSuccDesc = rstSuccDescCn;

	// enjoy
	private static string enjoyDescCn = "尽情享受吧！";
	private static string enjoyDescEn = "Enjoy it!";
	public static string enjoyDesc = enjoyDescCn;
	
	//please wait;
	private static string plsWaitDescCn = "请耐心等待！";
	private static string plsWaitDescEn = "Please wait!";
	public static string plsWaitDesc = plsWaitDescCn;
	
	// Purchase notification
	private static string purNtfDescCn = "购买正在处理中！";
	private static string purNtfDescEn = "Purchase in processing!";
	public static string purNtfDesc = purNtfDescCn;
	
	//Boss notification
	private static string bossNtfDescCn = "您获得了击杀Boss奖励！";
	private static string bossNtfDescEn = "Bonus of the boss defeated!";
	public static string bossNtfDesc = bossNtfDescCn;
	
	// score notification
	private static string scoreNtfDescCn = "您获得了分数奖励！";
	private static string scoreNtfDescEn = "Bonus of the score you got!";
	public static string scoreNtfDesc = scoreNtfDescCn;
	
	// purchase car
	private static string purCarDescCn = "有兴趣解锁新的车辆？";
	private static string purCarDescEn = "Wanna get a new car?";
	public static string purCarDesc = purCarDescCn;
	
	// purchase road
	private static string purRdDescCn = "想在新的场景中玩耍？";
	private static string purRdDescEn = "Wanna play a new scene?";
	public static string purRdDesc = purRdDescCn;
	
	// Restore notification
	private static string rstNtfDescCn = "恢复正在处理中！";
	private static string rstNtfDescEn = "Restore in processing!";
	public static string rstNtfDesc = rstNtfDescCn;
	
	// car price
	private static string[] carPriceCn = new string[]{"￥6.00","￥12.00","￥30.00","￥45.00"};
	private static string[] carPriceEn = new string[]{"$0.99","$1.99","$4.99","$6.99"};
	/// <summary>
	/// Display strings only, not amounts used in any calculation. Index i is the label for the car
	/// at carName[i]. After switching, currency and amounts both change, for example index 0
	/// becomes "$0.99".
	/// </summary>
	public static string[] carPrice = carPriceCn;
	
	// road price
	private static string[] roadPriceCn = new string[]{"￥18.00","￥30.00","￥45.00"};
	private static string[] roadPriceEn = new string[]{"$2.99","$4.99","$6.99"};
	public static string[] roadPrice = roadPriceCn;
	
	//rocket price
	private static string[] rockPriceCn = new string[]{"￥6.00","￥12.00","￥30.00","￥198.00"};
	private static string[] rockPriceEn = new string[]{"$0.99","$1.99","$4.99","$29.99"};
	/// <summary>
	/// Four price tiers; rockets, nitro and gems use the same tier labels in each language.
	/// </summary>
	public static string[] rockPrice = rockPriceCn;
		
	//nitro price
	private static string[] nitroPriceCn = new string[]{"￥6.00","￥12.00","￥30.00","￥198.00"};
	private static string[] nitroPriceEn = new string[]{"$0.99","$1.99","$4.99","$29.99"};
	public static string[] nitroPrice = nitroPriceCn;
	
	//gem price
	private static string[] gemPriceCn = new string[]{"￥6.00","￥12.00","￥30.00","￥198.00"};
	private static string[] gemPriceEn = new string[]{"$0.99","$1.99","$4.99","$29.99"};
	public static string[] gemPrice = gemPriceCn;
	
	//gem purchase label
	private static string gemPurchaseLabelStrCn = "此次复活还差{0}个宝石";
	private static string gemPurchaseLabelStrEn = "{0} more gems to save me";
	/// <summary>
	/// A composite format string whose {0} takes the missing gem count, so string.Format with 3
	/// gives "3 more gems to save me" in English.
	/// </summary>
	public static string gemPurchaseLabelStr = gemPurchaseLabelStrCn;
	
	/// <summary>
	/// A one-way switch. For any system language other than English it leaves every field
	/// unchanged, and calling it again after a switch reassigns the same values.
	/// </summary>
	public static void SwitchToEng()
	{
		if(sysLang == SystemLanguage.English)
		{
			resourcePath = resourcePathEn;
			rdName = rdNameEn;
			carName = carNameEn;
			scoreBonusDesc = scoreBonusDescEn;
			unlockDesc = unlockDescEn;
			totalMileDesc = totalMileDescEn;

			purCarDesc = purCarDescEn;
			purRdDesc = purRdDescEn;
			
			bestScoreDesc = bestScoreDescEn;
			purchaseDesc = purchaseDescEn;
			toUnlockDesc = toUnlockDescEn;
			currentStatusDesc = currentStatusDescEn;
			orDesc = orDescEn;
			networkAlertDesc = networkAlertDescEn;
			purFailDesc = purFailDescEn;
			retryDesc = retryDescEn;
			purSuccDesc = purSuccDescEn;
			enjoyDesc = enjoyDescEn;
			plsWaitDesc = plsWaitDescEn;
			purNtfDesc = purNtfDescEn;
			bossNtfDesc = bossNtfDescEn;
			scoreNtfDesc = scoreNtfDescEn;
			rstNtfDesc = rstNtfDescEn;
			rstSuccDesc = rstSuccDescEn;
			rstFailDesc = rstFailDescEn;
			
			// All the price arrays are switched together here, so car, road and item prices never
			// show a mix of currencies.
			carPrice = carPriceEn;
			roadPrice = roadPriceEn;
			nitroPrice = nitroPriceEn;
			rockPrice = rockPriceEn;
			gemPrice = gemPriceEn;
			gemPurchaseLabelStr = gemPurchaseLabelStrEn;
		}
	}
}
