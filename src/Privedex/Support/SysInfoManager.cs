using UnityEngine;

namespace Privedex.Support
{
	public class SysInfoManager
	{
		/// <summary>
		/// A device with at least two cores and 1 GB of memory runs the high setting.
		/// </summary>
		public static bool SysLevelHigh
		{
			get
			{
				return SystemInfo.processorCount >= 2 && SystemInfo.systemMemorySize >= 1024;
			}
		}
	}
}
