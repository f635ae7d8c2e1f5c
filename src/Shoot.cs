using UnityEngine;

public class Shoot : MonoBehaviour {
public UILabel text;
	GameController game;
	dispear d;
	// Use this for initialization
	void Start () {
		game=GameController.instance;
		d=text.GetComponent<dispear>();
		game.task.onshoot+=shoot;
	
	}
	/// <summary>
	/// Clones the popup label and anchors it at the aim position. The name "popup_clone" marks the
	/// clone so that dispear destroys it when its fade ends.
	/// </summary>
	void shoot(int num){
		text.text="+"+num;
		GameObject g=Instantiate(d.gameObject) as GameObject;
		g.transform.parent=transform;
		g.GetComponent<UIAnchor>().relativeOffset=game.aim.ddd.zhuan();
		g.GetComponent<dispear>().enabled=true;
		g.name="popup_clone";
		return;
	}
	void OnDisable(){
		
	}
	/// <summary>
	/// Unsubscribes from onshoot so that a destroyed object is never called back.
	/// </summary>
	void OnDestroy(){
		game.task.onshoot-=shoot;
	}
}
