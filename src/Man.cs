/*
 * Keeps one Man; any later one destroys its whole game object.
 */
using UnityEngine;

public class Man : MonoBehaviour {
	public static Man instance;
	void Awake() {
		if (instance == null) {
			instance=this;

		}else{
			Destroy(this.gameObject);
		}
	}
}
