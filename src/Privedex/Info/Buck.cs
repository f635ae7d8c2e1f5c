/*
 * Only diamond is saved and loaded, stored under the key plus "diamond". load keeps the current
 * value when nothing is stored.
 */
using UnityEngine;

namespace Privedex.Info
{
	public class Buck
	{
		public string key;
		public float cost;
		public string tips;
		public int diamond;
		
		FileUtils file = FileUtils.getInstance();

		public void save()
		{
			file.WriteFile(key + "diamond", diamond);
		}
		
		public void load()
		{
			string temp = null;
			temp = file.ReadFile(key + "diamond");
			if(temp != null)
			{
				diamond = int.Parse(temp);
			}
		}
	}
}
