using UnityEngine;

/// <summary>
/// Flies straight toward target while tumbling.
/// </summary>
public class suipian : MonoBehaviour {

	public Transform target;
	private Vector3 speed;
	private Vector3 dd;
	void OnEnable()
	{
		// Direction is fixed at enable time at 7 units per second; each axis spins up to 180
		// degrees per second.
		speed=(target.position-transform.position ).normalized*7;
		dd=new Vector3(Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f));
	}
	void Update () {
		transform.position+=speed*Time.deltaTime;
		transform.rotation*=Quaternion.Euler(360*dd*Time.deltaTime);
	}
}
