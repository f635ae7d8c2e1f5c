using UnityEngine;

/// <summary>
/// Follows the Man 8 units above it for 21 frames, then removes itself.
/// </summary>
public class Snow : MonoBehaviour {
	
	public Man man;
	
	int count;
	
	// Use this for initialization
	void Start () {
		man=Man.instance;
		count=0;
	}
	
	// Update is called once per frame
	void Update () {
		count++;
		if(man==null){
			Destroy(this);
		}else{
			transform.position=man.transform.position+Vector3.up*8;
		}
		if(count>20){
			Destroy(this);
		}
	}
}
