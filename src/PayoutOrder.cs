using System;

/// <summary>
/// Which end of the reels a line's winning icons are counted from.
/// </summary>
[Serializable]
public enum PayoutOrder
{
	fromLeft,
	fromRight
}
