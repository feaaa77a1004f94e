/*
 * Configures one payline: its reel rows, number-box position, parent object and colour, plus
 * fields hidden from the Inspector for anchor points, line numbers, win value, winner flag and
 * winning icon IDs.
 */
using System;
using UnityEngine;

[Serializable]
public class LineInfo
{
	public LineNumbersInfo LineNumbers;

	public Vector3 lineBoxPosition;

	public GameObject lineParent;

	public Color thisColor;

	[HideInInspector]
	public float winningValue;

	[HideInInspector]
	public bool winner;

	[HideInInspector]
	public Vector3[] anchorPositions;

	[HideInInspector]
	public int[] lineNumbers;

	[HideInInspector]
	public int winningIconID;

	[HideInInspector]
	public int[] winningIconIDs;
}
