// Example host: plays the engine's part. It builds in code the scene that the scripts expect, runs
// frames, and delivers each line "Object Method value" typed on standard input with SendMessage, as
// the native side's messages arrive; after each line it runs one second and prints the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

var scene = new List<GameObject>();
GameObject Make(string name) {
	var made = new GameObject(name);
	scene.Add(made);
	return made;
}
GameObject Group(string name) {
	var group = Make(name);
	for (int i = 0; i < 2; i++) {
		var swing = Make(name + i).AddComponent<ObjectRotation>();
		swing.WaitMinRotate = name == "stora" && i == 0;
		swing.transform.SetParent(group.transform);
	}
	return group;
}

Application.LoadLevel("1Day");
var camera = Make("Camera").AddComponent<HomeSwitch>();
camera.stora = Group("stora");
camera.rukaR = Group("rukaR");
camera.rukaG = Group("rukaG");
camera.golova = Group("golova");
var leaves = Make("Leaves").AddComponent<ControllerLeaves>();
leaves.viveska = Make("viveska");
var bird = Make("bird").AddComponent<MoveObj>();
bird.moveDir = MoveObj.MoveDir.Right;
bird.moveSpeed = 10;
bird.MaxY = 2;
leaves.bird = bird.gameObject;
var clouds = Make("clouds").AddComponent<Move>();
clouds.enabled = true;
clouds.a = new Vector3(-10, 5, 0);
clouds.b = new Vector3(10, 5, 0);
clouds.speed = 1;
clouds.delay = new float[] { 8, 12 };
leaves.clouds = clouds.gameObject;
Make("Rotator").AddComponent<Rotate>().isEnabled = true;
GameObject.RunFrames(1);

string line;
while ((line = Console.ReadLine()) != null) {
	var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length > 0) {
		var target = GameObject.Find(words[0]);
		try {
			if (target == null)
				Debug.Log("No object named " + words[0]);
			else
				target.SendMessage(words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : null);
		} catch (Exception e) {
			Debug.Log(e.GetBaseException().Message);
		}
	}
	GameObject.RunFrames(60);
	Console.WriteLine("level " + Application.loadedLevelName);
	foreach (var o in scene)
		Console.WriteLine($"{o.name} {(o.activeSelf ? "active" : "hidden")} {o.transform.position} {o.transform.eulerAngles}");
}
