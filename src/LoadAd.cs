/*
 * On scene start, shows the interstitial from the object tagged admob if it has finished loading.
 */
using UnityEngine;

public class LoadAd : MonoBehaviour {
	AdmobVNTIS_Interstitial adInterstitial;
	
	void Start () {
		
		adInterstitial=GameObject.FindGameObjectWithTag("admob").GetComponent<AdmobVNTIS_Interstitial>();
		if(adInterstitial.isInterstitialLoaded()){
			adInterstitial.displayInterstitial();	
			
		}
	}
	
}
