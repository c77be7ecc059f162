/*
 * Draws a pause overlay with Unity's immediate-mode GUI. Start computes the button rectangles
 * once, from the screen size and the texture sizes. OnGUI then draws the background, the title and
 * five buttons each frame, using named custom styles from pauseSkin. The menu button loads scene
 * 0, and the sound button saves the new music state through DataHandler and flips Common.isMusic.
 * The vibration button only flips Common.isVibrat. After the clicks are handled, the sound and
 * vibration style backgrounds are set to match the current flags.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour 
{
	public Texture2D pauseBg;
	public Texture2D title;
	public Texture2D replayBtn;
	public Texture2D resumeBtn;
	public Texture2D menuBtn;
	public Texture2D soundBtn;
	public Texture2D soundOnBtn;
	public Texture2D vibrationBtn;
	public Texture2D vibrationOnBtn;
	public GUISkin pauseSkin;
	
	private Rect titleRect;
	private Rect replayRect;
	private Rect resumeRect;
	private Rect menuRect;
	private Rect soundRect;
	private Rect vibrationRect;
	
	private DataHandler dataHandler;

	// Use this for initialization
	void Start () {
		// Created here so that the sound button always has something to save through.
		if (dataHandler == null) {
			dataHandler = new DataHandler ();
		}
		// Centred horizontally, a fifth of the way down; on a 960-pixel-wide screen a 400-pixel
		// title starts at x = 280.
		titleRect = new Rect((Screen.width - title.width)/2,Screen.height/5,title.width,title.height);
		replayRect = new Rect(Screen.width/11,Screen.height/5+replayBtn.height*2,replayBtn.width,replayBtn.height);
		// The resume button sits on the replay row but is lifted by however much its height
		// exceeds 8/7 of the replay height, so a taller resume button rises above that row.
		resumeRect = new Rect((Screen.width - replayBtn.width)/2 - 20,Screen.height/5+replayBtn.height*2-(resumeBtn.height-replayBtn.height*8/7)+5,resumeBtn.width,resumeBtn.height);
		menuRect = new Rect((Screen.width - replayBtn.width)/2 + resumeBtn.width - 20,Screen.height/5+replayBtn.height*2,menuBtn.width,menuBtn.height);
		soundRect = new Rect(Screen.width/11 + replayBtn.width/3 + 10,Screen.height/5+replayBtn.height*2+resumeBtn.height,soundBtn.width,soundBtn.height);
		vibrationRect = new Rect(Screen.width/11 + replayBtn.width*3/2 + 10,Screen.height/5+replayBtn.height*2+resumeBtn.height,vibrationBtn.width,vibrationBtn.height);
	}
	
	void OnGUI () 
	{
		GUI.skin = pauseSkin;
		// Drawn at the texture's own size from the top-left corner, so it covers the screen only
		// if the texture is at least screen-sized.
		GUI.DrawTexture(new Rect(0,0,pauseBg.width,pauseBg.height),pauseBg);
		GUI.DrawTexture(titleRect,title);
		
		GUI.Button(replayRect,string.Empty,"replayBtn");
		
		GUI.Button(resumeRect,string.Empty,"resumeBtn");
		
		if(GUI.Button(menuRect,string.Empty,"menuBtn"))
		{
			Application.LoadLevel(0);
		}
		
		// The value saved is the state after the toggle: 0 when music was on, 1 when it was off.
		if(GUI.Button(soundRect,string.Empty,"soundBtn"))
		{
			if(Common.isMusic)
			{
				dataHandler.saveMusicStatus(0);
			}
			else
			{
				dataHandler.saveMusicStatus(1);
			}
			Common.isMusic = !Common.isMusic;
		}
		
		if(GUI.Button(vibrationRect,string.Empty,"vibrateBtn"))
		{
			Common.isVibrat = !Common.isVibrat;
		}
		
		// music and vibration display.
		if(Common.isMusic)
		{
			// Index 3 and index 4 must be the sound and vibration styles in pauseSkin's
			// customStyles. Those buttons were already drawn earlier in this pass, so a new
			// background first shows on the next OnGUI call.
			GUI.skin.customStyles[3].normal.background = soundBtn;
		}
		else
		{
			GUI.skin.customStyles[3].normal.background = soundOnBtn;
		}
		
		if(Common.isVibrat)
		{
			GUI.skin.customStyles[4].normal.background = vibrationBtn;
		}
		else
		{
			GUI.skin.customStyles[4].normal.background = vibrationOnBtn;
		}
	}
}
