// The player: plays the Unity player's part and no more. It hands the engine stand-in the game's
// levels, loads level 0, runs frames, turns typed commands into taps, keys and tilt, and prints what
// the game printed and what the screen shows. One command a line on standard input:
//   wait [S] | tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key NAME | axis NAME V | tilt X
//   touch X Y | untouch | type TEXT | send OBJECT METHOD [ARG] | background | screen | quit
// Option: --data DIR, the folder of the save file (persistentDataPath).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
		Engine.Boot(ScenesInit.levels);
		Flush();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				if (!Run(words, line.Trim())) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + e.Message);
			}
			Flush();
		}
		Flush();
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Run(string[] w, string line)
	{
		switch (w[0])
		{
			case "wait":
				// the game's own threads (its downloads) run beside it, so waiting takes real time too
				var clock = System.Diagnostics.Stopwatch.StartNew();
				float seconds = w.Length > 1 ? F(w[1]) : 1;
				for (int frame = 1; frame <= Math.Max(1, (int)Math.Round(seconds / Engine.fixedStep)) && !Engine.quitRequested; frame++)
				{
					Engine.Frame();
					int ahead = (int)(frame * Engine.fixedStep * 1000 - clock.ElapsedMilliseconds);
					if (ahead > 0) System.Threading.Thread.Sleep(ahead);
				}
				break;
			case "tap":
				Vector2 p;
				if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out p.x))
					p = new Vector2(F(w[1]), F(w[2]));
				else
				{
					var all = Engine.screen.Where(d => d.name == w[1]).ToList();
					var hit = all.LastOrDefault(d => d.kind == "button") ?? all.LastOrDefault();
					if (hit == null) { Console.WriteLine("? nothing drawn with the name " + w[1]); return true; }
					p = hit.rect.center;
				}
				Input.Tap(p);
				Engine.Run(3 * Engine.fixedStep);
				break;
			case "drag":
				Input.Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
				Engine.Run(3 * Engine.fixedStep);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.Frame();
				break;
			case "axis":
				Input.SetAxis(w[1], F(w[2]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(w[1]), Input.acceleration.y, Input.acceleration.z);
				break;
			case "touch":
				Input.Hold(new Vector2(F(w[1]), F(w[2])));
				break;
			case "untouch":
				Input.Release();
				break;
			case "type":
				Input.Type(line.Substring(line.IndexOf("type", StringComparison.Ordinal) + 4).Trim());
				Engine.Frame();
				break;
			case "send":
				if (new[] { "PurchaseSuccess", "PurchaseFailed", "PurchaseCancel" }.Contains(w[2])) { Console.WriteLine("? the store answers purchases"); return true; }
				var target = GameObject.Find(w[1]);
				if (target == null) { Console.WriteLine("? no object " + w[1]); return true; }
				if (w.Length > 3) target.SendMessage(w[2], string.Join(" ", w.Skip(3)));
				else target.SendMessage(w[2]);
				Engine.Frame();
				break;
			case "background":
				Engine.Background();
				Engine.Frame();
				break;
			case "screen":
				foreach (var d in Engine.screen) Console.WriteLine("  " + d);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("? unknown command " + w[0]);
				break;
		}
		return true;
	}

	static void Flush()
	{
		foreach (var l in Engine.Drain()) Console.WriteLine(l);
	}
}
