/*
 * Drives the game through Game.Step with the console redirected and checks the screen text each
 * step prints. The helpers Levels and Level set the unlocked progress in PlayerPrefs, restart at
 * the main menu and click into the level select or a level. Game, PlayerPrefs, Score.score and
 * sending2ltext.numOfLevels are static and carry over from test to test. On Unix, .NET takes the
 * application data folder from XDG_CONFIG_HOME, so the static constructor sends saved progress
 * into the temporary folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests, which share the scripts' static state, never run in parallel.
public class GameTests {
	static readonly string Saves = Directory.CreateTempSubdirectory().FullName;

	static GameTests() {
		// PlayerPrefs and the main menu's file go to a folder of the tests' own.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Saves);
	}

	/// <summary>
	/// Each call swaps in a new writer, so the returned text holds only these lines' output; each
	/// line is one action and one frame.
	/// </summary>
	static string Do(params string[] lines) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines) Game.Step(line);
		return output.ToString();
	}

	static string Levels(int progress) {
		// Sets progress in memory without saving it; Game.Start then builds the main menu, which
		// reads it.
		PlayerPrefs.SetInt("numoflevles", progress);
		Game.Start();
		return Do("click Load Game");
	}

	static string Level(int progress, string level) {
		Levels(progress);
		return Do("click " + level);
	}

	[Fact]
	public void MainMenuReadsProgressAndOpensItsMenus() {
		sending2ltext.numOfLevels = 0;
		PlayerPrefs.SetInt("numoflevles", 2);
		Game.Start();
		Assert.Equal(2, sending2ltext.numOfLevels);
		// New Game disables all three menu buttons and resets progress to 0.
		Assert.Contains("New Game off, Load Game off, Exit off", Do("click New Game"));
		Assert.Equal(0, sending2ltext.numOfLevels);
		Assert.Contains("canvas: CreateNewUserMenu", Do("click Cancel", "click New Game"));
		Assert.Contains("scene Levels", Do("click Save"));
		Game.Start();
		Assert.Contains("canvas: ExitMenu", Do("click Exit"));
		string no = Do("click No");
		Assert.Contains("New Game on, Load Game on, Exit on", no);
		Assert.DoesNotContain("canvas", no);
		Do("click Exit", "click Yes");
		Assert.True(Application.quit);
		string file = Path.Combine(Saves, "runner.ucs");
		File.WriteAllText(file, "kept");
		Assert.Contains("scene Levels", Levels(1));
		// FileShare.None fails while another handle to the file is open, so this checks the file
		// was closed and still holds its 4 bytes.
		using (FileStream closed = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			Assert.Equal(4, closed.Length);
	}

	[Theory]
	[InlineData(0, "Level 1 on, Level 2 off, Level 3 off")]
	[InlineData(1, "Level 1 on, Level 2 on, Level 3 off")]
	[InlineData(2, "Level 1 on, Level 2 on, Level 3 on")]
	public void LevelSelectUnlocksByProgress(int progress, string buttons) {
		Assert.Contains(buttons, Levels(progress));
		Assert.Contains("scene Level 1", Do("click Level 1"));
		Levels(progress);
		// Back is not among the buttons Load builds, so this click goes through the drawn GUI
		// controls.
		Assert.Contains("scene Main Menu", Do("click Back"));
	}

	[Fact]
	public void PlayerRunsAndJumps() {
		Assert.Contains("player at (0, 1), velocity (5, 0)", Level(0, "Level 1"));
		string jump = Do("key Space");
		Assert.Contains("animation: jumping", jump);
		Assert.Contains("velocity (5, 10)", jump);
	}

	[Fact]
	public void PauseStopsTimeAndItsMenuWorks() {
		Level(0, "Level 1");
		Assert.Contains("time 0\ntext: Coins : 0\ngui: == Pause Menu == [Resume] [Restart Level] [Main Menu] [Exit]", Do("key P"));
		Assert.Contains("time 1", Do("click Resume"));
		Assert.Contains("time 0", Do("key Escape"));
		Assert.Contains("time 1", Do("key P"));
		Do("hit Coin", "key P");
		// Restarting rebuilds the scene, so the coin taken before pausing no longer counts and
		// time runs again.
		Assert.Contains("scene Level 1, time 1\ntext: Coins : 0", Do("click Restart Level"));
		Do("key P");
		Assert.Contains("scene Main Menu", Do("click Main Menu"));
		Level(0, "Level 1");
		Do("key P", "click Exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void FloorUnderTheFrontCheckEndsTheGame() {
		Level(1, "Level 2");
		// At (25, -9) both ground checks sit on Floor's top at y = -10, past Ground's end at x =
		// 20.
		string over = Do("at 25 -9");
		Assert.Contains("time 0", over);
		Assert.Contains("gui: == GAME OVER == [Restart Level] [Main Menu] [Exit]", over);
		Assert.Contains("scene level 2, time 1", Do("click Restart Level"));
		Do("at 25 -9");
		Assert.Contains("scene Main Menu", Do("click Main Menu"));
	}

	[Fact]
	public void CoinsAddTheirValueAndPlayTheSound() {
		Level(0, "Level 1");
		string coin = Do("hit Coin");
		Assert.Contains("sound: coin pick-up", coin);
		Assert.Contains("text: Coins : 1", coin);
		Assert.Contains("text: Coins : 2", Do("hit Coin (2)"));
		Assert.Contains("text: Coins : 0", Do("hit Winning Point", "click Next Level"));
	}

	[Fact]
	public void FinishingTheHighestLevelUnlocksTheNext() {
		Level(0, "Level 1");
		string won = Do("hit Winning Point");
		Assert.Contains("time 0", won);
		Assert.Contains("gui: == Nice Game , You Have Won == [Next Level] [Restart Level] [Main Menu] [Exit]", won);
		Assert.Equal(1, sending2ltext.numOfLevels);
		Assert.Contains("numoflevles=1", File.ReadAllText(Path.Combine(Saves, "playerprefs.txt")));
		Assert.Contains("scene level 2", Do("click Next Level"));
		Do("hit Winning Point");
		Assert.Equal(2, sending2ltext.numOfLevels);
	}

	[Fact]
	public void FinishingLevel3UnlocksAll() {
		Level(2, "Level 3");
		string won = Do("hit Winning Point");
		Assert.Contains("log: there has been a collisionWinning Point", won);
		Assert.Contains("gui: == Nice Game , You Have Won ==", won);
		Assert.Equal(3, sending2ltext.numOfLevels);
		Assert.Contains("numoflevles=3", File.ReadAllText(Path.Combine(Saves, "playerprefs.txt")));
		Assert.Contains("scene Main Menu", Do("click Next Level"));
	}

	[Fact]
	public void Level3WinMenuWaitsForTheFinishAfterRestart() {
		Level(2, "Level 3");
		Do("hit Winning Point");
		// The empty line runs one more frame with no action.
		string restarted = Do("click Restart Level", "");
		Assert.DoesNotContain("You Have Won", restarted);
		Assert.Contains("time 1", restarted);
		Assert.Contains("You Have Won", Do("hit Winning Point"));
	}

	[Fact]
	public void LockedLevelsAndReplaysKeepProgress() {
		// At progress 0 the Level 2 button is disabled, so the click finds nothing and the scene
		// stays.
		Assert.Contains("no button Level 2 can be clicked\nscene Levels", Levels(0) + Do("click Level 2"));
		Level(2, "Level 1");
		Do("hit Winning Point");
		Assert.Equal(2, sending2ltext.numOfLevels);
	}

	[Fact]
	public void OnlyCoinNamesAreCoins() {
		Level(0, "Level 1");
		new GameObject("Co");
		string other = Do("hit Co", "hit Ground");
		Assert.DoesNotContain("sound", other);
		Assert.Equal(0, Score.score);
	}

	[Fact]
	public void EitherCheckOnGroundJumpsOnlyTheFrontOnFloorEndsTheGame() {
		Level(0, "Level 1");
		// At (20, 1) the front check at (20.5, 0) is 0.5 past Ground's end, beyond the 0.2 radius,
		// while the back one at (19.5, 0) is on Ground. At (10, 5) both are four units above it.
		Assert.Contains("animation: jumping", Do("at 20 1", "key Space"));
		Assert.DoesNotContain("animation", Do("at 10 5", "key Space"));
		// At (45, -9) the front check at (45.5, -10) is past Floor's end at x = 45, so only the
		// back one touches Floor.
		Assert.DoesNotContain("GAME OVER", Do("at 45 -9"));
		string over = Do("at 25 -9", "key P");
		Assert.Contains("GAME OVER", over);
		Assert.DoesNotContain("Pause Menu", over);
	}
}
