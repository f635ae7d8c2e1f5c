/*
 * Shakes the camera's position and rotation by a random amount that shrinks each frame, then puts
 * the camera back where it was and turns itself off.
 */
using UnityEngine;
public class cameraShake : MonoBehaviour {
	Vector3 originPosition;
	Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;
	
	void Update () {
		if (shake_intensity > 0){
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			transform.rotation = new Quaternion(originRotation.x + Random.Range(-shake_intensity,shake_intensity)*.0003f, originRotation.y + Random.Range(-shake_intensity,shake_intensity)*.0003f, originRotation.z, originRotation.w);
			shake_intensity -= shake_decay;
		}else{
			transform.position = originPosition;
			transform.rotation = originRotation;
			enabled = false;
		}
		}
		public void Shake(float t) {
		originPosition = transform.position;
		originRotation = transform.rotation;
		// The strength shrinks by 0.003 each frame: Shake(1) gives 0.03, which lasts 10 frames.
		shake_intensity = .03f*t;
		shake_decay = 0.003f;
		enabled = true;
	}
}
