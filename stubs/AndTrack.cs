// Stand-in for the game's native phone side (the Android plugin that AndTrack calls into): the store,
// ads, analytics, the leaderboard and the high-score dialog. It prints what it is given. The store
// answers unpaid, as a purchase the player did not pay for: it sends PurchaseFailed back, by
// SendMessage on the next frame, to the scene object whose script asked. Only a test's own call
// (answerPaid, visible to the tests alone) makes it answer paid with PurchaseSuccess(productId).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public class AndTrack
{
	internal static bool answerPaid;

	public static void PurchaseClick(string productId, string desc, string price)
	{
		Purchase(productId, desc, price, FindCaller());
	}

	public static void PurchaseClick(string productId, string desc, string price, bool fromCarSelection)
	{
		Purchase(productId, desc, price, FindCaller());
	}

	static void Purchase(string productId, string desc, string price, Type caller)
	{
		Engine.Print("AndTrack.PurchaseClick " + productId + " " + desc + " " + price);
		bool paid = answerPaid;
		Engine.Post(() =>
		{
			var target = UnityEngine.Object.FindObjectOfType(caller) as Component;
			if (target == null) return;
			if (paid) target.SendMessage("PurchaseSuccess", productId);
			else target.SendMessage("PurchaseFailed", productId);
		});
	}

	// the script of the scene that called into the plugin
	static Type FindCaller()
	{
		return new StackTrace().GetFrames().Select(f => f.GetMethod().DeclaringType)
			.FirstOrDefault(t => t != null && typeof(MonoBehaviour).IsAssignableFrom(t));
	}

	public static void ShowHighScore(string list) { Engine.Print("AndTrack.ShowHighScore " + list); }

	public static void SubimtHighScore(float score, string list) { Engine.Print("AndTrack.SubimtHighScore " + score + " " + list); }

	public static void ShowAd() { Engine.Print("AndTrack.ShowAd"); }

	public static void CarsTrack(string productId, string desc, int how) { Engine.Print("AndTrack.CarsTrack " + productId + " " + desc + " " + how); }

	public static void RoadsTrack(string productId, string desc, int how) { Engine.Print("AndTrack.RoadsTrack " + productId + " " + desc + " " + how); }

	public static void PropsUsedInRoadUnlockTrack(string road, string car, float score, string unlockedRoad, int gems, int rockets, int nitros)
	{
		Engine.Print("AndTrack.PropsUsedInRoadUnlockTrack " + road + " " + car + " " + score + " " + unlockedRoad + " " + gems + " " + rockets + " " + nitros);
	}

	/// <summary>Deletes the save file, car.xml in persistentDataPath.</summary>
	public static void DeleteHighScore()
	{
		Engine.Print("AndTrack.DeleteHighScore");
		File.Delete(Path.Combine(Application.persistentDataPath, "car.xml"));
	}
}
