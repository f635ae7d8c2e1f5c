/*
 * Turns the object to face the same way as the main camera for about 21 frames, then removes the
 * script.
 */
using UnityEngine;

public class guangyun : MonoBehaviour {
	Vector3 tr;
	int count=0;
	void Awake () {
		tr = Camera.mainCamera.transform.eulerAngles;
		transform.eulerAngles = tr;
	}
	
	void Update () {
		count++;
		if(Camera.mainCamera!=null){
			if(tr!=Camera.mainCamera.transform.eulerAngles){
				tr = Camera.mainCamera.transform.eulerAngles;
				transform.eulerAngles = tr;
			}
		}
		// count goes up before this check, so the script is removed during its 21st Update.
		if(count>20){
			Destroy(this);
		}
	}
}
