/*
 * Checks the home page's buttons and start-up rules through Play. A test seeds the save through
 * DataHandler and restarts with play.Start wherever the seed must be read at start. It then taps
 * items by their drawn name and reads back the saved table, the statics on Common and GUILanguage,
 * and the lines the engine printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomePageTests
{
	/// <summary>
	/// Parses the saved value as an int, so it suits only keys stored as whole numbers.
	/// </summary>
	static int Saved(ItemKeys key) { return int.Parse(new DataHandler().GetValueFromHashTable(key.ToString()).ToString()); }

	[Fact]
	public void TheLanguageFollowsTheSystem()
	{
		// LANG is read on each Start to pick the resource folder; its old value is restored in
		// finally so later tests run under the same locale.
		string lang = Environment.GetEnvironmentVariable("LANG");
		using (Play play = new Play())
		{
			try
			{
				Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
				play.Start();
				Assert.Equal("CN/", GUILanguage.resourcePath);
				Assert.Equal("末日怒火", GUILanguage.rdName[0]);
				Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
				play.Start();
				Assert.Equal("EN/", GUILanguage.resourcePath);
				Assert.Equal("Road of Fury", GUILanguage.rdName[0]);
				Assert.True(play.Shows("homepage_logo"));
			}
			finally { Environment.SetEnvironmentVariable("LANG", lang); }
		}
	}

	[Fact]
	public void HighScoresGoToTheDialog()
	{
		using (Play play = new Play())
		{
			new DataHandler().SaveData("ann", 300, 1);
			new DataHandler().SaveData("bob", 500, 1);
			play.Start();
			play.Tap("homepage_btn_high");
			// Scores go out highest first as name:score pairs, each followed by a comma.
			Assert.Contains("AndTrack.ShowHighScore bob:500,ann:300,", play.printed);
		}
	}

	[Fact]
	public void RateUsOpensTheStoreAndThePromptComesOnTheTenthStartUntilRated()
	{
		using (Play play = new Play())
		{
			play.Tap("homepage_btn_rate");
			Assert.Contains("OpenURL market://details?id=com.melrarel.games.racingcar.cn", play.printed);

			// A saved count of 9 gives no prompt on the next start but a prompt on the start after
			// it; a saved 30 prompts too, and once rated a saved 60 does not.
			new DataHandler().saveRuntime(9);
			play.Start();
			Assert.False(play.Shows("bg_rating"));
			play.Start();
			Assert.True(play.Shows("bg_rating"));
			play.Tap("btn_cancle");
			Assert.False(play.Shows("bg_rating"));

			new DataHandler().saveRuntime(30);
			play.Start();
			// Cleared so that the check below sees only the URL from this tap, not the one from
			// the first rate tap.
			play.printed.Clear();
			play.Tap("btn_ok");
			Assert.Contains("OpenURL market://details?id=com.melrarel.games.racingcar.cn", play.printed);
			// Rating saves isRate as 1, which is what keeps the later prompt away.
			Assert.Equal(1, Saved(ItemKeys.isRate));
			new DataHandler().saveRuntime(60);
			play.Start();
			Assert.False(play.Shows("bg_rating"));
		}
	}

	[Fact]
	public void SoundSwitchesTheMusicAndIsKept()
	{
		using (Play play = new Play())
		{
			// One extra sound plays on the music source within the first 5.1 s; with sound off,
			// five more seconds add none.
			AudioSource music = GameObject.Find("PlayMusic").audio;
			Assert.True(music.isPlaying && music.clip.name == "homepage");
			play.Run(5.1f);
			Assert.Single(music.oneShots);

			play.Tap("homepage_btn_sound_on");
			Assert.False(music.enabled && music.isPlaying);
			Assert.Equal(0, Saved(ItemKeys.isMusic));
			play.Run(5);
			Assert.Single(music.oneShots);

			// After the restart the saved isMusic of 0 is read: the off button shows and the music
			// stays silent.
			play.Start();
			music = GameObject.Find("PlayMusic").audio;
			Assert.True(play.Shows("homepage_btn_sound_off"));
			Assert.False(music.enabled && music.isPlaying);
			play.Tap("homepage_btn_sound_off");
			Assert.True(music.enabled && music.isPlaying && music.clip.name == "homepage");
			Assert.Equal(1, Saved(ItemKeys.isMusic));
		}
	}

	[Fact]
	public void TheDailyGiftIsGrantedOnceADay()
	{
		using (Play play = new Play())
		{
			play.Tap("homepage_btn_liwu_on");
			Assert.True(play.Shows("homepage_jiangli_bg"));
			// The grant may be any mix that the checks below allow: at least two items in total,
			// one of them a rocket. The next gift time is saved as a DateTime in ToBinary form, as
			// a string.
			List<string> counts = Engine.screen.Where(d => d.kind == "label").Select(d => d.text).ToList();
			int granted = Saved(ItemKeys.giftGem) + Saved(ItemKeys.giftRocket) + Saved(ItemKeys.giftNitro);
			Assert.Equal(2, counts.Count);
			Assert.True(granted >= 2 && Saved(ItemKeys.giftRocket) >= 1);
			Assert.Equal(0, Saved(ItemKeys.isGiftUsed));
			Assert.True(DateTime.FromBinary(long.Parse(new DataHandler().LoadGiftTime())) > DateTime.Now.AddHours(23));
			play.Tap("homepage_btn_close");
			Assert.False(play.Shows("homepage_jiangli_bg"));

			// While the saved time is ahead, a start hides the gift button and reloads the granted
			// counts into Common, whose statics Start had reset.
			play.Start();
			Assert.False(play.Shows("homepage_btn_liwu_on"));
			Assert.Equal(granted, Common.giftGemCount + Common.giftRocketCount + Common.giftNitroCount);
		}
	}

	[Fact]
	public void TheBackKeyOpensTheQuitDialog()
	{
		using (Play play = new Play())
		{
			play.Key(KeyCode.Escape);
			Assert.True(play.Shows("bg_quit"));
			play.Tap("button_cancel");
			Assert.False(play.Shows("bg_quit"));
			// A second Escape closes the dialog, so two in a row leave it shut.
			play.Key(KeyCode.Escape);
			play.Key(KeyCode.Escape);
			Assert.False(play.Shows("bg_quit"));
			play.Key(KeyCode.F12);
			// button_try and freecell346x200 open the same store link, so it is printed twice.
			play.Tap("button_try");
			play.Tap("freecell346x200");
			Assert.Equal(2, play.printed.Count(l => l == "OpenURL http://market.android.com/details?id=com.melrarel.games.luckyfishing.cn"));
			play.Tap("button_exit");
			// Exit is seen through Engine.quitRequested.
			Assert.True(Engine.quitRequested);
		}
	}

	[Fact]
	public void ThePhonesUpdateDataMessageResetsTheChoices()
	{
		using (Play play = new Play())
		{
			new DataHandler().saveCurrentMotor(2);
			new DataHandler().saveCurrentRoad(1);
			new DataHandler().saveCurrentUser("ann");
			play.Start();
			Assert.Equal(2, Common.currentMotor);
			// updateData clears the choices read at start, both in the saved table and in Common:
			// motor and road go to 0 and the user to an empty string.
			GameObject.Find("Homepage").SendMessage("Message", "updateData");
			Assert.Equal(0, Saved(ItemKeys.currentMotor));
			Assert.Equal(0, Saved(ItemKeys.currentRoad));
			Assert.Equal(string.Empty, new DataHandler().GetValueFromHashTable(ItemKeys.currentUser.ToString()));
			Assert.Equal(0, Common.currentMotor + Common.gameRoad);
		}
	}
}
