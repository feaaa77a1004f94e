using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the start's scenes and host, one at a time (the engine is one
/// world), with fresh prefs.
/// </summary>
public abstract class Game
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "slots-" + Guid.NewGuid() + ".txt");

	protected Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Scenes.Register();
	}

	protected static VegasSlots slots { get { return GameObject.Find("SlotCamera").GetComponent<VegasSlots>(); } }

	protected static UserData data { get { return GameObject.FindWithTag("Player").GetComponent<UserData>(); } }

	protected static string screen { get { return Host.Show(); } }

	/// <summary>Starts in the lobby and opens the machine; the seed fixes the reels.</summary>
	protected static VegasSlots Open(int seed = 1)
	{
		UnityEngine.Random.seed = seed;
		Host.Start("Lobby");
		Host.Wait(0.2f);
		Assert.True(Host.Press("Vegas Slots"));
		Host.Frame();
		return slots;
	}

	/// <summary>Puts these icon IDs on the line's three face slots, no reel blank.</summary>
	protected static void Face(VegasSlots machine, int line, params int[] ids)
	{
		for (int i = 0; i < 3; i++)
		{
			Get<int[]>(machine, "faceIcons")[machine.linesInfo.lineInfo[line].lineNumbers[i]] = ids[i];
			Get<float[]>(machine, "blankReel")[i] = 0;
		}
	}

	/// <summary>Reads a private field of the game's own classes.</summary>
	protected static T Get<T>(object o, string field)
	{
		return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}
}
