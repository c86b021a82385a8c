/*
 * Runs the example through the same command strings that the console takes, and checks the scenes,
 * objects and printed lines that result. Each test begins with Program.Start, which clears the
 * static state that Engine, Input and Application keep, so tests cannot run in parallel. The
 * helpers start a level, find objects by path, read the end texts and ship types, walk the player
 * along set routes and capture console output. Player speed works out to 0.2 units per frame for
 * each unit of axis: for example, 5 frames at Horizontal 1 move the player 1 unit.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's own scenes and gives input as its commands do.
public class JobTests {
	static void Do(params string[] commands) {
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>
	/// Level 0 is Level01, reached from the menu: a key down in frame one loads it at that frame's
	/// end, and frame two runs Start on the new objects. Level 1 leads to the mirrored Level02,
	/// which is why the tests that use it pass -1 to the walks.
	/// </summary>
	static void StartLevel(int level) {
		Program.Start();
		Do("press x", "run 2");
		if (level > 0) {
			GameObject.Find("GameController").GetComponent<GameControllerScript>().LoadLevel(level);
			Do("run 2");
		}
	}

	/// <summary>
	/// Gives null when no active object matches the path.
	/// </summary>
	static Transform Find(string path) {
		GameObject o = GameObject.Find(path);
		return o ? o.transform : null;
	}

	static bool Shown(string text) {
		return Find("UI Root").FindChild(text).gameObject.activeSelf;
	}

	static int ShownType(string enemy) {
		return Find("_enemies/" + enemy + "/ShipTypeSwitcher").GetComponent<ShipTypeSwitcherScript>().GetShipType();
	}

	// m is 1 in Level01 and -1 in Level02, which is mirrored.
	static void WalkToFinish(int m) {
		// In Level01, 15 frames at -1 move the player from (0, -3) to (-3, -3), and 30 frames up
		// then bring it to (-3, 3), where Finish sits.
		Do("axis Horizontal " + -m, "run 15", "axis Horizontal 0", "axis Vertical 1", "run 30", "axis Vertical 0");
	}

	/// <summary>
	/// 30 frames at -1 take the player from x 0 to x -6, across the laser's beam at x -5.
	/// </summary>
	static void WalkIntoLaser(int m) {
		Do("axis Horizontal " + -m, "run 30", "axis Horizontal 0");
	}

	/// <summary>
	/// Swaps the console writer so printed lines, including the exception lines Engine.Send prints,
	/// can be checked.
	/// </summary>
	static string Output(params string[] commands) {
		TextWriter console = System.Console.Out;
		StringWriter lines = new StringWriter();
		System.Console.SetOut(lines);
		Do(commands);
		System.Console.SetOut(console);
		return lines.ToString();
	}

	[Fact]
	public void MenuStartsLevel01OnAnyKeyOrClick() {
		Program.Start();
		Do("run 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// The key is down in this single frame, and the level changes at its end.
		Do("press x", "run 1");
		Assert.Equal("Level01", Application.loadedLevelName);
		Program.Start();
		Do("click", "run 1");
		Assert.Equal("Level01", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerMovesWithTheAxes() {
		StartLevel(0);
		Do("axis Horizontal 1", "axis Vertical 0.5", "run 5");
		// 5 frames × 0.2 gives x 1; y goes from -3 by 5 × 0.1 to -2.5. The last argument is the
		// number of decimal places compared.
		Assert.Equal(1, Find("Player").position.x, 3);
		Assert.Equal(-2.5, Find("Player").position.y, 3);
	}

	[Fact]
	public void KeyECyclesTheShipTypeAndTheShownModel() {
		StartLevel(0);
		Do("press e", "run 3");
		Assert.Equal(1, Find("Player").GetComponent<PlayerScript>().shipType);
		Transform switcher = Find("Player/Orientation/ShipTypeSwitcher");
		Assert.False(switcher.FindChild("ShipTypeOne").gameObject.activeSelf);
		Assert.True(switcher.FindChild("ShipTypeTwo").gameObject.activeSelf);
		Assert.False(switcher.FindChild("ShipTypeThree").gameObject.activeSelf);
	}

	[Fact]
	public void ShipTypeWrapsBothWaysAndBackKeysStepOncePerPress() {
		StartLevel(0);
		PlayerScript player = Find("Player").GetComponent<PlayerScript>();
		Do("press e", "run 3", "press e", "run 3", "press e", "run 3");
		Assert.Equal(0, player.shipType);
		// Holding BackKeys at -1 for 5 frames steps back only once, wrapping from 0 to 2; the axis
		// must return to 0 before the next step is taken.
		Do("axis BackKeys -1", "run 5");
		Assert.Equal(2, player.shipType);
		Do("axis BackKeys 0", "run 1", "axis BackKeys 1", "run 5");
		Assert.Equal(0, player.shipType);
	}

	[Fact]
	public void MouseAimsUntilTheRightStickTakesOver() {
		StartLevel(0);
		Transform orientation = Find("Player/Orientation");
		// The camera maps (700, 120) to world (5, -3), which is straight right of the player at
		// (0, -3), and that direction is -90 degrees counterclockwise.
		Do("mouse 700 120", "run 1");
		Assert.Equal(-90, orientation.localEulerAngles.z, 3);
		// The mouse at (400, 500) lies straight above the player and would give 0 degrees, so the
		// angle staying at -92 shows the mouse no longer aims.
		Do("axis Horizontal2 1", "run 10", "axis Horizontal2 0", "mouse 400 500", "run 5");
		Assert.Equal(-92, orientation.localEulerAngles.z, 3);
	}

	[Fact]
	public void EnemyWalksItsWaypointsInALoopFacingTheNext() {
		StartLevel(0);
		Transform patrol = Find("_enemies/Patrol");
		Do("run 100");
		Assert.InRange(Vector3.Angle(patrol.up, new Vector3(6, -1, 0) - patrol.position), 0, 1);
		Do("run 160");
		Assert.InRange(Vector3.Angle(patrol.up, new Vector3(6, -4, 0) - patrol.position), 0, 1);
		GameObject sentry = new GameObject("Sentry");
		// A walker with a single waypoint and no ship-type children must not make Engine.Send
		// print an exception.
		sentry.AddComponent<WaypointWalkerScript>().waypoints = new[] { new GameObject("Waypoint").AddComponent<Waypoint>() };
		Assert.DoesNotContain("Exception", Output("run 2"));
	}

	[Fact]
	public void SeenEnemyTakesThePlayersShipTypeAndItsSpeed() {
		StartLevel(0);
		// The camera maps (640, 60) to world (4, -4), aiming the cone from the player toward
		// Patrol's side of the level.
		Do("press e", "run 2", "mouse 640 60", "run 3");
		Assert.Equal(1, ShownType("Patrol"));
		Assert.Equal(1, Find("_enemies/Patrol").GetComponent<WaypointWalkerScript>().movementSpeed);
	}

	[Fact]
	public void ViewConeLeavesEnemiesOutsideItOrBehindAWall() {
		StartLevel(0);
		Do("run 10");
		Assert.Equal(2, ShownType("Patrol"));
		Assert.Equal(1, ShownType("Guard"));
	}

	[Fact]
	public void EnemyContactKillsThePlayer() {
		StartLevel(0);
		Do("axis Horizontal 1", "axis Vertical -0.25", "run 30");
		Assert.Null(Find("Player"));
		Assert.True(Shown("TextLost"));
	}

	[Fact]
	public void LaserReachesTheFirstHitAndKillsThePlayer() {
		StartLevel(0);
		Transform laser = Find("Laser");
		// The ray from (-5, -4) first meets LaserWall's edge at y 3, so the beam's end is at local
		// y 7 and its collider sits halfway at 3.5, stretched to 7 units.
		Assert.Equal(3, laser.GetComponent<LaserScript>().laserHitPoint.y, 3);
		Assert.Equal(7, laser.FindChild("LaserBeam").GetComponent<LineRenderer>().GetPosition(1).y, 3);
		Assert.Equal(7, laser.FindChild("LaserBeamPoint").localPosition.y, 3);
		Assert.Equal(3.5, laser.FindChild("LaserPlayerCollider").localPosition.y, 3);
		Assert.Equal(7, laser.FindChild("LaserPlayerCollider").localScale.y, 3);
		WalkIntoLaser(1);
		Assert.Null(Find("Player"));
		Assert.True(Shown("TextLost"));
		laser.FindChild("LaserEmitter").localEulerAngles = new Vector3(0, 0, 90);
		// After the emitter turns, the next frame must print no exception, and the hit point
		// checked here stays at y 3.
		Assert.DoesNotContain("Exception", Output("run 1"));
		Assert.Equal(3, laser.GetComponent<LaserScript>().laserHitPoint.y, 3);
	}

	[Fact]
	public void FinishDestroysEveryEnemyAndShowsTextWon() {
		StartLevel(0);
		WalkToFinish(1);
		Assert.Empty(Object.FindObjectsOfType<EnemyScript>());
		Assert.True(Shown("TextWon"));
	}

	[Fact]
	public void ALossReplaysTheLevelAndAWinGoesOn() {
		StartLevel(0);
		WalkIntoLaser(1);
		Do("click", "run 2");
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.NotNull(Find("Player"));
		Assert.False(Shown("TextLost"));
		WalkToFinish(1);
		Do("press x", "run 2");
		Assert.Equal("Level02", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayTakesPrecedenceAndAWinAfterALossIsIgnored() {
		StartLevel(1);
		WalkIntoLaser(-1);
		// A win reported after a loss shows no TextWon, and "press x" then replays Level02.
		Find("GameController").GetComponent<GameControllerScript>().PlayerReachedFinish();
		Assert.False(Shown("TextWon"));
		Do("press x", "run 2");
		Assert.Equal("Level02", Application.loadedLevelName);
	}

	[Fact]
	public void ALossAfterAWinIsIgnoredAndTheLastLevelWrapsToTheFirst() {
		StartLevel(1);
		WalkToFinish(-1);
		// After the win in Level02 the player is at (3, 3); 8 frames at +1 bring it to x 4.6,
		// within half a unit of the laser at x 5. The beam then stops short of y 3, yet the player
		// survives.
		Do("axis Horizontal 1", "run 8");
		Assert.True(Find("Laser").GetComponent<LaserScript>().laserHitPoint.y < 3);
		Assert.NotNull(Find("Player"));
		Assert.False(Shown("TextLost"));
		Do("press x", "run 2");
		Assert.Equal("Level01", Application.loadedLevelName);
	}

	[Fact]
	public void GizmosShowTheConeTheLaserAndTheWaypoints() {
		StartLevel(0);
		string lines = Output("gizmos");
		// The cone lines start at the player (0, -3); the blue one ends at Guard at (0, 4), and
		// the red line is the laser beam from (-5, -4) up to the hit at y 3.
		Assert.Contains("(0.00, -3.00) (3.04, -4.00) cyan", lines);
		Assert.Contains("(0.00, -3.00) (0.00, 4.00) blue", lines);
		Assert.Contains("Gizmos.DrawLine (-5.00, -4.00) (-5.00, 3.00) red", lines);
		Assert.Contains("Gizmos.DrawWireSphere (6.00, -1.00) 0.5", lines);
		Do("mouse 640 60", "run 1");
		// Aiming at Patrol, as in the ship-type test, turns this cone line red.
		Assert.Contains("(0.00, -3.00) (3.08, -4.00) red", Output("gizmos"));
	}
}
