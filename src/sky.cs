using UnityEngine;

public class sky : MonoBehaviour {
	public float t =1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls horizontally at 0.003 units per second per unit of t, without wrapping.
		renderer.material. mainTextureOffset+= new Vector2(t*0.003f*Time.deltaTime,0);
	
	}
}
