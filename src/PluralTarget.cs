/*
 * Runs one pop-up target. show or show1 places it on the ground under range, lying flat and facing
 * the player's yaw. Update then swings it upright over 0.5 s, holds it for hold_time, and lays it
 * down over another 0.5 s before removing it. A hit through shoot sets get, so Update flips it
 * away instead, and removal follows 0.125 s later. Removal destroys guide targets and hands the
 * others to jiqi.Reduce.
 */
using UnityEngine;
using Jalrinor.Cs;
using System.Collections;

public class PluralTarget : MonoBehaviour {
	
	public Transform range;
	public GameObject ba;
	public float x;
	public float z;
	float time;
	float hold_time;
	
	public Yidongbaji jiqi;
	
	GameController game;
	
	bool get;
	
	float y;
	
	Vector3 dp;
	
	public bool guide;
	
	/// <summary>
	/// Starts 20 units above the local spot and drops to 0.1 above the first Default-layer surface
	/// within 100 units; with no surface below, it stays at 20.
	/// </summary>
	public void show(float x,float z,float hold_time) {
		transform.parent = range;
		this.hold_time=hold_time;
		transform.localPosition = new Vector3(x, 20, z);
		RaycastHit hit;		
		if(Physics.Raycast(transform.position,Vector3.down,out hit,100,1 <<LayerMask. NameToLayer("Default"))) {
			transform.position=new Vector3(transform.position.x,hit.point.y+0.1f,transform.position.z);
		}
		game=GameController.instance;
		y=game.player_position.eulerAngles.y;
		transform.eulerAngles = new Vector3(90, y, 0);		
		time = 0;
		get=false;
		dp=Vector3.zero;
		guide=false;
	}
	
	/// <summary>
	/// Starts at 0.1, raycasts against every layer with no distance limit, and sets guide so that
	/// removal destroys it.
	/// </summary>
	public void show1(float x,float z,float hold_time) {
		transform.parent = range;
		this.hold_time=hold_time;
		transform.localPosition = new Vector3(x, 0.1f, z);
		RaycastHit hit;		
		if(Physics.Raycast(transform.position,Vector3.down,out hit)) {
			transform.position=new Vector3(transform.position.x,hit.point.y+0.1f,transform.position.z);
		}		
		game=GameController.instance;
		y=game.player_position.eulerAngles.y;
		transform.eulerAngles = new Vector3(90, y, 0);		
		time = 0;
		get=false;
		dp=Vector3.zero;
		guide=true;
	}
	
	/// <summary>
	/// In guide status every hit schedules removal again and awards nothing; otherwise only the
	/// first hit counts, adding one to hit_target.
	/// </summary>
	public void shoot(){
		SingletonScript<AudioManager>.Instance.Metal();
		if(game.game_status==GameStatus.guide){
			StartCoroutine(WaitAndRemove(0.125f));
			get=true;
			dp=(transform.position-game.player_position.position).normalized*50;
			return;
		} 
		if(get){
			return;
		}
		dp=(transform.position-game.player_position.position).normalized*50;
		game.hit_target (1);
		get=true;
		StartCoroutine(WaitAndRemove(0.125f));
	}
	
	void Update () {
		if(get){
			if(transform.eulerAngles.x<100){
				transform.eulerAngles+=new Vector3(90*Time.deltaTime*8,0,0);
			}
			return;
		}
		// The timer stays frozen while game.time is 0.
		if(game.time==0){
			return;
		}
		time += Time.deltaTime;
		// Example with hold_time 2: x goes from 90 to 0 by 0.5 s (45 at 0.25 s), stays 0 until 2.5
		// s, returns to 90 by 3 s, and removal happens then.
		if (time < 0.5f) {
			transform.eulerAngles = new Vector3(90 * (0.5f - time)*2,y, 0);
		} else if (time <= hold_time+0.5f) {
			transform.eulerAngles = new Vector3(0, y, 0);
		} else if (time > hold_time+0.5f) {
			transform.eulerAngles = new Vector3(90 * (time - hold_time - 0.5f)*2, y, 0);
			if (time >= hold_time+1) {
				if(guide){
					Destroy(gameObject);
				}else{
					jiqi.Reduce(this);
				}
			}
			return;
		}
	}
	
	private IEnumerator WaitAndRemove(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if(guide){
			Destroy(gameObject);
		}else{
			jiqi.Reduce(this);
		}
	}
	
	
}
