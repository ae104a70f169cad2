/*
 * Start button that loads scene index level, 1 by default, when touched, swapping to the pressed
 * texture, hiding the options object and setting the label first.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	public GUIText textGui;
	public GameObject optionObject;
	public Texture2D button1;
	public Texture2D button2;
	
	public int level=1;
	void Start () {
		optionObject.SetActive(true);
		textGui.text=string.Empty;
		guiTexture.texture=button1;
	}
	
	void Update () {
		foreach(Touch touch in Input.touches){
		
			if( guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended){
				guiTexture.texture=button2;
				optionObject.SetActive(false);
				textGui.text="Yükleniyor...";
				Application.LoadLevel(level);
				
			}else if( guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended ){
				guiTexture.texture=button1;
			}
			
		}
	}
}
