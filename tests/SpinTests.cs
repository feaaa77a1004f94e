/*
 * Tests spins of a slot machine opened through the inherited harness. A spin takes lines times bet
 * from coins and adds the same amount to experience, and stopping credits the win. Face sets the
 * icons of one payline by index, and CalculatePayout then fills each line's winningValue. The
 * tests also cover big-win effects, blinking lines, animation flags on icons, bonus-game entry and
 * the paytable ladder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpinTests : Game
{
	[Fact]
	public void SpinTakesLinesTimesBetThenStopsAndCreditsTheWin()
	{
		var machine = Open(2);
		// Starting from 500 coins, a total bet of 5 leaves 495 coins and 5 experience once the
		// spin starts.
		Assert.Contains("TotalBet 5", screen);
		Host.Tap("Spin");
		Host.Wait(0.5f);
		Assert.True(machine.spinning);
		Assert.Equal(495, data.coins);
		Assert.Contains("ExpInfo 5 / 1000", screen);
		Host.Wait(2);
		Assert.False(machine.spinning);
		float win = machine.linesInfo.lineInfo.Sum(l => l.winningValue);
		Assert.Equal(8, win);
		// The win is added to the data at once (495 + 8 = 503), while the CoinInfo text only shows
		// it a second later.
		Assert.Equal(503, data.coins);
		Assert.Contains("TotalWin 8", screen);
		Host.Wait(1);
		Assert.Contains("CoinInfo 503", screen);
		Assert.Contains(" lit @", screen);
	}

	[Fact]
	public void BigWinShowsItsEffectsAndTheWinningLinesBlink()
	{
		var machine = Open(31);
		Host.Tap("Spin");
		Host.Wait(1.6f);
		Assert.False(machine.spinning);
		Assert.Equal(606, machine.linesInfo.lineInfo.Sum(l => l.winningValue));
		Assert.Contains("big win", screen);
		Assert.True(machine.coinShower.enableEmission);
		string shown = "";
		// Samples 45 frames: the pattern needs the line shown, then hidden, then shown again,
		// which shows that it blinks rather than staying lit.
		for (int i = 0; i < 45; i++)
		{
			Host.Frame();
			shown += screen.Contains("lines: Line 1") ? "1" : "0";
		}
		Assert.Matches("1+0+1+", shown);
	}

	[Fact]
	public void WinningIconsAnimateOnTheLinesRowOfEachReel()
	{
		foreach (var order in new[] { PayoutOrder.fromLeft, PayoutOrder.fromRight })
		{
			var machine = Open();
			machine.payoutOrder = order;
			Face(machine, 0, 5, 5, 4);
			Face(machine, 1, 4, 1, 5);
			Face(machine, 2, 4, 5, 1);
			Face(machine, 3, 1, 1, 1);
			machine.CalculatePayout();
			Assert.Equal(new float[] { 0, 0, 0, 10, 0 }, machine.linesInfo.lineInfo.Select(l => l.winningValue));
			// Stopping reel 2, the last of the three checked, sets the animation flags.
			machine.StopReel(2);
			for (int r = 0; r < 3; r++)
			{
				var slots = machine.reelInfo[r].slotOrder;
				Assert.Equal(new[] { slots.Length - 1 - r }, Enumerable.Range(0, slots.Length).Where(s => slots[s].canAnimate));
			}
		}
	}

	[Fact]
	public void ThreeBonusSymbolsOnAnyPlayedLineStartTheNextBonusGame()
	{
		var machine = Open();
		Face(machine, 0, 1, 5, 4);
		Face(machine, 2, 5, 4, 1);
		Face(machine, 1, 8, 8, 8);
		machine.CalculatePayout();
		Assert.Equal(3, machine.tempBonusState);
		machine.StopReel(2);
		// Stopping the last reel records the next bonus game (5) and sets inBonusGame, and about
		// four seconds later the bonus scene loads.
		Assert.Equal(5, data.bonusGame);
		Assert.True(data.inBonusGame);
		Host.Wait(4.1f);
		Assert.Equal("HorseRaceGame", Host.scene);
	}

	[Fact]
	public void LinesPayByTheLadder()
	{
		var machine = Open();
		machine.testPayout(2);
		machine.CalculatePayout();
		Assert.Equal(20, machine.linesInfo.lineInfo[2].winningValue);
		Face(machine, 2, 4, 5, 7);
		machine.CalculatePayout();
		Assert.Equal(2000, machine.linesInfo.lineInfo[2].winningValue);
		Face(machine, 2, 0, 3, 5);
		machine.CalculatePayout();
		Assert.Equal(2, machine.linesInfo.lineInfo[2].winningValue);
		Face(machine, 2, 0, 0, 5);
		Host.Tap("Bet +");
		data.SetDoubleWinPayout();
		machine.CalculatePayout();
		// The expected 16 is written as 4 * 2 * 2: a base of 4 for these icons, times the two
		// factors applied by raising the bet and by setting the double-win payout.
		Assert.Equal(4 * 2 * 2, machine.linesInfo.lineInfo[2].winningValue);
	}
}
