/*
 * Toggles pause when a touch begins on this button, flipping Time.timeScale between 1 and 0 and
 * swapping its texture.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public Texture2D button1;
	public Texture2D button2;
	
	void Start () {
	 // Time.timeScale survives scene loads, so this undoes a pause left from before.
	 Time.timeScale=1;
	}
	
	void Update () {
		foreach(Touch touch in Input.touches){
			
			if(Time.timeScale==1 && guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase==TouchPhase.Began){
				guiTexture.texture=button2;
				Time.timeScale=0;
			}else if(Time.timeScale==0 && guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase==TouchPhase.Began){
				guiTexture.texture=button1;				
				Time.timeScale=1;		
			}
		}
	}
}
