using UnityEngine;

public class zhangai : MonoBehaviour {

	public Vector3 speed;
	private GameController game;
	// Use this for initialization
	void Start () {
	
		// game is cached but unused by Update.
		game = GameController.instance;
	}
	
	// Update is called once per frame
	void Update () {

		transform.localRotation= transform.localRotation* Quaternion.Euler(360*speed*Time.deltaTime);
	
	}
}
