/*
 * Keeps active only the child indicator point whose num equals the chosen index. The choice is
 * reapplied on enable, and show(int) stores a new index before applying it.
 */
using UnityEngine;

public class NGUIDragPointPage : MonoBehaviour {
	//只显示与当前选择对应的指示点
	private int choose ;

	public NGUIDragPoint[] points;
	void Awake () {
		points = GetComponentsInChildren<NGUIDragPoint>();
	}

	void OnEnable () {
		show ();
	}

	public void show(){
		foreach (NGUIDragPoint p in points) {
			p.show (p.num == choose);
		}
	}
	
	public void show(int a){
		choose = a ;
		foreach (NGUIDragPoint p in points) {
			p.show (p.num == choose);
		}
	}
}
