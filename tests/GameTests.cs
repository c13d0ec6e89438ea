/*
 * Runs the game end to end. Each test restarts the host with Program.Run, drives it with the same
 * one-line commands a player's input would give, and checks the scene name, PlayerPrefs, object
 * positions and the log. All output goes to one StringWriter that Fresh keeps reusing, so line
 * counts add up over every run within a test. Times in the asserts follow from the host's 1/30 s
 * frame, and start positions come from where Program places each object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the game through the host as a player does. The engine stand-in's state is static,
// so all tests stay in this one class, which xunit runs one test at a time.
public class GameTests
{
	/// <summary>
	/// Shared by every Fresh call in a test, so counts include lines from earlier runs.
	/// </summary>
	readonly StringWriter said = new StringWriter();

	/// <summary>
	/// Empty input means Run only resets the engine and loads the menu, stepping no frame.
	/// </summary>
	public GameTests() { Fresh(""); }

	void Fresh(string lines) { Program.Run(new StringReader(lines), said); }
	void Play(params string[] lines) { foreach (var line in lines) Program.Command(line); }
	void ToArcade() { Play("click play", "click next", "click arcad"); }
	void ToClassic() { Play("click play", "click next", "click clasic"); }

	/// <summary>
	/// Splitting leaves one empty entry after the final newline.
	/// </summary>
	string[] Lines { get { return said.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None); } }
	int Count(string line) { return Lines.Count(l => l == line); }
	static string Scene { get { return Application.loadedLevelName; } }
	static Transform Car { get { return Find("car").transform; } }
	static GameObject Find(string name) { return Engine.Objects.Find(o => o.name == name); }
	static GameObject[] All(string prefix) { return Engine.Objects.Where(o => o.name.StartsWith(prefix)).ToArray(); }
	static string Text(string name) { return Find(name).GetComponent<GUIText>().text; }

	[Fact]
	public void MenuShowsAdsAndItsButtonsWork()
	{
		Play("key Escape");
		Assert.Equal("menu", Scene);
		Assert.Equal(new[] { "scene menu", "ads initialised", "ad: Leadbolt interstitial", "ad: Leadbolt interstitial" }, Lines.Take(4));
		Play("click more");
		Assert.Contains("open https://play.google.com/store/apps/developer?id=EvvoRa", Lines);
		Play("click play");
		Assert.Equal("playername", Scene);

		Fresh("click exit\nclick play\n");
		// Exit quits, so Run stops reading and the "click play" line never runs.
		Assert.Equal(new[] { "Exit Clicked", "ad: Leadbolt interstitial", "quit", "" }, Lines.Skip(Lines.Length - 4));
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void NameScreenSavesTheNameAndLeaves()
	{
		Play("click play", "type Alice", "click next");
		Assert.Equal("Alice", PlayerPrefs.GetString("playername"));
		Assert.Equal("Level Selection", Scene);
		Fresh("click play\nclick back\n");
		Assert.Equal("menu", Scene);
		Fresh("click play\nkey Escape\n");
		Assert.Equal("menu", Scene);
		// The constructor and the two Fresh calls each load the menu (3), and back and Escape each
		// return to it (2), giving 5; each of the three runs opens the name screen once.
		Assert.Equal(3, Count("scene playername"));
		Assert.Equal(5, Count("scene menu"));
	}

	[Fact]
	public void NameScreenButtonsReactOnReleaseOnly()
	{
		// Pressing alone does not leave the screen; only the release does.
		Play("click play", "down next");
		Assert.Equal("playername", Scene);
		Play("up next");
		Assert.Equal("Level Selection", Scene);
	}

	[Fact]
	public void ModeSelectionOpensEachMode()
	{
		ToArcade();
		Assert.Equal("First", Scene);
		Fresh("");
		ToClassic();
		Assert.Equal("Clasic", Scene);
		Fresh("click play\nclick next\nkey Escape\n");
		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void ArcadeCarDrivesForwardAndSteers()
	{
		ToArcade();
		Play("wait 1");
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("speedpref"));
		Assert.Equal(1.5, Car.position.y, 2);
		Play("hold RightArrow 1");
		Assert.Equal(1.5, Car.position.x, 2);
		Play("hold UpArrow 1");
		// The car reaches y 1.5 after the first second and 3 after the second, so the held UpArrow
		// second covers 3.
		Assert.Equal(6, Car.position.y, 2);
		// Tilt takes no frame and stays in force, so the wait that follows supplies the frames.
		Play("tilt 1", "wait 0.5");
		Assert.Equal(1.6, Car.position.x, 3);
		Play("tilt -1", "wait 1");
		Assert.Equal(-1.6, Car.position.x, 3);
	}

	[Fact]
	public void ArcadePlacesRoadAndObstaclesAndScores()
	{
		ToArcade();
		// 2.1 s is 63 frames.
		Play("wait 2.1");
		var obstacles = All("obstacle");
		Assert.Equal(5, obstacles.Length);
		foreach (var o in obstacles) Assert.InRange(o.transform.position.y - Car.position.y, 29, 80);
		int score = PlayerPrefs.GetInt("score");
		Assert.InRange(score, 50, 99);
		Assert.Equal("$" + score, Text("score"));
		Assert.Equal("", PlayerPrefs.GetString("GameOver"));

		Play("wait 10");
		// Road pieces sit at multiples of the creatpos of 36 that Program sets.
		Assert.Equal(new[] { 36f, 72f }, All("road").Select(r => r.transform.position.y));
		Assert.Equal(10, All("obstacle").Length);
		Assert.InRange(PlayerPrefs.GetInt("score") - score, 50, 99);
	}

	[Fact]
	public void ArcadeScoreOf1000CompletesTheLevel()
	{
		ToArcade();
		Play("wait 0.1");
		// The score is set after three frames, once Awake and Start have run.
		Find("car").GetComponent<movement>().score = 950;
		Play("wait 2");
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		// Only the call that crosses a threshold unlocks, and one crossing unlocks one level.
		Find("car").GetComponent<movement>().score = 1950;
		Play("wait 10");
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void RaceButtonBoostsAndReleaseSetsSeven()
	{
		ToArcade();
		Play("wait 0.5", "down race");
		Assert.Equal(6.5f, PlayerPrefs.GetFloat("speedpref"));
		Assert.Equal("race pressed", Find("race").GetComponent<SpriteRenderer>().sprite.name);
		Play("up race");
		Assert.Equal(7f, PlayerPrefs.GetFloat("speedpref"));
		// -2 is the y of the targetPosition object that Program places.
		Assert.Equal(-2, Car.position.y);
		Assert.Equal("race", Find("race").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void PauseMenuStopsResumesAndLeaves()
	{
		ToArcade();
		Play("wait 0.1", "click resume");
		// The resume button is not active before a pause, so Aim logs a miss and no frame passes.
		Assert.Contains("no clickable object resume", Lines);
		Play("click pause", "wait 3");
		Assert.Equal(-2, Car.position.y);
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
		Play("click resume", "wait 3");
		Assert.Equal(19, Car.position.y, 1);
		Assert.True(PlayerPrefs.GetInt("score") > 0);

		Play("click pause", "click restart");
		// One load comes from ToArcade and one from the restart.
		Assert.Equal(2, Count("scene First"));
		// Engine.Load does not touch Time.timeScale, so the 1 here must come from the game's own
		// scripts.
		Assert.Equal(1, Time.timeScale);
		Play("click pause", "click menu");
		Assert.Equal("menu", Scene);
		ToArcade();
		Play("click pause", "click exit");
		Assert.Equal("menu", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CrashIntoAnObstacleEndsTheGame()
	{
		ToArcade();
		Play("tilt -1", "wait 40");
		Assert.Equal("Game Over", Scene);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Contains("sound blast", Lines);
	}

	[Fact]
	public void ArcadeCameraKeepsTheCarAtItsViewportPoint()
	{
		ToArcade();
		Play("wait 1", "hold RightArrow 0.5");
		Vector3 view = Camera.main.WorldToViewportPoint(Car.position);
		// With a half width of 3, x = 0.2 means the car is 1.8 left of the camera: (x − cx) / 6 +
		// 0.5 = 0.2.
		Assert.Equal(0.2, view.x, 3);
		Assert.Equal(0.5, view.y, 3);
	}

	[Fact]
	public void ClassicCarAndCameraDriveAndRoadIsPlaced()
	{
		ToClassic();
		Play("wait 1");
		Assert.Equal(5f, PlayerPrefs.GetFloat("speedpref"));
		Assert.Equal(2, Car.position.y, 2);
		Assert.InRange(Car.position.y - Camera.main.transform.position.y, -0.5f, -0.35f);
		Assert.Equal(new[] { 6.62, 13.24 }, All("road").Select(r => Math.Round(r.transform.position.y, 2)));
		// A drift past the threshold closes to 0.7 of the offset each frame, and the camera keeps its z.
		Car.position = Car.position + new Vector3(1, 1, 0);
		Play("wait 0.5");
		Vector3 offset = Car.position - Camera.main.transform.position;
		Assert.InRange(offset.x, 0.35f, 0.5f);
		Assert.InRange(offset.y, 0.35f, 0.5f);
		Assert.Equal(10, offset.z);
	}

	[Fact]
	public void EnemyCarsAppearAndMoveByTheirScript()
	{
		ToClassic();
		Play("wait 1");
		var first = All("enemy").Single();
		Assert.Equal(10, first.transform.position.y, 2);
		Play("wait 5.5");
		Assert.Equal(2, All("enemy").Length);
		// A clone carries its prefab's script, so a missing EanimyCarMove reads as false through
		// Object's bool conversion.
		float expected = first.GetComponent<EanimyCarMove>() ? 21 : -1;
		Assert.Equal(expected, first.transform.position.y, 1);
	}

	[Fact]
	public void CountdownFallsAndReloadsAtZero()
	{
		ToClassic();
		Play("wait 1");
		Assert.Equal("59", Text("time"));
		Play("wait 59");
		Assert.Contains("TimeOver", Lines);
		// One load comes from ToClassic and one from the reload when the countdown reaches zero.
		Assert.Equal(2, Count("scene Clasic"));
		Assert.Equal("60", Text("time"));
	}
}
