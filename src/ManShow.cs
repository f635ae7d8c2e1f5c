/*
 * Shows a character with the gun, bullet and glasses picked in en.Item and loops it through timed
 * animations. OnEnable instantiates and parents the three prefabs, and OnDisable destroys them.
 * Update counts time down and at zero steps idle → juqiang → huandan → fangqiang → idle, setting
 * time to the next clip's length plus a short pause.
 */
using UnityEngine;
using Privedex.Constant;

public class ManShow : MonoBehaviour {

	private status now;
	public Animation gun;
	public GameObject yaa;
	public Transform qiang;
	public Transform yanjing;
	private float time;
	private MyEnvironment en;
	private void Awake() {
		en = MyEnvironment.GetInstance ();
	}

	private void OnEnable() {
		// Item entries start at 0 while resource names start at 1, so Item[0] == 0 loads "Gun/1".
		GameObject prefab = Instantiate(Resources.Load("Gun/"+(en.Item[0]+1))) as GameObject;
		gun = prefab.animation;
		prefab.transform.parent = qiang;
		prefab.transform.localPosition = prefab.transform.localEulerAngles = Vector3.zero;
		now = status.idle;
		animation.Stop ();
		gun.Stop ();
		animation.Play ("daiji");
		gun.Play ("idle");
		time = Random.Range (5f, 10f);
		prefab = Instantiate(Resources.Load("Bullet/"+(en.Item[2]+1))) as GameObject;
		prefab.transform.parent = gun.GetComponent<GunInfo>().zidan;
		prefab.transform.localPosition = prefab.transform.localEulerAngles = Vector3.zero;
		yaa = Instantiate(Resources.Load("Glasses/"+(en.Item[1]+1))) as GameObject;
		yaa.transform.parent = yanjing;
		yaa.transform.localPosition = yaa.transform.localEulerAngles = Vector3.zero;
	}

	private void OnDisable() {
		if(gun != null){
			// The bullet was parented under the gun, so destroying the gun removes it too.
			Destroy(gun.gameObject);
			Destroy(yaa);
		}
	}

	private void Update () {
		time -= Time.deltaTime;
		if(time <= 0){
			switch(now){
			case status.idle:
				now = status.juqiang;
				time = animation.GetClip("juqiang").length + Random.Range(0.2f,0.5f);
				animation.CrossFade("juqiang");
				break;
			case status.juqiang:
				now = status.huandan;
				// huandan plays at speed 1.5, so its wait is the clip length divided by 1.5: a 3 s
				// clip waits 2 s plus 0.2–0.5 s.
				time = animation.GetClip("huandan").length/1.5f + Random.Range(0.2f,0.5f);
				animation["huandan"].speed = 1.5f;
				gun["huanzidan"].speed = 1.5f;
				animation.CrossFade("huandan");
				gun.CrossFade("huanzidan");
				break;
			case status.huandan:
				now = status.fangqiang;
				gun.CrossFade("idle");
				time = animation.GetClip("fangqiang").length + 0.1f;
				animation.CrossFade("fangqiang");
				break;
			case status.fangqiang:
				now = status.idle;
				time = Random.Range(3f,7f);
				animation.CrossFade("daiji");
				break;
			}
		}
	}
}
