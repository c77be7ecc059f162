/*
 * Plays races through Play and checks the nitro and rocket items, the boss and the in-race store.
 * Race taps play and waits for the bike. CarAhead rides until traffic comes, moves every other car
 * 1000 units back and places one car in a lane ahead, so a test knows which car an item must meet.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	static int Saved(ItemKeys key) { return int.Parse(new DataHandler().GetValueFromHashTable(key.ToString()).ToString()); }

	[Fact]
	public void NitroFliesThroughTrafficAtTopSpeedAndGlowsBeforeTheSpeedComesBack()
	{
		using (Play play = new Play())
		{
			// The gift nitro survives the restart because the gift time is saved as claimed; the
			// tap spends the gift one first and leaves the plain count at 3.
			new DataHandler().SaveGiftNitroAmount(1);
			play.GiftClaimedToday();
			play.Start();
			play.Race();
			CarAI car = play.CarAhead(2, 40);
			float speed = Car.currentSpeed;
			play.Tap("gamepage_btn_zhutuiqi");
			Assert.Equal(0, Saved(ItemKeys.giftNitro));
			Assert.Equal(3, Saved(ItemKeys.nitro));
			Assert.Equal(ItemsAndMessages.nitrogenMaxSpeed, Car.currentSpeed);
			// car == null is also true once the Unity object is destroyed, so either the car is
			// gone or it was sent flying by CarFly, and in both cases without a crash.
			play.Until(() => car == null || car.GetComponent<CarFly>() != null, 3);
			Assert.False(Car.isCrash);
			Assert.Contains(Object.FindObjectsOfType(typeof(CompositeXffect)), e => e.name == "Explosion(Clone)");
			Renderer glow = GameObject.FindGameObjectWithTag("Glow").renderer;
			// The glow comes on within 9 s and off within 4 more, and the speed then drops below
			// nitro top speed.
			play.Until(() => glow.enabled, 9);
			play.Until(() => !glow.enabled, 4);
			Assert.True(Car.currentSpeed < ItemsAndMessages.nitrogenMaxSpeed);
			Assert.False(Car.isCrash);
			// the car sent flying took its floating score with it
			Assert.True(car == null);
			Assert.DoesNotContain(Object.FindObjectsOfType(typeof(Transform)), t => t.name.StartsWith("score"));
		}
	}

	[Fact]
	public void ARocketBlowsUpTheFirstCarItMeets()
	{
		using (Play play = new Play())
		{
			play.Race();
			CarAI car = play.CarAhead(2, 60);
			// A fresh save holds 3 rockets, as one tap leaves 2; the Daodan object is the rocket
			// in flight, and it is gone once it meets the car.
			play.Tap("gamepage_btn_paodan");
			Assert.Equal(2, Saved(ItemKeys.rocket));
			Assert.NotNull(Object.FindObjectOfType(typeof(Daodan)));
			play.Until(() => car == null || car.GetComponent<CarFly>() != null, 2);
			Assert.Null(Object.FindObjectOfType(typeof(Daodan)));
			Assert.NotNull(Object.FindObjectOfType(typeof(CompositeXffect)));
			// The 3.5 s let the flying car finish and be destroyed.
			play.Run(3.5f);
			Assert.True(car == null);
			Assert.False(Car.isCrash);
		}
	}

	[Fact]
	public void TheBossComesFiresAndFallsToThreeRockets()
	{
		using (Play play = new Play())
		{
			new DataHandler().SaveRocketAmount(8);
			play.Start();
			Random.seed = 7;
			play.Race();
			Input.SetAxis("Vertical", 1);
			play.Run(2.5f);
			// An old boss finish time and a saved score of 10000.5 let the boss arrive within the
			// next second.
			ItemsAndMessages.lastBossFinishTime = -100;
			new DataHandler().SaveScoreCount(10000.5f);
			play.Until(() => Object.FindObjectOfType(typeof(Boss)) != null, 1);
			play.Run(0.5f);
			Assert.True(play.Shows("bossNotify"));
			play.Until(() => GameObject.FindGameObjectsWithTag("fireball").Length > 0, 6);
			// a rocket that meets a fireball first is spent on it
			for (int shot = 0; shot < 8 && !ItemsAndMessages.bossDefeated; shot++)
			{
				// Shots go 2.3 s apart, at most eight, and stop as soon as the boss is down.
				play.Tap("gamepage_btn_paodan");
				play.Run(2.3f);
			}
			Assert.True(ItemsAndMessages.bossDefeated);
			// Defeating the boss pauses time under its message; close restores a time scale of 1
			// and clears the flag.
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains(Engine.screen, d => d.text == GUILanguage.bossNtfDesc);
			play.Tap("homepage_btn_close");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(ItemsAndMessages.bossDefeated);
		}
	}

	[Fact]
	public void WithNoItemsTheStoreOpensAndAnswersUnpaidUnlessATestPays()
	{
		using (Play play = new Play())
		{
			new DataHandler().SaveNitroAmount(0);
			new DataHandler().SaveRocketAmount(0);
			play.Start();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			play.Race();
			// With both counts at 0 the race opens the store by itself within 1.5 s and pauses
			// time.
			play.Run(1.5f);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(play.Shows("buy_bg"));
			// The first buy button sends the rocket5 click; unpaid, it shows the failure alert and
			// adds no rocket, and OK resumes time.
			play.Tap(Engine.screen.First(d => d.name == "buy_btn_buy").rect.center);
			Assert.Contains("AndTrack.PurchaseClick rocket5 怒火狂飙_天雷x5 1", play.printed);
			play.Run(0.1f);
			Assert.Contains(Engine.screen, d => d.text == "Purchase failed!\n\n\nPlease retry later!");
			Assert.Equal(0, Saved(ItemKeys.rocket));
			play.Tap("alert_btn_ok");
			Assert.Equal(1f, Time.timeScale);

			play.Run(1);
			// A nitro tap with none left reopens the paused store, and close resumes.
			play.Tap("gamepage_btn_zhutuiqi");
			Assert.True(play.Shows("buy_bg") && Time.timeScale == 0);
			play.Tap("homepage_btn_close");
			Assert.True(!play.Shows("buy_bg") && Time.timeScale == 1);
			play.Tap("gamepage_btn_zhutuiqi");
			AndTrack.answerPaid = true;
			// Paid, the third buy button saves 30 nitro and 5 rockets, and Common.nitroCount
			// follows at once.
			play.Tap(Engine.screen.Where(d => d.name == "buy_btn_buy").ElementAt(2).rect.center);
			play.Run(0.1f);
			Assert.Equal(30, Saved(ItemKeys.nitro));
			Assert.Equal(5, Saved(ItemKeys.rocket));
			Assert.Equal(30, Common.nitroCount);
		}
	}
}
