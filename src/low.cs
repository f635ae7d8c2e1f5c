using UnityEngine;
using Privedex.Constant;
/// <summary>
/// Removes its object on high-end devices, so it only lives on low settings.
/// </summary>
public class low : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(MyEnvironment.GetInstance().getHigh())
		{
			GameObject.Destroy( gameObject );
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
