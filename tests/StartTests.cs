using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheLoadingScreenLeadsToTheHomePage()
	{
		using (Play play = new Play())
		{
			play.Start(0);
			Engine.Frame();
			Assert.True(play.Shows("mainBg") && play.Shows("textures0"));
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
			Assert.DoesNotContain("Gem", file);

			play.Start();
			Assert.Equal(42, new DataHandler().LoadGemAmount());
			Assert.Equal(42, Common.gemCount);
			Assert.Equal(runs + 1, play.RunTime());
		}
	}

	[Fact]
	public void StringEncryptionDecryptsWithTheSameKeyOnly()
	{
		string secret = StringEncryption.Encrypt("<a>score 100</a>", "key one");
		Assert.NotEqual("<a>score 100</a>", secret);
		Assert.Equal("<a>score 100</a>", StringEncryption.Decrypt(secret, "key one"));
		Assert.StartsWith("Wrong Input.", StringEncryption.Decrypt("not written by it", "key one"));
		Assert.NotEqual("<a>score 100</a>", StringEncryption.Decrypt(secret, "key two"));
	}
}
