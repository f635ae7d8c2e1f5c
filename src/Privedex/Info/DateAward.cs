/*
 * Holds a key, a cash amount and tips text in public fields.
 */
using UnityEngine;

namespace Privedex.Info
{
	public class DateAward
	{
		public string key;
		public int cash;
		public string tips;
		
		FileUtils file = FileUtils.getInstance();
		
		public void save()
		{
		}
		
		public void load()
		{
			string temp;
		}
	}
}
