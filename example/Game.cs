// The start: does the engine's part. Boot registers the scenes and opens Splash; Command runs one typed command
// (a button press, a key, the mouse, time passing, the bus driven) and `show` tells what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	public static void Boot(string prefsFile)
	{
		// Every culture-sensitive parse and format from here on, on this thread and on threads
		// started later, uses the invariant culture, so numbers read and print with a '.' decimal
		// point whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Engine.Start(prefsFile);
		// A static of the game, zero when the game starts; Boot is a new start.
		Splash.Counter = 0;
		// Register has to fill Engine.Scenes before the load, because Splash is looked up there by
		// name.
		Scenes.Register();
		SceneManager.LoadScene("Splash");
		Engine.Frame();
	}

	/// Runs one command and, except for show, wait and quit, one frame after it; returns show's text, else "".
	public static string Command(string line)
	{
		// A null separator splits on any whitespace, and empty entries are dropped, so "  wait
		// 1.5 " gives ["wait", "1.5"].
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		// A missing argument throws IndexOutOfRangeException, a bad number throws FormatException,
		// and an unknown key name throws ArgumentException from Enum.Parse. Each one prints "bad
		// command" and returns before a frame runs.
		try
		{
			switch (words[0])
			{
				case "show": return Show();
				case "quit": return "";
				// Engine.Run gets the parsed number and does the stepping itself, so no extra
				// frame follows.
				case "wait": Engine.Run(Number(words[1])); return "";
				// "click Play" calls a parameterless method, and "click Select 3" calls a one-int
				// overload of Select.
				case "click": Click(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null); break;
				// Case is ignored, so "key escape" finds KeyCode.Escape. The key is queued before
				// the frame below runs.
				case "key": Engine.Keys.Add(Enum.Parse<KeyCode>(words[1], true)); break;
				case "press": Engine.Mouse = true; break;
				case "drive": Drive(Number(words[1])); break;
				case "turn": Turn(Number(words[1])); break;
				// The command is reported, and no frame runs.
				default: Engine.Print("unknown command: " + line); return "";
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Engine.Print("bad command: " + line);
			return "";
		}
		// Only click, key, press, drive and turn get here.
		Engine.Frame();
		return "";
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// A button: the public method on the screen's scripts (the main camera), BGSound or the ad object's scripts.
	static void Click(string method, int? arg)
	{
		// Only the exact parameter list is matched, so a method with other parameters is never
		// called.
		Type[] types = arg == null ? Type.EmptyTypes : new[] { typeof(int) };
		foreach (var script in Buttons())
		{
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, types, null);
			// Methods declared on MonoBehaviour itself or its bases are skipped, so "click
			// StopAllCoroutines" finds no button.
			if (m == null || !m.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)))
				continue;
			// An exception inside the called method arrives wrapped in TargetInvocationException
			// and is printed by its inner type and message. The command still counts, and its
			// frame runs. Only the first script that has the method is called.
			try { m.Invoke(script, arg == null ? null : new object[] { arg.Value }); }
			catch (TargetInvocationException e) { Engine.Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return;
		}
		Engine.Print("no button: " + method);
	}

	static IEnumerable<MonoBehaviour> Buttons()
	{
		var list = new List<MonoBehaviour>();
		// Holders are searched in this order, so a method on the camera's scripts hides a method
		// of the same name on forSound or Mobile_AD. Absent holders are skipped.
		foreach (var holder in new[] { GameObject.FindGameObjectWithTag("MainCamera"), GameObject.Find("forSound"), GameObject.Find("Mobile_AD") })
			if (holder)
				list.AddRange(holder.transform.GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject == holder && b.enabled));
		return list;
	}

	/// The active bus: the object tagged Player that holds the CarDriver.
	static Transform Bus()
	{
		var g = GameObject.FindGameObjectWithTag("Player");
		if (!g)
			return null;
		// Both a bus and its Body child are tagged Player, so the found object may be the child.
		// Climbing to the CarDriver returns the bus in both cases.
		var driver = g.GetComponentInParent<CarDriver>();
		return driver ? driver.transform : g.transform;
	}

	static void Drive(float speed)
	{
		var bus = Bus();
		if (bus == null) { Engine.Print("no bus"); return; }
		// Velocity is set outright along the bus's facing: "drive 10" at heading 90 gives (10, 0,
		// 0).
		bus.GetComponent<Rigidbody>().velocity = bus.forward * speed;
	}

	static void Turn(float degrees)
	{
		var bus = Bus();
		if (bus == null) { Engine.Print("no bus"); return; }
		var body = bus.GetComponent<Rigidbody>();
		// Only the forward part of the velocity survives the turn. At speed 10 heading 0, "turn
		// 90" leaves heading 90 and velocity (10, 0, 0), and any sideways drift is dropped.
		float speed = Vector3.Dot(body.velocity, bus.forward);
		// Pre-multiplying turns the bus about world up; positive degrees turn it right, seen from
		// above.
		bus.rotation = Quaternion.Euler(0, degrees, 0) * bus.rotation;
		body.velocity = bus.forward * speed;
	}

	static string Show()
	{
		var lines = new List<string>();
		void Add(string key, object value) => lines.Add(key + ": " + Format(value));

		Add("scene", Engine.Scene);
		foreach (var g in Engine.Objects)
		{
			var canvas = g.GetComponent<Canvas>();
			// Closed alerts have disabled canvases, so they show up only once opened.
			if (canvas == null || !canvas.enabled || !g.activeInHierarchy)
				continue;
			Add("canvas", g.name);
			var anim = g.GetComponent<Animation>();
			if (anim != null)
				Add(g.name + " animation", anim.playing ?? "stopped");
			// The canvas itself is among these Behaviours but matches no case, so it adds nothing.
			foreach (var b in canvas.GetComponentsInChildren<Behaviour>().Where(b => b.enabled))
			{
				if (b is Text t) Add(t.name, t.text);
				else if (b is RawImage image) Add(image.name, image.texture ? image.texture.name : "none");
				else if (b is Button button) Add(button.name, button.interactable ? "interactable" : "locked");
				else if (b is Image fill) Add(fill.name, fill.fillAmount);
			}
		}

		// PlayerPrefs.GetInt gives 0 for a key that was never set.
		Add("coins", PlayerPrefs.GetInt("Total_Coin"));
		Add("reward", PlayerPrefs.GetInt("GetCoins"));
		Add("open level", PlayerPrefs.GetInt("unlockLevel"));
		Add("controller", PlayerPrefs.GetInt("Controller"));
		Add("sound1", PlayerPrefs.GetInt("sound1"));
		Add("MyBus", PlayerPrefs.GetInt("MyBus"));
		Add("Level", PlayerPrefs.GetInt("Level"));
		var sound = BGSound.Instance;
		if (sound)
		{
			Add("music", sound.BackGroundSound.isPlaying ? "playing" : "stopped");
			Add("game music", sound.playarea1.isPlaying ? "playing" : "stopped");
			var sources = new[] { sound.BTSound, sound.Horn, sound.PointCollect, sound.GirlHit, sound.ManHit, sound.StarSound };
			// Names follow the array's order, and the value is empty when nothing is playing.
			Add("sounds playing", string.Join(" ", sources.Where(s => s.isPlaying).Select(s => s.name)));
		}
		Add("audio paused", AudioListener.pause);
		// GameOver and FullGameOver set this to 0, and Continue and Play_Area.Start set it back to
		// 1.
		Add("timescale", Time.timeScale);

		var cam = GameObject.FindGameObjectWithTag("MainCamera");
		var chooseBus = cam ? cam.GetComponent<Choose_Bus>() : null;
		if (chooseBus)
		{
			int bus = PlayerPrefs.GetInt("MyBus");
			Add("bus", chooseBus.User_Bus.FirstOrDefault(b => b.activeSelf)?.name ?? "none");
			// The key is the index followed by "UnLock": MyBus 2 reads "2UnLock", and it shows
			// true only when the stored value is 1.
			Add("bus unlocked", PlayerPrefs.GetInt(bus + "UnLock") == 1);
			Add("unlockall", chooseBus.unlockall.activeSelf ? "shown" : "hidden");
			Add("bus speed", PlayerPrefs.GetFloat("CarSpeed" + bus));
			Add("bus brake", PlayerPrefs.GetFloat("CarBrake" + bus));
			Add("bus steering", PlayerPrefs.GetFloat("CarSteering" + bus));
		}
		var level = cam ? cam.GetComponent<Level>() : null;
		// Only the Loading scene puts a Level on the camera.
		if (level)
			ShowGame(Add, cam, level);
		return string.Concat(lines.Select(l => l + "\n"));
	}

	static void ShowGame(Action<string, object> Add, GameObject cam, Level level)
	{
		// Loading puts Play_Area and RMCSmoothCamera on the same camera as Level.
		var play = cam.GetComponent<Play_Area>();
		var follow = cam.GetComponent<RMCSmoothCamera>();
		var bus = Bus();
		if (bus != null)
		{
			var body = bus.GetComponent<Rigidbody>();
			var driver = bus.GetComponent<CarDriver>();
			var door = bus.GetComponent<Animation>();
			Add("bus", bus.name);
			Add("bus at", bus.position);
			Add("heading", bus.eulerAngles.y);
			// This is signed, so it is negative when the bus rolls backwards.
			Add("speed", Vector3.Dot(body.velocity, bus.forward));
			Add("held", body.isKinematic);
			Add("life", driver.CarLife.fillAmount);
			Add("loading", driver.LoadingBar.fillAmount);
			Add("loading shown", driver.Loading.activeInHierarchy);
			Add("turn around", driver.TurnAround.enabled ? "shown" : "hidden");
			Add("clear checkpoint", driver.Clearcheckpoint.enabled ? "shown" : "hidden");
			Add("door", door.playing ?? "stopped");
			Add("door speed", door["DoorOpen"].speed);
			var wheels = bus.GetComponentsInChildren<WheelAlignment>();
			// Wheels are listed in hierarchy order, which is front left, front right, rear left,
			// rear right as Scenes builds them.
			Add("wheels spin", string.Join(" ", wheels.Select(w => Format(w.rotationValue))));
		}

		Add("checkpoint", Level.CurrentCheckPoint);
		var point = GameObject.FindGameObjectWithTag("CheckPoint");
		if (point)
		{
			var pad = point.transform.FindChild("Pad");
			// No Pad child means a plain checkpoint, a Pad tagged TakePassenger means a pick-up,
			// and a Pad with any other tag counts as a drop-off.
			Add("checkpoint kind", pad == null ? "checkpoint" : pad.CompareTag("TakePassenger") ? "pick-up" : "drop-off");
			Add("checkpoint at", point.transform.position);
			if (pad != null)
				Add("pad scale", pad.localScale);
			if (bus != null)
				Add("checkpoint distance", Flat(point.transform.position - bus.position));
		}
		else
			Add("checkpoint kind", "none");
		if (level.CurrentCP != null)
			Add("checkpoints shown", string.Join(" ", Enumerable.Range(0, level.CurrentCP.Count).Where(i => level.CurrentCP[i].gameObject.activeSelf)));
		var arrow = GameObject.Find("Arrow");
		if (arrow)
			Add("arrow heading", arrow.transform.eulerAngles.y);

		// The passengers that GenerateCharacters spawned, aboard or not; Level.Characters drops them at the drop-off.
		var passengers = Engine.Objects.Where(g => g.name.StartsWith("Passenger_")).ToList();
		Add("passengers", passengers.Count);
		for (int i = 0; i < passengers.Count; i++)
		{
			var p = passengers[i];
			Add("passenger " + (i + 1), p.GetComponent<CharacterWalking>().Current_Mode + " " + (p.activeSelf ? "active" : "inactive") + " " + Format(p.transform.position));
		}
		Add("level passengers", level.Characters.Count);
		Add("boarded", level.Char_Num);
		Add("camera height", follow.height);
		Add("camera target", follow.target ? follow.target.name : "none");
		// Play_Area.Start activates the one panel that Controller 0, 1 or 2 picks, so the list is
		// empty for any other value.
		var panels = new[] { play.ArrowControl, play.TiltControl, play.SteeringControl }.Where(g => g.activeSelf).Select(g => g.name);
		Add("control panel", string.Join(" ", panels));
		Add("continue", play.ContinueButton.activeSelf ? "shown" : "hidden");

		foreach (var name in new[] { "Male", "Female" })
		{
			var p = GameObject.Find(name);
			if (!p)
				continue;
			string key = name.ToLowerInvariant();
			Add(key, p.transform.position);
			Add(key + " walking", p.GetComponent<CharacterWalking>().Walk);
			// The value reported under "alive" is whether the walker's capsule collider is
			// enabled.
			Add(key + " alive", p.GetComponent<CapsuleCollider>().enabled);
			Add(key + " tag", p.tag);
		}
		var car = GameObject.Find("AICar");
		if (car)
		{
			Add("ai car", car.transform.position);
			Add("ai car reset", car.GetComponent<AI_Car>().Reset);
		}
		var pole = GameObject.Find("Pole");
		if (pole)
		{
			Add("pole", pole.transform.position);
			// This is true once the pole has a Rigidbody; Route builds it with a collider only.
			Add("pole fallen", pole.GetComponent<Rigidbody>() != null);
		}
		foreach (var name in new[] { "Building", "Water", "Flag" })
		{
			var g = GameObject.Find(name);
			if (g)
				Add(name.ToLowerInvariant(), g.transform.position);
		}
		var flag = GameObject.Find("Flag");
		if (flag && bus != null)
			Add("flag distance", Flat(flag.transform.position - bus.position));
	}

	/// <summary>
	/// Height is ignored: (3, 5, 4) gives 5.
	/// </summary>
	static float Flat(Vector3 v) => new Vector3(v.x, 0, v.z).magnitude;

	static string Format(object value)
	{
		switch (value)
		{
			case null: return "";
			case bool b: return b ? "true" : "false";
			// The value is rounded to two places and trailing zeros are dropped: 3.14159 gives
			// "3.14", 2.5 gives "2.5" and 4 gives "4".
			case float f: return Math.Round(f, 2).ToString("0.##", CultureInfo.InvariantCulture);
			// Each part is formatted as a float, so the output looks like "(1, 0, 2.5)".
			case Vector3 v: return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
			default: return value.ToString();
		}
	}
}
