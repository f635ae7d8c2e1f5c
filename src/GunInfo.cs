using UnityEngine;

/// <summary>
/// Marks the gun prefab's muzzle (dian) and bullet mount point (zidan).
/// </summary>
public class GunInfo : MonoBehaviour {
	public Transform dian;
	public Transform zidan;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
