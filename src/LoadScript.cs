using UnityEngine; 
using System.Collections; 

/// <summary>
/// Shows a full-screen background and a looping animated icon while scene 1 loads in the
/// background.
/// </summary>
public class LoadScript : MonoBehaviour { 

    private AsyncOperation async;   
    private int progress;   
    public Texture2D mainBg;
    public Texture2D loadingBg;
    //The texture array of the loading animation
    public Texture2D[] textures;  
    private int frameCounter;   
    private int frameCounter2;   
    // drawing coordinates of the loading icon
    private Rect logoRect;   
    public GUIStyle progressStyle;



    //We need get the ratios before we use the OnGUI method. 
    private float ratioX, ratioY;

    /// <summary>
    /// Sizes scale from a 640x960 reference. The icon uses ratioX for both sides so it keeps its
    /// shape: on a 1280-wide screen ratioX is 2, and a 100x100 frame draws 200x200, centred. Needs
    /// at least one texture.
    /// </summary>
    void Start () { 
        //getting the two ratios
        ratioX = Screen.width / 640f;
        ratioY = Screen.height / 960f;

        //drawing position of the loading icon
        logoRect = new Rect(
                    (Screen.width / 2) - (textures[0].width * ratioX) / 2,
                    (Screen.height / 2) - (textures[0].height * ratioX) / 2,
                    textures[0].width * ratioX,
                    textures[0].height * ratioX);


        StartCoroutine(loadScene());
    } 


   void FixedUpdate() {     
        StartCoroutine("PlayLoop", 0.2f);
    }   
    void OnGUI() {
        // center a background image
        GUI.DrawTextureWithTexCoords(new Rect(0, 0, Screen.width, Screen.height), mainBg, new Rect(0.04f, 0, 0.95f, 0.99f));
        // slider background
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width,  Screen.height), loadingBg);
        //loading icon
        GUI.DrawTexture(logoRect, textures[frameCounter]);
    }   

        // Load scene
    IEnumerator loadScene() { 
                // Loads the scene at build index 1.
                async = Application.LoadLevelAsync(1); 
                yield return async;
        }



    //advance the loading icon to its next frame after a delay
    IEnumerator PlayLoop (float delay) {     
       yield return new WaitForSeconds(delay);     
       // Wraps the frame index. With 4 textures, frame 3 goes back to 0.
       frameCounter = ++frameCounter % textures.Length;     
       StopCoroutine("PlayLoop");
    }
}
