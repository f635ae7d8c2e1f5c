/*
 * Moves its object at speed units per second, scaled by frame time.
 */
using UnityEngine;

public class RandomMove : MonoBehaviour {
	
	public Vector3 speed;
	
	Vector3 position;
	
	void Start () {
		position = transform.position;
	}
	
	void random(){
		
	}
	
	void Update () {
		transform.position+=speed*Time.deltaTime;
	}
}
