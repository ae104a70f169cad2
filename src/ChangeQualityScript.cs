/*
 * Turns CarMain.changeQuality on when a touch begins on this GUITexture while it is off, and off
 * when a touch ends there.
 */
using UnityEngine;

public class ChangeQualityScript : MonoBehaviour {
	void Update () {

		foreach (Touch finger in Input.touches){

			if(!CarMain.changeQuality && guiTexture.HitTest( finger.position ) && finger.phase != TouchPhase.Ended && finger.phase == TouchPhase.Began) {	
			CarMain.changeQuality = true;
			}
			else if(CarMain.changeQuality && guiTexture.HitTest( finger.position ) && finger.phase == TouchPhase.Ended){
				CarMain.changeQuality = false;
			}
		}

	}
}
