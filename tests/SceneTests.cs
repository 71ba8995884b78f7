/*
 * Tests the game's scripts by driving them through the UnityEngine stub: each test builds its
 * objects in code, sends the string values the native side would send with SendMessage, advances
 * the fixed 1/60 s clock with RunFrames and asserts positions, active flags, rotations or the
 * loaded level name. The scene list and frame counter are static, so objects from earlier tests
 * stay in the scene and keep getting Update calls. For that reason the tests hold direct
 * references rather than using GameObject.Find.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene and clock are static: all tests stay in this one class, which xunit runs one
// test at a time.
public class SceneTests {

	static HomeSwitch Camera() {
		var camera = new GameObject("Camera").AddComponent<HomeSwitch>();
		camera.stora = Group();
		camera.rukaR = Group();
		camera.rukaG = Group();
		camera.golova = Group();
		// One frame runs every Start before a test sends its first message.
		GameObject.RunFrames(1);
		return camera;
	}

	static GameObject Group() {
		var group = new GameObject("group");
		// SetParent only records the child, so the child's position is unaffected.
		new GameObject("child").AddComponent<ObjectRotation>().transform.SetParent(group.transform);
		return group;
	}

	static ObjectRotation Child(GameObject group) {
		// Transform enumerates its children, so this returns the first child's ObjectRotation, or
		// null for a group without children.
		foreach (Transform child in group.transform)
			return child.GetComponent<ObjectRotation>();
		return null;
	}

	static float Settle(HomeSwitch camera) {
		// 300 frames are five seconds, enough for a 10% ease to close almost all of any gap.
		GameObject.RunFrames(300);
		return camera.transform.position.x;
	}

	[Fact]
	public void CameraEasesToTheOffsetTenPercentAFrame() {
		var camera = Camera();
		camera.gameObject.SendMessage("SetCamOffset", "1");
		GameObject.RunFrames(1);
		// The offset "1" settles at x 2, so the first frame covers 10% of the 2-unit gap from 0:
		// 0.2.
		Assert.Equal(0.2f, camera.transform.position.x, 4);
		Assert.Equal(2f, Settle(camera), 3);
		// An unparsable value ends at -2.
		camera.gameObject.SendMessage("SetCamOffset", "bad");
		Assert.Equal(-2f, Settle(camera), 3);
	}

	[Theory]
	[InlineData("0", "LEFT", 0f)]
	[InlineData("0", "RIGHT", -2f)]
	[InlineData("0.5", "LEFT", 2f)]
	[InlineData("0.5", "RIGHT", -2f)]
	[InlineData("1", "LEFT", 2f)]
	[InlineData("1", "RIGHT", 0f)]
	public void SwipeStepsOneNotch(string offset, string swipe, float x) {
		// Each row is a starting offset, one swipe, and the x the camera settles at.
		var camera = Camera();
		camera.gameObject.SendMessage("SetCamOffset", offset);
		camera.gameObject.SendMessage("SetSimulateCamOffset", swipe);
		Assert.Equal(x, Settle(camera), 3);
	}

	[Fact]
	public void SwipeStepsOneNotchUnderACommaLocale() {
		var culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so "0.5" must still be read as one half. The old
		// culture is restored in finally so that later tests see it.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			var camera = Camera();
			camera.gameObject.SendMessage("SetCamOffset", "0.5");
			camera.gameObject.SendMessage("SetSimulateCamOffset", "LEFT");
			Assert.Equal(2f, Settle(camera), 3);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void LandscapeHoldsTheCameraAtItsStart() {
		var camera = Camera();
		camera.gameObject.SendMessage("SetCamOffset", "1");
		// After 10 frames the camera is part way toward 2 (about 1.3).
		GameObject.RunFrames(10);
		camera.gameObject.SendMessage("SendRotationChanged", "Landscape");
		camera.gameObject.SendMessage("SetSimulateCamOffset", "RIGHT");
		// Exact zero: in landscape the camera sits at its starting x.
		Assert.Equal(0f, Settle(camera));
		camera.gameObject.SendMessage("SendRotationChanged", "Portrait");
		// Settling at 2, not 0, shows that the RIGHT swipe sent in landscape left the offset of 1
		// in place.
		Assert.Equal(2f, Settle(camera), 3);
	}

	[Fact]
	public void OnlyYesSwitchesAGroupsSwingOn() {
		var camera = Camera();
		var groups = new[] { ("stora", camera.stora), ("rukaR", camera.rukaR), ("rukaG", camera.rukaG), ("golova", camera.golova) };
		foreach (var (name, group) in groups) {
			camera.gameObject.SendMessage("enable" + name + "Animation", "no");
			Assert.False(Child(group).enabled);
			// "no" switches off only the named group's swing; the other three stay on.
			Assert.Equal(3, Array.FindAll(groups, g => Child(g.Item2).enabled).Length);
			camera.gameObject.SendMessage("enable" + name + "Animation", "yes");
			Assert.True(Child(group).enabled);
		}
	}

	[Fact]
	public void BackgroundLoadsEachLevelOnceAndNothingForAnUnknownName() {
		var camera = Camera();
		var stdout = Console.Out;
		var log = new StringWriter();
		// Debug.Log writes to the console, so capturing it lets the test count the log markers.
		Console.SetOut(log);
		foreach (var (value, level) in new[] { ("day", "1Day"), ("evening", "2Evening"), ("night", "3Night"), ("night", "3Night"), ("dawn", "3Night") }) {
			camera.gameObject.SendMessage("setBackground", value);
			Assert.Equal(level, Application.loadedLevelName);
		}
		Console.SetOut(stdout);
		// Three markers: one for each new level. The repeated "night" and the unknown "dawn" log
		// none.
		Assert.Equal(3, log.ToString().Split("____UNITY").Length - 1);
	}

	[Fact]
	public void LeavesShowOnlyForYes() {
		var leaves = new GameObject("Leaves").AddComponent<ControllerLeaves>();
		leaves.viveska = new GameObject("viveska");
		leaves.bird = new GameObject("bird");
		leaves.clouds = new GameObject("clouds");
		foreach (var (setter, shown) in new[] { ("setviveskaEnable", leaves.viveska), ("setBirdsEnable", leaves.bird), ("setCloudsEnable", leaves.clouds) }) {
			leaves.gameObject.SendMessage(setter, "yes");
			Assert.True(shown.activeSelf);
			leaves.gameObject.SendMessage(setter, "Yes");
			// The match is case-sensitive: "Yes" hides the object.
			Assert.False(shown.activeSelf);
		}
	}

	[Fact]
	public void MoveSweepsTowardBAtItsRestartsHeightAndParksAtB() {
		var clouds = new GameObject("clouds").AddComponent<Move>();
		clouds.enabled = true;
		clouds.a = new Vector3(0, 5, 0);
		clouds.b = new Vector3(10, 5, 0);
		clouds.speed = 1;
		clouds.delay = new float[] { 100, 100 };
		GameObject.RunFrames(1);
		float y = clouds.transform.position.y;
		Assert.InRange(y, -95, 104);
		GameObject.RunFrames(60);
		// Height stays fixed while it sweeps.
		Assert.Equal(y, clouds.transform.position.y);
		// At speed 1, 60 frames are one second, so x reaches 1 from a at 0.
		Assert.Equal(1f, clouds.transform.position.x, 3);
		clouds.enabled = false;
		GameObject.RunFrames(1);
		// One frame after it is disabled, it sits exactly at b.
		Assert.Equal(clouds.b, clouds.transform.position);
	}

	[Fact]
	public void MoveObjWaitsSpawnTimerAtEachStopThenStartsAgainFromItsStart() {
		var bird = new GameObject("bird").AddComponent<MoveObj>();
		bird.moveDir = MoveObj.MoveDir.Right;
		bird.moveSpeed = 10;
		bird.moveDist = 1;
		bird.spawnTimer = 1;
		bird.MinY = 0.2f;
		bird.MaxY = 0.5f;
		float Step() {
			float x = bird.transform.position.x;
			GameObject.RunFrames(1);
			// Returns how far x moved during one frame.
			return bird.transform.position.x - x;
		}
		for (int stop = 0; stop < 2; stop++) {
			for (int frames = 0; Step() > 0 && frames < 600; frames++) { }
			// Starts at 1 because the Step that ended the loop above was already still.
			int stillFrames = 1;
			while (Step() == 0 && stillFrames < 600)
				stillFrames++;
			// spawnTimer 1 s at 60 frames per second gives 60 still frames.
			Assert.Equal(60, stillFrames);
			Assert.Equal(0f, bird.transform.position.x);
			Assert.InRange(bird.transform.position.y, 0.2f, 0.5f);
		}
	}

	static ObjectRotation Swing() {
		var swing = new GameObject("swing").AddComponent<ObjectRotation>();
		swing.transform.rotation = Quaternion.AngleAxis(10, Vector3.forward);
		swing.speed = 6;
		return swing;
	}

	[Fact]
	public void ObjectRotationSwingsAroundZBetweenItsLimits() {
		var swing = Swing();
		float low = 360, high = 0;
		for (int i = 0; i < 200; i++) {
			GameObject.RunFrames(1);
			low = Math.Min(low, swing.transform.eulerAngles.z);
			high = Math.Max(high, swing.transform.eulerAngles.z);
		}
		// The frame that reaches the min end already steps back toward max.
		Assert.InRange(low, 7f, 7.11f);
		// The high end is reached exactly at 13.
		Assert.Equal(13f, high, 3);
	}

	[Fact]
	public void ObjectRotationPausesAtTheMinEndForWaitTime() {
		var swing = Swing();
		swing.WaitMinRotate = true;
		swing.waitTime = 1;
		int stillFrames = 0;
		for (int i = 0; i < 150; i++) {
			GameObject.RunFrames(1);
			if (Math.Abs(swing.transform.eulerAngles.z - 7) < 0.001)
				stillFrames++;
		}
		// waitTime 1 s is 60 frames; 61 allows for the frame that arrives at 7.
		Assert.InRange(stillFrames, 60, 61);
	}

	[Fact]
	public void RotateSpinsAroundMinusYAtSpeedUntilSwitchedOff() {
		var spinner = new GameObject("Rotator").AddComponent<Rotate>();
		spinner.speed = 30;
		// A bool goes in here, and the string "false" below is converted by SendMessage to the
		// parameter's type.
		spinner.gameObject.SendMessage("SetRotation", true);
		GameObject.RunFrames(60);
		// 30 degrees a second for one second around -y reads as -30, which Degrees wraps to 330.
		Assert.Equal(330f, spinner.transform.eulerAngles.y, 2);
		spinner.gameObject.SendMessage("SetRotation", "false");
		GameObject.RunFrames(60);
		Assert.Equal(330f, spinner.transform.eulerAngles.y, 2);
	}
}
