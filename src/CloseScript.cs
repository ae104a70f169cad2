/*
 * Quits the application when a touch on this GUI texture has not ended.
 */
using UnityEngine;

public class CloseScript : MonoBehaviour {
	

	void Start () {
	
	}
	
	void Update () {
		foreach(Touch touch in Input.touches){
		
			if( guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended){
				Application.Quit();			
			}
		}
	}
}
