/*
 * Drives whole races through the Play harness and checks what they leave behind. Each test opens a
 * Play in a using block, gets the bike from Race, and then runs simulated time with Run or Until
 * while it sets input axes, device tilt and keys. The tests check static game state in Car,
 * CameraScript, Common and DataHandler. They also check what Engine.screen draws and the lines
 * gathered in play.printed. Static values a test depends on, such as Random.seed or gameLevel, are
 * set inside that test after Race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Returns the text of the first drawn label that begins with the prefix, or null, so callers
	/// can assert on whether it is there.
	/// </summary>
	static string Label(string startsWith) { Engine.Drawn d = Engine.screen.FirstOrDefault(x => x.kind == "label" && x.text.StartsWith(startsWith)); return d == null ? null : d.text; }

	[Fact]
	public void TheBikeRidesSteersScoresAndTheRoadPiecesFollow()
	{
		using (Play play = new Play())
		{
			GameObject bike = play.Race();
			ItemsAndMessages.lastBossFinishTime = 1e9f;
			// Half a second in, "Ready" is expected; one second later, "Go".
			play.Run(0.5f);
			Assert.True(play.Shows("Ready"));
			play.Run(1);
			Assert.True(play.Shows("Go"));
			Input.SetAxis("Vertical", 1);
			Input.SetAxis("Horizontal", 0.5f);
			play.Run(1.5f);
			float right = bike.transform.position.x;
			// Full throttle with half right steer for 1.5 s should move the bike right, and any x
			// between 0.3 and 3.5 is accepted, since no exact value is expected.
			Assert.True(right > 0.3f && right < 3.5f);
			Input.SetAxis("Horizontal", 0);
			// With the axis back at zero, a left device tilt alone must move the bike left again,
			// so the accelerometer steering path is tested on its own.
			Input.acceleration = new Vector3(-0.5f, 0, 0);
			play.Run(1);
			Assert.True(bike.transform.position.x < right);
			Input.acceleration = Vector3.zero;
			play.Run(2);
			Assert.True(Car.gear >= 2 && Car.currentSpeed > Car.minSpeed);
			Assert.True(play.Shows("gamepage_speed_x" + Car.gear) && play.Shows("gamepage_yibiao"));
			// The label shows the stored score padded to six digits, so a score of 42 is looked up
			// as "000042".
			int score = (int)new DataHandler().LoadScoreCount();
			Assert.True(score > 0);
			Assert.NotNull(Label(score.ToString("000000")));
			Assert.True(Common.playTime > 0);

			// The first road piece starts at z 0; once the bike is moved to z 700, that piece is
			// expected to move ahead to 704 * 5 = 3520 with its surface hidden while the next
			// piece's surface shows.
			Transform first = GameObject.Find("RoadSnowMountain(Clone)").transform.Find("A_xuediRoad");
			Assert.Equal(0, first.position.z);
			bike.transform.position = new Vector3(0, bike.transform.position.y, 700);
			play.Run(0.2f);
			Assert.Equal(704 * 5, first.position.z);
			Assert.True(first.parent.Find("B_xueshanRoad/Surface").renderer.enabled);
			Assert.False(first.Find("Surface").renderer.enabled);
		}
	}

	[Fact]
	public void TrafficComesAheadInTheLanesAndLeavesOncePassed()
	{
		using (Play play = new Play())
		{
			GameObject bike = play.Race();
			// With Collider1 off, the bike rides through traffic without crashing, so spawning can
			// be watched for up to 20 s.
			bike.transform.Find("Collider1").collider.enabled = false;
			Input.SetAxis("Vertical", 1);
			play.Until(() => Car.roadblocks != null && Car.roadblocks.Any(r => r != null && r.GetComponent<RoadBlock>().isEnabled), 20);
			CarAI[] cars = Car.cars.Where(c => c != null).Select(c => c.GetComponent<CarAI>()).Where(c => c.isEnable).ToArray();
			Assert.NotEmpty(cars);
			// Every active car must be less than 30 units behind the bike and in roadway 1, 2 or
			// 3; roadblocks must sit at one of the x positions -2, 0 or 2 and lie ahead.
			Assert.All(cars, c => Assert.True(c.transform.position.z > Car.currentPostion.z - 30 && c.roadway >= 1 && c.roadway <= 3));
			RoadBlock block = Car.roadblocks.Select(r => r.GetComponent<RoadBlock>()).First(r => r.isEnabled);
			Assert.Contains(block.transform.position.x, new[] { -2f, 0f, 2f });
			Assert.True(block.transform.position.z > Car.currentPostion.z);

			ItemsAndMessages.lastBossFinishTime = 1e9f;
			// Jumping 400 units ahead leaves all traffic behind: within 0.1 s the cars are
			// disabled and hidden, and 1.1 s later they compare equal to null as destroyed Unity
			// objects.
			bike.transform.position += new Vector3(0, 0, 400);
			play.Run(0.1f);
			Assert.All(cars, c => Assert.True(!c.isEnable && !c.renderer.enabled));
			Assert.False(block.isEnabled);
			play.Run(1.1f);
			Assert.All(cars, c => Assert.True(c == null));
		}
	}

	[Fact]
	public void AtLevelFiveANewRoadblockWaitsUntilTheLastOneIsNear()
	{
		using (Play play = new Play())
		{
			GameObject bike = play.Race();
			bike.transform.Find("Collider1").collider.enabled = false;
			play.Run(0.1f);
			CameraScript.gameLevel = 5;
			// with this seed the level's first roadblock wave draws the lowest count
			Random.seed = 2;
			Input.SetAxis("Vertical", 1);
			System.Func<RoadBlock[]> enabled = () => Car.roadblocks == null ? new RoadBlock[0] : Car.roadblocks.Where(r => r != null).Select(r => r.GetComponent<RoadBlock>()).Where(r => r.isEnabled).ToArray();
			play.Until(() => enabled().Length > 0, 20);
			// The first block is pushed 1000 units ahead so it never comes near; after 6 s only
			// that one block may still be enabled.
			enabled()[0].transform.position += new Vector3(0, 0, 1000);
			play.Run(6);
			Assert.Single(enabled());
		}
	}

	[Fact]
	public void PassingCloseByACarScoresAndShowsTheFloatingScore()
	{
		using (Play play = new Play())
		{
			play.Race();
			// With a first argument of 1 the placed car is passed cleanly, while the tests that
			// pass 2 crash into it.
			CarAI car = play.CarAhead(1, 25);
			float before = new DataHandler().LoadScoreCount();
			// Clearing printed first means the sound line checked below can only come from this
			// pass.
			play.printed.Clear();
			play.Until(() => Car.currentPostion.z > car.transform.position.z, 10);
			Assert.False(Car.isCrash);
			Assert.Contains("sound score once on NearMiss", play.printed);
			Assert.Contains(Engine.screen, d => d.kind == "guitexture" && d.name.StartsWith("score"));
			// A near miss adds at least 10 to the stored score.
			Assert.True(new DataHandler().LoadScoreCount() >= before + 10);
			Assert.True(Car.gear >= 2 && play.Shows("addGui_green"));

			// a second pass takes the place of the first one's numbers; a pause takes them away
			System.Func<int> clones = () => Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "score0(Clone)");
			Assert.Equal(1, clones());
			GameObject bike = CameraScript.moto;
			// The bike is put back 15 units behind the same car, so the same car is passed a
			// second time.
			bike.transform.position = new Vector3(bike.transform.position.x, bike.transform.position.y, car.transform.position.z - 15);
			play.Run(0.1f);
			play.Until(() => Car.currentPostion.z > car.transform.position.z, 10);
			Assert.Equal(1, clones());
			play.Key(KeyCode.Escape);
			play.Run(0.1f);
			Assert.Equal(0, clones());
		}
	}

	[Fact]
	public void ARoadblockInTheNextLaneLeavesTheMiddleLaneFree()
	{
		using (Play play = new Play())
		{
			play.Race();
			// Seed 1 makes BlockAhead produce a block of size 3 that still leaves a free lane to
			// ride through.
			Random.seed = 1;
			RoadBlock block = play.BlockAhead(1, 25);
			Assert.Equal(3, block.size);
			play.Until(() => Car.currentPostion.z > block.transform.position.z + 5, 5);
			Assert.False(Car.isCrash);
		}
	}

	[Fact]
	public void HittingACarCrashesTheBikeShakesTheCameraAndOffersSaveMe()
	{
		using (Play play = new Play())
		{
			play.Race();
			play.CarAhead(2, 25);
			play.Until(() => Car.isCrash, 10);
			Assert.Contains("The phone vibrates", play.printed);
			Vector3 shake = Camera.main.transform.position;
			play.Run(0.1f);
			// Within 0.1 s of the crash the camera must be in status 4 and must have moved from
			// where it was, which is the shake; after a further second the save-me page must be
			// up.
			Assert.Equal(4, CameraScript.cameraStatus);
			Assert.NotEqual(shake, Camera.main.transform.position);
			play.Run(1);
			Assert.True(CameraScript.isSaveMe && play.Shows("saveme_bg"));
		}
	}

	[Fact]
	public void SaveMeSpendsGemsGiftFirstAndItsCostDoubles()
	{
		using (Play play = new Play())
		{
			// One gift gem and two bought gems are stored before Start reloads the saved data, so
			// the spending order can be seen.
			new DataHandler().saveGiftGemAmount(1);
			play.GiftClaimedToday();
			new DataHandler().saveGemAmount(2);
			play.Start();
			GameObject bike = play.Race();
			float blockZ = play.BlockAhead(2, 25).transform.position.z;
			play.Until(() => CameraScript.isSaveMe, 12);
			float crashZ = bike.transform.position.z;
			// The first save-me costs one gem, and the gift gem is spent before the bought ones.
			Assert.NotNull(Label("x1"));
			play.Tap("saveme_bg");
			Assert.Equal(0, new DataHandler().LoadGiftGemAmount());
			Assert.Equal(2, new DataHandler().LoadGemAmount());
			Assert.False(Car.isCrash);
			// Saving spawns a new bike object within 20 units of the crash point, which must then
			// get past the same block without crashing.
			Assert.NotSame(bike, CameraScript.moto);
			Assert.True(System.Math.Abs(CameraScript.moto.transform.position.z - crashZ) < 20);
			play.Until(() => Car.currentPostion.z > blockZ + 5, 5);
			Assert.False(Car.isCrash);

			play.CarAhead(2, 25);
			play.Until(() => CameraScript.isSaveMe, 12);
			// The second save-me costs two, which uses up both bought gems.
			Assert.NotNull(Label("x2"));
			play.Tap("saveme_bg");
			Assert.Equal(0, new DataHandler().LoadGemAmount());

			// With no gems left, letting the save-me page run for 1.2 s opens the gemIAB purchase
			// and sets timeScale to 0.
			play.CarAhead(2, 25);
			play.Until(() => Car.isCrash, 12);
			play.Run(1.2f);
			Assert.Equal(Common.gemIAB, Dashboard.currentPurchase);
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Fact]
	public void WithoutATapTheCountdownEndsInGameOver()
	{
		using (Play play = new Play())
		{
			play.Race();
			play.CarAhead(2, 25);
			play.Until(() => CameraScript.isSaveMe, 12);
			play.Until(() => CameraScript.isGameOver && play.Shows("gameover_bg"), 5);
		}
	}

	[Fact]
	public void GameOverSavesTheNameAndScoreOnceAndOpensARoadForANewBest()
	{
		using (Play play = new Play())
		{
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			play.Race();
			play.CarAhead(2, 25);
			// A stored score of 12000 before game over is expected to set the saved
			// isRoad1Unlocked flag to true.
			new DataHandler().SaveScoreCount(12000);
			play.Until(() => play.Shows("gameover_bg"), 8);
			int score = (int)new DataHandler().LoadScoreCount();
			Assert.NotNull(Label(score.ToString()));
			play.Run(0.1f);
			Assert.True(bool.Parse(new DataHandler().GetValueFromHashTable(ItemKeys.isRoad1Unlocked.ToString()).ToString()));

			// The typed name is submitted with the unpadded score and later shows in the
			// high-score list as "Ann:score,".
			Input.Type("Ann");
			play.Run(0.1f);
			play.Tap("gameover_btn_submit");
			Assert.Contains(play.printed, l => l.StartsWith("AndTrack.SubimtHighScore " + score));
			play.Tap("pause_btn_menu");
			play.Until(() => play.Shows("homepage_btn_play"), 3);
			play.Tap("homepage_btn_high");
			Assert.Contains("AndTrack.ShowHighScore Ann:" + score + ",", play.printed);
			Assert.Equal("Ann", Common.currentUser);
		}
	}

	[Fact]
	public void ReplayRacesAgainWithAnAdOnTheFifth()
	{
		using (Play play = new Play())
		{
			play.Race();
			// No ad line may be printed at any of the five game overs; it is expected only after
			// the fifth replay tap.
			for (int replay = 1; replay <= 5; replay++)
			{
				play.CarAhead(2, 25);
				play.Until(() => play.Shows("gameover_bg"), 8);
				Assert.DoesNotContain("AndTrack.ShowAd", play.printed);
				play.Tap("pause_btn_replay");
				play.Until(() => ScenesInit.mode == 1 && Engine.loadedLevel == 1 && !CameraScript.isGameOver && CameraScript.moto != null, 3);
			}
			Assert.Contains("AndTrack.ShowAd", play.printed);
		}
	}

	[Fact]
	public void PauseStopsTimeAndItsSettingsAreSaved()
	{
		using (Play play = new Play())
		{
			play.Race();
			play.Run(3);
			play.Key(KeyCode.Escape);
			// Escape pauses with timeScale 0, so a further second of frames must leave the bike's
			// z unchanged.
			Assert.True(CameraScript.isPause && Time.timeScale == 0 && play.Shows("pause_bg"));
			float z = Car.currentPostion.z;
			play.Run(1);
			Assert.Equal(z, Car.currentPostion.z);

			play.Tap("pause_btn_sound_on");
			Assert.False(Common.isMusic);
			play.Tap("pause_btn_vibrate_on");
			Assert.False(Common.isVibrat);
			play.Tap("pause_btn_perspective_off");
			Assert.True(Common.gameVisualAngle);
			Assert.Equal(200, Camera.main.farClipPlane);
			DataHandler saved = new DataHandler();
			// The three toggles are stored as "0", "0" and "1"; turning the perspective on also
			// sets the far clip plane to 200.
			Assert.Equal("0 0 1", saved.GetValueFromHashTable("isMusic") + " " + saved.GetValueFromHashTable("isVibrat") + " " + saved.GetValueFromHashTable("gameVisualAngle"));

			play.Tap("pause_btn_play");
			Assert.True(!CameraScript.isPause && Time.timeScale == 1);
			// Sending the app to the background must pause the game by the next frames.
			Engine.Background();
			play.Run(0.1f);
			Assert.True(CameraScript.isPause);
			play.Tap("pause_btn_menu");
			play.Until(() => play.Shows("homepage_btn_play"), 3);
		}
	}
}
