/*
 * Draws the main menu as four image buttons on a 1280 by 800 layout scaled to the screen. Start
 * sets the Played preference to 0 and places the buttons. OnGUI draws each texture and then its
 * button. The buttons load the level-select or instruction scene or open a web page in the
 * browser, and Escape quits.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
	public GUITexture mainGUI;
	public Texture[] texMains;
	public Rect[] rects;
	public GUISkin hideSkin;
	public GUISkin defaultSkin;
	public GUIStyle testStyle;

	public void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;		
		
		PlayerPrefs.SetInt("Played",0);
		
		mainGUI.pixelInset = new Rect(0, 0,Screen.width,Screen.height);
		
		// The first three buttons are stacked 90 units apart at x = 207; the fourth is shifted to
		// x = 225.
		rects[0].x = 207;
		rects[0].y = 280;
		
		rects[1].x = 207;
		rects[1].y = 370;
		
		rects[2].x = 207;
		rects[2].y = 460;
		
		rects[3].x = 225;
		rects[3].y = 550;
		
	
	}

	public void OnGUI ()
	{
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 1280.0f, Screen.height / 800.0f, 1.0f));
		GUI.depth = 1;
		GUI.skin = hideSkin;
		GUI.DrawTexture(rects[0],texMains[0],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[1],texMains[1],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[2],texMains[2],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[3],texMains[3],ScaleMode.ScaleToFit, true, 0.0f);
		
		if(GUI.Button(rects[0],string.Empty,testStyle))
			Application.LoadLevel("levelSelection");
		
		if(GUI.Button(rects[1],string.Empty,testStyle))
			Application.LoadLevel("instructionScreen");
		
		// The third and fourth buttons open the same web address.
		if(GUI.Button(rects[2],string.Empty,testStyle))
			Application.OpenURL("http://play.google.com/store/apps/developer?id=Example+Studio");
		
		if(GUI.Button(rects[3],string.Empty,testStyle))
			Application.OpenURL("http://play.google.com/store/apps/developer?id=Example+Studio");
			
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
