/*
 * Only coin is persisted, under the key plus "coin". load keeps the current value when nothing is
 * stored, and non-integer text makes int.Parse throw.
 */
using UnityEngine;

namespace Privedex.Info
{
	public class Coin
	{
		public string key;
		public string dollar;
		public string tips;
		public int coin;
		
		FileUtils file = FileUtils.getInstance();

		public void save()
		{
			file.WriteFile(key + "coin", coin);
		}

		public void load()
		{
			string temp = null;
			temp = file.ReadFile(key + "coin");
			if(temp != null)
			{
				coin = int.Parse(temp);
			}
		}
	}
}
