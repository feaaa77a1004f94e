/*
 * Opens the machine and checks each coin or payout offer: both Boost choices and the tenth-spin
 * double-win offer play a video ad and grant their timed effect, and the out-of-money popup adds
 * 500 coins.
 */
using UnityEngine;
using Xunit;

public class BoostTests : Game
{
	[Fact]
	public void DoublePayoutBoostShowsAnAdAndDoublesWinsForFiveMinutes()
	{
		Open();
		Host.Tap("Boost");
		Assert.Contains("[Double Payout] [More bonus]", screen);
		Host.TakeLog();
		Host.Press("Double Payout");
		Assert.Contains("Ads: video ad shown", Host.TakeLog());
		Assert.DoesNotContain("[Double Payout]", screen);
		Assert.True(data.doubleWinPayout);
		Assert.Contains("x2 payout", screen);
		// 299 and then 300.5 seconds bracket the five-minute end of double payout.
		Host.Wait(299);
		Assert.True(data.doubleWinPayout);
		Host.Wait(1.5f);
		Assert.False(data.doubleWinPayout);
		Assert.DoesNotContain("x2 payout", screen);
	}

	[Fact]
	public void MoreBonusMakesTheBonusIconMostCommonForTwoMinutesThenRestoresIt()
	{
		var machine = Open();
		Host.Tap("Boost");
		Host.TakeLog();
		Host.Press("More bonus");
		Assert.Contains("Ads: video ad shown", Host.TakeLog());
		Assert.Equal(IconInfo.Frequency.MostCommon, machine.iconInfo[8].frequency);
		Host.Wait(0.5f);
		Assert.Contains("BonusTimer 01:59", screen);
		Host.Tap("Boost");
		Host.Press("More bonus");
		// A second press while the boost runs keeps LessCommon as the frequency to restore, not
		// MostCommon.
		Assert.Equal((int)IconInfo.Frequency.LessCommon, data.tempBonusFrequency);
		// At 60.5 s the timer reads 00:59; past 120 s icon 8 is back to LessCommon.
		Host.Wait(60);
		Assert.Contains("BonusTimer 00:59", screen);
		Host.Wait(61);
		Assert.Equal(IconInfo.Frequency.LessCommon, machine.iconInfo[8].frequency);
		Assert.DoesNotContain("BonusTimer", screen);
	}

	[Fact]
	public void TenthSpinShowsTheDoubleWinOfferInsteadOfSpinning()
	{
		var machine = Open(2);
		for (int spin = 1; spin < 10; spin++)
		{
			Host.Tap("Spin");
			Host.Wait(2.5f);
		}
		float coins = data.coins;
		// The tenth tap opens the offer instead of spinning and takes no coins.
		Host.Tap("Spin");
		Assert.False(machine.spinning);
		Assert.Equal(coins, data.coins);
		Assert.Contains("[Watch Now!] [Not Now] [Don't Offer Again]", screen);
		Host.TakeLog();
		Host.Press("Watch Now!");
		Assert.Contains("Ads: video ad shown", Host.TakeLog());
		Assert.True(data.doubleWinPayout);
		foreach (var button in new[] { "Not Now", "Don't Offer Again" })
		{
			machine.doubleWin = true;
			Host.Frame();
			Host.Press(button);
			Assert.DoesNotContain("[Watch Now!]", screen);
		}
		Assert.False(data.doubleWinEnabled);
	}

	[Fact]
	public void OutOfMoneyPopupGivesFiveHundredCoinsAndAnAd()
	{
		Open();
		data.coins = 4;
		// Four coins are below the 5-coin default bet, so the spin is refused and the popup shows;
		// 4 + 500 = 504.
		Host.Tap("Spin");
		Host.Wait(0.5f);
		Assert.Equal(4, data.coins);
		Host.TakeLog();
		Host.Press("Get Coins!");
		Assert.Contains("Ads: video ad shown", Host.TakeLog());
		Assert.Equal(504, data.coins);
		Assert.Contains("CoinInfo 504", screen);
		Assert.DoesNotContain("[Get Coins!]", screen);
	}
}
