using UnityEngine;

/// <summary>
/// Turns t1 by a lagging angle jd and t2 by the rest of jiaodu.
/// </summary>
public class zhuan : MonoBehaviour {

	public Vector3 jiaodu=new Vector3();
	public Vector3 jd=new Vector3();
	private float tt=0;
	public Transform t1,t2;
	// Use this for initialization
	void Start () {
		jd=Vector3.zero;
		tt=0;
	}
	
	void LateUpdate () {

		// Once x differs by 30 or more, jd eases toward jiaodu over one second.
		if( Mathf.Abs(jiaodu.x-jd.x)>=30)
		{
			tt=1;

		}

		if (tt>0) {

			tt-=Time.deltaTime;
			if(tt<0f)
			{
				tt=0;

			}
			jd = Vector3.Lerp(jd, jiaodu,1-tt);
		}
		// Both add to the current angles every frame, so the rotations build up.
		t2.localEulerAngles+=jiaodu-jd;
		t1.localEulerAngles+=jd;
	}
}
