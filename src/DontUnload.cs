/*
 * Keeps this game object alive across all later scene loads.
 */
using UnityEngine;

public class DontUnload : MonoBehaviour {
	
	void Awake(){
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void Start () {
		 
		 
	}
	
	void Update () {
	
	}
}
