/*
 * Draws a level-select screen of sixteen image buttons on a 1280 by 800 layout scaled to the real
 * screen. Start places them in a five-by-three grid plus one button below it. OnGUI draws each
 * texture and then a button with empty text over the same rectangle. A grid button stores a scene
 * name under LevelToLoad and switches to the Loading scene. The lone button goes back to the main
 * menu.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	public GUITexture mainGUI;
	/// <summary>
	/// texMains[i] is drawn in rects[i], so both arrays need at least sixteen entries or OnGUI
	/// throws IndexOutOfRangeException.
	/// </summary>
	public Texture[] texMains;
	/// <summary>
	/// Start sets only x and y, so each width and height keeps its earlier value; the coordinates
	/// use the 1280 by 800 layout.
	/// </summary>
	public Rect[] rects;
	public GUISkin hideSkin;
	public GUISkin defaultSkin;
	public GUIStyle testStyle;

	public void Start ()
	{
		// Stops the screen from dimming or sleeping while this menu is shown.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;		
		
		// The background is sized to the screen in pixels once, at startup.
		mainGUI.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
		// First row: columns 100 units apart from x = 130, at y = 240.
		rects[0].x = 130;
		rects[1].x = 230;
		rects[2].x = 330;
		rects[3].x = 430;
		rects[4].x = 530;
		
		rects[0].y = 240;
		rects[1].y = 240;
		rects[2].y = 240;
		rects[3].y = 240;
		rects[4].y = 240;
		
		// The second row repeats the columns at y = 340.
		rects[5].x = 130;
		rects[6].x = 230;
		rects[7].x = 330;
		rects[8].x = 430;
		rects[9].x = 530;
		
		rects[5].y = 340;
		rects[6].y = 340;
		rects[7].y = 340;
		rects[8].y = 340;
		rects[9].y = 340;
		
		// The third row is at y = 440, so rects 0 to 14 form the grid row by row.
		rects[10].x = 130;
		rects[11].x = 230;
		rects[12].x = 330;
		rects[13].x = 430;
		rects[14].x = 530;		
		
		rects[10].y = 440;
		rects[11].y = 440;
		rects[12].y = 440;
		rects[13].y = 440;
		rects[14].y = 440;
		
		// The sixteenth rectangle sits alone below the grid.
		rects[15].x = 260;
		rects[15].y = 550;
		
		
	
	}

	public void OnGUI ()
	{
		// Scales the layout to the screen; at 1920 by 1200 both factors are 1.5, so rects[0] at
		// (130, 240) lands at (195, 360).
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 1280.0f, Screen.height / 800.0f, 1.0f));
		GUI.depth = 1;
		GUI.skin = hideSkin;
		// Images are drawn before the buttons so each button lies over its own image; ScaleToFit
		// keeps the image's aspect ratio.
		GUI.DrawTexture(rects[0],texMains[0],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[1],texMains[1],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[2],texMains[2],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[3],texMains[3],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[4],texMains[4],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[5],texMains[5],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[6],texMains[6],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[7],texMains[7],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[8],texMains[8],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[9],texMains[9],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[10],texMains[10],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[11],texMains[11],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[12],texMains[12],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[13],texMains[13],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[14],texMains[14],ScaleMode.ScaleToFit, true, 0.0f);
		GUI.DrawTexture(rects[15],texMains[15],ScaleMode.ScaleToFit, true, 0.0f);

		// Cell i maps to the i-th letter, so rects[0] gives LevelA and rects[14] gives LevelO.
		if(GUI.Button(rects[0],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelA");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[1],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelB");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[2],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelC");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[3],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelD");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[4],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelE");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[5],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelF");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[6],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelG");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[7],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelH");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[8],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelI");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[9],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelJ");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[10],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelK");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[11],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelL");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[12],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelM");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[13],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelN");
			Application.LoadLevel("Loading");
		}
		
		if(GUI.Button(rects[14],string.Empty,testStyle))
		{
			PlayerPrefs.SetString("LevelToLoad","LevelO");
			Application.LoadLevel("Loading");
		}
		
		// Leaves LevelToLoad untouched, so a value stored earlier stays.
		if(GUI.Button(rects[15],string.Empty,testStyle))
		{
			Application.LoadLevel("mainMenu");
		}
	
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();		
	
	}
}
