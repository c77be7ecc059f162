/*
 * Keeps a one-day timer for showing an update prompt. SaveUpdateDisplayTime stores the moment one
 * day from now. IsUpdateDisPlay saves the display flag 1 once that moment has passed, or when no
 * time is stored.
 */
using UnityEngine;
using System;

public class IsUpdateConfig {
	public IsUpdateConfig ()
	{
	}
	
	public static void IsUpdateDisPlay()
	{
        TimeSpan tSpan;
        string prev = string.Empty;
		string tempTime = (new DataHandler ()).GetValueFromHashTable(ItemKeys.updateDisplayTime.ToString()).ToString ();
        if ((!string.IsNullOrEmpty (tempTime))) {
			prev = DateTime.FromBinary(long.Parse (tempTime)).ToString ();
		} else {
			prev = DateTime.Now.ToString ();	
		}
		
		tSpan = DateTime.Now - DateTime.Parse(prev);
		if (tSpan.TotalSeconds >= 0) {
			new DataHandler().SaveIsUpdateDisplay(1);
		}
	}
	
	public static void SaveUpdateDisplayTime()
	{
        new DataHandler().saveUpdateDisplayTime(DateTime.Now.AddDays(1).ToBinary().ToString());
	}
}
