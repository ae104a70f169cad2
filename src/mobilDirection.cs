/*
 * Draws a touch steering wheel and tracks its turn angle in degrees. While the tracked finger
 * holds it, Update adds the change in angle between screen-up and the finger's offset from the
 * centre, clamped to ±maksimumDonusAcisi. When it is released, the angle returns toward zero at
 * direksiyonDuzelmeHizi degrees per second. EgimiAl gives the angle scaled to -1..1, and OnGUI
 * draws the texture rotated by it.
 */
using UnityEngine;

public class mobilDirection : MonoBehaviour {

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

private int parmakId = -1;  

void Start () {
	direksiyonTutuluyor = false;
	direksiyonKonum = new Rect ((RectX - direksiyonEbat / 2), Screen.height - RectY - direksiyonEbat / 2, direksiyonEbat, direksiyonEbat);
	// GUI rects count y from the top and touches from the bottom. Example: RectX 200, RectY 150,
	// side 256 gives rect x 72, y Screen.height - 278, and centre (200, 150) in touch coordinates.
	direksiyonMerkez = new Vector2(direksiyonKonum.x + direksiyonKonum.width * 0.5f, Screen.height - direksiyonKonum.y - direksiyonKonum.height * 0.5f);
	direksiyonEgim = 0;
}

public float EgimiAl () { return direksiyonEgim / maksimumDonusAcisi; }

void Update () {							
print(direksiyonEgim);
	if (direksiyonTutuluyor) {	
		 Vector2 parmakPozisyonu = Vector2.zero;
   		 foreach (Touch touch in Input.touches) {
			if (touch.fingerId == parmakId) {
			parmakPozisyonu = touch.position ;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
			direksiyonTutuluyor = false;
			}
        }
		// Vector2.Angle is unsigned, 0 to 180, so the finger's side of the centre picks the sign
		// below. Within 20 pixels of the centre no turn is added, but the old angle is still
		// updated.
		float direksiyonYeniEgim = Vector2.Angle(Vector2.up, parmakPozisyonu - direksiyonMerkez);
		if (Vector2.Distance(parmakPozisyonu, direksiyonMerkez) > 20.0f) { 
			if (parmakPozisyonu.x > direksiyonMerkez.x) direksiyonEgim -= direksiyonYeniEgim - direksiyonEskiEgim;
			else direksiyonEgim += direksiyonYeniEgim - direksiyonEskiEgim;
		}
		if (direksiyonEgim > maksimumDonusAcisi) direksiyonEgim = maksimumDonusAcisi; 
		else if (direksiyonEgim < -maksimumDonusAcisi) direksiyonEgim = -maksimumDonusAcisi;
		direksiyonEskiEgim = direksiyonYeniEgim;
	}
	else {						
foreach (Touch touch in Input.touches) {
    if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
    if(direksiyonKonum.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))){
    	direksiyonTutuluyor = true;
		direksiyonEskiEgim = Vector2.Angle(Vector2.up, touch.position - direksiyonMerkez);
		parmakId = touch.fingerId;
      }
		
}
if(!Mathf.Approximately(0.0f, direksiyonEgim)) {
			float duzelmeAdimi = direksiyonDuzelmeHizi * Time.deltaTime;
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
