/*
 * Holds two ShootTime references, st and st2, for other code to use.
 */
using UnityEngine;

public class ShootTimeInfo : MonoBehaviour {
	
	public ShootTime st,st2;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
