/*
 * Toggles the public zoom flag for each touch that begins on this GUITexture, showing button1
 * while zoom is on and button2 while it is off.
 */
using UnityEngine;

public class ZoomScript : MonoBehaviour {

public bool zoom = false;

public Texture2D button1;

public Texture2D button2;

 void Update () {

	foreach (Touch finger in Input.touches){

			if(zoom && guiTexture.HitTest( finger.position ) && finger.phase != TouchPhase.Ended && finger.phase == TouchPhase.Began) {	
			zoom = false; 
			guiTexture.texture = button2;
			}
			else if(!zoom && guiTexture.HitTest( finger.position ) && finger.phase != TouchPhase.Ended && finger.phase == TouchPhase.Began) {	
			zoom = true;
			guiTexture.texture = button1;
			}
	}

}
}
