/*
 * have, star, complete and level are persisted under the key plus each field's name, and load
 * skips any that has nothing stored. name, num, star_request and cost_coin are not written by
 * save.
 */
using UnityEngine;

namespace Privedex.Info {
	public class Scene {
		public string key;
		public string name;
		public int num;
		public int have;
		public int star;//获得的星星数
		public int star_request; //需要的星星数
		public int cost_coin; //花费的金币
		
		public int complete;
		public int level;
		
		FileUtils file = FileUtils.getInstance();
		
		public void save() {
			file.WriteFile(key+"have",have);
			file.WriteFile(key+"star",star);
			file.WriteFile(key+"complete",complete);
			file.WriteFile(key+"level",level);
		}

		public void load() {
			string temp = null;
			temp=file.ReadFile(key+"have");
			if(temp!=null) {
				have=int.Parse(temp);
			}
			temp=file.ReadFile(key+"star");
			if(temp!=null) {
				star=int.Parse(temp);
			}
			temp=file.ReadFile(key+"complete");
			if(temp!=null) {
				complete=int.Parse(temp);
			}
			temp=file.ReadFile(key+"level");
			if(temp!=null) {
				level=int.Parse(temp);
			}
		}
	}
}
