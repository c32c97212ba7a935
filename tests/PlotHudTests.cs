/*
 * Checks the plot, HUD, dialog, door, input and music scripts by building small scenes, stepping
 * frames of 0.1 seconds unless a test says otherwise, and reading back what the engine recorded.
 * The engine records drawn labels, loaded levels and opened URLs. Shared helpers build a main
 * camera, a pointer and a plot zone that several tests reuse. Helpers that read drawn items, such
 * as Texts, depend on a Run having produced a frame first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlotHudTests : Scene
{
	static Texture2D Texture(string name, int size = 32) { return new Texture2D(size, size) { name = name }; }

	/// <summary>
	/// Finds the first drawn item whose label text or texture name matches, so every texture is
	/// named after its role. First throws if nothing matched, which fails the test.
	/// </summary>
	static Drawing Drew(string textOrTexture) { return Engine.Drawn.First(d => d.text == textOrTexture || d.texture == textOrTexture); }

	static Camera MainCamera(float z = 0)
	{
		// The MainCamera tag is the one Camera.main looks up.
		return Make("Camera", 0, 0, z, "MainCamera").AddComponent<Camera>();
	}

	[Fact]
	public void PlotControlShowsItsTextUntilReturnOrThirtySecondsAndEscapeLeaves()
	{
		PlotControl plot = Make<PlotControl>();
		plot.startingText = "Welcome";
		Run();
		Assert.Contains("Welcome", Texts());
		Press("return");
		Assert.DoesNotContain("Welcome", Texts());
		plot.Reactivate();
		// Three hundred frames of 0.1 seconds make thirty seconds, so after 299 frames (29.9 s)
		// the text is still shown, and two more frames pass the limit.
		Run(299);
		Assert.Contains("Welcome", Texts());
		Run(2);
		Assert.Empty(Texts());
		// The first escape only shows the leave prompt, and the second loads level 0.
		Press("escape");
		Assert.Contains(plot.escapeText, Texts());
		Press("escape");
		Assert.Equal(new[] { 0 }, Engine.LevelLoads);
	}

	static PointAtTarget Pointer()
	{
		PointAtTarget pointer = Make<PointAtTarget>();
		pointer.myCamera = MainCamera();
		// With the avatar on the pointer itself, distances are measured from the origin.
		pointer.avatar = pointer.transform;
		return pointer;
	}

	/// <summary>
	/// Builds a plot zone scaled 4 on each side with its own AudioSource. It also builds an
	/// inactive Spinner for the zone to switch on and a PlotControl on an object named " Brain",
	/// which the zone must find by itself because no test assigns it here.
	/// </summary>
	static T Zone<T>(out PlotControl plot, out Spinner target) where T : Component
	{
		plot = Make(" Brain").AddComponent<PlotControl>();
		target = Make<Spinner>();
		target.isActive = false;
		T zone = Make<T>();
		zone.transform.localScale = new Vector3(4, 4, 4);
		zone.gameObject.AddComponent<AudioSource>();
		return zone;
	}

	[Fact]
	public void PlotDeviceFiresWhenThePlayerEntersItsZone()
	{
		PlotControl plot;
		Spinner target;
		PlotDevice device = Zone<PlotDevice>(out plot, out target);
		device.layerMask = Mask(-1);
		device.startingText = "Found it";
		device.changeTagTo = "Seen";
		device.changeGameObjectTag = Make("Sign");
		device.activationTarget = target.gameObject;
		device.delayBeforeActivation = 1;
		device.eatOccupant = device.deactivateAfterUse = true;
		device.loadThisLevel = 3;
		device.pointer = Pointer();
		device.showNextPlotWaypoint = Make("Next");
		BoxCollider player = Box(10, 0, 0, 1, "Player");
		// The player starts at x = 10, outside the zone, so the plot keeps its default text.
		Run(6);
		Assert.Equal("Put starting text in the thing.", plot.currentText);
		player.transform.position = new Vector3(1, 0, 0);
		Run(6);
		Assert.Equal("Found it", plot.currentText);
		Assert.True(device.audio.isPlaying);
		Assert.Equal("Seen", device.changeGameObjectTag.tag);
		// A destroyed Unity object compares false, so this shows the zone ate its occupant.
		Assert.False(player);
		Assert.False(target.isActive);
		// The target stays off until delayBeforeActivation (1 s, ten frames) has passed.
		Run(10);
		Assert.True(target.isActive);
		Assert.Equal(device.showNextPlotWaypoint.transform, device.pointer.thetarget);
		Assert.False(device.gameObject.activeSelf);
		Assert.Equal(new[] { 3 }, Engine.LevelLoads);
	}

	[Fact]
	public void PlotDeviceActivatedWaitsForTheEnemiesThenPointsAtTheNearestDevice()
	{
		PlotControl plot;
		Spinner target;
		PlotDevice device = Zone<PlotDevice>(out plot, out target);
		device.isActive = false;
		device.activateWhenEnemiesAreDead = device.autoWaypoint = true;
		device.startingText = "All clear";
		device.pointer = Pointer();
		GameObject enemy = Make("Enemy", tag: "Enemy");
		Make("Far", 0, 0, 2000, "PlotDevice");
		GameObject next = Make("Next", 0, 0, 50, "PlotDevice");
		// The device is itself tagged PlotDevice and is the nearest such object. The expected
		// waypoint is still "Next" at z = 50 rather than the device or "Far" at z = 2000.
		device.tag = "PlotDevice";
		Object.Destroy(enemy);
		// The device is inactive, so no text appears even though the enemy is already gone.
		Run(3);
		Assert.NotEqual("All clear", plot.currentText);
		device.Activate();
		Run(2);
		Assert.Equal("All clear", plot.currentText);
		Assert.Equal(next.transform, device.pointer.thetarget);
		Assert.Equal("Untagged", device.tag);
	}

	[Fact]
	public void DialogMarkerFiresWhenThePlayerEntersItsZone()
	{
		PlotControl plot;
		Spinner target;
		DialogMarker marker = Zone<DialogMarker>(out plot, out target);
		marker.plotControl = plot;
		marker.layerMask = Mask(-1);
		marker.startingText = "Hello";
		marker.activationTarget = target.gameObject;
		marker.deactivateAfterUse = true;
		Box(1, 0, 0, 1, "Player");
		Run(2);
		Assert.Equal("Hello", plot.currentText);
		Assert.True(target.isActive);
		Assert.False(marker.gameObject.activeSelf);
	}

	[Fact]
	public void PlotPointOpensItsBugholeOnceTheEnemiesAreGone()
	{
		PlotPoint point = Make<PlotPoint>();
		point.myBugHole = Make<bughole>();
		GameObject enemy = Make("Enemy", tag: "Enemy");
		point.Activate();
		Assert.False(point.myBugHole.holeIsOpen);
		// Destroy takes effect at the end of a frame, so the Run is needed before the enemy no
		// longer counts.
		Object.Destroy(enemy);
		Run();
		point.Activate();
		Assert.True(point.myBugHole.holeIsOpen);
		Assert.Equal(1, point.status);
		// The status moves from 1 to 2 a frame after the hole opens.
		Run();
		Assert.Equal(2, point.status);
	}

	[Fact]
	public void PlotPointerDrawsALineToItsTargetUntilItIsGone()
	{
		PlotPointer pointer = Make<PlotPointer>(1, 2, 3);
		pointer.targetTransform = Make("Target", 4, 5, 6).transform;
		Run();
		LineRenderer line = pointer.GetComponent<LineRenderer>();
		Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, line.positions);
		Assert.Equal(Color.yellow, line.startColor);
		Object.Destroy(pointer.targetTransform.gameObject);
		// The pointer removes itself within two frames of losing its target.
		Run(2);
		Assert.False(pointer);
	}

	static void Markers<T>(T marker, Camera camera) where T : Component
	{
		// Uses reflection, so PointAtTarget and WhatAmI need public fields with exactly these
		// names. GetField returns null for a missing name, and the call then throws.
		foreach (string field in new[] { "theTargetTexture", "targetIsLeft", "targetIsRight", "targetIsAbove", "targetIsBelow" })
			typeof(T).GetField(field).SetValue(marker, Texture(field));
		typeof(T).GetField("myCamera").SetValue(marker, camera);
	}

	[Fact]
	public void PointAtTargetShowsAnIconOnScreenAndArrowsOffIt()
	{
		PointAtTarget pointer = Make<PointAtTarget>();
		Markers(pointer, MainCamera());
		pointer.avatar = pointer.myCamera.transform;
		pointer.thetarget = Make("Target", 0, 0, 10.7f).transform;
		Run();
		// The 32-pixel icon is centred on (512, 384).
		Assert.Equal(new Rect(496, 368, 32, 32), Drew("theTargetTexture").rect);
		// A distance of 10.7 is shown as "10m", so it is cut down rather than rounded.
		Assert.Contains("10m", Texts());
		pointer.thetarget.position = new Vector3(100, 0, 10);
		Run();
		Assert.Equal(980, Drew("targetIsLeft").rect.x);
		pointer.thetarget.position = new Vector3(0, -100, 10);
		Run();
		Assert.Equal(724, Drew("targetIsBelow").rect.y);
		pointer.thetarget.position = new Vector3(0, 0, -10);
		Run();
		// A target behind the camera draws both side arrows and no icon or distance.
		Assert.Equal(new[] { "targetIsLeft", "targetIsRight" }, Texts());
	}

	[Fact]
	public void WhatAmIShowsItsIconOnScreenAndArrowsOffIt()
	{
		WhatAmI target = Make<WhatAmI>(0, 0, 12.5f);
		Markers(target, MainCamera());
		Run();
		// The expected y of 384 differs from PointAtTarget's 368 for the same camera, so the two
		// scripts place their icons differently.
		Assert.Equal(new Rect(512, 384, 32, 32), Drew("theTargetTexture").rect);
		Assert.Contains("12m", Texts());
		target.transform.position = new Vector3(-100, 0, 10);
		Run();
		Assert.Equal(12, Drew("targetIsRight").rect.x);
		target.transform.position = new Vector3(0, 100, 10);
		Run();
		Assert.Equal(0, Drew("targetIsAbove").rect.y);
		target.transform.position = new Vector3(0, 0, -10);
		Run();
		Assert.Equal(new[] { "targetIsLeft", "targetIsRight" }, Texts());
	}

	[Fact]
	public void PointAtThisTurnsThePointerTowardWhatTheAimHits()
	{
		PointAtThis aim = Make<PointAtThis>();
		aim.myCamera = MainCamera();
		aim.pointer = Make("Pointer", 5, 0, 0);
		Box(0, 0, 20, 1);
		Run(30);
		// The box centred at z = 20 with size 1 has its near face at z = 19.5. The aim from the
		// pointer at x = 5 is therefore (-5, 0, 19.5), and thirty frames give the pointer time to
		// turn to within half a degree.
		Assert.True(Vector3.Angle(aim.pointer.transform.forward, new Vector3(-5, 0, 19.5f)) < 0.5f);
	}

	[Fact]
	public void RadarBlipsEnemiesInRangeAndTurnsHot()
	{
		Radar radar = Make<Radar>();
		radar.centerObject = Make("Player", 0, 0, 0, "Player").transform;
		radar.radarBG = Texture("cold");
		radar.radarBGHot = Texture("hot");
		radar.blipEnemy = Texture("enemy");
		radar.blipFriend = Texture("friend");
		radar.showFriends = true;
		Make("Enemy", 0, 0, 10, "Enemy");
		Make("Distant", 0, 0, 1000, "Enemy");
		Make("Wingman", 10, 0, 0, "Player");
		// "Distant" at 1000 units is out of range and gets no blip. The background is still cold
		// on the first frame and turns hot on the next.
		Run();
		Assert.Equal(new[] { "cold", "enemy", "friend" }, Texts());
		Run();
		Assert.Equal(new[] { "hot", "enemy", "friend" }, Texts());
		Assert.Equal(76.8f, Drew("enemy").rect.x, 3);
		Assert.Equal(688.2f, Drew("enemy").rect.y, 3);
		Assert.Equal(614.4f, Drew("hot").rect.y, 3);
		Assert.Equal(153.6f, Drew("hot").rect.width, 3);
	}

	[Fact]
	public void CrosshairsCentreAndTheSmartOneFollowsTheAimPoint()
	{
		Crosshairs plain = Make<Crosshairs>();
		plain.crosshairTexture = Texture("plain", 64);
		CrosshairSmart smart = Make<CrosshairSmart>();
		smart.crosshairTexture = Texture("smart", 64);
		smart.myCamera = MainCamera(-10);
		smart.vehicle = Make("Vehicle").transform;
		Run();
		// The plain crosshair draws its 64-pixel texture centred.
		Assert.Equal(new Rect(480, 352, 64, 64), Drew("plain").rect);
		// The smart one draws at 32 pixels whatever the texture size, so adding 16 to its x gives
		// its centre.
		Assert.Equal(new Rect(496, 368, 32, 32), Drew("smart").rect);
		smart.vehicle.Rotate(0, 10, 0);
		Run(5);
		// Projects the point 60 units ahead of the turned vehicle, and the crosshair centre must
		// follow it.
		Vector3 aim = smart.myCamera.WorldToScreenPoint(smart.vehicle.forward * 60);
		Assert.True(aim.x > 600);
		Assert.Equal(aim.x, Drew("smart").rect.x + 16, 0);
	}

	[Fact]
	public void HUDControlSizesTheShieldBar()
	{
		HUDControl hud = Make<HUDControl>();
		hud.shieldLevel = hud.gameObject.AddComponent<GUITexture>();
		Run();
		Assert.Equal(new Rect(-221, 0, 176, 0), hud.shieldLevel.pixelInset);
	}

	static DialogEngine Dialog()
	{
		DialogEngine dialog = Make<DialogEngine>();
		dialog.cameras = new[] { Make("Shot 1", 0, 0, 10), Make("Shot 2", 10, 0, 0) };
		dialog.soundEffect = dialog.gameObject.AddComponent<AudioSource>();
		dialog.finalLoadScene = 4;
		dialog.nextLevel = 5;
		dialog.requiresCode = true;
		return dialog;
	}

	[Fact]
	public void DialogEngineWalksItsCamerasAndAMatchingCodeUnlocksTheNextLevel()
	{
		Camera main = MainCamera();
		DialogEngine dialog = Dialog();
		Run();
		// On the first frame the camera moves from the origin toward the first shot at z = 10.
		Assert.Equal(2, main.transform.position.z, 3);
		Press("return");
		Assert.True(dialog.soundEffect.isPlaying);
		Assert.True(main.transform.position.x > 0);
		foreach (string digit in new[] { "1", "2", "3", "4" })
			Press(digit);
		// The entered code is saved under the key "2", matching the "Level 2" message.
		Assert.Equal("1234", PlayerPrefs.GetString("2"));
		Assert.Contains("Level 2 Unlocked!", Texts());
		Press("return");
		Assert.Equal(new[] { 5 }, Engine.LevelLoads);
	}

	[Fact]
	public void DialogEngineClearsAWrongCodeAndEndsOnItsURLOrFinalScene()
	{
		MainCamera();
		// Both dialogs read the same key presses, so each return is handled by both.
		DialogEngine dialog = Dialog(), withURL = Dialog();
		withURL.requiresCode = false;
		withURL.finalLoadURL = "http://localhost/next";
		Screen.fullScreen = true;
		Run();
		// "[9]" is a keypad key and counts as the digit 9.
		foreach (string digit in new[] { "[9]", "8", "7" })
			Press(digit);
		Assert.Contains("Unlock code: 987", Texts());
		// The fourth digit completes a wrong code, which clears the entry.
		Press("6");
		Assert.Equal("", dialog.unlockCode);
		Press("return");
		Press("return");
		// Each dialog loads finalLoadScene 4 once. The one with a URL also opens it and leaves
		// full screen.
		Assert.Equal(new[] { 4, 4 }, Engine.LevelLoads);
		Assert.Equal(new[] { "http://localhost/next" }, Engine.OpenedURLs);
		Assert.False(Screen.fullScreen);
		Press("escape");
		Assert.Equal(0, Engine.LevelLoads.Last());
	}

	[Fact]
	public void GarageDoorsSlideOpenOverDoorSpeedAndAFlickeringOneShutsAgain()
	{
		GarageDoorController door = Make<GarageDoorController>(), sliding = Make<GarageDoorController>();
		door.gameObject.AddComponent<AudioSource>();
		door.doorUp = Make("Up");
		sliding.doorLeft = Make("Left");
		sliding.doorRight = Make("Right");
		door.percentageClosed2 = sliding.percentageClosed2 = 1;
		door.doorSpeed = sliding.doorSpeed = 0.05f;
		door.isAutomatic = false;
		door.flickerOut = sliding.flickerOut = true;
		Run();
		door.SendMessage("Activate", 1, SendMessageOptions.RequireReceiver);
		sliding.Activate();
		Assert.True(door.DoorOpeningSound.isPlaying);
		Run(2);
		Assert.Equal(3.333f, door.doorUp.transform.localPosition.y, 3);
		Assert.Equal(-20, sliding.doorLeft.transform.localPosition.x, 3);
		Assert.Equal(16.667f, sliding.doorRight.transform.localPosition.x, 3);
		Run(2);
		Assert.False(door.closed);
		Run(50);
		Assert.True(door.closed);
		Assert.Equal(Vector3.zero, door.doorUp.transform.localPosition);
		Assert.True(sliding.closed);
		Assert.Equal(Vector3.zero, sliding.doorLeft.transform.localPosition);
	}

	[Fact]
	public void TapsSendMouseDownThenMouseUpToOpenURLsAndLoadLevels()
	{
		OnTouchDown tap = MainCamera().gameObject.AddComponent<OnTouchDown>();
		tap.gameObject.AddComponent<AudioSource>();
		BoxCollider button = Box(0, 0, 10);
		button.gameObject.AddComponent<LaunchURL>().myURL = "http://localhost/shop";
		GoNextLevel next = button.gameObject.AddComponent<GoNextLevel>();
		next.myLevel = 2;
		next.andLockMouse = true;
		Screen.showCursor = false;
		Input.mousePosition = new Vector3(512, 384, 0);
		Run();
		Assert.True(Screen.showCursor);
		// Mouse down opens the URL and plays the tap sound at once. The level load waits until
		// later frames.
		Press("Fire1");
		Assert.Equal(new[] { "http://localhost/shop" }, Engine.OpenedURLs);
		Assert.True(tap.tapSound.isPlaying);
		Assert.Empty(Engine.LevelLoads);
		Run(10);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(new[] { 2 }, Engine.LevelLoads);
		Assert.True(Screen.lockCursor);
		next.quit = true;
		// With quit set, mouse up quits instead of loading.
		next.xMouseUp();
		Assert.Equal(1, Engine.Quits);
	}

	[Fact]
	public void PlayMusicStopsTheTrackAndPlaysTheChosenOne()
	{
		PlayMusic music = LevelBrainTests.Music();
		music.ActivateMusic(2);
		// Choosing track 3 stops the track 2 music.
		music.ActivateMusic(3);
		Assert.False(music.Gameplay.audio.isPlaying);
		Assert.True(music.Death.audio.isPlaying);
		// An unknown track number still stops the current music.
		music.ActivateMusic(9);
		Assert.False(music.Death.audio.isPlaying);
	}

	[Fact]
	public void WaterfilterThinsTheFogThirtyOneTimes()
	{
		Waterfilter filter = Make<Waterfilter>();
		filter.theMurk = Make<GlobalFog>();
		Run();
		filter.Activate();
		// A hundred frames of 0.2 seconds, in which the expected density equals exactly thirty-one
		// multiplications by 0.98.
		Run(100, 0.2f);
		Assert.Equal((float)System.Math.Pow(0.98, 31), filter.theMurk.globalDensity, 4);
	}
}
