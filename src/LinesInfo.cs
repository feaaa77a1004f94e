/*
 * Shared payline drawing settings: block texture, box size, number size, shader, line width and
 * the lines themselves.
 */
using System;
using UnityEngine;

[Serializable]
public class LinesInfo
{
	public Texture lineBlock;

	public Vector2 lineBoxSize;

	public float lineNumberSize;

	public Shader lineShader;

	public float lineWidth;

	public LineInfo[] lineInfo;
}
