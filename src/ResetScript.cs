/*
 * Returns to scene 0 when this button is touched or the escape key is held, showing the pressed
 * texture; a touch ending on it restores the normal texture.
 */
using UnityEngine;

public class ResetScript : MonoBehaviour {
	public Texture2D button1;
	public Texture2D button2;
	void Start () {
		guiTexture.texture=button1;
	}
	
	void Update () {
		foreach(Touch touch in Input.touches){
			
			if( guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended){
				guiTexture.texture=button2;				
				Application.LoadLevel(0);	
				
			}else if( guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended){
				guiTexture.texture=button1;
			}
		}
		
		if( Input.GetKey("escape") ){
			guiTexture.texture=button2;
			Application.LoadLevel(0);
		}
			
	}
}
