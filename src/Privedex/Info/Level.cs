/*
 * have, star and complete are persisted under the key plus each field's name, and load leaves any
 * of them unchanged when nothing is stored. task_a, task_b and task_c are parallel arrays read by
 * Task.complete at indices 0 to 2, giving task type, target and ring threshold.
 */
using UnityEngine;

namespace Privedex.Info{
	public class Level {
		public string key;
		public int num;
		public int bonus;
		public int scene;
		public int have;
		public int[] task_a;
		public int[] task_b;
		public int[] task_c;
		public int star;
		
		public int complete;
		
		FileUtils file = FileUtils.getInstance();
		
		public void save() {
			file.WriteFile(key+"have",have);
			file.WriteFile(key+"star",star);
			file.WriteFile(key+"complete",complete);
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
		}
	}
}
