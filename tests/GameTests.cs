/*
 * Runs the player on typed lines and checks what it prints and what it leaves in PlayerPrefs.
 * PlayerPrefs survive between runs, so tests that depend on them call DeleteAll first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in keeps its state in statics, so the tests stay in one class.
public class GameTests
{
	// The typed lines that wait out the splash and load new_Menu.
	const string Menu = "\nwait 3\n";

	static string Run (string lines)
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Console.SetIn (new StringReader (lines));
		// Without this, objects left over from an earlier run would run and print in the first
		// frame, before Splash replaces them.
		GameObject.scene.Clear ();
		Player.Main ();
		return output.ToString ();
	}

	// What the last frame that ran in new_Menu printed before its objects.
	static string Last (string lines)
	{
		// MainMenu is created last, so its line ends each new_Menu frame, and the final piece is
		// the empty text after it. For "a MainMenu 0\nb MainMenu 0\n", index 1 holds "b ".
		string[] frames = Run (lines).Split ("MainMenu 0\n");
		return frames [frames.Length - 2];
	}

	[Fact]
	public void SplashDrawsItsBackgroundThenLoadsTheMenuAfterThreeSeconds ()
	{
		// The frames last 0.02 + 2.9 + 0.02 = 2.94 s, just short of three seconds.
		string output = Run ("\nwait 2.9\n\n");
		Assert.Contains ("texture splash 0 0 800 600", output);
		Assert.DoesNotContain ("MainMenu", output);
		Assert.Contains ("MainMenu", Run (Menu + "\n"));
	}

	[Fact]
	public void MenuStartShowsCar0SeedsAFirstLaunchAndDisplaysAnAd ()
	{
		PlayerPrefs.DeleteAll ();
		string output = Run (Menu + "\n");
		// Active cars print between car0 and MainMenu, so this tail shows that car1 and car2 are
		// hidden.
		Assert.EndsWith ("\ncar0 0\nMainMenu 0\n", output);
		Assert.Contains ("interstitial", output);
		// The default of -1 tells an unset key apart from a stored 0.
		Assert.Equal (1, PlayerPrefs.GetInt ("car0", -1));
		Assert.Equal (1, PlayerPrefs.GetInt ("car0level1", -1));
		Assert.Equal (0, PlayerPrefs.GetInt ("car2", -1));
		Assert.Equal (0, PlayerPrefs.GetInt ("car2level18", -1));
		Assert.Equal (0, PlayerPrefs.GetInt ("car0level1stars", -1));
		PlayerPrefs.SetInt ("car1", 1);
		// Running again keeps the unlock that was stored.
		Run (Menu + "\n");
		Assert.Equal (1, PlayerPrefs.GetInt ("car1", -1));
	}

	[Fact]
	public void PlatformTurnsBySpinSpeedTimesFrameTime ()
	{
		// A spinSpeed of 30 times this single 0.5 s frame gives 15 degrees.
		Assert.Contains ("platform 15\n", Run (Menu + "wait 0.5\n"));
	}

	[Fact]
	public void PlayOpensCarSelectionAndEscapeQuits ()
	{
		Assert.Contains ("button back", Last (Menu + "click 400 500\n\n"));
		// Escape ends Main, so the click is never read.
		Assert.Contains ("button play", Last (Menu + "escape\nclick 400 500\n\n"));
	}

	[Fact]
	public void CarSelectionStopsAtBothEndsAndSelectsOnlyUnlockedCars ()
	{
		PlayerPrefs.DeleteAll ();
		// A left click on car0, then three right clicks, which end on car2.
		string frame = Last (Menu + "click 400 500\nclick 100 300\nclick 700 300\nclick 700 300\nclick 700 300\n\n");
		Assert.Contains ("car2 0", frame);
		Assert.Contains ("texture LockedCarIcon", frame);
		Assert.DoesNotContain ("selectCar", frame);
		PlayerPrefs.SetInt ("car1", 1);
		frame = Last (Menu + "click 400 500\nclick 700 300\nclick 400 500\n\n");
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedCar", -1));
		Assert.Contains ("button buttonStyle", frame);
		Assert.DoesNotContain ("car1", frame);
		Assert.Contains ("button play", Last (Menu + "click 400 500\nclick 100 50\n\n"));
		Assert.StartsWith ("button play", Last (Menu + "click 400 500\nescape\n\n"));
	}

	[Fact]
	public void LevelGridShowsArtAndStarsAndLoadsOnlyUnlockedLevels ()
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("car0", 1);
		PlayerPrefs.SetInt ("car0level1", 1);
		PlayerPrefs.SetInt ("car0level2stars", 2);
		string output = Run (Menu + "click 400 500\nclick 400 500\nclick 200 170\n");
		// Level 1 has no stars key, so it shows Stars_0.
		Assert.Contains ("button buttonStyle 1 80 150 80 80\ntexture Stars_0", output);
		Assert.Contains ("button buttonStyle locked 186 150 80 80\ntexture Stars_2", output);
		Assert.DoesNotContain ("TruckLevel", output);
		Assert.False (PlayerPrefs.HasKey ("currentLevel"));
		// The click at (100, 170) falls inside level 1's 80-wide button at x 80, and TruckLevel_1
		// isn't a built scene.
		Assert.EndsWith ("scene TruckLevel_1 is not part of this project\n", Run (Menu + "click 400 500\nclick 400 500\nclick 100 170\n"));
		Assert.Equal (1, PlayerPrefs.GetInt ("currentLevel", -1));
		Assert.Contains ("car0 0", Last (Menu + "click 400 500\nclick 400 500\nclick 100 50\n"));
		Assert.Contains ("selectCar", Last (Menu + "click 400 500\nclick 400 500\nescape\n\n"));
	}

	[Fact]
	public void AddShowerDisplaysAnInterstitialInItsFrame ()
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		GameObject.scene.Clear ();
		new GameObject ("AddShower").AddComponent<AddShower> ();
		Application.Frame (0.02f);
		Application.Frame (0.02f);
		// Splitting gives one piece more than there are matches, so 2 means exactly one
		// interstitial.
		Assert.Equal (2, output.ToString ().Split ("interstitial").Length);
	}
}
