/*
 * Serializable pairing of a scene object with an opacity value hidden from the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusItemInfo
{
	public GameObject @object;

	[HideInInspector]
	public float valueOpacity;
}
