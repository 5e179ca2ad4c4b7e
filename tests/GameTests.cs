// The game played through the example as a player would, then the rules its play rests on. The
// engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using GssAdSdk;
using UnityEngine;
using Xunit;

/// <summary>
/// PlayerPrefs and static fields such as mainmenu.ads and TenlogixAds.tenlogixAdsSdk_initialized
/// outlive a test, while Game.Open resets only the platform, time scale, scene and its objects, so
/// a test that depends on a stored value sets it first.
/// </summary>
public class GameTests {
	/// <summary>
	/// Debug.Log writes to standard error, and xUnit makes a new instance for each test, so each
	/// test counts only its own ads, Android calls, URLs and sounds.
	/// </summary>
	StringWriter log = new StringWriter();

	public GameTests () { Console.SetError(log); }

	/// <summary>
	/// Whole lines are compared after Trim, so a trailing "\r" from the newline does not break a
	/// match; a line never logged counts 0.
	/// </summary>
	int Logged (string line) { return log.ToString().Split('\n').Count(l => l.Trim() == line); }

	/// <summary>
	/// The first word is the scene index, as in "4:"; a text comes as one word with its object,
	/// such as "cash=300$".
	/// </summary>
	static string[] Seen (string screen) { return screen.Split(' '); }

	static void PadsHidden (string[] seen)
	{
		foreach (string pad in new[] { "gearpad", "brakepad", "racepad" })
			Assert.DoesNotContain(pad, seen);
	}

	/// <summary>
	/// Find sees only active objects, so the named object must be on screen or the call fails on
	/// null.
	/// </summary>
	static Color Sprite (string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().color; }

	[Fact]
	public void MenuConfiguresAdsOnceAndAsksForItsAds ()
	{
		// setConfig sets this flag and nothing here clears it between tests, so it is reset for
		// the single config count below.
		TenlogixAds.tenlogixAdsSdk_initialized = false;
		Screen.sleepTimeout = 0;
		Game.Open(0);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// The stub's config request always fails, so init is expected to be logged with no server
		// data.
		Assert.Equal(1, Logged("ad: init without server data"));
		Assert.Equal(1, Logged("android: com.unity.exitdialog.MainActivity.instance().CreateExitDialog()"));
		// Play goes to scene 1 and Escape comes back, so the menu starts twice: two banners and
		// interstitials, yet one config.
		Game.Do("play");
		Game.Do("key Escape");
		Assert.Equal(1, Logged("ad: config com.example.rescue911.firefighter.truck.simulator3d"));
		Assert.Equal(2, Logged("ad: banner MainMenu"));
		Assert.Equal(2, Logged("ad: interstitial MainMenu"));
	}

	[Fact]
	public void PlayGreysAndLoadsSelection ()
	{
		Game.Open(0);
		SpriteRenderer play = GameObject.Find("play").GetComponent<SpriteRenderer>();
		// The tap's load happens at the end of a frame inside the 10 frames Do runs, so the screen
		// printed is scene 1's, while the sprite kept from scene 0 is still readable.
		Assert.StartsWith("1:", Game.Do("play"));
		Assert.Equal(Color.gray, play.color);
	}

	[Fact]
	public void MoreAppsOpensTheUrlAndTurnsWhiteAgain ()
	{
		Game.Open(0);
		Game.Do("moreapps");
		Assert.Equal(1, Logged("open url: " + AdNetworkID_Android.MORE_APPS_URL));
		Assert.Equal(Color.gray, Sprite("moreapps"));
		// Do adds the wait to its 0.2 s, so this runs 0.3 s, 15 frames of 0.02, by whose end the
		// sprite must be white again.
		Game.Do("wait 0.1");
		Assert.Equal(Color.white, Sprite("moreapps"));
	}

	[Fact]
	public void FeedbackSendsTheMail ()
	{
		Game.Open(0);
		Game.Do("feedback");
		Assert.Equal(1, Logged("open url: mailto:feedback@example.com"));
		Assert.Equal(Color.gray, Sprite("feedback"));
	}

	[Fact]
	public void ExitShowsTheDialogAndTheBackKeyAlternatesAcrossScenes ()
	{
		mainmenu.ads = false;
		Game.Open(0);
		Game.Do("exit");
		Assert.Equal(1, Logged("android: com.unity.exitdialog.MainActivity.instance().ShowExitDialog()"));
		Game.Do("key Escape");
		Assert.Equal(1, Logged("ad: exit ad MainMenu"));
		// Scene 1 and back by Escape; at the menu the next Escape is expected to show the second
		// dialog, and the one after it the second exit ad.
		Game.Do("play");
		Game.Do("key Escape");
		Game.Do("key Escape");
		Assert.Equal(2, Logged("android: com.unity.exitdialog.MainActivity.instance().ShowExitDialog()"));
		Game.Do("key Escape");
		Assert.Equal(2, Logged("ad: exit ad MainMenu"));
		Application.platform = (RuntimePlatform)0; // not Android: no exit dialog to show
		// Loading directly, not through Game.Open, keeps the platform that Open would set back to
		// Android.
		Player.Load(0);
		Game.Do("exit");
		Assert.Equal(2, Logged("android: com.unity.exitdialog.MainActivity.instance().ShowExitDialog()"));
	}

	[Fact]
	public void BrowsingMovesBetweenTheTwoExcavators ()
	{
		PlayerPrefs.SetInt("Cash", 300);
		PlayerPrefs.SetInt("redtruckstatus", 0);
		string[] yellow = Seen(Game.Open(1));
		Assert.Contains("cash=300$", yellow);
		Assert.Contains("price=0$", yellow);
		Assert.Contains("yellowbar", yellow);
		Game.Do("left");
		string[] red = Seen(Game.Do("left"));
		Assert.Contains("price=5000$", red);
		Assert.Contains("whitebar", red);
		Assert.Contains("buy", red);
		Assert.DoesNotContain("yellow", red);
		Assert.Contains("cashdialog", Seen(Game.Do("buy")));
		Game.Do("right");
		yellow = Seen(Game.Do("right"));
		Assert.Contains("yellow", yellow);
		Assert.DoesNotContain("cashdialog", yellow);
	}

	[Fact]
	public void BuyingTheRedExcavatorTakes5000OrOpensTheCashDialog ()
	{
		// One short of the 5000 price.
		PlayerPrefs.SetInt("Cash", 4999);
		PlayerPrefs.SetInt("redtruckstatus", 0);
		Game.Open(1);
		Game.Do("left");
		Assert.Contains("cashdialog", Seen(Game.Do("buy")));
		Assert.Equal(4999, PlayerPrefs.GetInt("Cash"));
		Assert.DoesNotContain("cashdialog", Seen(Game.Do("okbutton")));
		// 7000 - 5000 leaves the 2000 asserted below.
		PlayerPrefs.SetInt("Cash", 7000);
		string[] bought = Seen(Game.Do("buy"));
		Assert.Equal(1, PlayerPrefs.GetInt("redtruckstatus"));
		Assert.Equal(2000, PlayerPrefs.GetInt("Cash"));
		Assert.Contains("cash=2000$", bought);
		Assert.DoesNotContain("buy", bought);
	}

	[Fact]
	public void SelectGoesOnAndBackGoesBack ()
	{
		Game.Open(1);
		excavatorselectionscript selection = Camera.main.GetComponent<excavatorselectionscript>();
		Renderer truck = selection.t.GetComponent<Renderer>();
		// GetKeyDown compares without case, so "return" matches; index 44 is among the 50
		// materials Build gives the truck.
		Game.Do("key return");
		Assert.Same(selection.mat2, truck.materials[44]);
		Game.Do("key return");
		Assert.Same(selection.mat1, truck.materials[44]);
		Assert.StartsWith("2:", Game.Do("select"));
		Game.Open(1);
		Assert.StartsWith("0:", Game.Do("key Escape"));
	}

	[Fact]
	public void LevelSelectionOpensLevel1WhenNothingWasWritten ()
	{
		// 0 is below the first level and is expected to be raised to 1; Build disables every level
		// collider, so only an opened level gets its collider back.
		PlayerPrefs.SetInt("LevelOpen", 0);
		Game.Open(2);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(GameObject.Find("Level1").GetComponent<BoxCollider>().enabled);
		Assert.False(GameObject.Find("Level1").GetComponent<SpriteRenderer>().enabled);
		Assert.False(GameObject.Find("Level2").GetComponent<BoxCollider>().enabled);
		Assert.True(GameObject.Find("Level2").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(1, Logged("ad: interstitial GamePlay1"));
		Assert.Equal(1, Logged("android: com.unity.exitdialog.MainActivity.instance().CreateExitDialog()"));
	}

	[Fact]
	public void LevelOpen21IsPulledBackTo20 ()
	{
		// 21 is one past the 20 levels Build makes.
		PlayerPrefs.SetInt("LevelOpen", 21);
		Game.Open(2);
		Assert.Equal(20, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(GameObject.Find("Level20").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void OnlyAnOpenLevelLoadsAndBackReturns ()
	{
		// With two levels open, Level3's collider stays disabled, so the raycast misses and the
		// scene stays 2; Level2 is scene 3 + 2 - 1 = 4.
		PlayerPrefs.SetInt("LevelOpen", 2);
		Game.Open(2);
		Assert.StartsWith("2:", Game.Do("Level3"));
		Assert.Equal(0, Logged("sound: one shot"));
		GameObject loading = Camera.main.GetComponent<LevelSelection>().loading;
		Assert.StartsWith("4:", Game.Do("Level2"));
		Assert.True(loading.activeInHierarchy);
		Assert.Equal(1, Logged("sound: one shot"));
		Game.Open(2);
		Assert.StartsWith("1:", Game.Do("back"));
		Game.Open(2);
		Assert.StartsWith("1:", Game.Do("key Escape"));
	}

	[Fact]
	public void TheCountdownRunsOutOnceIntoTimesUp ()
	{
		// Level2; "wait 1" runs 1.2 s, and "wait 160" runs 160.2 s more, past the 160.
		Assert.Contains("time=160/160", Seen(Game.Open(4)));
		Assert.Contains("time=158/160", Seen(Game.Do("wait 1")));
		string[] up = Seen(Game.Do("wait 160"));
		Assert.Contains("time=0/160", up);
		Assert.Contains("timesup", up);
		Assert.Contains("background", up);
		Game.Do("wait 5");
		Assert.Equal(1, Logged("ad: interstitial GamePlay"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeGoesOn ()
	{
		Game.Open(4);
		string paused = Game.Do("pause");
		Assert.Equal(1, Logged("ad: interstitial Pause"));
		Assert.Contains("paused", Seen(paused));
		Assert.Contains("background", Seen(paused));
		PadsHidden(Seen(paused));
		// With the scale 0, deltaTime is 0 and the player's clock stands still, so "wait 5" must
		// print the same screen.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(paused, Game.Do("wait 5"));
		string[] resumed = Seen(Game.Do("Btn_Resume"));
		Assert.DoesNotContain("paused", resumed);
		Assert.DoesNotContain("background", resumed);
		Assert.Contains("gearpad", resumed);
		// Under 3 s of scaled time have passed in all, which gives 157.
		Assert.Contains("time=157/160", Seen(Game.Do("wait 2")));
	}

	[Fact]
	public void SuccessOpensTheNextLevelAndGivesCash ()
	{
		// Scene 5 is Level3; a win is expected to open level 4 and turn 0 cash into 3000.
		PlayerPrefs.SetInt("LevelOpen", 1);
		PlayerPrefs.SetInt("Cash", 0);
		Game.Open(5);
		string[] done = Seen(Game.Do("Dia_Success"));
		Assert.Contains("success", done);
		Assert.Contains("background", done);
		Assert.DoesNotContain("pause", done);
		PadsHidden(done);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(3000, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void SuccessNeverLowersProgressOrCash ()
	{
		PlayerPrefs.SetInt("LevelOpen", 9);
		PlayerPrefs.SetInt("Cash", 8000);
		Game.Open(5);
		Game.Do("Dia_Success");
		Assert.Equal(9, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal(8000, PlayerPrefs.GetInt("Cash"));
	}

	[Theory]
	[InlineData("Dia_Failed", "failed")]
	[InlineData("Dia_GameOver", "gameover")]
	[InlineData("Dia_TimesUp", "timesup")]
	public void EndDialogsStopTheLevel (string dialog, string shown)
	{
		Game.Open(4);
		// No object bears the method's name, so Do calls it on the level's GameDialogs by
		// reflection.
		string end = Game.Do(dialog);
		Assert.Contains(shown, Seen(end));
		Assert.Contains("background", Seen(end));
		Assert.DoesNotContain("pause", Seen(end));
		PadsHidden(Seen(end));
		Assert.Equal(end, Game.Do("wait 3"));
	}

	[Fact]
	public void DialogButtonsLoadTheirScenes ()
	{
		Game.Open(4);
		GameObject loading = Camera.main.GetComponent<GameDialogs>().loading;
		// Each button runs on the GameDialogs of the scene just loaded, and the loading object
		// kept from before still reports its state.
		Assert.StartsWith("4:", Game.Do("Btn_Restart"));
		Assert.True(loading.activeInHierarchy);
		Assert.StartsWith("5:", Game.Do("Btn_Next"));
		Assert.StartsWith("0:", Game.Do("Btn_Main"));
	}
}
