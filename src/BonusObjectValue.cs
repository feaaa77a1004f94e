using System;
using UnityEngine;

/// <summary>
/// The amount a pick-bonus chest holds, and whether OnGUI shows it.
/// </summary>
[Serializable]
public class BonusObjectValue : MonoBehaviour
{
	public float Value;

	public bool displayValue;
}
