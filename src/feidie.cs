/*
 * Flies one clay disc and handles how it ends. fei launches it from level data at the current
 * shooting position, and fei2 makes a random guide launch. Update freezes and resumes it with
 * game.time and treats reaching the ground as a bounce. baozha breaks it into its fragments, a
 * ground hit schedules a later removal, and WaitAndRemove passes a level disc to f.Reduce or
 * destroys a guide disc.
 */
using UnityEngine;
using System.Collections;

public class feidie : MonoBehaviour {
	public Vector3 velocity;
	public bool luodi;
	GameController game;
	suipian[] fragments;
	public zhangai z;
	bool st;
	public Feidieji f;
	public float jjj;
	bool guide;
	public GameObject smoke;
	void Start () {
		game = GameController.instance;
	}
	public void si(){

	}
	public void fei(feidie_d d){
		luodi = false;
		game = GameController.instance;
		// Positions are numbered from 1. The angle is the negated yaw of the shooting position, in
		// radians.
		jjj = -game.bg.clay_pigeon_shoot_positions[game.l.position-1].eulerAngles.y*Mathf.Deg2Rad;

		// Turns the level's x/z velocity about the vertical axis: at a yaw of 90°, cos is 0 and
		// sin is -1, so x becomes d.z and z becomes -d.x.
		velocity.x = d.x*Mathf.Cos(jjj) - d.z*Mathf.Sin(jjj);//x*cos - y*sin
		velocity.y = d.y;
		velocity.z =  d.x*Mathf.Sin(jjj) + d.z*Mathf.Cos(jjj);//x*sin + y*cos
		rigidbody.velocity = velocity;
		rigidbody.angularVelocity = Vector3.zero;
		fragments = GetComponentsInChildren<suipian>();
		st = false;
		transform.eulerAngles = new Vector3(Random.Range(0f,90f),Random.Range(0f,90f),0);
		guide = false;
	}
	public void fei2(int left){
		luodi = false;
		game = GameController.instance;
		velocity.x = UnityEngine.Random.Range(8f,12f)*left;
		velocity.y = UnityEngine.Random.Range(4.5f,6.5f);
		velocity.z = UnityEngine.Random.Range(7f,10f);
		rigidbody.velocity = velocity;
		rigidbody.angularVelocity = Vector3.zero;
		fragments = GetComponentsInChildren<suipian>();
		st = false;
		transform.eulerAngles = new Vector3(Random.Range(0f,90f),Random.Range(0f,90f),0);
		guide = true;
		game.show_target = transform;
	}
	void Update () {
		if(luodi){
			return;
		}
		// Saves the velocity once when game.time is 0. While stopped, the velocity is zeroed every
		// frame so gravity does not build up, and goon restores it when game.time is 1.
		if(st==false&&game.time==0){
			stop();
		}
		if(st){
			if(game.time==1){
				goon();
			}else{
				rigidbody.velocity = Vector3.zero;
			}
		}
		// Landing is found by height as well as by collision: a disc falling at or below zero is
		// raised to 0.1 and bounced.
		if(transform.position.y<=0){
			if(rigidbody.velocity.y<=0){
				transform.position = new Vector3(transform.position.x,0.1f,transform.position.z);
				OnCollisionEnter();
			}
		}
	}
	public void stop(){
		st = true;
		velocity = rigidbody.velocity;
		rigidbody.velocity = Vector3.zero;
	}
	public void goon(){
		st = false;
		rigidbody.velocity = velocity;
	}
	IEnumerator WaitAndRemove(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if(!guide){
			f.Reduce(this);
		}else{
			Destroy(gameObject);
		}
	}
	public void baozha(){
		GetComponentInChildren<TrailRenderer>().enabled = false;

		luodi = true;
		z.enabled = false;
		rigidbody.freezeRotation = true;
		foreach(suipian s2 in fragments){
			s2.enabled = true;
		}
		Jalrinor.Cs.SingletonScript<AudioManager>.Instance.Clay();
		// A broken disc is removed after 0.3 s, sooner than the 1.5 s after a ground hit.
		StartCoroutine(WaitAndRemove(0.3f));
		if(smoke!=null){
			GameObject smoke1 = Instantiate(smoke) as GameObject;
			smoke1.transform.position = transform.position;
		}
	}
	void OnCollisionEnter () {
		// Only the first hit schedules the removal, but every hit gives a new random upward bounce
		// and spin.
		if(!luodi){
			StartCoroutine(WaitAndRemove(1.5f));
			luodi = true;
		}
		rigidbody.velocity = new Vector3(rigidbody.velocity.x,UnityEngine.Random.Range(1f,3f),rigidbody.velocity.z);
		rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(50f,100f),UnityEngine.Random.Range(50f,100f),UnityEngine.Random.Range(50f,100f));
	}
}
