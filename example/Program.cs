// The start: lays out the scenes and turns each line of standard input into a frame's input, as a
// touch screen, a mouse and keys would give it, then prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Scenes.Start builds level 0 and Show prints it. After that, each line sets the static Input or
// GUI fields, or moves the car, and is followed by Engine.Frame calls of 0.02 seconds and another
// Show. The fingers dictionary is the only state kept between lines, so a touch stays down until a
// line ends it. The loop stops when input runs out or Application.Quit has been called.
Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();
Scenes.Start();
Show();
string line;
while (!Application.quitCalled && (line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	int frames = 1;
	try {
		// An empty line has no w[0], so the index throws and the line is reported like any unknown
		// word.
		switch (w[0]) {
		case "touch":
			int finger = w.Length > 4 ? int.Parse(w[4]) : 0;
			fingers[finger] = new Touch { position = new Vector2(F(w[1]), F(w[2])), phase = Enum.Parse<TouchPhase>(w[3], true), fingerId = finger };
			break;
		case "mouse":
			Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
			Input.mouseDown = w.Length > 3 && w[3] == "down";
			Input.mouseUp = w.Length > 3 && w[3] == "up";
			break;
		case "key":
			Input.keys.Add(w[1]);
			break;
		case "click":
			// Everything after the first space is kept, so "click Sensör: On" gives the button
			// text "Sensör: On".
			GUI.click = line.Substring(line.IndexOf(' ') + 1);
			break;
		case "car":
			// Outside a track no SmoothFollow exists, so the target lookup throws and the line is
			// reported as unreadable.
			Transform car = Object.FindObjectOfType<SmoothFollow>().target;
			car.position = new Vector3(F(w[1]), F(w[2]), F(w[3]));
			car.eulerAngles = new Vector3(0, F(w[4]), 0);
			break;
		case "wait":
			// This gives one frame per 0.02 seconds, rounded: "wait 1" gives 50 frames, while
			// "wait 0.01" rounds 0.5 to 0 and runs none.
			frames = (int)MathF.Round(F(w[1]) / 0.02f);
			break;
		default:
			throw new FormatException();
		}
	} catch (Exception) {
		Console.WriteLine("can't read: " + line);
		continue;
	}
	// Mouse, key and click input reach only the first of these frames, since Engine.Frame clears
	// them; touches are set again from fingers every frame.
	for (int i = 0; i < frames && !Application.quitCalled; i++) {
		Touch[] held = Input.touches = fingers.Values.ToArray();
		Engine.Frame(0.02f);
		// A finger that is still down is there in the next frames too, as a touch screen gives it.
		foreach (Touch t in held) if (t.phase >= TouchPhase.Ended) fingers.Remove(t.fingerId); else fingers[t.fingerId] = t with { phase = TouchPhase.Stationary };
	}
	Console.WriteLine("> " + line);
	Show();
}
if (Application.quitCalled) Console.WriteLine("Application.Quit called: the game closes");

static float F (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

static void Show () {
	Console.WriteLine($"level {Application.loadedLevel}, time {Time.time:F2}, timeScale {Time.timeScale}, quality {QualitySettings.GetQualityLevel()}, changeCamera {CarMain.changeCamera}, changeQuality {CarMain.changeQuality}, slowMotion {CarMain.slowMotion}");
	foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) {
		if (g.GetComponent<GUIText>() is GUIText t && !string.IsNullOrEmpty(t.text)) Console.WriteLine($"  text {g.name}: {t.text.Replace("\n", " / ")}");
		if (g.GetComponent<GUITexture>() is GUITexture b) Console.WriteLine($"  button {g.name} at {b.pixelInset}: {b.texture}");
	}
	if (GUI.texts.Count > 0) Console.WriteLine("  gui: " + string.Join(" | ", GUI.texts));
	foreach (var d in GUI.drawn) Console.WriteLine($"  {d.texture} at {d.rect}, drawn turned {d.rotation:F1}");
	if (Object.FindObjectOfType<mobilDirection>() is mobilDirection m) Console.WriteLine($"  touch wheel EgimiAl {m.EgimiAl():F3}, mouse wheel EgimiAl {Object.FindObjectOfType<pcDirection>().EgimiAl():F3}");
	if (Object.FindObjectOfType<ZoomScript>() is ZoomScript z) Console.WriteLine($"  zoom {z.zoom}");
	if (Object.FindObjectOfType<SmoothFollow>() is SmoothFollow f) Console.WriteLine($"  camera at {f.transform.position}, turned {f.transform.eulerAngles}");
}
