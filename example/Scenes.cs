// The four scenes, built in code: the objects that the scripts look up or have assigned, in their plainest form.
// Alerts start closed; missing art is a blank placeholder texture named after what it shows.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Scenes
{
	public static void Register()
	{
		// Game.Boot loads Splash by this name, so this entry must exist before the load.
		Engine.Scenes["Splash"] = Splash;
		Engine.Scenes["Choose_Bus"] = ChooseBus;
		Engine.Scenes["Choose_Level"] = ChooseLevel;
		Engine.Scenes["Loading"] = Loading;
		// All 25 level paths share Route.Load, so every level is laid out with the same route.
		for (int i = 1; i <= 25; i++)
			Engine.Resources["CheckPoints/CheckPoint" + i] = Route.Load;
	}

	// forSound and Mobile_AD are built on every Splash load; their own Awake keeps the first and drops the copies.
	static void Sound()
	{
		var g = Make("forSound");
		var s = g.AddComponent<BGSound>();
		// Of the eight sources, only BackGroundSound, playarea1 and Horn loop.
		s.BackGroundSound = Audio(g, "BackGroundSound", true);
		s.BTSound = Audio(g, "BTSound");
		s.playarea1 = Audio(g, "playarea1", true);
		s.Horn = Audio(g, "Horn", true);
		s.PointCollect = Audio(g, "PointCollect");
		s.GirlHit = Audio(g, "GirlHit");
		s.ManHit = Audio(g, "ManHit");
		s.StarSound = Audio(g, "StarSound");
	}

	static void Ads()
	{
		// Game.Click searches this object's scripts third, and Play_Area.ContinueClick finds it by
		// this name.
		var g = Make("Mobile_AD");
		g.AddComponent<GoogleMobileAdsDemoScript>();
		g.AddComponent<JalrolixInApp>();
		Canvas(g, "TryAgainAlert");
	}

	/// <summary>
	/// Game finds each screen's script through the MainCamera tag, so every builder puts its screen
	/// script on this object.
	/// </summary>
	static GameObject Camera() => Make("Main Camera", null, default, "MainCamera");

	public static void Splash()
	{
		Sound();
		Ads();
		var cam = Camera();
		var s = cam.AddComponent<Splash>();
		// Only the main menu canvas starts enabled; the Canvas helper leaves every other canvas
		// disabled.
		var main = Canvas(cam, "MainMenu", true);
		s.CoinBox = Text(main, "CoinBox");
		s.Level_NoText = Text(main, "Level_NoText");
		s.TimeText = Text(main, "TimeText");
		s.FreeCoinB = Button(main, "FreeCoinB");
		// In each texture pair, index 0 is off and index 1 is on, so SoundImg and Dot start
		// showing "on".
		s.Sound = Tex("SoundOff", "SoundOn");
		s.DotTex = Tex("DotOff", "DotOn");
		s.SoundImg = Raw(main, "SoundImg", s.Sound[1]);
		s.Dot = Raw(main, "Dot", s.DotTex[1]);

		s.ControllerAlert = Canvas(cam, "ControllerAlert");
		s.Arrow = Tex("ArrowOff", "ArrowOn");
		s.Sterring = Tex("SteeringOff", "SteeringOn");
		s.Tilt = Tex("TiltOff", "TiltOn");
		// The controller images start with arrow on and steering and tilt off.
		s.ArrowImg = Raw(s.ControllerAlert, "ArrowImg", s.Arrow[1]);
		s.SterringImg = Raw(s.ControllerAlert, "SterringImg", s.Sterring[0]);
		s.TiltImg = Raw(s.ControllerAlert, "TiltImg", s.Tilt[0]);

		s.FreeCoinAlert = Canvas(cam, "FreeCoinAlert");
		s.FreeCoinAlertText = Text(s.FreeCoinAlert, "FreeCoinAlertText");
		s.ExitAlert = Canvas(cam, "ExitAlert");
		s.FaceBookAlert = Canvas(cam, "FaceBookAlert");
		// Game.Show reports the state of an Animation on an open canvas as "FaceBookAlert
		// animation".
		s.FaceBookAlert.gameObject.AddComponent<Animation>();
		s.NoInternetAlert = Canvas(cam, "NoInternetAlert");
	}

	public static void ChooseBus()
	{
		var cam = Camera();
		var c = cam.AddComponent<Choose_Bus>();
		var main = Canvas(cam, "BusMenu", true);
		c.CoinBox = Text(main, "CoinBox");
		c.Level_NoText = Text(main, "Level_NoText");
		c.TimeText = Text(main, "TimeText");
		c.FreeCoinB = Button(main, "FreeCoinB");
		c.BreakLevelText = Text(main, "BreakLevelText");
		c.BreakCoinText = Text(main, "BreakCoinText");
		c.SpeedLevelText = Text(main, "SpeedLevelText");
		c.SpeedCoinText = Text(main, "SpeedCoinText");
		c.SteeringLevelText = Text(main, "SteeringLevelText");
		c.SteeringCoinText = Text(main, "SteeringCoinText");
		// The buttons are stored in the order brake, speed, steering.
		c.UpgradeButtons = new[] { Button(main, "BrakePlus"), Button(main, "SpeedPlus"), Button(main, "SteeringPlus") };
		// This is a plain object with a button child, and Game.Show reports whether it is active.
		c.unlockall = Make("unlockall", main);
		Button(c.unlockall, "UnlockAllButton");

		c.UpgradeAlert = Canvas(cam, "UpgradeAlert");
		c.DetailUpgradeText = Text(c.UpgradeAlert, "DetailUpgradeText");
		c.CoinUpgradeText = Text(c.UpgradeAlert, "CoinUpgradeText");
		c.FreeCoinAlert = Canvas(cam, "FreeCoinAlert");
		c.FreeCoinAlertText = Text(c.FreeCoinAlert, "FreeCoinAlertText");
		c.NotEnoughCoinAlert = Canvas(cam, "NotEnoughCoinAlert");
		c.ClearLevel = Canvas(cam, "ClearLevel");
		c.ClearLevelText = Text(c.ClearLevel, "ClearLevelText");
		c.FaceBookAlert = Canvas(cam, "FaceBookAlert");
		c.FaceBookAlert.gameObject.AddComponent<Animation>();
		c.NoInternetAlert = Canvas(cam, "NoInternetAlert");
		c.LockAlert = Canvas(cam, "LockAlert");

		c.User_Bus = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// These are not tagged Player and have no CarDriver, so Game's drive and turn commands
			// find no bus on this screen. Only Bus0 starts active.
			c.User_Bus[i] = Make("Bus" + i);
			c.User_Bus[i].AddComponent<Rigidbody>();
			c.User_Bus[i].SetActive(i == 0);
		}
	}

	public static void ChooseLevel()
	{
		var cam = Camera();
		var c = cam.AddComponent<Choose_Level>();
		var main = Canvas(cam, "LevelMenu", true);
		c.CoinBox = Text(main, "CoinBox");
		c.Level_NoText = Text(main, "Level_NoText");
		c.TimeText = Text(main, "TimeText");
		c.FreeCoinB = Button(main, "FreeCoinB");
		c.Sound = Tex("SoundOff", "SoundOn");
		c.DotTex = Tex("DotOff", "DotOn");
		c.SoundImg = Raw(main, "SoundImg", c.Sound[1]);
		c.Dot = Raw(main, "Dot", c.DotTex[1]);

		// There are 25 tiles, Level1 to Level25, and each starts with the [0] star, lock and level
		// textures.
		var tiles = Canvas(cam, "Levels", true);
		c.StarTex = Tex("StarOff", "StarOn");
		c.LockTex = Tex("Locked", "Unlocked");
		c.LevelTex = Tex("LevelLocked", "LevelOpen");
		c.Star = new RawImage[25];
		c.Lock = new RawImage[25];
		c.LevelImg = new RawImage[25];
		c.LevelTime = new string[25];
		for (int i = 0; i < 25; i++)
		{
			var tile = Make("Level" + (i + 1), tiles);
			c.Star[i] = Raw(tile, "Star" + (i + 1), c.StarTex[0]);
			c.Lock[i] = Raw(tile, "Lock" + (i + 1), c.LockTex[0]);
			c.LevelImg[i] = Raw(tile, "LevelImg" + (i + 1), c.LevelTex[0]);
			// Level 1 (i 0) gives 120 s, shown as "02:00"; i 3 gives 150 s, shown as "02:30";
			// level 25 gives 360 s, shown as "06:00".
			int seconds = 120 + 10 * i;
			c.LevelTime[i] = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}

		c.ControllerAlert = Canvas(cam, "ControllerAlert");
		c.Arrow = Tex("ArrowOff", "ArrowOn");
		c.Sterring = Tex("SteeringOff", "SteeringOn");
		c.Tilt = Tex("TiltOff", "TiltOn");
		c.ArrowImg = Raw(c.ControllerAlert, "ArrowImg", c.Arrow[1]);
		c.SterringImg = Raw(c.ControllerAlert, "SterringImg", c.Sterring[0]);
		c.TiltImg = Raw(c.ControllerAlert, "TiltImg", c.Tilt[0]);
		c.FreeCoinAlert = Canvas(cam, "FreeCoinAlert");
		c.FreeCoinAlertText = Text(c.FreeCoinAlert, "FreeCoinAlertText");
		c.NoInternetAlert = Canvas(cam, "NoInternetAlert");
		c.TaskAlert = Canvas(cam, "TaskAlert");
		c.TaskAlert.gameObject.AddComponent<Animation>();
		c.IntimeText = Text(c.TaskAlert, "IntimeText");
	}

	/// The game at the level in PlayerPrefs "Level": Level places the bus, LevelUpCar picks it, then the route loads.
	public static void Loading()
	{
		var cam = Camera();
		// Play_Area's LevelUpCar and Continue call GetComponent<RMCSmoothCamera>() on their own
		// object, so all three scripts must share this camera.
		var level = cam.AddComponent<Level>();
		level.Characters = new List<GameObject>();
		var play = cam.AddComponent<Play_Area>();
		var follow = cam.AddComponent<RMCSmoothCamera>();
		// The arrow sits 4 ahead of the camera and 1 below it.
		Make("Arrow", cam, new Vector3(0, -1, 4)).AddComponent<Arrow>();

		var hud = Canvas(cam, "HUD", true);
		// All four buses share this HUD: life starts full and the loading bar starts empty.
		var life = Image(hud, "CarLife", 1);
		var loading = Make("Loading", hud);
		var bar = Image(loading, "LoadingBar", 0);
		var turn = Raw(hud, "TurnAround", new Texture { name = "TurnAround" });
		var clear = Raw(hud, "Clearcheckpoint", new Texture { name = "ClearCheckpoint" });
		play.ArrowControl = Make("ArrowControl", hud);
		play.TiltControl = Make("TiltControl", hud);
		play.SteeringControl = Make("SteeringControl", hud);

		// Both end screens start closed, and Play_Area.Start closes them again.
		play.GameOverScreen = Canvas(cam, "GameOver");
		play.GameOverTex = Tex("GameOverCrash", "GameOverPassenger");
		play.GameOverImg = Raw(play.GameOverScreen, "GameOverImg", play.GameOverTex[0]);
		// Only the button's GameObject is kept, because GameOver and FullGameOver switch it on and
		// off.
		play.ContinueButton = Button(play.GameOverScreen, "ContinueButton").gameObject;
		play.WinScreen = Canvas(cam, "Win");

		follow.UserBus = new GameObject[4];
		// The index matches MyBus 0 to 3. LevelUpCar activates one bus, and StartM makes it the
		// camera's target.
		for (int i = 0; i < 4; i++)
			follow.UserBus[i] = Bus("Bus" + i, life, loading, bar, turn, clear);
	}

	static GameObject Bus(string name, Image life, GameObject loading, Image bar, RawImage turn, RawImage clear)
	{
		var bus = Make(name, null, default, "Player");
		bus.AddComponent<Rigidbody>();
		// LevelUpCar sets this controller's top speed, brake torque and steer angle from the
		// upgrade prefs.
		bus.AddComponent<RCC_CarControllerV3>();
		var driver = bus.AddComponent<CarDriver>();
		var door = bus.AddComponent<Animation>();
		// The lookup's result is thrown away, so only its effect counts; Game.ShowGame later reads
		// door["DoorOpen"].speed.
		_ = door["DoorOpen"];
		door.clipName = "DoorOpen";

		// The body is also tagged Player and spans heights 0.5 to 3.5, 2.5 wide and 8 long.
		Box(Make("Body", bus, new Vector3(0, 2, 0), "Player"), new Vector3(2.5f, 3, 8));
		// Each wheel centre sits 0.5 up with radius 0.5, so the wheels' bottoms sit at the bus's
		// own height, where Route puts the ground's top.
		driver.FrontLeftWheel = Wheel(bus, "FrontLeftWheel", new Vector3(-1, 0.5f, 2.5f));
		driver.FrontRightWheel = Wheel(bus, "FrontRightWheel", new Vector3(1, 0.5f, 2.5f));
		driver.RearLeftWheel = Wheel(bus, "RearLeftWheel", new Vector3(-1, 0.5f, -2.5f));
		driver.RearRightWheel = Wheel(bus, "RearRightWheel", new Vector3(1, 0.5f, -2.5f));
		// The door point sticks out of the body on the right, so walkers reach it before the body.
		Box(Make("DoorPoint", bus, new Vector3(1.6f, 1, 2), "Charac_Point"), new Vector3(1, 2, 1), true);

		driver.Characters = new GameObject[0];
		driver.CarLife = life;
		driver.Loading = loading;
		driver.LoadingBar = bar;
		driver.TurnAround = turn;
		driver.Clearcheckpoint = clear;
		// Every bus is built inactive, so tag searches for Player find none until LevelUpCar
		// activates the chosen one.
		bus.SetActive(false);
		return bus;
	}

	static WheelCollider Wheel(GameObject bus, string name, Vector3 local)
	{
		var w = Make(name, bus, local).AddComponent<WheelCollider>();
		w.radius = 0.5f;
		// Each collider gets a "Wheel" child whose WheelAlignment points back to it; Game.ShowGame
		// lists those children's rotationValue.
		Make("Wheel", w).AddComponent<WheelAlignment>().correspondingCollider = w;
		return w;
	}
}
