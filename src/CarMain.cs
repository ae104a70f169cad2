using UnityEngine;

/// <summary>
/// The car's script: the game buttons set its flags, and the car reads them.
/// </summary>
public class CarMain : MonoBehaviour {
	public static bool changeCamera;
	public static bool changeQuality;
	public static bool slowMotion;
}
