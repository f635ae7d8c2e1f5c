/*
 * Copies the position and rotation of hand every frame.
 */
using UnityEngine;

public class follow : MonoBehaviour {
	public Transform hand;
	void Start () {
	
	}
	
	void Update () {
		transform.position = hand.position;
		transform.rotation = hand.rotation;
	}
}
