/*
 * Picks a row (top, middle or bottom) for each of five reels.
 */
using System;

[Serializable]
public class LineNumbersInfo
{
	[Serializable]
	public enum slot
	{
		Top = 0,
		Middle = 1,
		Bottom = 2
	}

	public slot firstReel;

	public slot secondReel;

	public slot thirdReel;

	public slot forthReel;

	public slot fifthReel;
}
