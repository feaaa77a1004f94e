using System;
using UnityEngine;

/// <summary>
/// Per-reel state; targetPosition is set at runtime, not in the inspector.
/// </summary>
[Serializable]
public class ReelInfo
{
	public GameObject reel;

	public SlotInfo[] slotOrder;

	public bool spinning;

	[HideInInspector]
	public float targetPosition;
}
