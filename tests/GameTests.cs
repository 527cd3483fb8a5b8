/*
 * xUnit tests that drive the game's behaviours through the stub engine. Each test opens a level
 * with Load, which clears objects and resets time, then builds the scene with small helpers. It
 * calls Engine.Frame once so Awake and Start run, then fires contacts with Engine.Trigger or
 * messages with SendMessage. Engine.Run advances time in 0.02 s frames, and the assertions check
 * component fields, activeSelf, destroyed objects and the loaded level name. PlayerPrefs and
 * CameraShake.shakes are not reset and carry from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ThinksquirrelSoftware.Utilities;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run one after another.
public class GameTests
{
	static GameObject Go(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

	static void Load(string level)
	{
		Application.LoadLevel(level);
		// Time is static and LoadLevel leaves it untouched. Resetting it here measures each test's
		// waits from 0, with 0.02 s frames, even after a test that changed timeScale.
		Time.time = 0;
		Time.timeScale = 1;
	}

	// A car as a scene holds it: its collider, tagged Car, is on a child.
	static Collider Car(float mass = 1000)
	{
		var car = Go("Car");
		// Mass is what the ice tests vary. The default 1000 does not break the ice, while 1200
		// does.
		car.AddComponent<Rigidbody>().mass = mass;
		car.AddComponent<MobileCarController>();
		// 300 is the base torque the water test expects to see restored when the car leaves.
		car.AddComponent<Drivetrain>().maxTorque = 300;
		var body = Go("Body", "Car");
		body.transform.parent = car.transform;
		// Callers get the child collider and reach the car's root through car.transform.parent.
		return body.AddComponent<Collider>();
	}

	static Collider Zone<T>(string name = "Zone") where T : MonoBehaviour, new()
	{
		var zone = Go(name);
		// The zone carries an AudioSource, so the tests can read the sound's play count through
		// zone.audio.
		zone.AddComponent<AudioSource>();
		zone.AddComponent<T>();
		return zone.AddComponent<Collider>();
	}

	// Opens the level with a car, the main camera following it or not, and a zone of T.
	static (Collider car, Collider zone, CarCameras cam) Scene<T>(string level, bool followed = true) where T : MonoBehaviour, new()
	{
		Load(level);
		var car = Car();
		var cam = Go("Camera", "MainCamera").AddComponent<CarCameras>();
		// The camera follows the car's root, not the child with the collider. With followed false
		// the target stays null, which the second water test relies on.
		if (followed) cam.target = car.transform.parent;
		return (car, Zone<T>(), cam);
	}

	static string Output(Action act)
	{
		// Swapping Console.Out captures what the stubs print, such as the ad request and the
		// vibration, so a test can look for it.
		var old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		act();
		Console.SetOut(old);
		return text.ToString();
	}

	[Fact]
	public void ZagrMenuZeroLoadsTheMenu()
	{
		Load("zero");
		var bar = Go("Bar").AddComponent<UISlider>();
		Go("Loader").AddComponent<zagrMenuZero>().missionLoadingProgressBar = bar;
		Engine.Frame();
		// One frame after Start the bar already reads 0.3.
		Assert.Equal(0.3f, bar.sliderValue);
		// 0.1 s is about five frames, which is enough for the menu to be loaded, the bar to be
		// full and the bar to be hidden.
		Engine.Run(0.1f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, bar.sliderValue);
		Assert.False(bar.gameObject.activeSelf);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	static (GameObject car, CarCameras cam, GameObject ngui, GameObject end, Collider finish) Finish(string level)
	{
		var (car, finish, cam) = Scene<FinishEnter>(level);
		var end = Go("EndRoot");
		end.SetActive(false);
		finish.GetComponent<FinishEnter>().EndRoot = end;
		finish.GetComponent<FinishEnter>().NextLevelName = level + "next";
		var ngui = Go("UI Root", "NGUII");
		Engine.Frame();
		// The contact is sent twice so the test can check the finish reacts once: the sound counts
		// a single play.
		Engine.Trigger(finish, car, true);
		Engine.Trigger(finish, car, true);
		// The root object is returned, because the car's controller, drivetrain and destroyed
		// state belong to it.
		return (car.transform.parent.gameObject, cam, ngui, end, finish);
	}

	[Fact]
	public void FinishEnterFinishesTheCarOnce()
	{
		var (car, cam, ngui, end, finish) = Finish("level5");
		Assert.Equal(1, finish.audio.plays);
		// The UI root object is expected to be destroyed by the finish.
		Assert.False(ngui);
		Assert.Null(cam.target);
		Assert.True(car.GetComponent<MobileCarController>().brakeButton);
		Assert.Equal(1, car.GetComponent<Drivetrain>().gear);
		Assert.Equal(1, PlayerPrefs.GetInt("level5next"));
		// Trace from the contact: at 1.4 s the end panel is still hidden, and by 1.6 s the ad has
		// been asked for and the panel shown. The car is still there at 3.9 s and gone by 4.1 s.
		Engine.Run(1.4f);
		Assert.False(end.activeSelf);
		Assert.Contains("interstitial", Output(() => Engine.Run(0.2f)));
		Assert.True(end.activeSelf);
		Engine.Run(2.3f);
		Assert.True(car);
		Engine.Run(0.2f);
		Assert.False(car);
	}

	[Fact]
	public void FinishEnterInLevel17TakesSvazkaInsteadOfTheCar()
	{
		var svazka = Go("SVAZKA(Clone)");
		var (car, _, _, _, _) = Finish("level17");
		Assert.False(car.GetComponent<MobileCarController>().brakeButton);
		// 4.1 s covers the time in which the car would be destroyed in other levels. In level17
		// the car is expected to survive.
		Engine.Run(4.1f);
		Assert.True(car);
		Assert.False(svazka);
	}

	// Presses a button named `button` on a panel in `level`; returns the level loaded after it.
	static string Press(string level, string button, bool down = true)
	{
		// Each call starts over in a fresh level, so the cases of one test don't share objects.
		Load(level);
		var panel = Go("Panel");
		var loadPanel = Go("LoadPanel");
		loadPanel.AddComponent<zagr>();
		// The load panel starts hidden, so a shown panel proves the press acted.
		loadPanel.SetActive(false);
		var next = Go(button);
		next.transform.parent = panel.transform;
		var press = next.AddComponent<LoadLevelNext>();
		press.loadPanel = loadPanel;
		(press.finEnt = Go("F").AddComponent<FinishEnter>()).NextLevelName = "next";
		(press.finEnt19 = Go("F19").AddComponent<FinishEnterlev19>()).NextLevelName = "next19";
		(press.finEnt32 = Go("F32").AddComponent<FinishEnterlev32>()).NextLevelName = "next32";
		// The value is the press state: true for down, false for release. Only a down press is
		// expected to swap the panels and then load.
		next.SendMessage("OnPress", down);
		Assert.Equal(down, loadPanel.activeSelf);
		Assert.Equal(!down, panel.activeSelf);
		Engine.Run(0.2f);
		// When pressed, a load within about ten frames destroys the panel. On release the panel
		// survives and the level stays as it was.
		Assert.Equal(down, !panel);
		return Application.loadedLevelName;
	}

	[Fact]
	public void LoadLevelNextLoadsTheNextLevel() => Assert.Equal("next", Press("level5", "Next"));

	[Fact]
	public void LoadLevelNextBranches()
	{
		// Traced: Restart reloads level7 itself. Next in level32 and level19 uses the
		// NextLevelName of the matching finish subclass ("next32", "next19"). A release in level5
		// leaves level5 loaded.
		Assert.Equal("level7", Press("level7", "Restart"));
		Assert.Equal("next32", Press("level32", "Next"));
		Assert.Equal("next19", Press("level19", "Next"));
		Assert.Equal("level5", Press("level5", "Next", false));
	}

	[Fact]
	public void WaterEnter47DropsTheCarAndReloads()
	{
		var (car, water, cam) = Scene<waterEnter47>("level47");
		Engine.Frame();
		Engine.Trigger(water, car, true);
		// The camera lets go of the car at once on contact.
		Assert.Null(cam.target);
		// The car root is still there at 0.25 s and gone by 0.35 s, and the water zone is gone by
		// 0.45 s.
		Engine.Run(0.25f);
		Assert.True(car.transform.parent.gameObject);
		Engine.Run(0.1f);
		Assert.False(car.transform.parent.gameObject);
		Engine.Run(0.1f);
		Assert.False(water);
	}

	[Fact]
	public void WaterEnter47DoesNothingWithoutACameraTarget()
	{
		var (car, water, _) = Scene<waterEnter47>("level47", false);
		Engine.Frame();
		Engine.Trigger(water, car, true);
		// A full second passes, and with no camera target both the car and the water zone are
		// expected to remain.
		Engine.Run(1);
		Assert.True(car.transform.parent.gameObject && water);
	}

	[Fact]
	public void WaterCubeSlowsTheCarWhileInside()
	{
		Load("level1");
		var car = Car();
		var water = Zone<WaterCube>();
		Engine.Trigger(water, car, true);
		// The torque drops from the 300 set in Car to 200, compared to three decimal places, and
		// drag becomes 1. Leaving restores 300 and 0.
		Assert.Equal(200, car.transform.parent.GetComponent<Drivetrain>().maxTorque, 3);
		Assert.Equal(1, car.transform.parent.gameObject.rigidbody.drag);
		Engine.Trigger(water, car, false);
		Assert.Equal(300, car.transform.parent.GetComponent<Drivetrain>().maxTorque);
		Assert.Equal(0, car.transform.parent.gameObject.rigidbody.drag);
	}

	[Fact]
	public void UpEnter47SlowsTimeInside()
	{
		Load("level47");
		var zone = Zone<UpEnter47>();
		var cam2 = zone.GetComponent<UpEnter47>().cam2 = Go("Camera2").AddComponent<Camera>();
		Engine.Frame();
		Engine.Trigger(zone, Car(), true);
		// Inside the zone the second camera is on and timeScale is 0.3, so each frame lasts 0.006
		// s. Leaving restores both.
		Assert.True(Time.timeScale == 0.3f && cam2.enabled);
		Engine.Trigger(zone, Car(), false);
		Assert.True(Time.timeScale == 1 && !cam2.enabled);
	}

	[Fact]
	public void Balka38TriggerCarriesTheCar()
	{
		Load("level38");
		var car = Car();
		var cube = Zone<balka38trigger>("Cube");
		var beam = cube.GetComponent<balka38trigger>().parentc = Go("Beam").transform;
		Engine.Trigger(cube, car, true);
		// Entering the Cube zone puts the car's root under the beam. The same component on an
		// object named CubeE puts it back at the top.
		Assert.Same(beam, car.transform.parent.parent);
		Engine.Trigger(Zone<balka38trigger>("CubeE"), car, true);
		Assert.Null(car.transform.parent.parent);
	}

	// A car of that mass crosses the ice; returns the plays of ld1, ld2 and the sound, and the wall.
	static (int, int, int, Collider) Ice(float mass)
	{
		Load("level56");
		var zone = Zone<ldinaTrigger56>();
		var ice = zone.GetComponent<ldinaTrigger56>();
		var ld1 = (ice.ld1 = Go("ld1")).AddComponent<Animation>();
		var ld2 = (ice.ld2 = Go("ld2")).AddComponent<Animation>();
		// The wall starts as a trigger. The break is expected to make it solid.
		var wall = (ice.stena = Go("Wall")).AddComponent<Collider>();
		wall.isTrigger = true;
		var car = Car(mass);
		Engine.Trigger(zone, car, true);
		// Each car enters and then leaves the zone, and the returned counts cover both contacts.
		Engine.Trigger(zone, car, false);
		return (ld1.plays, ld2.plays, zone.audio.plays, wall);
	}

	[Fact]
	public void LdinaTrigger56BreaksUnderAHeavyCar()
	{
		var (ld1, ld2, sound, wall) = Ice(1200);
		// At 1200 both ice animations play once, the sound plays twice and the wall stops being a
		// trigger. At 1000 nothing changes, so the threshold lies above 1000.
		Assert.Equal((1, 1, 2, false), (ld1, ld2, sound, wall.isTrigger));
	}

	[Fact]
	public void LdinaTrigger56IgnoresALightCar()
	{
		var (ld1, ld2, sound, wall) = Ice(1000);
		Assert.Equal((0, 0, 0, true), (ld1, ld2, sound, wall.isTrigger));
	}

	// Runs the start light of level19 until the gas turns on; returns the light's fills on the way.
	static List<float> Light(int seconds, out lev19svetofor start)
	{
		Load("level19");
		var gas = Go("Gas");
		gas.AddComponent<UISlider>();
		gas.AddComponent<UprSliderGas>();
		start = Go("Light").AddComponent<lev19svetofor>();
		start.gameObject.AddComponent<AudioSource>();
		start.gazButton = gas;
		start.gazButtonImage = Go("Image");
		start.gazButtonImage2 = Go("Image2");
		var light = (start.svetofor = Go("Svetofor")).AddComponent<UISprite>();
		start.timer = Go("Timer").AddComponent<UILabel>();
		start.seconds = seconds;
		var fills = new List<float>();
		Engine.Frame();
		// After the first frame the gas slider, its control and the first image are all off.
		Assert.False(gas.GetComponent<UISlider>().enabled || gas.GetComponent<UprSliderGas>().enabled || start.gazButtonImage.activeSelf);
		// Frames run until the gas slider is enabled, with no limit. Each fill that differs from
		// the last recorded one is added to the list.
		for (; !gas.GetComponent<UISlider>().enabled; Engine.Frame())
			if (light.fillAmount != fills.LastOrDefault()) fills.Add(light.fillAmount);
		fills.Add(light.fillAmount);
		Assert.True(gas.GetComponent<UprSliderGas>().enabled && start.gazButtonImage.activeSelf && start.gazButtonImage2.activeSelf);
		return fills;
	}

	[Fact]
	public void Lev19SvetoforLightsUpThenTurnsOnTheGas()
	{
		// The light fills in three steps, the sound plays once per step, and the gas turns on
		// between 3.5 and 5.6 s.
		Assert.Equal(new[] { 0.382f, 0.673f, 1 }, Light(30, out var start));
		Assert.InRange(Time.time, 3.5f, 5.6f);
		Assert.Equal(3, start.audio.plays);
	}

	[Fact]
	public void Lev19SvetoforTimerTurnsYellowThenRedThenEnds()
	{
		Light(12, out var start);
		var finish = Zone<FinishEnterlev19>("FINISH19");
		Engine.Run(1.1f);
		// With a 12 s timer, about 1.1 s in it reads 00:11 and its colour is still unset. It is
		// yellow 1 s later, reads 00:04 in red after 6 more seconds, and reads 00:00 after 4 more.
		Assert.Equal(("00:11", default(Color)), (start.timer.text, start.timer.color));
		Engine.Run(1);
		Assert.Equal(Color.yellow, start.timer.color);
		Engine.Run(6);
		Assert.Equal(("00:04", Color.red), (start.timer.text, start.timer.color));
		Engine.Run(4);
		Assert.Equal("00:00", start.timer.text);
		// The finish collider is still enabled when time runs out, so FinishEnterlev19 reloads the
		// level and the reload destroys the zone.
		Assert.False(finish);
	}

	[Fact]
	public void RollEnterSwitchesToTheCabinView()
	{
		var (car, roll, cam) = Scene<rollEnter>("level40");
		var cabin = Go("Cabin").AddComponent<Camera>();
		cabin.enabled = false;
		// The controller sits on the main camera's object and holds the cabin camera, which starts
		// disabled.
		cam.gameObject.AddComponent<CarCamerasController>().saloonCamera = cabin;
		Engine.Frame();
		Engine.Trigger(roll, car, true);
		Assert.True(cabin.enabled);
	}

	[Fact]
	public void SpawnR51DropsFiveObjectsEveryFewSeconds()
	{
		Load("level51");
		// With VIBRO set to 1, each drop prints the stub's vibration line, which Output captures.
		PlayerPrefs.SetInt("VIBRO", 1);
		var spawn = Go("Spawner").AddComponent<spawnR51>();
		spawn.SpawnPrefab = Go("Stone").transform;
		// Five spawn points, one at each of (0,10,0) through (4,10,0).
		spawn.Spawnn = Enumerable.Range(0, 5).Select(i => Go("P").transform).ToArray();
		for (int i = 0; i < 5; i++) spawn.Spawnn[i].position = new Vector3(i, 10, 0);
		// The stub's Instantiate names each clone after its original plus "(Clone)", so this query
		// finds every dropped stone.
		IEnumerable<Vector3> Clones() => GameObject.all.Where(g => g.name == "Stone(Clone)").Select(g => g.transform.position);
		// Nothing drops in the first 2.9 s. Between 2.9 and 3.1 s five stones appear at the spawn
		// points, with a vibration and a camera shake.
		Engine.Run(2.9f);
		Assert.Empty(Clones());
		var shakes = CameraShake.shakes;
		Assert.Contains("vibrated", Output(() => Engine.Run(0.2f)));
		Assert.True(CameraShake.shakes > shakes);
		Assert.Equal(spawn.Spawnn.Select(p => p.position), Clones());
		// The count is still 5 at 8.4 s and 10 at 8.7 s, so the second drop falls in between.
		Engine.Run(5.3f);
		Assert.Equal(5, Clones().Count());
		Engine.Run(0.3f);
		Assert.Equal(10, Clones().Count());
	}

	[Fact]
	public void StoneL54DropsTheStone()
	{
		var (car, zone, _) = Scene<stoneL54>("level54");
		var stone = zone.GetComponent<stoneL54>().stone = Go("Stone");
		stone.AddComponent<Collider>();
		stone.AddComponent<Rigidbody>().isKinematic = true;
		Engine.Frame();
		Engine.Trigger(zone, car, true);
		// The zone is the Collider itself, and it is expected to switch off after the first
		// contact.
		Assert.False(zone.enabled);
		// The stone keeps its trigger flag off until 4.4 s. By 4.6 s it is a trigger and no longer
		// kinematic.
		Engine.Run(4.4f);
		Assert.False(stone.collider.isTrigger);
		Engine.Run(0.2f);
		Assert.True(stone.collider.isTrigger && !stone.rigidbody.isKinematic);
	}

	[Fact]
	public void ExternalCPUTurnsTowardTheFinish()
	{
		Load("level60");
		var finish = Go("FINISHCPU");
		// The finish lies along x, a quarter turn about y from a CPU that starts at the identity
		// rotation facing z.
		finish.transform.position = new Vector3(10, 0, 0);
		var cpu = Go("CPU").AddComponent<ExternalCPU>();
		Engine.Frame();
		// A tenth of the way toward a quarter turn about y: about 9 degrees.
		Assert.InRange(2 * Math.Asin(cpu.transform.rotation.y) * 180 / Math.PI, 8, 10);
		// With the finish destroyed, Find no longer returns it, and the CPU's rotation is expected
		// to stay as it was.
		UnityEngine.Object.Destroy(finish);
		var rotation = cpu.transform.rotation;
		Engine.Frame();
		Assert.Equal(rotation, cpu.transform.rotation);
	}
}
