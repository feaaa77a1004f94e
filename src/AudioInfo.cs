/*
 * Serializable inspector entry pairing a named audio clip with a volume.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AudioInfo
{
	public string clipName;

	[Range(0f, 1f)]
	public float audioVolume;

	public AudioClip audioClip;
}
