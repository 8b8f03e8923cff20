/*
 * Thin wrappers that pass error and warning messages straight to Unity's Debug log.
 */
using UnityEngine;

public class XDebug
{
	public static void LogError(object message)
	{
		Debug.LogError(message);
	}

	public static void LogWarning(object message)
	{
		Debug.LogWarning(message);
	}
}
