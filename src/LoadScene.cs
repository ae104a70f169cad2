/*
 * Loads scene index level when a touch begins on this button, unless LevelLocker or the inspector
 * has set locked.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	public GUIText textGui;
	public GameObject optionObject;
	public int level;
	
	public bool locked;
	void Start () {
		optionObject.SetActive(true);
		textGui.text=string.Empty;
	}
	
	void Update () {
		foreach(Touch touch in Input.touches){
		
		// Only the Began phase passes this test.
		if(!locked&& guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase==TouchPhase.Began){
				optionObject.SetActive(false);
				textGui.text="Yükleniyor...";
				Application.LoadLevel(level);
				
			}
			
		}
	}
}
