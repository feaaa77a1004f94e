/*
 * Serializable class whose only member is a private Proba field.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Prob
{
	private Proba dl;
}
