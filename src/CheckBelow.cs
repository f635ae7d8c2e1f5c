/*
 * Each frame, after Update, pushes the object back up so its y is never below 2.
 */
using UnityEngine;

public class CheckBelow : MonoBehaviour {

	void LateUpdate () {
		if (transform.position.y < 2) {
			transform.position = new Vector3(transform.position.x, 2, transform.position.z);
		}
	}
}
