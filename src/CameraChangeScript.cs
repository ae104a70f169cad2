/*
 * Sets CarMain.changeCamera true when a touch begins on this object's GUITexture, and false when a
 * touch ends on it.
 */
using UnityEngine;

public class CameraChangeScript : MonoBehaviour {
	void Update () {

		foreach (Touch finger in Input.touches){

			if(guiTexture.HitTest( finger.position ) && finger.phase != TouchPhase.Ended && finger.phase == TouchPhase.Began) {	
			CarMain.changeCamera = true;
			}
			else if(guiTexture.HitTest( finger.position ) && finger.phase == TouchPhase.Ended){
				CarMain.changeCamera = false;
			}
		}

	}
}
