using UnityEngine;

/// <summary>
/// What the game's scenes hold, built in code: level 0 is the loading screen, level 1 the home page
/// (mode 0) or the race (mode 1). initScene switches the screens inside level 1.
/// </summary>
public class ScenesInit
{
	/// <summary>
	/// What level 1 shows when it loads: 0 the home page, 1 the race.
	/// </summary>
	public static int mode = 0;

	/// <summary>
	/// The race camera, told about a crash.
	/// </summary>
	public static GameObject gameCamera;

	private static GameObject homePage;
	private static GameObject playMusic;
	private static GameObject carSelection;
	private static GameObject roadSelection;

	/// <summary>
	/// The levels of the build, in order.
	/// </summary>
	public static System.Action[] levels = { LoadingLevel, MainLevel };

	/// <summary>
	/// Level 0: the loading screen.
	/// </summary>
	public static void LoadingLevel()
	{
		LoadScript load = new GameObject("Loading").AddComponent<LoadScript>();
		load.mainBg = Blank("mainBg", 800, 1280);
		load.loadingBg = Blank("loadingBg", 800, 1280);
		load.textures = new Texture2D[4];
		for (int i = 0; i < load.textures.Length; i++)
		{
			load.textures[i] = Blank("textures" + i, 100, 100);
		}
		load.progressStyle = new GUIStyle();
	}

	/// <summary>
	/// Level 1: the home page or the race, by mode.
	/// </summary>
	public static void MainLevel()
	{
		playMusic = new GameObject("PlayMusic");
		playMusic.AddComponent<AudioSource>();
		playMusic.AddComponent<AudioListener>();
		PlayMusicManager music = FillArt(playMusic.AddComponent<PlayMusicManager>());
		music.audioClips = new AudioClip[] { Clip("engine0"), Clip("engine1"), Clip("engine2"), Clip("engine3") };
		if (mode == 0)
		{
			homePage = new GameObject("Homepage");
			homePage.AddComponent<GUIHomepage>().playMusic = playMusic;
			carSelection = CarSelection();
			carSelection.SetActive(false);
			roadSelection = new GameObject("SelectRoad");
			FillArt(roadSelection.AddComponent<SelectRoad>(), 120, 120).playMusic = playMusic;
			roadSelection.SetActive(false);
		}
		else
		{
			Race();
		}
	}

	/// <summary>
	/// The race: the camera with the race scripts, the bikes and the traffic as prefabs, the roads,
	/// the sun and the nitro glow.
	/// </summary>
	static void Race()
	{
		Transform[] traffic = new Transform[11];
		for (int size = 1; size <= traffic.Length; size++)
		{
			traffic[size - 1] = TrafficCar(size);
		}
		Transform[] roadBlocks = new Transform[3];
		for (int size = 1; size <= roadBlocks.Length; size++)
		{
			roadBlocks[size - 1] = RoadBlockPrefab(size);
		}
		GameObject explosion = Explosion();
		GameObject missile = Prefab("Daodan");
		Daodan daodan = missile.AddComponent<Daodan>();
		daodan.explosion = explosion;
		FillArt(daodan);
		Body(missile, new Vector3(0.4f, 0.4f, 1.5f), true).isKinematic = true;
		missile.AddComponent<MeshRenderer>();
		GameObject boss = BossPrefab();

		GameObject[] bikes = new GameObject[5];
		for (int i = 0; i < bikes.Length; i++)
		{
			bikes[i] = Bike(i);
			Car car = bikes[i].GetComponent<Car>();
			car.car1 = traffic[0]; car.car2 = traffic[1]; car.car3 = traffic[2]; car.bus = traffic[3]; car.fireTrack = traffic[4];
			car.jeep = traffic[5]; car.juguar = traffic[6]; car.medium = traffic[7]; car.mussclear = traffic[8]; car.pika = traffic[9];
			car.schoolBus = traffic[10];
			car.roadBlock0 = roadBlocks[0]; car.roadBlock1 = roadBlocks[1]; car.roadBlock2 = roadBlocks[2];
			car.explosion = explosion;
			car.objDaodan = missile;
			car.boss = boss;
		}

		gameCamera = new GameObject("Main Camera");
		gameCamera.tag = "MainCamera";
		gameCamera.AddComponent<Camera>();
		gameCamera.AddComponent<AudioListener>();
		CameraScript cameraScript = gameCamera.AddComponent<CameraScript>();
		cameraScript.motor = bikes;
		cameraScript.playMusic = playMusic;
		gameCamera.AddComponent<Dashboard>();
		gameCamera.AddComponent<GameInfo>().info_touch_icon = Resources.Load(GUILanguage.resourcePath + "GameInfoPrefabs/tap_word", typeof(GUITexture)) as GUITexture;
		GameObject sky = new GameObject("Sky");
		sky.transform.parent = gameCamera.transform;
		sky.AddComponent<Skybox>().material = new Material();

		RoadHandler roads = new GameObject("RoadInit").AddComponent<RoadHandler>();
		roads.roadSnow = Road("RoadSnowMountain", new string[] { "A_xuediRoad", "B_xueshanRoad", "C_shuiRoad", "D_suidaoRoad", "E_fuqiaoRoad" }, 704);
		roads.roadDoomsDay = Road("RoadDoomsDay", new string[] { "A", "B", "C", "D", "E" }, 704);
		roads.roadWorld = Road("RoadTravelAroundWorld", new string[] { "Road_A", "Road_B", "Road_C", "Road_D", "Road_E" }, 640);
		roads.roadNewYear = Road("RoadNewYear", new string[] { "A", "B", "C", "D", "E" }, 704);

		GameObject sun = new GameObject("Sun");
		sun.AddComponent<Light>();
		sun.AddComponent<SunShineControl>();
		GameObject glow = new GameObject("Glow");
		glow.tag = GameObjectTagName.Glow.ToString();
		glow.AddComponent<MeshRenderer>().enabled = false;
		glow.AddComponent<GlowControl>();
	}

	/// <summary>
	/// A bike: Car on a body tagged Player, its tailpipes, body halves, shadow, Collider1 and wheels.
	/// </summary>
	static GameObject Bike(int index)
	{
		string name = "moto00" + index;
		GameObject bike = Prefab(name + "_full");
		// the body that crashes (a trigger during nitro) is the child Collider1
		GameObject body = Child(bike, "Collider1", Vector3.zero);
		body.tag = "Player";
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.size = new Vector3(0.6f, 1.2f, 2f);
		box.center = new Vector3(0, 0.6f, 0);
		bike.AddComponent<Rigidbody>().useGravity = false;
		bike.AddComponent<AudioSource>();
		FillArt(bike.AddComponent<Car>());
		foreach (string pipe in new string[] { "TailpipeLeft", "TailpipeRight" })
		{
			GameObject fire = Child(bike, pipe, Vector3.zero);
			fire.AddComponent<ParticleSystem>();
			fire.AddComponent<MeshRenderer>();
		}
		GameObject geo = Child(bike, name + "_geo", Vector3.zero);
		Child(geo, name + "_geo_left", Vector3.zero).AddComponent<MeshRenderer>();
		Child(geo, name + "_geo_right", Vector3.zero).AddComponent<MeshRenderer>();
		Child(bike, name + "_shadow", Vector3.zero).AddComponent<MeshRenderer>();
		Child(bike, "WheelFront", new Vector3(0, 0.3f, 0.7f)).AddComponent<Wheel>();
		Child(bike, "WheelBack", new Vector3(0, 0.3f, -0.7f)).AddComponent<Wheel>();
		return bike;
	}

	/// <summary>
	/// A traffic car of one size: CarAI, its lights, and the near-miss trigger of its size class.
	/// </summary>
	static Transform TrafficCar(int size)
	{
		GameObject car = Prefab("Car" + size);
		car.tag = "car";
		float length = CarAI.carLength[size - 1];
		Body(car, new Vector3(1.8f, 3f, length), false);
		car.AddComponent<MeshRenderer>();
		FillArt(car.AddComponent<CarAI>()).size = size;
		Child(car, "car_left", Vector3.zero).AddComponent<MeshRenderer>();
		Child(car, "car_right", Vector3.zero).AddComponent<MeshRenderer>();
		GameObject nearMiss = Child(car, "NearMiss", Vector3.zero);
		Trigger(nearMiss, new Vector3(5f, 3f, length));
		if (size == 1 || size == 7 || size == 8 || size == 9)
		{
			ScoreArt(nearMiss.AddComponent<SmallCarCollider>());
		}
		else if (size == 2 || size == 4 || size == 6 || size == 10)
		{
			ScoreArt(nearMiss.AddComponent<MediumCarCollider>());
		}
		else
		{
			ScoreArt(nearMiss.AddComponent<BigCarCollider>());
		}
		return car.transform;
	}

	static Transform RoadBlockPrefab(int size)
	{
		GameObject block = Prefab("RoadBlock" + size);
		block.tag = "roadblock";
		// within its lane, as a traffic car's body
		block.AddComponent<BoxCollider>().size = new Vector3(0.6f * size, 1.2f, 1f);
		block.AddComponent<MeshRenderer>();
		block.AddComponent<RoadBlock>().size = size;
		GameObject nearMiss = Child(block, "NearMiss", Vector3.zero);
		Trigger(nearMiss, new Vector3(1.2f * size + 3f, 2f, 1f));
		ScoreArt(nearMiss.AddComponent<SmallCarCollider>());
		return block.transform;
	}

	/// <summary>
	/// The effect of a blast: CompositeXffect over its XffectComponent parts.
	/// </summary>
	static GameObject Explosion()
	{
		GameObject explosion = Prefab("Explosion");
		explosion.AddComponent<CompositeXffect>();
		Child(explosion, "Fire", Vector3.zero).AddComponent<XffectComponent>();
		Child(explosion, "Smoke", Vector3.zero).AddComponent<XffectComponent>();
		explosion.AddComponent<TidyObject>();
		return explosion;
	}

	/// <summary>
	/// The boss tank: its tread and turret, and the cannon it fires.
	/// </summary>
	static GameObject BossPrefab()
	{
		GameObject cannon = Prefab("Fireball");
		cannon.tag = "fireball";
		Body(cannon, new Vector3(0.8f, 0.8f, 0.8f), false);
		cannon.AddComponent<DestroyFireball>();
		GameObject boss = Prefab("Boss");
		boss.tag = "boss";
		Body(boss, new Vector3(3f, 2.5f, 6f), false);
		boss.AddComponent<AudioSource>();
		boss.AddComponent<AudioListener>();
		Boss tank = FillArt(boss.AddComponent<Boss>());
		tank.cannon = cannon;
		Child(boss, "Tanke_lvdai", Vector3.zero).AddComponent<MeshRenderer>();
		Child(boss, "Tanke_paotong", new Vector3(0, 2f, 0));
		return boss;
	}

	/// <summary>
	/// A road of five pieces, each with a trigger at its start that tells RoadHandler the piece
	/// before it is passed (the first piece tells of the last) and this one reached, and the holes
	/// in the fourth piece.
	/// </summary>
	static GameObject Road(string name, string[] pieces, int length)
	{
		GameObject road = Prefab(name);
		for (int i = 0; i < pieces.Length; i++)
		{
			GameObject piece = Child(road, pieces[i], new Vector3(0, 0, length * i));
			Child(piece, "Surface", Vector3.zero).AddComponent<MeshRenderer>();
			GameObject start = Child(piece, "RoadMove", Vector3.zero);
			Trigger(start, new Vector3(20f, 10f, 2f));
			start.AddComponent<RoadMove>().index = i == 0 ? pieces.Length : i;
			// the sides of the road: riding into them is a crash
			foreach (float side in new float[] { -3.6f, 3.6f })
			{
				Child(piece, "Side", new Vector3(side, 0, length / 2f)).AddComponent<BoxCollider>().size = new Vector3(0.5f, 4f, length);
				piece.transform.GetChild(piece.transform.childCount - 1).tag = "road";
			}
		}
		GameObject tunnel = road.transform.Find(pieces[3]).gameObject;
		Trigger(Child(tunnel, "IntoHole", new Vector3(0, 0, 50)), new Vector3(20f, 10f, 2f)).gameObject.AddComponent<IntoHole>();
		Trigger(Child(tunnel, "OutHole", new Vector3(0, 0, length - 50)), new Vector3(20f, 10f, 2f)).gameObject.AddComponent<OutHole>();
		return road;
	}

	/// <summary>
	/// The numbers and words of a near miss: GUITexture prefabs.
	/// </summary>
	static void ScoreArt(MonoBehaviour collider)
	{
		GUITexture[] numbers = new GUITexture[10];
		for (int i = 0; i < numbers.Length; i++)
		{
			numbers[i] = ScoreTexture("score" + i);
		}
		collider.GetType().GetField("scroeGui").SetValue(collider, numbers);
		collider.GetType().GetField("addGui_blue").SetValue(collider, ScoreTexture("addGui_blue"));
		collider.GetType().GetField("addGui_green").SetValue(collider, ScoreTexture("addGui_green"));
		FillArt(collider);
	}

	static GUITexture ScoreTexture(string name)
	{
		GameObject score = Prefab(name);
		score.transform.localScale = Vector3.zero;
		GUITexture texture = score.AddComponent<GUITexture>();
		texture.texture = Blank(name, 40, 60);
		texture.pixelInset = new Rect(-20, -30, 40, 60);
		return texture;
	}

	/// <summary>
	/// Blank art for every texture and clip field a scene would fill, named after the field.
	/// </summary>
	static T FillArt<T>(T script) where T : MonoBehaviour
	{
		return FillArt(script, 64, 64);
	}

	static T FillArt<T>(T script, int width, int height) where T : MonoBehaviour
	{
		foreach (System.Reflection.FieldInfo field in script.GetType().GetFields())
		{
			if (field.IsStatic || field.GetValue(script) != null && !(field.GetValue(script) is System.Array))
			{
				continue;
			}
			if (typeof(Texture).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(script, Blank(field.Name, width, height));
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(script, Clip(field.Name));
			}
			else if (field.FieldType == typeof(Texture[]) || field.FieldType == typeof(Texture2D[]))
			{
				System.Array textures = (System.Array)field.GetValue(script) ?? System.Array.CreateInstance(field.FieldType.GetElementType(), 2);
				for (int i = 0; i < textures.Length; i++)
				{
					textures.SetValue(Blank(field.Name + i, width, height), i);
				}
				field.SetValue(script, textures);
			}
		}
		return script;
	}

	static GameObject Prefab(string name)
	{
		return Engine.Prefab(new GameObject(name));
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	/// <summary>
	/// A rigidbody moved by its velocity alone, with a box collider around it.
	/// </summary>
	static Rigidbody Body(GameObject body, Vector3 size, bool isTrigger)
	{
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		box.isTrigger = isTrigger;
		Rigidbody rigidbody = body.AddComponent<Rigidbody>();
		rigidbody.useGravity = false;
		return rigidbody;
	}

	static BoxCollider Trigger(GameObject trigger, Vector3 size)
	{
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		box.isTrigger = true;
		return box;
	}

	/// <summary>
	/// The car selection: the five models, the portal that marks the chosen one, and the camera that
	/// SelectMoto moves from one model to the next.
	/// </summary>
	static GameObject CarSelection()
	{
		GameObject root = new GameObject("SelectMoto");
		string[] models = { "BMWZ4Mdl", "FerrariMdl", "LambMdl", "BMWI8Mdl", "TractorMdl" };
		Vector3[] cameraPos = { new Vector3(2752.669f, 28.92628f, 11.50749f), new Vector3(2793.856f, 28.92628f, 48.31605f),
			new Vector3(2842.208f, 28.92628f, 22.3624f), new Vector3(2833.895f, 28.92628f, -33.55176f), new Vector3(2777.87f, 28.92628f, -42.6045f) };
		float[] cameraYaw = { 102.3f, 171.679f, 241.2884f, 314.5542f, 387.4612f };
		for (int i = 0; i < models.Length; i++)
		{
			// each model stands on the ground where its camera position looks
			Quaternion look = Quaternion.Euler(35.38556f, cameraYaw[i], 0);
			GameObject model = new GameObject(models[i]);
			model.transform.parent = root.transform;
			model.transform.position = cameraPos[i] + look * Vector3.forward * 50f;
			model.AddComponent<MeshRenderer>();
		}
		GameObject portal = new GameObject("Portal");
		portal.tag = "PorEff";
		portal.transform.parent = root.transform;

		GameObject selectCamera = new GameObject("SelectCamera");
		selectCamera.transform.parent = root.transform;
		selectCamera.transform.position = cameraPos[0];
		selectCamera.AddComponent<Camera>();
		SelectMoto select = selectCamera.AddComponent<SelectMoto>();
		select.playMusic = playMusic;
		select.motoDescBg = Blank("motoDescBg", 600, 420);
		FillArt(select, 120, 120);
		return root;
	}

	/// <summary>
	/// Switches the screens of level 1: 0 the home page, 2 the car selection, 3 the road selection.
	/// </summary>
	public static void initScene(int scene)
	{
		if (homePage != null)
		{
			homePage.SetActive(scene == 0);
			carSelection.SetActive(scene == 2);
			roadSelection.SetActive(scene == 3);
		}
	}

	/// <summary>
	/// A blank texture that stands for the art a scene field holds, named after the field.
	/// </summary>
	static Texture2D Blank(string name, int width, int height)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
