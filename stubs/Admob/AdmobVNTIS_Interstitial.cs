// Stand-in for the AdMob interstitial plugin: no ad service here, the scene says whether an ad is loaded.
using System;
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public bool loaded;
	public int displayed;

	public bool isInterstitialLoaded () { return loaded; }

	public void displayInterstitial () {
		displayed++;
		Console.WriteLine("interstitial ad shown");
	}
}
