/*
 * Mouse-driven steering wheel. A left-button press inside the square of side direksiyonEbat,
 * centred at (RectX, RectY) from the screen bottom, starts a drag. Each frame the change in angle
 * between screen-up and the mouse offset from the centre is added, clamped to ±maksimumDonusAcisi.
 * Releasing the button ends the drag, after which the angle returns toward zero by
 * direksiyonDuzelmeHizi degrees per second. EgimiAl scales the angle to -1..1.
 */
using UnityEngine;

public class pcDirection : MonoBehaviour {

public float maksimumDonusAcisi = 500.0f;
public float  direksiyonEbat = 256.0f;
public Vector2 deltaPivot = Vector2.zero;
public float  direksiyonDuzelmeHizi = 200.0f;
public Texture2D  direksiyonTexture;
public int RectX;
public int RectY;

private float direksiyonEgim;			
private bool direksiyonTutuluyor;	
private Rect direksiyonKonum;			
private Vector2 direksiyonMerkez;		
private float direksiyonEskiEgim;

void Start () {
	direksiyonTutuluyor = false;
	direksiyonKonum = new Rect ((RectX - direksiyonEbat / 2), Screen.height - RectY - direksiyonEbat / 2, direksiyonEbat, direksiyonEbat);
	direksiyonMerkez = new Vector2(direksiyonKonum.x + direksiyonKonum.width * 0.5f, Screen.height - direksiyonKonum.y - direksiyonKonum.height * 0.5f);
	direksiyonEgim = 0;
}

public float EgimiAl () { return direksiyonEgim / maksimumDonusAcisi; }

void Update () {							
print(direksiyonEgim);
	if (direksiyonTutuluyor) {					
			Vector2 parmakPozisyonu = Input.mousePosition;
		float direksiyonYeniEgim = Vector2.Angle(Vector2.up, parmakPozisyonu - direksiyonMerkez);
		if (Vector2.Distance(parmakPozisyonu, direksiyonMerkez) > 20.0f) { 
			if (parmakPozisyonu.x > direksiyonMerkez.x) direksiyonEgim -= direksiyonYeniEgim - direksiyonEskiEgim;
			else direksiyonEgim += direksiyonYeniEgim - direksiyonEskiEgim;
		}
		if (direksiyonEgim > maksimumDonusAcisi) direksiyonEgim = maksimumDonusAcisi; 
		else if (direksiyonEgim < -maksimumDonusAcisi) direksiyonEgim = -maksimumDonusAcisi;
		direksiyonEskiEgim = direksiyonYeniEgim;
		// Checked after this frame's angle is applied, so the release frame still turns the wheel.
		if (Input.GetMouseButtonUp (0)) direksiyonTutuluyor = false;
	}
	else {			
			if (Input.GetMouseButtonDown (0))
		if (direksiyonKonum.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))){
			direksiyonTutuluyor = true;
			direksiyonEskiEgim = Vector2.Angle(Vector2.up, (Vector2)Input.mousePosition - direksiyonMerkez);}
	if(!Mathf.Approximately(0.0f, direksiyonEgim)) {
			float duzelmeAdimi = direksiyonDuzelmeHizi * Time.deltaTime;
			// A step larger than what is left snaps to zero instead of overshooting: at 200 per
			// second and 60 frames per second the step is about 3.3.
			if (Mathf.Abs(duzelmeAdimi) > Mathf.Abs(direksiyonEgim)) direksiyonEgim = 0.0f;
			else if (direksiyonEgim > 0.0f) direksiyonEgim -= duzelmeAdimi;
			else direksiyonEgim += duzelmeAdimi;
		}
	}
}

void OnGUI () {
	Matrix4x4 onceki = GUI.matrix;
 	GUIUtility.RotateAroundPivot(-direksiyonEgim, direksiyonKonum.center + deltaPivot);
	GUI.DrawTexture(direksiyonKonum, direksiyonTexture);
	GUI.matrix = onceki;	
} 
}
