/*
 * Describes one reel symbol: its sprite, optional animation frames and frame rate, its type and
 * frequency class, and four floats, xTwo to xFive, that the Inspector limits to 0–5, 0–50, 0–250
 * and 0–1000.
 */
using System;
using UnityEngine;

[Serializable]
public class IconInfo
{
	[Serializable]
	public enum IconType
	{
		Normal = 0,
		Bonus = 1,
		Scatter = 2,
		Wild = 3
	}

	[Serializable]
	public enum Frequency
	{
		MostCommon = 0,
		Common = 1,
		LessCommon = 2,
		Rare = 3
	}

	public string Name;

	public Sprite sprite;

	public Sprite[] spriteAnimation;

	public float animatedFramesPerSecond;

	public IconType iconType;

	public Frequency frequency;

	[Range(0.0f, 5.0f)]
	public float xTwo;

	[Range(0.0f, 50.0f)]
	public float xThree;

	[Range(0.0f, 250.0f)]
	public float xFour;

	[Range(0.0f, 1000.0f)]
	public float xFive;
}
