/*
 * Drives the game through the inherited Host harness and checks the shared player profile: the
 * values seeded on first launch, that the same profile object is kept across a scene load, how
 * coins are saved and reloaded around pause and quit, when the review prompt appears, and the
 * experience thresholds that raise the level.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileTests : Game
{
	[Fact]
	public void FirstRunSeedsTheProfileWhichSurvivesScenesPausesAndRuns()
	{
		Host.Start("Lobby");
		Host.Wait(0.2f);
		Assert.Contains("texts: CoinInfo 500 | ExpInfo 0 / 1000 | LevelInfo 1", screen);
		Assert.Contains("Notification: reminder in 172800 s", Host.TakeLog());
		var profile = data;
		Host.Press("Vegas Slots");
		Host.Frame();
		// Assert.Same compares references, so the lobby's profile instance must be carried into
		// the machine scene rather than rebuilt.
		Assert.Same(profile, data);
		Host.Tap("Spin");
		Host.Wait(2.5f);
		float coins = data.coins;
		Host.Pause(true);
		Assert.Contains("Coins:float=" + coins, File.ReadAllText(prefs));
		// The prefs are changed while paused, so reading 777 after resuming shows that unpausing
		// reloads coins from prefs and overwrites the value held in memory.
		PlayerPrefs.SetFloat("Coins", 777);
		Host.Pause(false);
		Assert.Equal(777, data.coins);
		data.AddCoins(1, false, 0);
		Host.Quit();
		Assert.Contains("User prefs saved", Host.TakeLog());
		// The relaunch must read back the saved 778, which is 777 plus the single coin added
		// before quitting.
		Host.Start("Lobby");
		Host.Wait(0.2f);
		Assert.Equal(778, data.coins);
		Assert.Contains("CoinInfo 778", screen);
	}

	[Fact]
	public void ReviewPopupOnTheFourthLaunch()
	{
		// Launches one to three must not show the prompt; only the fourth does.
		for (int launch = 1; launch < 4; launch++)
		{
			Open();
			Assert.DoesNotContain("[Rate It Now]", screen);
			Host.Quit();
		}
		Open();
		Assert.Contains("[Rate It Now] [No, Thanks]", screen);
		Host.Press("No, Thanks");
		Assert.DoesNotContain("[Rate It Now]", screen);
		data.review = true;
		Host.Frame();
		// Clears earlier log output so the next assertion sees only what the press wrote.
		Host.TakeLog();
		Host.Press("Rate It Now");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.fenlalio.pay100xslots", Host.TakeLog());
		Assert.DoesNotContain("[Rate It Now]", screen);
	}

	[Fact]
	public void ExperiencePastTheThresholdRaisesTheLevelAndDoublesIt()
	{
		Open();
		// 999 stays below the 1000 threshold, and the one extra point reaches it, moving to level
		// 2 with the next threshold doubled to 2000.
		data.AddExperience(999);
		Assert.Equal(1, data.level);
		data.AddExperience(1);
		Assert.Contains("ExpInfo 1000 / 2000 | LevelInfo 2", screen);
		Assert.Equal(0, data.expBar.transform.localScale.x);
		data.AddExperience(500);
		// 500 of the 1000 points between 1000 and 2000 is half the level and gives a bar scale of
		// 74.25.
		Assert.Equal(74.25f, data.expBar.transform.localScale.x);
		data.AddExperience(500);
		Assert.Contains("ExpInfo 2000 / 4000 | LevelInfo 3", screen);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}
}
