/*
 * Flips CarMain.slowMotion once for each touch that begins on this GUITexture; the else keeps one
 * touch from flipping it back.
 */
using UnityEngine;

public class SlowMotionScript : MonoBehaviour {
	void Update () {
		foreach (Touch finger in Input.touches){

			if(!CarMain.slowMotion && guiTexture.HitTest( finger.position ) && finger.phase != TouchPhase.Ended && finger.phase == TouchPhase.Began) {	
			CarMain.slowMotion = true; 
			}
			else if(CarMain.slowMotion && guiTexture.HitTest( finger.position ) && finger.phase != TouchPhase.Ended && finger.phase == TouchPhase.Began) {	
			CarMain.slowMotion = false;
			}
		}

	}
}
