/*
 * Runs the home page against UpdateServer on loopback. Serve writes the version XML, the
 * recommendation XML and two icons into a folder, starts the server on a free port and makes it
 * the default proxy for both HttpClient and WebRequest, so requests for the fixed host land on it.
 * Each test starts the game with the network flag set and waits in real time, because the
 * downloads run on the game's own threads. Each test stops its server, but the proxy settings stay
 * set afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The home page's two downloads, from the update server stand-in on loopback, which the proxy
/// setting puts in the place of the code's fixed host.
/// </summary>
public class DownloadTests
{
	/// <summary>
	/// versionCode goes into both the versioncode attribute and the title; the tests pass 9 where
	/// the update screen must appear and 8 where it must not.
	/// </summary>
	static UpdateServer Serve(string folder, int versionCode)
	{
		Directory.CreateDirectory(Path.Combine(folder, "update"));
		File.WriteAllText(Path.Combine(folder, "update", "gto_racing_google_cn_update.xml"),
			"<aeconfig><config versioncode=\"" + versionCode + "\" title=\"Version " + versionCode + "\" link=\"http://example.org/new\" description=\"Faster.\\nNewer.\" /></aeconfig>");
		File.WriteAllText(Path.Combine(folder, "update", "recommand.xml"),
			"<aeconfig><app id=\"1\" name=\"cards\" icon=\"http://updates.example/update/cards.png\" icon2=\"http://updates.example/update/cards2.png\" description=\"Cards\" type=\"game\" url=\"http://example.org/cards\" /></aeconfig>");
		// The paths are relative to the working directory of the test run, four folders up into
		// the stub's www folder; overwrite is on.
		File.Copy("../../../../stubs/UpdateServer/www/update/cards.png", Path.Combine(folder, "update", "cards.png"), true);
		File.Copy("../../../../stubs/UpdateServer/www/update/cards2.png", Path.Combine(folder, "update", "cards2.png"), true);
		// Port 0 lets the system choose a free port, which server.Port reads only after Start, so
		// the proxy must be built after Start.
		UpdateServer server = new UpdateServer(folder, 0);
		server.Start();
		WebProxy proxy = new WebProxy("http://127.0.0.1:" + server.Port);
		HttpClient.DefaultProxy = proxy;
		WebRequest.DefaultWebProxy = proxy;
		return server;
	}

	[Fact]
	public void ANewerVersionShowsTheUpdateScreenUntilItIsPutOffForADay()
	{
		using (Play play = new Play())
		{
			UpdateServer server = Serve(Path.Combine(play.dataPath, "www"), 9);
			try
			{
				// The update screen comes from a background download, so frames are run in real
				// time until it shows.
				play.Start(1, true);
				play.UntilInRealTime(() => play.Shows("update_bg"), 5);
				Assert.Contains(Engine.screen, d => d.text == "Version 9");
				Assert.Contains(Engine.screen, d => d.text == "Faster.\nNewer.");
				// Tapping the update button opens the XML's link and closes the screen.
				play.Tap(Engine.screen.Last(d => d.name == "button_try").rect.center);
				Assert.Contains("OpenURL http://example.org/new", play.printed);
				Assert.False(play.Shows("update_bg"));
				// The same save folder is kept, so the put-off saved by the tap applies: even
				// after a second for the download, no update screen is drawn.
				play.Start(1, true);
				System.Threading.Thread.Sleep(1000);
				play.Run(0.1f);
				Assert.False(play.Shows("update_bg"));
			}
			finally { server.Stop(); }
		}
	}

	[Fact]
	public void AnOlderVersionShowsNothingAndTheRecommendedAppShowsAtTheTopLeft()
	{
		using (Play play = new Play())
		{
			UpdateServer server = Serve(Path.Combine(play.dataPath, "www"), 8);
			try
			{
				play.Start(1, true);
				// The recommended app's icon is a 165-wide button at x 0; freecell is excluded by
				// name so the wait only ends on the downloaded one.
				play.UntilInRealTime(() => Engine.screen.Any(d => d.kind == "button" && d.rect.x == 0 && d.rect.width == 165 && d.name != "freecell"), 5);
				Assert.False(play.Shows("update_bg"));
				Assert.True(File.Exists(Path.Combine(play.dataPath, "cards.png")));
				play.Tap(new Vector2(10, 10));
				Assert.Contains("OpenURL http://example.org/cards", play.printed);
				// Escape opens the quit dialog, whose try button opens the same recommended link,
				// giving two such lines.
				play.Key(KeyCode.Escape);
				play.Tap("button_try");
				Assert.Equal(2, play.printed.Count(l => l == "OpenURL http://example.org/cards"));
			}
			finally { server.Stop(); }
		}
	}

	[Fact]
	public void AnIconThatDoesNotArriveWholeIsNotKept()
	{
		using (Play play = new Play())
		{
			string folder = Path.Combine(play.dataPath, "www");
			UpdateServer server = Serve(folder, 8);
			// the first icon is missing on the server; the second one's answer breaks off, from a
			// server on loopback that the proxy setting leaves aside
			((WebProxy)WebRequest.DefaultWebProxy).BypassProxyOnLocal = true;
			// Answers any request with 10 body bytes after announcing 5000, then closes, so the
			// client sees the body end early.
			TcpListener broken = new TcpListener(IPAddress.Loopback, 0);
			broken.Start();
			new Thread(() =>
			{
				using (TcpClient client = broken.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					stream.Read(new byte[4096], 0, 4096);
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5000\r\nConnection: close\r\n\r\n0123456789");
					stream.Write(answer, 0, answer.Length);
				}
			}) { IsBackground = true }.Start();
			// icon now names a file the server lacks, giving a 404, and icon2 points at the broken
			// listener; because BypassProxyOnLocal is set, that request goes there directly rather
			// than through the proxy.
			File.WriteAllText(Path.Combine(folder, "update", "recommand.xml"),
				"<aeconfig><app id=\"1\" name=\"cards\" icon=\"http://updates.example/update/none.png\" icon2=\"http://127.0.0.1:" + ((IPEndPoint)broken.LocalEndpoint).Port + "/cards2.png\" description=\"Cards\" type=\"game\" url=\"http://example.org/cards\" /></aeconfig>");
			try
			{
				play.Start(1, true);
				// Once both failures are printed, neither icon file may exist and the home page
				// must still be drawn.
				play.UntilInRealTime(() => play.printed.Any(l => l.Contains("404")) && play.printed.Any(l => l.Contains("ended prematurely")), 5);
				Assert.False(File.Exists(Path.Combine(play.dataPath, "cards.png")));
				Assert.False(File.Exists(Path.Combine(play.dataPath, "cards2.png")));
				Assert.True(play.Shows("homepage_btn_play"));
			}
			finally { server.Stop(); broken.Stop(); }
		}
	}

	[Fact]
	public void WithNoServerTheHomePageShowsAsBefore()
	{
		using (Play play = new Play())
		{
			// Stopping the server before the start leaves the proxy pointing at a closed port, so
			// both XML loads fail and print Load xml error.
			UpdateServer server = Serve(Path.Combine(play.dataPath, "www"), 9);
			server.Stop();
			play.Start(1, true);
			play.UntilInRealTime(() => play.printed.Count(l => l.StartsWith("Load xml error")) == 2, 5);
			Assert.True(play.Shows("homepage_btn_play") && play.Shows("freecell"));
			Assert.False(play.Shows("update_bg"));
			// fieldList stays empty when the recommendation XML never loads.
			Assert.Empty(RecommandModel.fieldList);
		}
	}
}
