/*
 * Pairs a text mesh with a FunctionType that selects one of four displayed figures.
 */
using System;
using UnityEngine;

[Serializable]
public class DisplayInfo
{
	[Serializable]
	public enum FunctionType
	{
		LineCount = 0,
		BetAmount = 1,
		TotalBet = 2,
		TotalWin = 3
	}

	public TextMesh textObject;

	public FunctionType functionType;
}
