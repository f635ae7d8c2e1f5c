/*
 * Pairs a key with a text string in two public fields.
 */
using UnityEngine;

namespace Privedex.Info
{
	public class Tips
	{
		public string key;
		public string text;
		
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
