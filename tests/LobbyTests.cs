/*
 * Checks the lobby: the profile appears after a short delay, machines page and open unless locked
 * by level, and going back from the machine keeps the same profile and its 500 coins.
 */
using UnityEngine;
using Xunit;

public class LobbyTests : Game
{
	[Fact]
	public void LobbyListsMachinesLocksByLevelPagesAndOpensTheUnlockedOne()
	{
		Host.Start("Lobby");
		Host.Frame();
		// The profile is absent on the first frame and present after 0.1 s.
		Assert.Null(GameObject.Find("UserData(Clone)"));
		Host.Wait(0.1f);
		Assert.NotNull(GameObject.Find("UserData(Clone)"));
		Assert.Contains("gui: [Vegas Slots] [Lucky Sevens] [ComingSoon Logo] [<] [>] 'image lock'", screen);
		Host.Press("Lucky Sevens");
		Assert.Equal("Lobby", Host.scene);
		Assert.Contains("'Level 3'", screen);
		for (int i = 0; i < 5; i++)
			Host.Press(">");
		Assert.DoesNotContain("[Vegas Slots]", screen);
		for (int i = 0; i < 4; i++)
			Host.Press("<");
		Assert.Contains("[Vegas Slots]", screen);
		Host.Press("Vegas Slots");
		Assert.Equal("VegasSlots", Host.scene);
	}

	[Fact]
	public void LobbyButtonGoesBackWithTheSameProfile()
	{
		Open();
		var profile = data;
		Host.Tap("Lobby");
		Host.Wait(0.2f);
		Assert.Equal("Lobby", Host.scene);
		Assert.Same(profile, data);
		Assert.Equal(500, data.coins);
		Assert.Contains("CoinInfo 500", screen);
	}
}
