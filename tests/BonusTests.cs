/*
 * Drives the machine's bonus features through taps and waits and reads coins, scene and screen
 * text: the double-up card game and its interstitial count, chest picks, rotating external bonus
 * games, the timed free bonus and free spins. The seed given to Open makes each spin's outcome
 * repeatable.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests : Game
{
	[Fact]
	public void WinArmsTheDoubleUpAndTheCardGameCreditsItsCoins()
	{
		Open(2);
		Host.Tap("Spin");
		Host.Wait(2.5f);
		// Seed 2 wins on the first spin: 500 starting coins minus the 5-coin default bet plus the
		// win gives 503, then the card game takes 8 and its return with 20 gives 515.
		Assert.Equal(503, data.coins);
		Assert.Matches("PayTable double up( lit)? @", screen);
		Host.Tap("PayTable");
		Assert.Equal("Blackjack", Host.scene);
		Assert.Equal(495, data.coins);
		Scenes.Back(20);
		Assert.Equal("VegasSlots", Host.scene);
		Assert.Equal(515, data.coins);
		Host.Tap("PayTable");
		// With the double-up used, the same button opens the leaderboard instead.
		Assert.Equal("LeaderBoardSampleScene", Host.scene);
	}

	[Fact]
	public void EveryTenthReturnFromTheCardGameShowsAnInterstitial()
	{
		Open();
		for (int i = 1; i <= 10; i++)
		{
			// The flag is set each round so PayTable enters the card game; clearing the log first
			// leaves only the return's lines to check.
			data.winDoubleBet = true;
			Host.Tap("PayTable");
			Host.TakeLog();
			Scenes.Back(0);
			Assert.Equal(i == 10, Host.TakeLog().Contains("Ads: interstitial ad shown"));
		}
		Assert.Equal(0, data.interstitialCounter);
	}

	[Fact]
	public void ThreeBonusSymbolsStartTheChestPicksWorthTheShuffledAmountsTimesBet()
	{
		var machine = Open(28);
		data.bonusGame = 0;
		// Bonus game 0 is the chest game, and Bet + makes the bet 2, so each chest holds a
		// shuffled winning amount times 2.
		Host.Tap("Bet +");
		Host.Tap("Spin");
		Host.Wait(2.5f);
		Assert.True(data.inBonusGame);
		Host.Tap("Chest 1");
		Assert.Contains("PicksLeft 3", screen);
		// A tap before the bonus camera is up opens nothing and spends no pick.
		Assert.DoesNotContain("open chest", screen);
		Host.Wait(4);
		Assert.Contains("camera Bonus Camera", screen);
		Assert.DoesNotContain("camera SlotCamera", screen);
		Assert.Contains("PicksLeft 3", screen);
		var values = machine.bonusInfo.bonusItemInfo.Select(i => i.@object.GetComponent<BonusObjectValue>().Value).ToArray();
		Assert.Equal(machine.bonusInfo.winningAmounts.Select(a => a * 2).OrderBy(v => v), values.OrderBy(v => v));
		float coins = data.coins;
		foreach (var chest in new[] { "Chest 1", "Chest 5", "Chest 9" })
			Host.Tap(chest);
		Assert.Contains("open chest", screen);
		Assert.Equal(coins, data.coins);
		Host.Wait(3.5f);
		Assert.False(data.inBonusGame);
		// Chests 1, 5 and 9 are items 0, 4 and 8; their values are credited only after the chests
		// finish opening.
		Assert.Equal(coins + values[0] + values[4] + values[8], data.coins);
		Assert.Contains("camera SlotCamera", screen);
	}

	[Fact]
	public void BonusGamesRotateAndExternalOnesCreditTheirScoreOnReturn()
	{
		var machine = Open();
		data.bonusGame = 1;
		machine.tempBonusState = 3;
		// No spin is paid here, so the wheel's 40 takes 500 to 540; from 5 the counter wraps back
		// to 1.
		machine.CallBonus();
		Assert.Equal(2, data.bonusGame);
		Host.Wait(4.1f);
		Assert.Equal("WheelOfFortune", Host.scene);
		Scenes.Back(40);
		Assert.Equal(540, data.coins);
		Assert.False(data.inBonusGame);
		Assert.Contains("CoinInfo", screen);
		data.bonusGame = 5;
		slots.SetNextBonus();
		Assert.Equal(1, data.bonusGame);
	}

	[Fact]
	public void FreeBonusAfterThreeHoursShowsTheButtonThatStartsThreePicks()
	{
		File.WriteAllText(prefs, "LastFreeBonus:string=" + DateTime.Now.AddHours(-3.1).ToBinary() + "\n");
		Open();
		Assert.DoesNotContain("CollectBonus", screen);
		Host.Wait(0.5f);
		string shown = "";
		// The button blinks, so twelve frames are collected to see both its plain and lit states.
		for (int i = 0; i < 12; i++, Host.Frame())
			shown += screen;
		Assert.Contains("CollectBonus @", shown);
		Assert.Contains("CollectBonus lit @", shown);
		data.bonusGame = 0;
		Host.Tap("CollectBonus");
		Assert.True(data.inBonusGame);
		Assert.Contains("PicksLeft 3", screen);
		Assert.DoesNotContain("CollectBonus", screen);
		Assert.True((DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LastFreeBonus")))).TotalSeconds < 60);
	}

	[Fact]
	public void FreeBonusDueInTheLobbyShowsWhenTheMachineOpens()
	{
		File.WriteAllText(prefs, "LastFreeBonus:string=" + DateTime.Now.AddHours(-3.1).ToBinary() + "\n");
		Host.Start("Lobby");
		Host.Wait(1);
		Assert.DoesNotContain(Host.TakeLog(), line => line.Contains("Exception"));
		Host.Press("Vegas Slots");
		Host.Frame();
		Assert.Contains("CollectBonus @", screen);
	}

	[Fact]
	public void FreeSpinsAreCountedShownAndRunByThemselvesAtNoCost()
	{
		var machine = Open(3);
		Host.Tap("Spin");
		// Set mid-spin, three scatters grant free spins that start by themselves without taking
		// coins.
		machine.tempScatter = 3;
		Host.Wait(2.5f);
		Assert.Contains("ScatterCount 3", screen);
		Assert.Contains("free spins", screen);
		float coins = data.coins;
		Host.Wait(1.2f);
		Assert.True(machine.spinning);
		Assert.Equal(coins, data.coins);
		Assert.Contains("ScatterCount 2", screen);
		Host.Wait(12);
		Assert.Equal(0, data.scattersLeft);
		Assert.DoesNotContain("free spins", screen);
	}
}
