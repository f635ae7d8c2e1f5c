using UnityEngine;

public class shui : MonoBehaviour {
	private float f=0;
	public float t =1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		f+=t*Time.deltaTime;
		// Uses the fractional part of f so the offset loops from 0.3 to 1 and jumps back.
		renderer.material.mainTextureOffset=new Vector2( 0,Mathf.Lerp(0.3f,1f,f-Mathf.Floor(f)));
	
	}
}
