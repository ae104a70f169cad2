/*
 * Unlocks the first LoadScene button and hides its lock image only when the saved best score
 * exceeds 150.
 */
using UnityEngine;

public class LevelLocker : MonoBehaviour {
	public float maxScore;
	public LoadScene[] loadLevel = new LoadScene[1];
	public GUITexture[] lockerGUI = new  GUITexture[1];
	void Start () {
		maxScore=PlayerPrefs.GetFloat("MaxScore");
		if(maxScore>150){
			loadLevel[0].locked=false;
			lockerGUI[0].gameObject.SetActive(false);
		}else{
			loadLevel[0].locked=true;
			lockerGUI[0].gameObject.SetActive(true);
		}
	}
	
}
