/*
 * Start and Update contain no code, so this component does nothing.
 */
using UnityEngine;

public class NotShow : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
