/*
 * Drives the car selection screen through Play. Each test opens the screen from the home page with
 * a tap and two seconds of frames, then taps arrows and buttons, swipes, and checks the drawn
 * label text, the camera position and values read back through DataHandler. Values saved through
 * DataHandler take hold only after play.Start, which resets the game's statics but keeps the save
 * folder, so tests that seed locks or gems save first and restart before opening the screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarSelectionTests
{
	/// <summary>
	/// Returns the text of the first drawn item of kind label, or null if none is on screen; on
	/// this screen that label is the car's description.
	/// </summary>
	static string Description() { Engine.Drawn label = Engine.screen.FirstOrDefault(d => d.kind == "label"); return label == null ? null : label.text; }

	/// <summary>
	/// Returns the same Play, so it can wrap the constructor inside a using; the two seconds of
	/// frames let the screen and its camera settle before the first check.
	/// </summary>
	static Play OpenCarSelection(Play play)
	{
		play.Tap("homepage_btn_car");
		play.Run(2);
		return play;
	}

	[Fact]
	public void TheArrowsAndASwipeBrowseTheCarsAndTheCameraFollows()
	{
		using (Play play = OpenCarSelection(new Play()))
		{
			Transform selectCamera = GameObject.Find("SelectCamera").transform;
			// The distance between the vectors must be under 0.01, so all three axes count and
			// small float drift still passes.
			Assert.True((selectCamera.position - new Vector3(2752.669f, 28.92628f, 11.50749f)).magnitude < 0.01f);
			Assert.True(play.Shows("selectecar_btn_start"));
			play.Tap("next");
			// The description changes within the three frames that a tap runs, but the camera
			// needs the two extra seconds below to reach the next spot.
			Assert.StartsWith("Ferrari LAFERRARI", Description());
			Assert.Contains("Total Miles: 50", Description());
			play.Run(2);
			// Only x and z move between the two cars' camera spots; y stays at 28.92628.
			Assert.True((selectCamera.position - new Vector3(2793.856f, 28.92628f, 48.31605f)).magnitude < 0.01f);
			// A 300 pixel drag to the right at the same height moves on one car, as the label
			// shows 0.1 s later.
			Input.Drag(new Vector2(100, 600), new Vector2(400, 600));
			play.Run(0.1f);
			Assert.StartsWith("Lamborghini Aventador", Description());
			play.Tap("prew");
			play.Tap("prew");
			play.Tap("prew");
			Assert.StartsWith("John deere 904", Description());
		}
	}

	[Fact]
	public void StartSavesTheCarAndStartsTheRace()
	{
		using (Play play = OpenCarSelection(new Play()))
		{
			// The lock count of 2 is saved and the game restarted, so the third car, two taps of
			// next from the first, can be started; the screen opened in the using line belongs to
			// the run that Start discards.
			new DataHandler().SaveCarLock(2);
			play.Start();
			OpenCarSelection(play);
			play.Tap("next");
			play.Tap("next");
			play.Tap("selectecar_btn_start");
			// The chosen index is written to the saved table as soon as start is tapped, before
			// any level loads.
			Assert.Equal(2, int.Parse(new DataHandler().GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString()));
			play.Run(1.9f);
			// At 1.9 s the mode is still 0; Until then allows one more second for mode 1 and level
			// 1 to arrive together.
			Assert.Equal(0, ScenesInit.mode);
			play.Until(() => ScenesInit.mode == 1 && Engine.loadedLevel == 1, 1);
			Assert.Equal(2, Common.currentMotor);
		}
	}

	[Fact]
	public void ACarOpensAtItsMilesOrWhenPaidForAndTheStoreAnswersUnpaid()
	{
		using (Play play = new Play())
		{
			// SaveData's third value is 50 * 3600 = 180000; saved before the restart, it opens the
			// second car, whose description showed Total Miles: 50, without any lock count.
			new DataHandler().SaveData("ann", 10, 50 * 3600);
			play.Start();
			// Set after Start, because Start sets the network to not reachable when its second
			// argument is false.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			OpenCarSelection(play);
			play.Tap("next");
			Assert.True(play.Shows("selectecar_btn_start"));
			Assert.True(bool.Parse(new DataHandler().GetValueFromHashTable(ItemKeys.isCar1Unlocked.ToString()).ToString()));
			// printed collects every line the engine drained during Run; this tracking line ends
			// with a count of 0 for the car just shown.
			Assert.Contains("AndTrack.CarsTrack car1 怒火狂飙_法拉利LaFerrari 0", play.printed);

			play.Tap("next");
			// AndTrack answers a purchase as unpaid until answerPaid is set, so this first unlock
			// fails.
			play.Tap("selectecar_btn_unlock");
			Assert.Contains("AndTrack.PurchaseClick car2 怒火狂飙_兰博基尼 5", play.printed);
			play.Run(0.1f);
			// After 0.1 s the only label is the failure alert; closing it leaves the unlock button
			// and a saved lock count of 0.
			Assert.StartsWith("Purchase failed!", Engine.screen.Single(d => d.kind == "label").text);
			play.Tap("alert_btn_ok");
			Assert.True(play.Shows("selectecar_btn_unlock"));
			Assert.Equal(0, new DataHandler().LoadCarLock());

			// answerPaid is set back to false by Play.Dispose, so the paid answer does not reach
			// later tests.
			AndTrack.answerPaid = true;
			play.Tap("selectecar_btn_unlock");
			play.Run(0.1f);
			play.Tap("alert_btn_ok");
			// The paid unlock raises the saved lock count to 2 once OK is tapped, and 0.1 s later
			// start replaces unlock.
			Assert.Equal(2, new DataHandler().LoadCarLock());
			play.Run(0.1f);
			Assert.True(play.Shows("selectecar_btn_start"));
		}
	}

	[Fact]
	public void AnUpgradeSpendsGiftGemsFirstAndOpensTheGemStoreWhenShort()
	{
		using (Play play = new Play())
		{
			// The gift time is saved before the restart so that it keeps the single gift gem
			// rather than granting a new gift.
			new DataHandler().SaveCarLock(1);
			new DataHandler().saveGiftGemAmount(1);
			play.GiftClaimedToday();
			new DataHandler().saveGemAmount(2);
			play.Start();
			OpenCarSelection(play);
			play.Tap("next");
			play.Tap("selectecar_btn_upgrade");
			Assert.True(play.Shows("saveme_bg"));
			// The first buy costs 1 and takes it from the gift gem; the second costs 2 and takes
			// both plain gems. carUpdateLevel holds one comma-separated level per car, and index 1
			// goes 0, 1, 2.
			play.Tap("buy_btn_buy");
			Assert.Equal(0, new DataHandler().LoadGiftGemAmount());
			Assert.Equal(2, new DataHandler().LoadGemAmount());
			Assert.Equal("0,1,0,0,0", new DataHandler().GetValueFromHashTable(ItemKeys.carUpdateLevel.ToString()));
			play.Tap("buy_btn_buy");
			Assert.Equal(0, new DataHandler().LoadGemAmount());
			Assert.Equal("0,2,0,0,0", new DataHandler().GetValueFromHashTable(ItemKeys.carUpdateLevel.ToString()));
			// With no gems of either kind left, a third buy opens the gem store.
			play.Tap("buy_btn_buy");
			Assert.True(play.Shows("buy_bg"));
		}
	}

	[Fact]
	public void BuyingGemsUnpaidAddsNoneAndWithoutNetworkShowsTheNetworkAlert()
	{
		using (Play play = new Play())
		{
			new DataHandler().SaveCarLock(1);
			new DataHandler().saveGemAmount(0);
			play.Start();
			OpenCarSelection(play);
			play.Tap("next");
			play.Tap("selectecar_btn_upgrade");
			// With 0 gems the first buy already opens the store.
			play.Tap("buy_btn_buy");
			Assert.True(play.Shows("buy_bg"));

			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// Four items are drawn under the name buy_btn_buy; the fourth is tapped by its center,
			// and its click line names the gem365 pack.
			Engine.Drawn[] buy = Engine.screen.Where(d => d.name == "buy_btn_buy").ToArray();
			Assert.Equal(4, buy.Length);
			play.Tap(buy[3].rect.center);
			Assert.Contains("AndTrack.PurchaseClick gem365 怒火狂飙_宝石x365 99", play.printed);
			play.Run(0.1f);
			// The label is matched by its text as well, because the store's other labels are still
			// on screen.
			Assert.StartsWith("Purchase failed!", Engine.screen.Single(d => d.kind == "label" && d.text.StartsWith("Purchase")).text);
			Assert.Equal(0, new DataHandler().LoadGemAmount());
			play.Run(3);
			Assert.False(play.Shows("alert_bg"));

			// Without network, the same buy path ends on the Network unavailable text rather than
			// a purchase click.
			Application.internetReachability = NetworkReachability.NotReachable;
			play.Tap("buy_btn_buy");
			play.Tap(Engine.screen.Where(d => d.name == "buy_btn_buy").First().rect.center);
			Assert.Contains(Engine.screen, d => d.text == "Network unavailable!");
		}
	}

	[Fact]
	public void BackReturnsHomeKeepingAnOpenChoice()
	{
		using (Play play = new Play())
		{
			// Lock count 1 makes the second car open, so the choice made with next is kept when
			// the screen is left.
			new DataHandler().SaveCarLock(1);
			play.Start();
			OpenCarSelection(play);
			play.Tap("next");
			play.Tap("backBtn");
			Assert.True(play.Shows("homepage_btn_play"));
			Assert.Equal(1, Common.currentMotor);
			// Going back also restores the home page music clip.
			Assert.Equal("homepage", GameObject.Find("PlayMusic").audio.clip.name);
			OpenCarSelection(play);
			play.Tap("next");
			// Escape leaves the screen as backBtn does, and the choice is in the saved table as
			// well as in Common.
			play.Key(KeyCode.Escape);
			Assert.True(play.Shows("homepage_btn_play"));
			Assert.Equal(1, int.Parse(new DataHandler().GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString()));
		}
	}
}
