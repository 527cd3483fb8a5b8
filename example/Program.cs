// Plays Unity's part for one short run: the first scene loads the menu, then the car finishes level5
// and the Next button on the end panel loads level6.
using System;
using UnityEngine;

// Loading a level in the stub clears every object and coroutine. So the loader and bar are created
// after this call, never before it.
Application.LoadLevel("zero");
var bar = new GameObject("Bar").AddComponent<UISlider>();
new GameObject("Loader").AddComponent<zagrMenuZero>().missionLoadingProgressBar = bar;
// This loop has no other exit than the level name becoming "menu". It prints the bar after each
// 0.02 s frame until then.
while (Application.loadedLevelName != "menu")
{
	Engine.Frame();
	Console.WriteLine($"level '{Application.loadedLevelName}', bar {bar.sliderValue}, bar shown {bar.gameObject.activeSelf}");
}

// This load throws away the loader and bar from the menu run, so the car scene starts empty.
Application.LoadLevel("level5");
var car = new GameObject("Car");
var brakes = car.AddComponent<MobileCarController>();
var drivetrain = car.AddComponent<Drivetrain>();
// As in the test helper, the Car-tagged collider sits on a child of the object holding the
// controller and drivetrain.
var body = new GameObject("Body") { tag = "Car" };
body.transform.parent = car.transform;
new GameObject("Camera") { tag = "MainCamera" }.AddComponent<CarCameras>().target = car.transform;
new GameObject("UI Root") { tag = "NGUII" };
var endRoot = new GameObject("EndRoot");
// The end panel and load panel start hidden. The finish and the Next button are what later show
// them.
endRoot.SetActive(false);
var loadPanel = new GameObject("LoadPanel");
loadPanel.AddComponent<zagr>();
loadPanel.SetActive(false);
var finish = new GameObject("FINISH");
finish.AddComponent<AudioSource>();
var finEnt = finish.AddComponent<FinishEnter>();
finEnt.EndRoot = endRoot;
finEnt.NextLevelName = "level6";
var next = new GameObject("Next");
next.transform.parent = endRoot.transform;
var button = next.AddComponent<LoadLevelNext>();
button.loadPanel = loadPanel;
button.finEnt = finEnt;
// This single frame runs Awake and Start for everything added above, so the camera records its
// offset before the contact.
Engine.Frame();

// No physics runs here. The FINISH components get OnTriggerEnter directly, with the body's
// collider as the argument.
Engine.Trigger(finish.AddComponent<Collider>(), body.AddComponent<Collider>(), true);
Console.WriteLine($"finish: level6 unlocked {PlayerPrefs.GetInt("level6") == 1}, brake {brakes.brakeButton}, gear {drivetrain.gear}");
// At 0.02 s a frame, 1.6 s is about 80 frames. The test expects the end panel to appear between
// 1.4 and 1.6 s.
Engine.Run(1.6f);
Console.WriteLine($"1.6 s later: end panel shown {endRoot.activeSelf}");
Engine.Run(2.5f);
Console.WriteLine($"2.5 s later: car gone {!car}");
next.SendMessage("OnPress", true);
next.SendMessage("OnPress", false);
Console.WriteLine($"Next pressed: load panel shown {loadPanel.activeSelf}, end panel shown {endRoot.activeSelf}");
Engine.Run(0.1f);
Console.WriteLine($"level '{Application.loadedLevelName}'");
