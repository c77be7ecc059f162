/*
 * Checks the start of the app: the loading screen running into the home page, saved values kept in
 * an encrypted file across restarts, the high-score list kept on load, and defaults used when the
 * file cannot be read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheLoadingScreenLeadsToTheHomePage()
	{
		using (Play play = new Play())
		{
			// Start(0) begins at the loading level; textures2 must appear within 0.5 s while level
			// 0 is still loaded, and the home page must come up in level 1 within 2 s.
			play.Start(0);
			Engine.Frame();
			Assert.True(play.Shows("mainBg") && play.Shows("textures0"));
			play.Until(() => play.Shows("textures2"), 0.5f);
			Assert.Equal(0, Engine.loadedLevel);
			play.Until(() => play.Shows("homepage_btn_play"), 2);
			Assert.Equal(1, Engine.loadedLevel);
			Assert.True(play.Shows("homepage_logo") && play.Shows("homepage_btn_road"));
		}
	}

	[Fact]
	public void SavedValuesSurviveARestartInTheEncryptedFile()
	{
		using (Play play = new Play())
		{
			int runs = play.RunTime();
			new DataHandler().saveGemAmount(42);
			string file = File.ReadAllText(Path.Combine(play.dataPath, "car.xml"));
			// The plain key "Gem" must not appear in the file on disk, because the file is stored
			// encrypted.
			Assert.DoesNotContain("Gem", file);

			play.Start();
			Assert.Equal(42, new DataHandler().LoadGemAmount());
			Assert.Equal(42, Common.gemCount);
			// Each Start counts as one more run.
			Assert.Equal(runs + 1, play.RunTime());
		}
	}

	[Fact]
	public void StringEncryptionDecryptsWithTheSameKeyOnly()
	{
		string secret = StringEncryption.Encrypt("<a>score 100</a>", "key one");
		Assert.NotEqual("<a>score 100</a>", secret);
		Assert.Equal("<a>score 100</a>", StringEncryption.Decrypt(secret, "key one"));
		// Input that Encrypt did not produce decrypts to a message beginning "Wrong Input.", and a
		// different key does not give back the plain text.
		Assert.StartsWith("Wrong Input.", StringEncryption.Decrypt("not written by it", "key one"));
		Assert.NotEqual("<a>score 100</a>", StringEncryption.Decrypt(secret, "key two"));
	}

	[Fact]
	public void TheHighScoreListKeepsTheTenBestOnceEachAndSkipsEmptyEntries()
	{
		using (Play play = new Play())
		{
			DataHandler data = new DataHandler();
			// Scores 100 to 1200 plus a repeated p12, an empty name and a zero score must leave
			// only 1200 down to 300: the ten best, p12 once, and neither empty entry.
			for (int i = 1; i <= 12; i++)
			{
				data.SaveData("p" + i, i * 100, 1);
			}
			data.SaveData("p12", 1200, 1);
			data.SaveData("", 5000, 1);
			data.SaveData("zero", 0, 1);
			play.Start();
			List<UserData> list = (List<UserData>)new DataHandler().GetValueFromHashTable(ItemKeys.userdata.ToString());
			Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => i * 100), list.Select(u => u.score));
			Assert.Equal(1200, Common.highScore);
		}
	}

	[Fact]
	public void AnUnreadableSaveFileIsDeletedAndTheDefaultsServe()
	{
		using (Play play = new Play())
		{
			// A save file that cannot be read makes Start print the high-score delete line and
			// fall back to the default of 3 gems.
			File.WriteAllText(Path.Combine(play.dataPath, "car.xml"), "not a save file");
			play.Start();
			Assert.Contains("AndTrack.DeleteHighScore", play.printed);
			Assert.Equal(3, new DataHandler().LoadGemAmount());
			Assert.True(play.Shows("homepage_btn_play"));
		}
	}
}
