/*
 * Checks the bet controls through the screen text: lines and bet amounts wrap, MaxBet plays the
 * top bet, Escape closes popups one per press before quitting, and CreateLine builds a hidden
 * line.
 */
using UnityEngine;
using Xunit;

public class ControlsTests : Game
{
	[Fact]
	public void LinesWrapWithinOneToFiveAndAreDrawn()
	{
		Open();
		Host.Tap("Lines -");
		Assert.Contains("LineCount 4 | BetAmount 1 | TotalBet 4", screen);
		Assert.Contains("lines: Line 1, Line 2, Line 3, Line 4\n", screen);
		Host.Tap("Lines +");
		Host.Tap("Lines +");
		Assert.Contains("LineCount 1 | BetAmount 1 | TotalBet 1", screen);
		Assert.Contains("lines: Line 1\n", screen);
		Host.Tap("Lines -");
		Assert.Contains("LineCount 5", screen);
	}

	[Fact]
	public void BetWrapsWithinTheBetAmounts()
	{
		Open();
		// Bet amounts run 1 to 3: + wraps 3 to 1 and - wraps 1 to 3, with total = lines × bet.
		Host.Tap("Bet +");
		Assert.Contains("LineCount 5 | BetAmount 2 | TotalBet 10", screen);
		Host.Tap("Bet +");
		Host.Tap("Bet +");
		Assert.Contains("BetAmount 1 | TotalBet 5", screen);
		Host.Tap("Bet -");
		Assert.Contains("BetAmount 3 | TotalBet 15", screen);
	}

	[Fact]
	public void MaxBetPlaysAllLinesAtTheTopBet()
	{
		var machine = Open();
		Host.Tap("Lines -");
		Host.Tap("MaxBet");
		Host.Wait(0.5f);
		Assert.True(machine.spinning);
		// The top bet is 3 over 5 lines: 500 − 15 = 485.
		Assert.Equal(485, data.coins);
		Assert.Contains("LineCount 5 | BetAmount 3 | TotalBet 15", screen);
	}

	[Fact]
	public void MaxBetAboveThreeHasABetAmountForEachStep()
	{
		var build = Host.scenes["VegasSlots"];
		// maxBet is raised after the scene builds, before Open presses into it; 500 − 5 × 5 = 475.
		Host.scenes["VegasSlots"] = () => { build(); slots.maxBet = 5; };
		Open();
		Host.Tap("MaxBet");
		Host.Wait(0.5f);
		Assert.Equal(475, data.coins);
		Assert.Contains("LineCount 5 | BetAmount 5 | TotalBet 25", screen);
	}

	[Fact]
	public void EscapeClosesPopupsInOrderThenQuits()
	{
		var machine = Open();
		data.coins = 4;
		Host.Tap("Spin");
		Host.Tap("Boost");
		machine.doubleWin = true;
		data.review = true;
		Host.Frame();
		// Each Escape closes the next popup in this order; with none left it quits and saves
		// prefs.
		foreach (var button in new[] { "[Watch Now!]", "[Rate It Now]", "[Double Payout]", "[Get Coins!]" })
		{
			Assert.Contains(button, screen);
			Host.Escape();
			Assert.DoesNotContain(button, screen);
		}
		Assert.True(Host.running);
		Host.Escape();
		Assert.False(Host.running);
		Assert.Contains("User prefs saved", Host.TakeLog());
	}

	[Fact]
	public void CreateLineBuildsAnInactiveLineWithASegmentPerReel()
	{
		var machine = Open();
		machine.CreateLine();
		Host.Frame();
		var line = GameObject.Find("LineManager").transform.GetChild(0);
		Assert.Equal("NewLine", line.gameObject.name);
		Assert.False(line.gameObject.activeSelf);
		Assert.NotNull(line.GetComponent<LineRenderer>());
		Assert.Equal(3, line.childCount);
		Assert.NotNull(line.GetChild(2).GetComponent<LineRenderer>());
		Assert.Equal("Segment 2", line.GetChild(2).gameObject.name);
	}
}
