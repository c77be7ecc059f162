using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player does: a start in a fresh save folder, frames, taps and what was
/// printed and drawn.
/// </summary>
public class Play : IDisposable
{
	public readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly List<string> printed = new List<string>();

	public Play()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Directory.CreateDirectory(dataPath);
		Start();
	}

	/// <summary>
	/// A new start of the game, as a new process: its statics as they were, the save folder kept.
	/// </summary>
	public void Start(int toLevel = 1, bool network = false)
	{
		foreach (Type type in typeof(ScenesInit).Assembly.GetTypes())
		{
			if (type.Namespace == "UnityEngine" || type.ContainsGenericParameters || type.FullName.Contains("<")) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer == null) continue;
			// the runtime runs a static constructor once a process: call it again as new code
			DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)rerun.CreateDelegate(typeof(Action)))();
		}
		Application.persistentDataPath = dataPath;
		Application.internetReachability = network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Engine.Boot(ScenesInit.levels);
		if (toLevel == 0) return;
		Until(() => Engine.loadedLevel == 1, 2);
		Run(0.1f);
	}

	public void Run(float seconds)
	{
		Engine.Run(seconds);
		printed.AddRange(Engine.Drain());
	}

	public void Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Engine.fixedStep && !done(); i++) Run(Engine.fixedStep);
		Assert.True(done(), "not reached in " + seconds + " s");
	}

	/// <summary>
	/// Runs frames in real time, for what the game's own threads do beside it.
	/// </summary>
	public void UntilInRealTime(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Engine.fixedStep && !done(); i++)
		{
			Run(Engine.fixedStep);
			System.Threading.Thread.Sleep((int)(Engine.fixedStep * 1000));
		}
		Assert.True(done(), "not reached in " + seconds + " s");
	}

	public Engine.Drawn Drawn(string name)
	{
		List<Engine.Drawn> all = Engine.screen.Where(d => d.name == name).ToList();
		return all.LastOrDefault(d => d.kind == "button") ?? all.LastOrDefault();
	}

	public bool Shows(string name) { return Drawn(name) != null; }

	public void Tap(string name)
	{
		Engine.Drawn d = Drawn(name);
		Assert.True(d != null, name + " is not on the screen");
		Tap(d.rect.center);
	}

	public void Tap(Vector2 point)
	{
		Input.Tap(point);
		Run(3 * Engine.fixedStep);
	}

	public void Key(KeyCode key)
	{
		Input.PressKey(key);
		Run(Engine.fixedStep);
	}

	/// <summary>
	/// Play on the home page: the race loads and the bike is placed.
	/// </summary>
	public GameObject Race()
	{
		Tap("homepage_btn_play");
		Until(() => ScenesInit.mode == 1 && CameraScript.moto != null, 3);
		return CameraScript.moto;
	}

	/// <summary>
	/// Rides until the first wave of traffic is out, then holds back the next ones, and places one
	/// of its cars in the given lane (1 to 3) the given distance ahead; the others are left behind.
	/// </summary>
	public CarAI CarAhead(int lane, float distance)
	{
		Input.SetAxis("Vertical", 1);
		ItemsAndMessages.lastBossFinishTime = Time.time - 2.5f;
		Until(() => Car.cars != null && Car.cars.Any(c => c != null && c.GetComponent<CarAI>().isEnable), 10);
		ItemsAndMessages.lastBossFinishTime = 1e9f;
		CarAI car = null;
		foreach (GameObject other in Car.cars.Where(c => c != null))
		{
			if (car == null) car = other.GetComponent<CarAI>();
			else other.transform.position += new Vector3(0, 0, -1000);
		}
		car.isTurn = false;
		car.roadway = lane;
		car.transform.position = new Vector3(0, car.transform.position.y, Car.currentPostion.z + distance);
		return car;
	}

	/// <summary>
	/// Rides with the bike's body off until a roadblock is out, then holds back the traffic, leaves
	/// every car and other roadblock behind and places it in the given lane the given distance ahead.
	/// </summary>
	public RoadBlock BlockAhead(int lane, float distance)
	{
		Collider body = CameraScript.moto.transform.Find("Collider1").collider;
		body.enabled = false;
		Input.SetAxis("Vertical", 1);
		ItemsAndMessages.lastBossFinishTime = Time.time - 2.5f;
		Until(() => Car.roadblocks != null && Car.roadblocks.Any(r => r != null && r.GetComponent<RoadBlock>().isEnabled), 20);
		ItemsAndMessages.lastBossFinishTime = 1e9f;
		RoadBlock block = Car.roadblocks.Where(r => r != null).Select(r => r.GetComponent<RoadBlock>()).First(r => r.isEnabled);
		foreach (GameObject other in Car.cars.Concat(Car.roadblocks).Where(o => o != null && o != block.gameObject))
			other.transform.position += new Vector3(0, 0, -1000);
		block.roadway = lane;
		block.transform.position = new Vector3(2 * lane - 4, block.transform.position.y, Car.currentPostion.z + distance);
		body.enabled = true;
		return block;
	}

	/// <summary>
	/// The daily gift was claimed today, so a start keeps the gift items.
	/// </summary>
	public void GiftClaimedToday()
	{
		new DataHandler().saveGiftTime(DateTime.Now.AddDays(1).ToBinary().ToString());
		new DataHandler().saveIsGiftUsed(0);
	}

	public int RunTime() { return int.Parse(new DataHandler().GetValueFromHashTable(ItemKeys.runTime.ToString()).ToString()); }

	public void Dispose()
	{
		AndTrack.answerPaid = false;
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
