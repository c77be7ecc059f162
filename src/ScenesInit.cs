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
		PlayMusicManager music = playMusic.AddComponent<PlayMusicManager>();
		music.homepage = Clip("homepage");
		music.selectmoto = Clip("selectmoto");
		music.startmoto = Clip("startmoto");
		music.selectroad = Clip("selectroad");
		music.audioClips = new AudioClip[] { Clip("engine0"), Clip("engine1"), Clip("engine2"), Clip("engine3") };
		if (mode == 0)
		{
			homePage = new GameObject("Homepage");
			homePage.AddComponent<GUIHomepage>().playMusic = playMusic;
			carSelection = CarSelection();
			carSelection.SetActive(false);
			roadSelection = new GameObject("SelectRoad");
			SelectRoad road = roadSelection.AddComponent<SelectRoad>();
			road.playMusic = playMusic;
			road.next = Blank("next", 120, 120);
			road.nextOn = Blank("nextOn", 120, 120);
			road.prew = Blank("prew", 120, 120);
			road.prewOn = Blank("prewOn", 120, 120);
			road.backBtn = Blank("backBtn", 120, 100);
			road.backBtnOn = Blank("backBtnOn", 120, 100);
			roadSelection.SetActive(false);
		}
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
		select.next = Blank("next", 120, 120);
		select.nextOn = Blank("nextOn", 120, 120);
		select.prew = Blank("prew", 120, 120);
		select.prewOn = Blank("prewOn", 120, 120);
		select.backBtn = Blank("backBtn", 120, 100);
		select.backBtnOn = Blank("backBtnOn", 120, 100);
		select.motoDescBg = Blank("motoDescBg", 600, 420);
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
