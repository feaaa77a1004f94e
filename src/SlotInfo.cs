using System;
using UnityEngine;

/// <summary>
/// One symbol instance on a reel, with its animation and hit flags.
/// </summary>
[Serializable]
public class SlotInfo
{
	public int ID;

	public GameObject sprite;

	public Vector2 size;

	public bool canAnimate;

	public bool animating;

	public bool collided;
}
