/*
 * Moves the object back and forth between the start positions of l and r, taking time seconds per
 * leg, and holds still while GameController's time is 0.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	private GameController game;

	public float time;
	public Transform l;
	public Transform r;

	public Vector3 s;
	public Vector3 e;
	public Vector3 speed;

	// Use this for initialization
	private void Start () {
		s = l.position;
		e = r.position;
		speed = (e - s) / time;
		game = GameController.instance;
		if(game == null){
			// Destroy waits for the end of the frame; disabled, this frame's Update does not run.
			enabled = false;
			Destroy(this);
		}
	}

	private void change(ref Vector3 a , ref Vector3 b){
		var c = a;
		a = b;
		b = c;
	}

	// Update is called once per frame
	private void Update () {

		if(game.time == 0f){
			return ;
		}

		float a = Vector3.Distance(transform.position,e);

		transform.position += speed * Time.deltaTime;

		float b = Vector3.Distance(transform.position,e);

		// If a step did not bring the object closer to e, it has passed e, so the two ends swap.
		if(a <= b){
			change(ref s,ref e);
			speed = (e - s) / time;
		}
	}
}
