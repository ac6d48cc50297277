// Stand-in for the ad plugin's AdmobAd: no ad service is reached; it prints when an interstitial is
// loaded, and shows a loaded one once, printing that too.
using UnityEngine;

public class AdmobAd
{
	private static AdmobAd instance;
	private bool loaded;

	public static AdmobAd Instance ()
	{
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public void LoadInterstitialAd (bool flag)
	{
		loaded = true;
		Engine.Print("ad interstitial loaded");
	}

	public void ShowInterstitialAd ()
	{
		if (!loaded) return;
		loaded = false;
		Engine.Print("ad interstitial shown");
	}
}
