/*
 * Picks random gift bundles and keeps a one-day gift timer. GetGiftStyle1 and GetGiftStyle2 each
 * roll 0–99 and return one [type, count] pair from their table. SaveGiftUsedTime stores the moment
 * one day from now as a binary DateTime string. isGift reads that string and sets the used flag to
 * 1 once the stored moment has passed, or when no time is stored.
 */
using UnityEngine;
using System;

public class GiftConfig : MonoBehaviour
{		  
    private const int giftGem = 0;
    private const int giftRocket = 1;
    private const int giftNitro = 2;
	
    private DataHandler dataHandler;
	
    /// <summary>
    /// Each pair is a gift type, one of the constants above, and its count.
    /// </summary>
    static int[][] giftStyle1 = {new int[]{giftGem,1},new int[]{giftGem,2},new int[]{giftNitro,1}};

    public static int[] GetGiftStyle1()
    {
        // Range(0, 100) with ints never returns 100. So the first pair gets 34 of 100 rolls, and
        // the second and third get 33 each.
        int x = UnityEngine.Random.Range(0, 100);
        if (x >= 0 && x <= 33)
            return giftStyle1[0];
        else if (x > 33 && x <= 66)
            return giftStyle1[1];
        else
            return giftStyle1[2];
    }
    
	static int[][] giftStyle2 = {new int[]{giftRocket,1},new int[]{giftRocket,2},new int[]{giftRocket,3}};
	
    public static int[] GetGiftStyle2()
    {
        int x = UnityEngine.Random.Range(0, 100);
        if (x >= 0 && x <= 33)
            return giftStyle2[0];
        else if (x > 33 && x <= 66)
            return giftStyle2[1];
        else
            return giftStyle2[2];
    }
	
	
	
    public static void isGift()
    {
        TimeSpan tSpan;
        string prev = string.Empty;
		
        // With no stored time, prev is now, and the span is zero or more. The ToString/Parse round
        // trip drops the fractions of a second.
        if ((!string.IsNullOrEmpty(Common.giftTime)))
        {
			prev = DateTime.FromBinary(long.Parse(Common.giftTime)).ToString();
        }
        else
        {
			prev = DateTime.Now.ToString();	
        }
		
        tSpan = DateTime.Now - DateTime.Parse(prev);
		
        if (tSpan.TotalSeconds >= 0)
        {
			Common.isGiftUsed = 1;
        	new DataHandler().saveIsGiftUsed(1);
        }
    }

    public static void SaveGiftUsedTime()
    {
		new DataHandler().saveGiftTime(DateTime.Now.AddDays(1).ToBinary().ToString());
    }
}
