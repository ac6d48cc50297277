/*
 * Covers the screen with a texture and loads the scene stored under LevelToLoad, if set; otherwise
 * it waits, and Escape quits.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
	public GUITexture mainGUI;

	public void Start ()
	{
		mainGUI.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;		
		
		if(PlayerPrefs.HasKey("LevelToLoad"))
			Application.LoadLevel(PlayerPrefs.GetString("LevelToLoad"));
		
	}
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		
	}
}
