/*
 * One lobby entry: its icon, the scene to load, the required level and a hidden lock flag.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfo
{
	public Texture Icon;

	public string sceneName;

	public int levelToUnlock;

	[HideInInspector]
	public bool Locked;
}
