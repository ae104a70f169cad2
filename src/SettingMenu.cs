/*
 * Draws a settings panel with immediate-mode GUI. Update turns the current quality level into a
 * name for display. OnGUI offers buttons that step the quality level, save an Acceleration
 * preference of 1 or 0, and load scene 0.
 */
using UnityEngine;

public class SettingMenu : MonoBehaviour {

string QualityText;
 
void Update () 
{
	// Levels outside 0 to 5 leave QualityText at its last value, or null before any match.
	int qualityLevel = QualitySettings.GetQualityLevel();
	if (qualityLevel == 0)
	{
		QualityText = "Fastest";
	}
	else if (qualityLevel == 1)
	{
		QualityText = "Fast";
	}
	else if (qualityLevel == 2)
	{
		QualityText = "Simple";
	}
	else if (qualityLevel == 3)
	{
		QualityText = "Good";
	}
	else if (qualityLevel == 4)
	{
		QualityText = "Beautiful";
	}
	else if (qualityLevel == 5)
	{
		QualityText = "Fantastic";
	}
}

void OnGUI () 
{
	GUILayout.BeginArea
	(new Rect (10,75,Screen.width -20, Screen.height-10));
			
			GUILayout.BeginVertical("box");
			
			GUILayout.Label("Quality: " + QualityText,GUILayout.MinHeight(50));
				
			if (GUILayout.Button ("Quality++",GUILayout.MinHeight(50))) 
			{
			// Passing true also applies costly changes such as anti-aliasing at once.
			QualitySettings.IncreaseLevel(true);
			}
			if (GUILayout.Button ("Quality--",GUILayout.MinHeight(50))) 
			{
			QualitySettings.DecreaseLevel(true);
			}
			
			GUILayout.Label("Sensör: " + PlayerPrefs.GetInt("Acceleration"),GUILayout.MinHeight(50));
				
			if (GUILayout.Button ("Sensör: On",GUILayout.MinHeight(50))) 
			{
			 PlayerPrefs.SetInt("Acceleration",1); //  Mobil KURULUM
			 PlayerPrefs.Save();
			}
			if (GUILayout.Button ("Sensör: Off",GUILayout.MinHeight(50))) 
			{
			 PlayerPrefs.SetInt("Acceleration",0); //PC KURULUM
		 	 PlayerPrefs.Save();
			}
		

			GUILayout.EndVertical();     

			if (GUILayout.Button ("Back",GUILayout.MinHeight(50))) 
			{
			Application.LoadLevel(0);
			}
		
	GUILayout.EndArea();

}
}
