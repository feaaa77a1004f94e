/*
 * Serializable group of the bonus display's objects, text, camera, per-item entries, winning
 * amounts and fade sprites.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusInfo
{
	public GameObject bonusText;

	public GameObject bonusBackground;

	public GameObject bonusInfoParent;

	public TextMesh bonusAmountText;

	public Camera bonusCamera;

	public BonusItemInfo[] bonusItemInfo;

	public float[] winningAmounts;

	public SpriteRenderer[] fadeObjects;
}
