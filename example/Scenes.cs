/*
 * Start resets the engine, sets an 800 by 480 screen and registers sceneBuilder, which Engine.Load
 * calls with the level number on every load. Level 0 gets Menu, level 2 a settings object, and any
 * other number Track. Button gives each control a GUITexture whose pixelInset is its touch area,
 * and the scripts are wired to these objects and to a shared status text.
 */
using UnityEngine;

/// <summary>
/// The game's scenes laid out in code, as its Unity scenes would be, with each script's fields set
/// as the inspector would; the start and the tests both go through it.
/// </summary>
public static class Scenes {
	public static void Start () {
		Engine.Reset();
		Screen.width = 800;
		Screen.height = 480;
		// Levels 1 and 3 both build the same track.
		Engine.sceneBuilder = level => { if (level == 0) Menu(); else if (level == 2) new GameObject("settings").AddComponent<SettingMenu>(); else Track(); };
		Engine.Load(0);
	}

	static Texture2D Art (string name) { return new Texture2D { name = name }; }

	static GameObject Button (string name, GameObject parent, float x, float y, float size, string art = null) {
		GameObject g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		GUITexture t = g.AddComponent<GUITexture>();
		// Every button is 60 high: start covers x 300 to 500 and y 300 to 360, so a touch at (400,
		// 330) hits it.
		t.pixelInset = new Rect(x, y, size, 60);
		t.texture = Art(art ?? name);
		return g;
	}

	static void Menu () {
		GameObject menu = new GameObject("menu");
		// The menu and everything parented under it start inactive, so they neither run nor show
		// until something activates the menu.
		menu.SetActive(false);
		GameObject title = new GameObject("title");
		title.AddComponent<GUIText>();
		title.AddComponent<OnlineCheck>().optionObject = menu;
		GUIText status = new GameObject("status").AddComponent<GUIText>();
		StartGame start = Button("start", menu, 300, 300, 200).AddComponent<StartGame>();
		start.textGui = status;
		start.optionObject = menu;
		start.button1 = Art("start");
		start.button2 = Art("start pressed");
		LoadScene settings = Button("settings", menu, 300, 220, 200).AddComponent<LoadScene>();
		settings.textGui = status;
		settings.optionObject = menu;
		settings.level = 2;
		LoadScene track2 = Button("track 2", menu, 300, 140, 200).AddComponent<LoadScene>();
		track2.textGui = status;
		track2.optionObject = menu;
		track2.level = 3;
		LevelLocker locker = new GameObject("locker").AddComponent<LevelLocker>();
		locker.transform.parent = menu.transform;
		locker.loadLevel[0] = track2;
		// The lock button has the same rect as the track 2 button and lies over it.
		locker.lockerGUI[0] = Button("lock", menu, 300, 140, 200).GetComponent<GUITexture>();
		Button("close", menu, 740, 420, 60).AddComponent<CloseScript>();
		// The ad object, which carries DontUnload, outlives level loads, so this check keeps a
		// second one from being made when the menu is built again.
		if (!GameObject.FindGameObjectWithTag("admob")) {
			GameObject ad = new GameObject("admob");
			ad.tag = "admob";
			ad.AddComponent<AdmobVNTIS_Interstitial>().loaded = true;
			ad.AddComponent<DontUnload>();
		}
	}

	static void Track () {
		new GameObject("camera").AddComponent<SmoothFollow>().target = new GameObject("car").transform;
		mobilDirection touchWheel = new GameObject("touch wheel").AddComponent<mobilDirection>();
		touchWheel.RectX = 150;
		touchWheel.RectY = 150;
		touchWheel.direksiyonTexture = Art("touch wheel");
		pcDirection mouseWheel = new GameObject("mouse wheel").AddComponent<pcDirection>();
		mouseWheel.RectX = 650;
		mouseWheel.RectY = 150;
		mouseWheel.direksiyonTexture = Art("mouse wheel");
		// Track buttons sit in one row, y 400 to 460, 80 wide and starting every 90 from x 10.
		Button("camera", null, 10, 400, 80).AddComponent<CameraChangeScript>();
		Button("quality", null, 100, 400, 80).AddComponent<ChangeQualityScript>();
		Button("slow motion", null, 190, 400, 80).AddComponent<SlowMotionScript>();
		ZoomScript zoom = Button("zoom", null, 280, 400, 80, "zoom off").AddComponent<ZoomScript>();
		zoom.button1 = Art("zoom on");
		zoom.button2 = Art("zoom off");
		PauseScript pause = Button("pause", null, 370, 400, 80).AddComponent<PauseScript>();
		pause.button1 = Art("pause");
		pause.button2 = Art("play");
		ResetScript reset = Button("reset", null, 460, 400, 80).AddComponent<ResetScript>();
		reset.button1 = Art("reset");
		reset.button2 = Art("reset pressed");
		new GameObject("ad").AddComponent<LoadAd>();
	}
}
