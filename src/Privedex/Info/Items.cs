/*
 * Of its fields, only have is persisted, under the key plus "have". load leaves have unchanged
 * when nothing is stored, and non-integer text makes int.Parse throw.
 */
using UnityEngine;

namespace Privedex.Info {
	public class Items {
		public string key;
		public string name;
		public int num;
		public float property;
		public int item_coin;
		public string tips;
		public int have;
		public string lock_condition = null;
		
		FileUtils file = FileUtils.getInstance();
		
		public void save() {
			file.WriteFile(key+"have",have);
		}

		public void load() {
			string temp = null;
			temp=file.ReadFile(key+"have");
			if(temp!=null) {
				have=int.Parse(temp);
			}
		}
	}
}
