/*
 * Runs one timed parking level: Update counts timeLeft down each frame. The level fails when time
 * reaches zero or when Crashed or CargoLost is called, and succeeds through NextLevel once the car
 * is parked, and the trailer too if the scene has an object tagged "trailer". Either ending sets
 * setTimer, so that after timerDelay seconds Update moves the off-screen buttons into a row at y
 * 445. OnGUI draws those buttons and the status labels from the flags. carParked, trailerParked
 * and connected are never assigned in this class. Awake needs an object tagged "car" that has a
 * Car component.
 */
using UnityEngine;
using System;

[Serializable]
public class game : MonoBehaviour
{
	
	private bool restartLevel;
	private bool nextLevel;
	private bool setTimer;
	private float timer;
	public float timerDelay;
	private bool runTimer = true;
	public float timeLeft;
	private int min;
	private int sec;
	public GUISkin skin;
	private bool outOfTime;
	private bool crashed;
	private bool cargoLost;
	private GameObject trailerObject;
	private GameObject carObject;
	
	[HideInInspector]
	public bool carParked;
	[HideInInspector]
	public bool trailerParked;
	private Car carScript;
	private bool isTrailer;
	[HideInInspector]
	public bool connected;
	private bool help;
	public Texture2D connectedTex;
	public Texture2D disConnectedTex;
	
	public Texture playTexture;
	public float playTextureX = 1050;
	public float playTextureY = 680;
	
	public Texture moreTexture;
	public float moreTextureX = 5;
	public float moreTextureY = 680;
	
	public Texture mainTexture;
	public float mainTextureX = 1050;
	public float mainTextureY = 10;
	
	public Texture nextTexture;
	public float nextTextureX = 1800;
	/// <summary>
	/// Starts below the 800-unit GUI canvas for any screen height of 400 or more, which hides the
	/// button until Update moves it.
	/// </summary>
	public float nextTextureY = Screen.height * 2;
	
	public Texture retryTexture;
	public float retryTextureX = 1800;
	public float retryTextureY = Screen.height * 2;
	
	private int timePlayed;
	
	public int timerX = 300;
	
	void  Awake (){
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	void  Start (){
		// Keeps the screen on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = true;
		var trail = GameObject.FindGameObjectWithTag("trailer");
		
		AdmobAd.Instance().LoadInterstitialAd(true);
		
		
		// Persistent play counter, raised once per scene load. For example, a stored 5 becomes 6,
		// and since 6 % 3 == 0 an interstitial is shown when this level ends.
		timePlayed = PlayerPrefs.GetInt("Played") + 1;
		PlayerPrefs.SetInt("Played", timePlayed);
		
		if(trail)
		{
			isTrailer = true;
		}
		
		
	}
	
	void  Update (){
		// Computed before the decrement. For example, timeLeft 125.7 gives min 2 and sec 5, shown
		// as "02:05".
		min = (int)(timeLeft / 60);
		sec = (int)(timeLeft % 60);
		if(runTimer)
		{
			if(timeLeft > 0)
			{
				timeLeft -= Time.deltaTime;
			}
			
			else
			{
				timeLeft = 0;
				// Runs only once, because OutOfTime clears runTimer.
				OutOfTime();
			}
			
		}
		
		if(setTimer)
		{
			// Once timerDelay passes, this block runs once and clears setTimer.
			if(timer < timerDelay)
			{
				timer += Time.deltaTime;
			}
			
			else
			{
				timer = 0;
				setTimer = false;
				// NextLevel clears restartLevel, so a level that ends in success takes the
				// next-level layout here.
				if(restartLevel)
				{
					if(PlayerPrefs.GetInt("Played") % 3 == 0)
					{
						AdmobAd.Instance().ShowInterstitialAd();
					}
					
					// The failure layout puts retry in the slot that the success layout gives to
					// next.
					playTextureX = 949;
					playTextureY = 445;
					retryTextureX = 712;
					retryTextureY = 445;
					mainTextureX = 475;
					mainTextureY = 445;
					moreTextureX = 238;
					moreTextureY = 445;
				}
				
				else if(nextLevel)
				{
					if(PlayerPrefs.GetInt("Played") % 3 == 0)
					{
						AdmobAd.Instance().ShowInterstitialAd();
					}
					
					playTextureX = 949;
					playTextureY = 445;
					nextTextureX = 712;
					nextTextureY = 445;
					mainTextureX = 475;
					mainTextureY = 445;
					moreTextureX = 238;
					moreTextureY = 445;
				}
				
			}
			
		}
		
		if(isTrailer)
		{
			// Checked every frame, so NextLevel is called again on each frame both stay parked; only the
			// first call starts the timer.
			if(carParked && trailerParked)
			{
				NextLevel();
			}
			
		}
		else
		{
			if(carParked)
			{
				NextLevel();
			}
		}
		if(Input.GetKeyDown(KeyCode.R))
		{
			RestartLevel();
		}
		
		if(Input.GetKeyUp(KeyCode.F1))
		{
			if(help)
			{
				help = false;
			}
			
			else
			{
				help = true;
			}
			
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
	}
	
	/// <summary>
	/// Each failure method stops the countdown and starts the delayed button reveal; only this one
	/// also notifies carScript.
	/// </summary>
	public virtual void  OutOfTime (){
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		carScript.OutOfTime();
	}
	
	public virtual void  CargoLost (){
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public virtual void  Crashed (){
		crashed = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public virtual void  NextLevel (){
		restartLevel = false;
		// Update calls NextLevel on every frame while parked. Without this guard, setTimer would
		// be set again after each delay ends, repeating the button move and the ad check.
		if(!nextLevel)
		{
			setTimer = true;
		}
		nextLevel = true;
		runTimer = false;
		carScript.Clear();
	}
	
	public virtual void  RestartLevel (){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void  LoadNewLevel (){
		int lastIndex;
		int levelIndex;
		// Wraps to scene 0 after the last scene. With levelCount 5: scene 3 loads 4, and scene 4
		// loads 0.
		lastIndex = Application.levelCount;
		levelIndex = Application.loadedLevel;
		lastIndex--;
		if(levelIndex < lastIndex)
		{
			Application.LoadLevel(levelIndex + 1);
		}
		
		else
		{
			Application.LoadLevel(0);
		}
		
	}
	
	void  OnGUI (){
		// Scales a 1280x800 virtual canvas to the screen, so every Rect below is in those units.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 1280.0f, Screen.height / 800.0f, 1));
		GUI.depth = 1;
		GUI.skin = skin;
		GUIStyle labelStyle = GUI.skin.label;
		var time = FormatTime();
		if(GUI.Button(new Rect(playTextureX, playTextureY, 285, 100), playTexture, labelStyle))
		{
			Application.OpenURL("http://play.google.com/store/apps/developer?id=Sample+Studio");
		}
		
		if(GUI.Button(new Rect(moreTextureX, moreTextureY, 285, 100), moreTexture, labelStyle))
		{
			Application.OpenURL("http://play.google.com/store/apps/developer?id=Sample+Studio");
		}
		
		if(GUI.Button(new Rect(mainTextureX, mainTextureY, 285, 105), mainTexture, labelStyle))
		{
			Application.LoadLevel("mainMenu");
		}
		
		if(GUI.Button(new Rect(nextTextureX, nextTextureY, 285, 105), nextTexture, labelStyle))
		{
			LoadNewLevel();
		}
		
		if(GUI.Button(new Rect(retryTextureX, retryTextureY, 285, 105), retryTexture, labelStyle))
		{
			RestartLevel();
		}
		
		GUI.Label(new Rect(-620, 0, 200, 30), time, "time");
		
		if(!carParked)
		{
			GUI.Label(new Rect(160, 10, 719 * 0.165f, 234 * 0.165f), "", "cnpark");
		}
		
		else
		{
			GUI.Label(new Rect(160, 10, 719 * 0.165f, 234 * 0.165f), "", "cpark");
		}
		
		if(isTrailer)
		{
			// The trailer status label sits at x 272 while connected and at x 300 otherwise.
			if(connected)
			{
				if(!trailerParked)
				{
					GUI.Label(new Rect(272, 30, 877 * 0.165f, 120 * 0.165f), "", "tnpark");
				}
				
				else
				{
					GUI.Label(new Rect(272, 30, 877 * 0.165f, 120 * 0.165f), "", "tpark");
				}
				
			}
			
			else
			{
				if(!trailerParked)
				{
					GUI.Label(new Rect(300, 30, 877 * 0.165f, 120 * 0.165f), "", "tnpark");
				}
				
				else
				{
					GUI.Label(new Rect(300, 30, 877 * 0.165f, 120 * 0.165f), "", "tpark");
				}
				
			}
			
		}
		
		// At most one failure label is drawn, with crashed checked first.
		if(crashed)
		{
			GUI.Label(new Rect(475, 300, 438, 65), "", "crashed");
		}
		
		else if(outOfTime)
		{
			GUI.Label(new Rect(420, 300, 624, 65), "", "outoftime");
		}
		
		else if(cargoLost)
		{
			// Centered on the canvas: (1280 - 576) / 2 = 352 and (800 - 65) / 2 = 367 by integer
			// division.
			GUI.Label(new Rect((1280 - 576) / 2, (800 - 65) / 2, 576, 65), "", "cargolost");
		}
		
		if(nextLevel)
		{
			GUI.Label(new Rect(400, 300, 454, 94), "", "clear");
		}
		
	}
	
	/// <summary>
	/// Zero-pads each part to two digits. For example, min 3 and sec 7 give "03:07"; a minute count
	/// of 100 or more prints in full.
	/// </summary>
	public virtual string FormatTime (){
		string time = null;
		if(min < 10)
		{
			time = "0" + min + ":";
		}
		
		else
		{
			time = min + ":";
		}
		
		if(sec < 10)
		{
			time = time + "0" + sec;
		}
		
		else
		{
			time = time + sec;
		}
		
		return time;
	}
	
}
