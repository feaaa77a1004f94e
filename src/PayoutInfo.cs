using System;

/// <summary>
/// Pairs an amount with an ID.
/// </summary>
[Serializable]
public class PayoutInfo
{
	public int amount;

	public int ID;
}
