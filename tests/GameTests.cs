/*
 * Plays level 1 through typed commands and checks the `key: value` lines that show prints. Play's
 * constructor boots the game from a fresh prefs file, and this class's constructor then clicks
 * through the menus into level 1, so every test begins with the bus at its start. Commands run in
 * the given order and each wait advances game time, so an assertion reads the state reached by the
 * waits before it. Tests that change prefs then restart or re-enter a level so the new start reads
 * them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	public GameTests() => StartLevel();

	[Fact]
	public void TheLevelStartsWithTheChosenBusInPlaceTheCameraOnItTheRouteAndTheGameMusic()
	{
		Assert.Equal(("(66.1, 21.36, 292.42)", "90", "Bus0", "4"), (this["bus at"], this["heading"], this["camera target"], this["camera height"]));
		Assert.Equal(("0 1", "20", "playing", "stopped"), (this["checkpoints shown"], this["checkpoint distance"], this["game music"], this["music"]));
		// With default prefs, drive 30 for 0.1 s reads 22.22; AnUpgradedBusIsFaster repeats these
		// steps so that its result compares directly.
		Do("drive 30", "wait 0.1");
		Assert.Equal("22.22", this["speed"]);
	}

	[Fact]
	public void AnUpgradedBusIsFaster()
	{
		// Written before RestartClick so the restarted level reads it; the same steps now give
		// 26.22 instead of 22.22.
		PlayerPrefs.SetFloat("CarSpeed0", 0.24f);
		Do("click RestartClick", "drive 30", "wait 0.1");
		Assert.Equal("26.22", this["speed"]);
	}

	[Fact]
	public void TheArrowPointsAtTheCheckpointAndDrivingThroughItShowsTheNextOne()
	{
		Do("wait 2");
		Assert.InRange(Number("arrow heading"), 89, 91);
		Do("drive 10", "wait 2.2");
		// Passing checkpoint 0 moves the shown pair from 0 1 to 1 2, marks the new checkpoint as a
		// pick-up and plays the collect sound.
		Assert.Equal(("1", "pick-up", "1 2", "PointCollect"), (this["checkpoint"], this["checkpoint kind"], this["checkpoints shown"], this["sounds playing"]));
	}

	[Fact]
	public void WithSoundOffTheGameIsSilent()
	{
		// Sound is switched off in the home menu, so the test leaves the level, toggles it there
		// and starts again.
		Do("click HomeClick", "click musicOnOff", "click StartClick", "wait 0.1");
		Assert.Equal("stopped", this["game music"]);
		Do("drive 10", "wait 2.2");
		Assert.Equal(("1", ""), (this["checkpoint"], this["sounds playing"]));
	}

	[Fact]
	public void StoppedOnThePadTheBarFillsTheDoorOpensAndThePassengersBoard()
	{
		Do("drive 10", "wait 5", "drive 0", "wait 1");
		// After 1 s stopped on the pad, loading shows and the camera height changes from 4 to 3.
		Assert.Equal(("true", "3"), (this["loading shown"], this["camera height"]));
		Do("wait 1.5");
		Assert.Equal(("DoorOpen", "1", "true"), (this["door"], this["door speed"], this["held"]));
		Assert.StartsWith("Walk_into_Bus active", this["passenger 1"]);
		// 7.5 s later the door runs backwards (speed -1), the bus is released, the last passenger
		// is aboard and checkpoint 2 is next.
		Do("wait 7.5");
		Assert.Equal(("2", "-1", "false", "2 3"), (this["checkpoint"], this["door speed"], this["held"], this["checkpoints shown"]));
		Assert.StartsWith("Walk_into_Bus inactive", this["passenger 2"]);
	}

	[Fact]
	public void TurnedTheWrongWayOnThePadTheBarDrainsAndTurnAroundShows()
	{
		// Turning 180 after half a second of loading drains the bar back into 0.1–0.3 and shows
		// the turn-around sign without holding the bus.
		Do("drive 10", "wait 5", "drive 0", "wait 0.5", "turn 180", "wait 0.2");
		Assert.Equal(("shown", "false"), (this["turn around"], this["held"]));
		Assert.InRange(Number("loading"), 0.1f, 0.3f);
		// Level 3 faces 0: turned the wrong way there too; then its stand turned to 350 takes the bus at 0.
		PlayerPrefs.SetInt("unlockLevel", 3);
		Do("click HomeClick", "click LevelClick 3", "click StartClick", "drive 10", "wait 5", "drive 0", "wait 0.5", "turn 180", "wait 0.2");
		Assert.Equal(("shown", "false"), (this["turn around"], this["held"]));
		Do("click RestartClick");
		// The pad is found by name and tag, and its parent stand is turned, so the pad turns with
		// it.
		Engine.Objects.First(o => o.name == "Pad" && o.tag == "TakePassenger").transform.parent.localRotation = Quaternion.Euler(0, 350, 0);
		Do("drive 10", "wait 5", "drive 0", "wait 1");
		Assert.Equal(("hidden", "true"), (this["turn around"], this["loading shown"]));
	}

	[Fact]
	public void AtAStandOutOfTurnClearCheckpointShowsAndNothingLoads()
	{
		// The turns take the bus to a stand without crossing checkpoint 0, so checkpoint is still
		// 0 there, the clear-checkpoint sign shows and loading stays at 0.
		Do("drive 10", "wait 0.78", "turn 90", "wait 0.68", "turn -90", "wait 2.18", "turn -90", "wait 0.68", "turn 90", "wait 1.98", "drive 0", "wait 1");
		Assert.Equal(("0", "shown", "0"), (this["checkpoint"], this["clear checkpoint"], this["loading"]));
	}

	[Fact]
	public void AtTheDropStandThePassengersWalkOutAndTheLastDropWins()
	{
		PickUp();
		// Turned away at the drop stand, the sign shows and nothing unloads; turning back lets the
		// passengers walk out until the Win canvas shows.
		Do("drive 10", "wait 6", "drive 0", "wait 0.5", "turn 180", "wait 2");
		Assert.Equal(("shown", "false", "0"), (this["turn around"], this["held"], this["loading"]));
		Do("turn 180", "wait 4");
		Assert.StartsWith("Walk_From_Bus active", this["passenger 2"]);
		Do("wait 8");
		Assert.StartsWith("Walk_From_Bus inactive", this["passenger 1"]);
		Assert.Contains("canvas: Win", Show());
	}

	[Fact]
	public void AWinSavesTheStarAndOpensTheNextLevel()
	{
		PickUp();
		Do("drive 10", "wait 6", "drive 0");
		while (!Show().Contains("canvas: Win")) Do("wait 0.5");
		Assert.Equal(("2", "StarSound"), (this["open level"], this["sounds playing"]));
		Do("click HomeClick");
		Assert.Equal(("StarOn", "Unlocked", "playing"), (this["Star1"], this["Lock2"], this["music"]));
	}

	[Fact]
	public void PolesBuildingsAndPedestriansCostLife()
	{
		// Life goes from 1 to 0.9 at the pole, then to 0.75 at the building (0.15 more); after a
		// restart resets it to 1, the pedestrian costs 0.2, leaving 0.8.
		Do("turn 45", "drive 10", "wait 1.5");
		Assert.Equal(("0.9", "true"), (this["life"], this["pole fallen"]));
		Do("drive -10", "wait 1.5", "turn -90", "drive 10", "wait 2");
		Assert.Equal("0.75", this["life"]);
		Do("drive 0", "click RestartClick", "turn 90", "drive 5", "wait 2.5");
		Assert.Equal(("0.8", "ManHit", "false"), (this["life"], this["sounds playing"], this["male alive"]));
	}

	[Fact]
	public void LifeGoneOpensGameOverWithContinueAndRestartAndHomeLeave()
	{
		Do("turn -45");
		// Seven rounds of ramming whatever lies at -45 and backing off empty life, which opens
		// game over with continue offered and time scale 0.
		for (int i = 0; i < 7; i++) Do("drive 10", "wait 2", "drive -10", "wait 2");
		Assert.Contains("canvas: GameOver", Show());
		Assert.Equal(("shown", "0", "GameOverCrash"), (this["continue"], this["timescale"], this["GameOverImg"]));
		Do("click RestartClick", "wait 0.1");
		Assert.Equal(("1", "1"), (this["life"], this["timescale"]));
		Do("click HomeClick");
		Assert.Equal("Choose_Level", this["scene"]);
	}

	[Fact]
	public void HittingAWaitingPassengerEndsTheGameWithTheSecondImageAndNoContinue()
	{
		// Turning into a waiting passenger while stopped at the pad ends the game with the
		// passenger image and no continue.
		Do("drive 10", "wait 5", "drive 0", "turn 90", "drive 5", "wait 1");
		Assert.Contains("canvas: GameOver", Show());
		Assert.Equal(("hidden", "GameOverPassenger"), (this["continue"], this["GameOverImg"]));
	}

	[Fact]
	public void AFastImpactOrWaterEndsTheGameWithoutContinue()
	{
		PlayerPrefs.SetFloat("CarSpeed0", 1);
		// At speed upgrade 1, one hit costs only 0.15 life yet ends the game, so this end does not
		// come from life running out; the water at 135 holds the bus, leaves life at 1 and also
		// offers no continue.
		Do("click RestartClick", "turn -45", "drive 30", "wait 1");
		Assert.Equal(("hidden", "0.85"), (this["continue"], this["life"]));
		Assert.Contains("canvas: GameOver", Show());
		Do("click RestartClick", "turn 135", "drive 10", "wait 2");
		Assert.Equal(("hidden", "true", "1"), (this["continue"], this["held"], this["life"]));
		Assert.Contains("canvas: GameOver", Show());
	}

	[Fact]
	public void ContinueByVideoFillsLifeAndTheGameGoesOn()
	{
		Do("turn -45");
		for (int i = 0; i < 7; i++) Do("drive 10", "wait 2", "drive -10", "wait 2");
		// Continuing by video refills life to 1 and resumes time, without spending any of the 500
		// coins.
		Do("click ContinueClick");
		Assert.DoesNotContain("canvas: GameOver", Show());
		Assert.Equal(("1", "1", "500"), (this["life"], this["timescale"], this["coins"]));
	}

	[Fact]
	public void PedestriansStopForTheBusDieWhenHitReturnWhenItIsFarAndResetWhenStuck()
	{
		// The male stops walking as the bus nears and is still alive at 2.3 s; a second later he
		// is dead and untagged; after the bus moves on he is alive and tagged again.
		Do("turn 90", "drive 5", "wait 2.3");
		Assert.Equal(("false", "true"), (this["male walking"], this["male alive"]));
		Do("wait 1");
		Assert.Equal(("false", "Untagged"), (this["male alive"], this["male tag"]));
		Do("drive 10", "wait 5");
		Assert.Equal(("true", "Character_Male"), (this["male alive"], this["male tag"]));
		var female = GameObject.Find("Female").GetComponent<CharacterWalking>();
		Vector3 start = female.transform.position;
		female.speed = 0;
		Do("wait 10");
		Assert.Equal(start, female.transform.position);
		// Standing idle, she stays so when the bus comes up to her and goes.
		female.CheckMode(CharacterWalking.Character_Mode.Idle);
		var bus = GameObject.FindGameObjectWithTag("Player").transform;
		Do("drive 0");
		// The bus is placed 2.5 from her and then 20 away, 0.1 s each, while she is set to idle;
		// she must stay idle and alive.
		bus.position = start + Vector3.right * 2.5f;
		Do("wait 0.1");
		bus.position = start + Vector3.right * 20;
		Do("wait 0.1");
		Assert.Equal(("false", "true"), (this["female walking"], this["female alive"]));
	}

	[Fact]
	public void TheAICarDrivesItsRouteAndStartsOverExceptWhileTheBusIsInItsStartZone()
	{
		var car = GameObject.Find("AICar").transform;
		Vector3 start = car.position;
		Do("wait 5.5");
		// 40–45 from its start after 5.5 s and back within 5 half a second later, so the car has
		// begun its route again.
		Assert.InRange(Vector3.Distance(start, car.position), 40, 45);
		Do("wait 0.5");
		Assert.InRange(Vector3.Distance(start, car.position), 0, 5);
		// Reversing 1.5 s puts the bus in the car's start zone; 6 s later the car has not reset
		// and is 43–45 along.
		Do("drive -10", "wait 1.5", "drive 0", "wait 6");
		Assert.Equal("false", this["ai car reset"]);
		Assert.InRange(Vector3.Distance(start, car.position), 43, 45);
	}

	[Fact]
	public void WheelsTurnWithTheirColliders()
	{
		Assert.Equal("0 0 0 0", this["wheels spin"]);
		Do("drive 10", "wait 1");
		Assert.NotEqual("0 0 0 0", this["wheels spin"]);
	}

	[Fact]
	public void ThePadTakesTheSizeForTheChosenBus()
	{
		Do("drive 10", "wait 2.2");
		// Read after passing checkpoint 0, the pad has the size set for Bus0.
		Assert.Equal("(0.28, 1, 0.95)", this["pad scale"]);
	}

	[Fact]
	public void TheRouteGizmoDrawsEachPathBetweenItsPoints()
	{
		Engine.DrawGizmos();
		Assert.Equal(2, Gizmos.Lines);
	}
}
