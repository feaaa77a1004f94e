/*
 * Serializable inspector entry binding a button object and sprites to one action.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ButtonInfo
{
	[Serializable]
	public enum FunctionType
	{
		Spin,
		DecreaseLines,
		IncreaseLines,
		DecreaseBet,
		IncreaseBet,
		PayTable,
		MaxBet,
		Settings,
		Lobby,
		Boost,
		CollectBonus
	}

	public GameObject sprite;

	/// <summary>
	/// Hidden in the inspector, unlike the pressed sprite below.
	/// </summary>
	[HideInInspector]
	public Sprite buttonUp;

	public Sprite buttonDown;

	public FunctionType functionType;
}
