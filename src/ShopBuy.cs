/*
 * Shows a "+num" popup each time the environment raises onbuyCash, subscribing in Awake and
 * unsubscribing in OnDestroy. In high mode the label is cloned as popup_clone, which dispear
 * destroys after its fade; otherwise the label itself is reused and the icon sprite is set.
 */
using UnityEngine;
using Privedex.Constant;
public class ShopBuy : MonoBehaviour {
public UILabel text;
public UISprite icon;
	MyEnvironment environment;
	// Use this for initialization
	void Awake () {
		environment=MyEnvironment.GetInstance();
		environment.onbuyCash+=buyCash;
	
	}
	void buyCash(int num){
		if(environment.getHigh()){
			GameObject g=Instantiate(text.gameObject) as GameObject;
			g.transform.parent=transform;
			g.transform.localScale=new Vector3(1,1,1);
			g.GetComponent<UILabel>().text="+"+num;
			g.GetComponent<dispear>().enabled=true;
			g.name="popup_clone";
		}else{
			icon.spriteName="qian01";
			text.text="+"+num;
			text.GetComponent<dispear>().enabled=true;
		}
	}
	void OnDisable(){
	}
	void OnDestroy(){
		environment.onbuyCash-=buyCash;
	}
}
