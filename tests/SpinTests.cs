using UnityEngine;
using Xunit;

public class SpinTests : Game
{
	[Fact]
	public void SpinTakesLinesTimesBetThenStopsAndCreditsTheWin()
	{
		var machine = Open();
		Assert.Contains("TotalBet 5", screen);
		Host.Tap("Spin");
		Host.Wait(0.5f);
		Assert.True(machine.spinning);
		Assert.Equal(495, data.coins);
		Assert.Equal(5, data.experience);
		Host.Wait(2);
		Assert.False(machine.spinning);
		float win = 0;
		foreach (var line in machine.linesInfo.lineInfo)
			win += line.winningValue;
		Assert.Equal(495 + win, data.coins);
		Assert.Contains("CoinInfo " + (495 + win), screen);
	}
}
