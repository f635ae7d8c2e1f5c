/*
 * Hands an exception to Unity's error log through the static E.
 */
using System;

namespace Dev
{
	public class Log
	{
		public static void E(Exception e)
		{
			UnityEngine.Debug.LogError(e);
		}
	}
}
