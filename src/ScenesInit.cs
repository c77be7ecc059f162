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
		}
	}

	/// <summary>
	/// Switches the screens of level 1: 0 the home page, 2 the car selection, 3 the road selection.
	/// </summary>
	public static void initScene(int scene)
	{
		if (homePage != null)
		{
			homePage.SetActive(scene == 0);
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
