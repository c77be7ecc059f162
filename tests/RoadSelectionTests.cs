/*
 * Walks the road-selection page from the home page. It uses next and prew to browse, and checks
 * that each road shows either the start button or the unlock button. Unlock is tried through
 * AndTrack purchases. Starting a road stores it as the current road and loads the race scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadSelectionTests
{
	/// <summary>
	/// The road's description is taken from the first label drawn on the page.
	/// </summary>
	static string Description() { return Engine.screen.First(d => d.kind == "label").text; }

	[Fact]
	public void ALockedRoadIsRefusedAndAnOpenOneIsSavedForTheRace()
	{
		using (Play play = new Play())
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			play.Tap("homepage_btn_road");
			play.Tap("next");
			// The road after the default one asks for a 10000 best score and shows only the unlock
			// button.
			Assert.Contains("Best Score: 10000", Description());
			Assert.False(play.Shows("selectecar_btn_start"));
			play.Tap("selectecar_btn_unlock");
			Assert.Contains("AndTrack.PurchaseClick road1 怒火狂飙_DoomsDay 2.99", play.printed);
			play.Run(0.1f);
			// When the purchase is not paid, a failure alert appears and the stored road lock
			// stays 0.
			Assert.Contains(Engine.screen, d => d.text == "Purchase failed!\n\n\nPlease retry later!");
			play.Tap("alert_btn_ok");
			Assert.Equal(0, new DataHandler().LoadRoadLock());

			play.Key(KeyCode.Escape);
			Assert.True(play.Shows("homepage_btn_play"));
			new DataHandler().SaveIsRoad3Unlocked(true);
			play.Tap("homepage_btn_road");
			// Two prew taps from the opening road reach the road set open just before.
			play.Tap("prew");
			play.Tap("prew");
			Assert.StartsWith("The Way Home", Description());
			play.Tap("selectecar_btn_start");
			Assert.Equal(3, Common.gameRoad);
			Assert.Equal("3", new DataHandler().GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString());
			play.Until(() => ScenesInit.mode == 1 && Engine.loadedLevel == 1, 3);
		}
	}

	[Fact]
	public void ARoadOpensByItsScoreOrItsPurchaseBit()
	{
		using (Play play = new Play())
		{
			play.Tap("homepage_btn_road");
			play.Tap("next");
			Assert.True(play.Shows("selectecar_btn_unlock"));
			// A road's open state is read again every frame, so setting its bit shows the start
			// button after one frame.
			new DataHandler().SaveIsRoad1Unlocked(true);
			play.Run(0.1f);
			Assert.True(play.Shows("selectecar_btn_start"));

			play.Tap("next");
			Assert.True(play.Shows("selectecar_btn_unlock"));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// A paid answer raises the stored road lock to 2 and opens only that road, and the
			// next one stays locked.
			AndTrack.answerPaid = true;
			play.Tap("selectecar_btn_unlock");
			play.Run(0.1f);
			Assert.Equal(2, new DataHandler().LoadRoadLock());
			Assert.True(play.Shows("selectecar_btn_start"));
			play.Tap("next");
			Assert.True(play.Shows("selectecar_btn_unlock"));
		}
	}
}
