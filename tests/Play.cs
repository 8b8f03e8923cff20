using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one player for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's player on a profile file and drives it as the host does.</summary>
public static class Play
{
	/// <summary>A fresh player at the login screen; a new empty profile file unless one is given.</summary>
	public static string Start(string prefs = null)
	{
		if (prefs == null)
		{
			prefs = Path.GetTempFileName();
		}
		Scenes.Start(prefs);
		Steps(6);
		return prefs;
	}

	public static void Steps(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Step(Program.FRAME);
		}
	}

	/// <summary>Host commands, one a line, as typed.</summary>
	public static void Run(params string[] commands)
	{
		foreach (string c in commands)
		{
			Program.Run(c);
		}
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Find<SpriteText>(name).Text;
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}
}
