/*
 * Each test drives the fresh engine only through the static Input, GUI and Time fields, calling
 * Engine.Frame with a 0.02 second step as the host does. Touch, Mouse and Click each run one frame
 * with one kind of input, Run runs empty frames, and Track goes from the first offline start into
 * level 1. The engine, PlayerPrefs.path and the proxy are all static, so tests cannot run side by
 * side, which the assembly attribute forbids.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through the start's scene layout, offline, with its own PlayerPrefs file.
public class GameTests : IDisposable {
	public GameTests () {
		PlayerPrefs.path = Path.GetTempFileName();
		// These flags are static and Engine.Reset does not touch them, so they are cleared here.
		CarMain.changeCamera = CarMain.changeQuality = CarMain.slowMotion = false;
		Proxy(false);
		Scenes.Start();
	}

	public void Dispose () { File.Delete(PlayerPrefs.path); }

	// The check's request goes through the default proxy: a loopback listener that answers, or a closed port.
	static void Proxy (bool online) {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		// When online, exactly one connection is accepted, its request is read, and a 200 reply
		// with an empty body is sent back.
		if (online) Task.Run(() => {
			using TcpClient client = listener.AcceptTcpClient();
			client.GetStream().Read(new byte[4096]);
			client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
		});
		else listener.Stop();
		WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
	}

	static void Run (float seconds) {
		// Frames are counted as seconds times 50, rounded: Run(3.1f) runs 155 frames and
		// Run(0.02f) runs one.
		for (int i = 0; i < MathF.Round(seconds * 50); i++) Engine.Frame(0.02f);
	}

	static void Touch (float x, float y, TouchPhase phase = TouchPhase.Began) {
		// The touch is finger 0 and lasts this one frame, since Engine.Frame empties Input.touches
		// at its end.
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Engine.Frame(0.02f);
	}

	static void Mouse (float x, float y, bool down = false, bool up = false) {
		// The position stays set after the frame; only the down and up flags are cleared.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseDown = down;
		Input.mouseUp = up;
		Engine.Frame(0.02f);
	}

	static void Click (string text) {
		GUI.click = text;
		Engine.Frame(0.02f);
	}

	static void Track () {
		// After 3.1 seconds offline the menu is showing. The touch at (400, 330) hits start and
		// loads level 1 at the end of its frame, and the last frame lets the track's scripts
		// start.
		Run(3.1f);
		Touch(400, 330);
		Run(0.02f);
	}

	static T Find<T> () where T : Component { return Object.FindObjectOfType<T>(); }

	static float Rotation (Texture2D wheel) { return GUI.drawn.Single(d => d.texture == wheel).rotation; }

	[Fact]
	public void OnlineStartShowsTheMenuAndResetsTheCounter () {
		File.WriteAllText(PlayerPrefs.path, "isOnlineCounter=1");
		Proxy(true);
		Run(3.1f);
		Assert.True(Find<StartGame>());
		Assert.Contains("isOnlineCounter=0", File.ReadAllLines(PlayerPrefs.path));
	}

	[Fact]
	public void FirstOfflineStartIsCountedAndShowsTheMenuAfterThreeSeconds () {
		Run(2.9f);
		// At 2.9 seconds the menu is still inactive, so FindObjectOfType finds no StartGame.
		Assert.False(Find<StartGame>());
		Run(0.2f);
		Assert.True(Find<StartGame>());
		Assert.Contains("isOnlineCounter=1", File.ReadAllLines(PlayerPrefs.path));
	}

	[Fact]
	public void FurtherOfflineStartShowsTheMessageAndQuitsAfterTenSeconds () {
		File.WriteAllText(PlayerPrefs.path, "isOnlineCounter=1");
		Run(9.9f);
		Assert.False(Find<StartGame>());
		Assert.EndsWith("Harcanan Giriş: 1", ((GUIText)Find<OnlineCheck>().GetComponent(typeof(GUIText))).text);
		Assert.False(Application.quitCalled);
		Run(0.2f);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void StartButtonSwapsItsTextureAndLoadsTheTrack () {
		Run(3.1f);
		StartGame start = Find<StartGame>();
		start.guiTexture.texture = start.button2;
		// An Ended touch on the button only sets button1 back and loads nothing.
		Touch(400, 330, TouchPhase.Ended);
		Assert.Same(start.button1, start.guiTexture.texture);
		Assert.Equal(0, Application.loadedLevel);
		Touch(400, 330);
		Assert.Same(start.button2, start.guiTexture.texture);
		Assert.False(start.optionObject.activeInHierarchy);
		Assert.Equal("Yükleniyor...", start.textGui.text);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SettingsButtonLoadsTheSettingsAndTheLockedButtonIgnoresTouches () {
		Run(3.1f);
		// (400, 170) falls in both the track 2 button and the lock button; with no MaxScore saved,
		// nothing loads.
		Touch(400, 170);
		Assert.Equal(0, Application.loadedLevel);
		Touch(400, 250);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelLockerUnlocksTheSecondTrackAboveMaxScore150 () {
		File.WriteAllText(PlayerPrefs.path, "MaxScore=150");
		Run(3.1f);
		LevelLocker locker = Find<LevelLocker>();
		Assert.True(locker.loadLevel[0].locked);
		Assert.True(locker.lockerGUI[0].gameObject.activeInHierarchy);

		// A score of 150 keeps the track locked and 150.5 opens it, so the score has to be above
		// 150. Scenes.Start clears PlayerPrefs.prefs, so the new file is read.
		File.WriteAllText(PlayerPrefs.path, "MaxScore=150.5");
		Scenes.Start();
		Run(3.1f);
		locker = Find<LevelLocker>();
		Assert.False(locker.loadLevel[0].locked);
		Assert.False(locker.lockerGUI[0].gameObject.activeInHierarchy);
		Touch(400, 170);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void CloseButtonQuits () {
		Run(3.1f);
		Touch(770, 450);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void AdObjectSurvivesTheLevelLoadAndTheMenuDoesNot () {
		Run(3.1f);
		GameObject ad = GameObject.FindGameObjectWithTag("admob");
		StartGame start = Find<StartGame>();
		Touch(400, 330);
		Assert.True(ad);
		Assert.Same(ad, GameObject.FindGameObjectWithTag("admob"));
		Assert.False(start);
	}

	[Fact]
	public void TrackShowsTheInterstitialOnlyWhenItIsLoaded () {
		Track();
		AdmobVNTIS_Interstitial ad = GameObject.FindGameObjectWithTag("admob").GetComponent<AdmobVNTIS_Interstitial>();
		Assert.Equal(1, ad.displayed);
		// With no ad loaded, going back to the menu and into the track again shows no further ad.
		ad.loaded = false;
		Input.keys.Add("escape");
		Run(0.06f);
		Touch(400, 330);
		Run(0.02f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, ad.displayed);
	}

	[Fact]
	public void SettingsChangeQualityAndSensorAndBackReturnsToTheMenu () {
		Run(3.1f);
		Touch(400, 250);
		Run(0.02f);
		// Engine.Reset starts the quality at 3, so three presses reach 5, and six presses from
		// there stop at 0.
		for (int i = 0; i < 3; i++) Click("Quality++");
		Run(0.02f);
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.Contains("Quality: Fantastic", GUI.texts);
		for (int i = 0; i < 6; i++) Click("Quality--");
		Run(0.02f);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Contains("Quality: Fastest", GUI.texts);
		Click("Sensör: On");
		Run(0.02f);
		Assert.Contains("Acceleration=1", File.ReadAllLines(PlayerPrefs.path));
		Assert.Contains("Sensör: 1", GUI.texts);
		Click("Sensör: Off");
		Run(0.02f);
		Assert.Contains("Acceleration=0", File.ReadAllLines(PlayerPrefs.path));
		Assert.Contains("Sensör: 0", GUI.texts);
		Click("Back");
		Assert.Equal(0, Application.loadedLevel);
		Run(0.02f);
		Assert.True(Find<StartGame>());
	}

	[Fact]
	public void TouchWheelTurnsStopsAtItsLimitAndReturnsWhenReleased () {
		Track();
		mobilDirection wheel = Find<mobilDirection>();
		// A drag that starts away from the wheel leaves it at 0.
		Touch(400, 300);
		Touch(450, 350, TouchPhase.Moved);
		Assert.Equal(0, wheel.EgimiAl());
		Touch(150, 270);
		Touch(60, 250, TouchPhase.Moved);
		Assert.InRange(wheel.EgimiAl(), 0.08f, 0.09f);
		Assert.Equal(-wheel.EgimiAl() * wheel.maksimumDonusAcisi, Rotation(wheel.direksiyonTexture), 3);
		// Goes round a circle of radius 120 about (150, 150) from 50 to 600 degrees in 10 degree
		// steps, well past the limit, which holds at 1.
		for (int a = 50; a <= 600; a += 10) Touch(150 - 120 * MathF.Sin(a * MathF.PI / 180), 150 + 120 * MathF.Cos(a * MathF.PI / 180), TouchPhase.Moved);
		Assert.Equal(1, wheel.EgimiAl());
		Touch(150 - 120 * MathF.Sin(600 * MathF.PI / 180), 150 + 120 * MathF.Cos(600 * MathF.PI / 180), TouchPhase.Ended);
		Run(1);
		// After release the wheel is at 0.6 one second later and at 0 by 2.6 seconds.
		Assert.Equal(0.6, wheel.EgimiAl(), 3);
		Run(1.6f);
		Assert.Equal(0, wheel.EgimiAl());
	}

	[Fact]
	public void MouseWheelTurnsOnlyWhenPressedOnItAndLetsGoOnRelease () {
		Track();
		pcDirection wheel = Find<pcDirection>();
		Mouse(400, 300, down: true);
		Mouse(560, 250);
		Assert.Equal(0, wheel.EgimiAl());
		Mouse(400, 300, up: true);
		Mouse(650, 270, down: true);
		Mouse(560, 250);
		Assert.InRange(wheel.EgimiAl(), 0.08f, 0.09f);
		Assert.Equal(-wheel.EgimiAl() * wheel.maksimumDonusAcisi, Rotation(wheel.direksiyonTexture), 3);
		Mouse(560, 250, up: true);
		Mouse(650, 30);
		Assert.InRange(wheel.EgimiAl(), 0.07f, 0.08f);
		Run(0.3f);
		Assert.Equal(0, wheel.EgimiAl());
	}

	[Fact]
	public void CameraSettlesBehindTheCarAndFollowsItsTurn () {
		Track();
		Transform camera = Find<SmoothFollow>().transform;
		Run(5);
		// With the car at the origin the camera settles 10 behind and 5 above it, so looking down
		// at it gives a pitch of atan(5 / 10), about 26.6 degrees.
		Assert.Equal(0, camera.position.x, 1);
		Assert.Equal(5, camera.position.y, 1);
		Assert.Equal(-10, camera.position.z, 1);
		Assert.Equal(26.6, camera.eulerAngles.x, 1);
		Find<SmoothFollow>().target.eulerAngles = new Vector3(0, 90, 0);
		Run(5);
		// With the car turned to 90 degrees, behind it lies along negative x, so the camera ends
		// near x -10, z 0.
		Assert.Equal(-10, camera.position.x, 1);
		Assert.Equal(0, camera.position.z, 1);
		Assert.Equal(90, camera.eulerAngles.y, 1);
	}

	[Fact]
	public void CarButtonsSetClearAndFlipTheirFlags () {
		Track();
		Touch(50, 430);
		Assert.True(CarMain.changeCamera);
		Touch(50, 430, TouchPhase.Ended);
		Assert.False(CarMain.changeCamera);
		Touch(140, 430);
		Touch(140, 430);
		Assert.True(CarMain.changeQuality);
		Touch(140, 430, TouchPhase.Ended);
		Assert.False(CarMain.changeQuality);
		Touch(230, 430);
		Assert.True(CarMain.slowMotion);
		// A Stationary touch does not flip slow motion; only the next Began touch clears it.
		Touch(230, 430, TouchPhase.Stationary);
		Touch(230, 430);
		Assert.False(CarMain.slowMotion);
	}

	[Fact]
	public void ZoomButtonFlipsZoomAndItsTexture () {
		Track();
		ZoomScript zoom = Find<ZoomScript>();
		Touch(320, 430);
		Assert.True(zoom.zoom);
		Assert.Same(zoom.button1, zoom.guiTexture.texture);
		Touch(320, 430);
		Assert.False(zoom.zoom);
		Assert.Same(zoom.button2, zoom.guiTexture.texture);
	}

	[Fact]
	public void PauseButtonStopsAndRestartsTime () {
		Track();
		PauseScript pause = Find<PauseScript>();
		Touch(410, 430);
		Assert.Equal(0, Time.timeScale);
		Assert.Same(pause.button2, pause.guiTexture.texture);
		// While timeScale is 0, deltaTime is 0 and Time.time stays put, and a Stationary touch
		// does not unpause.
		Touch(410, 430, TouchPhase.Stationary);
		Assert.Equal(0, Time.timeScale);
		Touch(410, 430);
		Assert.Equal(1, Time.timeScale);
		Assert.Same(pause.button1, pause.guiTexture.texture);
	}

	[Fact]
	public void ResetButtonAndEscapeReturnToTheMenu () {
		Track();
		Touch(500, 430);
		Assert.Equal(0, Application.loadedLevel);
		Run(0.02f);
		Touch(400, 330);
		Assert.Equal(1, Application.loadedLevel);
		Input.keys.Add("escape");
		Run(0.02f);
		Assert.Equal(0, Application.loadedLevel);
	}
}
