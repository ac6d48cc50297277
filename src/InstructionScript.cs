/*
 * Shows the instruction screen, with a button back to the main menu, and quits on Escape.
 */
using UnityEngine;

public class InstructionScript : MonoBehaviour {
	/// Shows player how to play the game.
	public GUITexture mainGUI;
	public Texture[] texMains;
	public Rect[] rects;
	public GUISkin hideSkin;
	public GUISkin defaultSkin;
	public GUIStyle testStyle;
 	
 	public virtual void Start () {
     Screen.sleepTimeout = SleepTimeout.NeverSleep;
     Application.runInBackground = true;
     mainGUI.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width, Screen.height);

     rects[0].x = 120;
	 rects[0].y = 550;
	 rects[1].x = 50;
	 rects[1].y = 275;
	
	}
	public virtual void OnGUI (){
	// Scales a 1280 by 800 layout to the screen, so on a 640 by 400 screen the button at x 120
	// draws at x 60.
	GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 1280.0f, Screen.height / 800f, 1)); 
   	GUI.depth = 1;
	GUI.skin = hideSkin;
	
	GUI.DrawTexture(rects[0], texMains[0], ScaleMode.ScaleToFit); //Button
    GUI.DrawTexture(rects[1], texMains[1], ScaleMode.ScaleToFit);  //Instructions
	
	// The invisible button covers the same rect as the drawn image, so a tap on the image loads
	// the menu.
	if(GUI.Button(rects[0], "", testStyle))
		{
		Application.LoadLevel("mainMenu");
		}
	if(Input.GetKeyDown(KeyCode.Escape))
		{
		Application.Quit();
	    }
	
	if(GUI.Button(rects[1], "", testStyle))
		{
		Debug.Log("Help");
		}
	}

}
