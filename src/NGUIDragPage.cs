/*
 * Start and Update contain no code, so this component does nothing.
 */
using UnityEngine;

public class NGUIDragPage : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}
}
