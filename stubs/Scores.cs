// Stand-ins for the score classes of the mini-game scenes this game hands over to (Blackjack,
// LeaderBoardSampleScene, WheelOfFortune, memorygame_c#, demoDice, HorseRaceGame). Those games are
// not in this project: only the members the slot machine calls, holding the coins handed over.
public class Score
{
	public static float coins;
}

public class BetScore
{
	public static float coins;

	public static bool isBetGame;
}

public class WheelScore
{
	public static float coins;
}

public class MemoryScore
{
	public static float coins;
}
