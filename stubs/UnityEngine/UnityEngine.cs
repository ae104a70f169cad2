// Stand-in for the Unity 4 engine: only the members that the game's scripts, the host and the tests
// call, and the part of the engine that runs them (Engine), driven by the host a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;
	internal bool dead;
	internal virtual bool Dead { get { return dead; } }
	public static implicit operator bool (Object o) { return o != null && !o.Dead; }
	/// <summary>
	/// Only a GameObject can be passed here; a component fails the cast, where Unity would destroy
	/// just that component.
	/// </summary>
	public static void Destroy (Object o) { Engine.doomed.Add((GameObject)o); }
	public static void DontDestroyOnLoad (Object o) { ((GameObject)o).keep = true; }
	public static T FindObjectOfType<T> () where T : Component { return Engine.Live().OfType<T>().FirstOrDefault(); }
}

public class Component : Object {
	public GameObject gameObject;
	internal override bool Dead { get { return gameObject.dead; } }
	public Transform transform { get { return gameObject.transform; } }
	public GUITexture guiTexture { get { return GetComponent(typeof(GUITexture)) as GUITexture; } }
	public Component GetComponent (Type type) { return gameObject.components.Find(type.IsInstanceOfType); }
}

public class MonoBehaviour : Component {
	/// <summary>
	/// Writes to standard error, where Unity sends the message to the Debug.Log console.
	/// </summary>
	public static void print (object message) { Console.Error.WriteLine(message); }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal bool active = true, keep;
	internal List<Component> components = new List<Component>();

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
	internal bool Under (GameObject o) { return this == o || transform.parent && transform.parent.gameObject.Under(o); }
	public void SetActive (bool value) { active = value; }

	public T AddComponent<T> () where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		Engine.Call(c, "Awake");
		return c;
	}

	public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
	/// <summary>
	/// Any string is accepted as a tag here; Unity throws for a tag not defined in the project.
	/// </summary>
	public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy); }
}

public class Transform : Component {
	public Vector3 position, eulerAngles;
	public Transform parent;

	public void LookAt (Transform target) {
		Vector3 d = target.position - position;
		eulerAngles = new Vector3(Mathf.Repeat(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, 360), Mathf.Repeat(MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 360), 0);
	}
}

public class Texture2D : Object {
	public override string ToString () { return name; }
}

public class GUITexture : Component {
	public Texture2D texture;
	public Rect pixelInset;
	/// <summary>
	/// Tests the point against pixelInset alone, in screen pixels; Unity also places a GUITexture
	/// by its transform's position and scale.
	/// </summary>
	public bool HitTest (Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
}

public class GUIText : Component {
	public string text;
}

public class AddComponentMenu : Attribute {
	public AddComponentMenu (string menuName) {}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
	public int fingerId;
}

// The host sets these for one frame; the engine clears them after it.
public static class Input {
	public static Touch[] touches = new Touch[0];
	public static Vector3 mousePosition;
	public static bool mouseDown, mouseUp;
	public static List<string> keys = new List<string>();
	/// <summary>
	/// Only the left button, 0, is ever reported here; any other button number gives false.
	/// </summary>
	public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
	public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
	public static bool GetKey (string name) { return keys.Contains(name); }
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 up { get { return new Vector2(0, 1); } }
	public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static float Distance (Vector2 a, Vector2 b) { return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

	public static float Angle (Vector2 from, Vector2 to) {
		float d = MathF.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
		return d < 1e-15f ? 0 : MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * Mathf.Rad2Deg;
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	float x, y, z;
	public static Quaternion Euler (float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }

	// Unity turns about z, then x, then y.
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Turn(ref v.x, ref v.y, q.z);
		Turn(ref v.y, ref v.z, q.x);
		Turn(ref v.z, ref v.x, q.y);
		return v;
	}

	static void Turn (ref float a, ref float b, float degrees) {
		float r = degrees * Mathf.Deg2Rad, t = a * MathF.Cos(r) - b * MathF.Sin(r);
		b = a * MathF.Sin(r) + b * MathF.Cos(r);
		a = t;
	}
}

public static class Mathf {
	internal const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
	internal static float Repeat (float t, float length) { return t - MathF.Floor(t / length) * length; }
	public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	public static int CeilToInt (float f) { return (int)MathF.Ceiling(f); }
	public static float Abs (float f) { return MathF.Abs(f); }
	public static bool Approximately (float a, float b) { return MathF.Abs(b - a) < MathF.Max(1e-6f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), float.Epsilon * 8); }

	public static float LerpAngle (float a, float b, float t) {
		float d = Repeat(b - a, 360);
		return Lerp(a, a + (d > 180 ? d - 360 : d), t);
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
	public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height); }
}

// Holds only the rotation that GUIUtility.RotateAroundPivot puts in.
public struct Matrix4x4 {
	internal float rotation;
}

public static class GUIUtility {
	/// <summary>
	/// The pivot point is ignored and only the angle is added up; Unity rotates the whole GUI
	/// matrix about that point.
	/// </summary>
	public static void RotateAroundPivot (float angle, Vector2 pivotPoint) { GUI.matrix.rotation += angle; }
}

// Records what is drawn in a frame; Button returns true for the text that the host clicks.
public static class GUI {
	public static Matrix4x4 matrix;
	public static string click;
	public static List<string> texts = new List<string>();
	public static List<(Texture2D texture, Rect rect, float rotation)> drawn = new List<(Texture2D, Rect, float)>();
	public static void DrawTexture (Rect position, Texture2D image) { drawn.Add((image, position, matrix.rotation)); }
}

public class GUILayoutOption {}

public static class GUILayout {
	public static void BeginArea (Rect screenRect) {}
	public static void EndArea () {}
	public static void BeginVertical (string style) {}
	public static void EndVertical () {}
	public static GUILayoutOption MinHeight (float minHeight) { return new GUILayoutOption(); }
	public static void Label (string text, params GUILayoutOption[] options) { GUI.texts.Add(text); }

	public static bool Button (string text, params GUILayoutOption[] options) {
		GUI.texts.Add("[" + text + "]");
		return text == GUI.click;
	}
}

public static class Screen {
	public static int width, height;
}

public static class Time {
	public static float time, timeSinceLevelLoad, deltaTime, timeScale = 1;
}

// Kept in a text file, a key=value a line; the path comes from PLAYERPREFS, else the working directory.
public static class PlayerPrefs {
	public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
	internal static Dictionary<string, string> prefs;

	static string Get (string key) {
		prefs ??= File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		return prefs.GetValueOrDefault(key, "0");
	}

	public static int GetInt (string key) { return int.Parse(Get(key)); }
	public static float GetFloat (string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
	public static void SetInt (string key, int value) { Get(key); prefs[key] = value.ToString(); }
	public static void Save () { File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value)); }
}

// Levels 0 to 5: Fastest, Fast, Simple, Good, Beautiful, Fantastic.
public static class QualitySettings {
	internal static int level;
	public static int GetQualityLevel () { return level; }
	/// <summary>
	/// applyExpensiveChanges is ignored, and the top level is fixed at 5 rather than taken from the
	/// project's quality list.
	/// </summary>
	public static void IncreaseLevel (bool applyExpensiveChanges) { level = Math.Min(level + 1, 5); }
	public static void DecreaseLevel (bool applyExpensiveChanges) { level = Math.Max(level - 1, 0); }
}

public static class Application {
	public static int loadedLevel;
	public static bool quitCalled;
	internal static int? pending;
	public static void LoadLevel (int index) { pending = index; }
	/// <summary>
	/// Only sets the flag that the host and tests read, where a Unity player would close.
	/// </summary>
	public static void Quit () { quitCalled = true; }
}

// The engine's part that runs the scripts: the host resets it, loads a level and runs frames.
public static class Engine {
	public static List<GameObject> objects = new List<GameObject>();
	public static Action<int> sceneBuilder;
	internal static List<GameObject> doomed = new List<GameObject>();
	static HashSet<Component> started = new HashSet<Component>();
	static List<(Component owner, IEnumerator routine, float wake)> routines = new List<(Component, IEnumerator, float)>();

	public static void Reset () {
		objects.Clear();
		started.Clear();
		routines.Clear();
		Time.time = 0;
		Time.timeScale = 1;
		QualitySettings.level = 3;
		PlayerPrefs.prefs = null;
		Application.quitCalled = false;
	}

	internal static List<Component> Live () { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList(); }

	internal static object Call (Component c, string method) {
		try {
			return c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		} catch (TargetInvocationException e) {
			Console.Error.WriteLine(e.InnerException);
			return null;
		}
	}

	static void Resume (Component owner, IEnumerator routine) {
		if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
	}

	static void Each (string method) {
		foreach (Component c in Live()) if (started.Contains(c)) Call(c, method);
	}

	public static void Frame (float step) {
		Time.deltaTime = step * Time.timeScale;
		Time.time += Time.deltaTime;
		Time.timeSinceLevelLoad += Time.deltaTime;
		GUI.texts.Clear();
		GUI.drawn.Clear();
		foreach (Component c in Live()) if (started.Add(c) && Call(c, "Start") is IEnumerator routine) Resume(c, routine);
		Each("Update");
		foreach (var r in routines.ToList()) if (r.wake <= Time.time && routines.Remove(r)) Resume(r.owner, r.routine);
		Each("LateUpdate");
		Each("OnGUI");
		foreach (GameObject d in doomed) Kill(g => g.Under(d));
		doomed.Clear();
		if (Application.pending is int level) Load(level);
		Input.touches = new Touch[0];
		Input.mouseDown = Input.mouseUp = false;
		Input.keys.Clear();
		GUI.click = null;
	}

	public static void Load (int level) {
		Application.pending = null;
		Kill(g => !objects.Any(k => k.keep && g.Under(k)));
		Application.loadedLevel = level;
		Time.timeSinceLevelLoad = 0;
		sceneBuilder(level);
	}

	static void Kill (Func<GameObject, bool> which) {
		foreach (GameObject g in objects.Where(which).ToList()) {
			g.dead = true;
			objects.Remove(g);
		}
		routines.RemoveAll(r => r.owner.Dead);
	}
}
