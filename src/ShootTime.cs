/*
 * Plays a scripted two-phase shot toward target once enabled, then scores it and returns control.
 * Awake records t's local pose and its angle offset from pp, hides t and disables the component,
 * so nothing runs until something enables it. OnEnable aims game.aim at target, moves to f and
 * restarts the timers. Update first moves t onto pp over 1 s, then flies toward target until near
 * it or 1.7 s, calls dankong, and 0.7 s later resets game.time and the status.
 */
using UnityEngine;
using Jalrinor.Cs;

public class ShootTime : MonoBehaviour {
	
	
	public Transform hit,zidan;
	public GameObject[] hits;
	public Transform pp;
	public Vector3 target,speed,t_jiaodu;
	float time,t_time;
	public Transform t,f;
	public Vector3 t_position;
	public GameController game;
	public san s;
	bool get;
	bool zhuan;

	public Vector3 ps,es;
	public bool target_hit;

	void Awake () {
		es=pp.eulerAngles-t.eulerAngles;
		t.gameObject.SetActiveRecursively(false);
		t_jiaodu=t.localEulerAngles;
		t_position=t.localPosition;
		game=GameController.instance;
		enabled=false;
	}
	
	void Start () {
	}
	
	bool sm;
	
	void OnEnable () {
		if(target_hit){
			target=hit.position;
		}
		
		Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(target));
		game.aim.transform.LookAt(game.aim.transform.position + ray.direction);
		
		transform.position=f.position;
		transform.eulerAngles=f.eulerAngles;
		t.parent=transform;
		t.localPosition=t_position;
		t.LookAt(transform.position);
		t.gameObject.SetActiveRecursively(true);
		if(game.smoke!=null){
			game.smoke.gameObject.active=false;
		}
		t.localEulerAngles=t_jiaodu;
		get=false;
		zhuan=false;
		// At this speed the full distance would take 1.5 s; phase one moves at only 1/40 of it.
		speed=(target-transform.position)/1.5f;
		time=0;
		ps=pp.position-t.position;
		sm=true;
		if(s!=null){
			s.ss1();
		}

	}
	
	void Update () {
		if(!zhuan){
			transform.position+=speed*Time.deltaTime/40;

			time+=Time.deltaTime;
			// ps and es are full offsets, so adding them scaled by deltaTime over one second
			// slides t onto pp's pose; the pose is snapped exactly at 1 s.
			t.position+=Time.deltaTime*ps;
			t.eulerAngles+=Time.deltaTime*es;
			if(time>0.7&&sm){
				game.Smoke();
				SingletonScript<AudioManager>.Instance.Shoot();
				sm=false;
			}
			if(time>=1){
				t.position=pp.position;
				t.eulerAngles=pp.eulerAngles;
				time=0;
				zhuan=true;
				if(s!=null){
					s.ss2();
				}
			}
			return;
		}
		time+=Time.deltaTime;
		t_time+=Time.deltaTime;
		transform.position+=speed*Time.deltaTime;
		if(zidan!=null){
			zidan.Rotate(0,0,540*Time.deltaTime,Space.Self);
		}
		// At 1.3 s t is left behind and speed drops to a fifth. From 1.4 s three times that is
		// added again, giving 4/5 of the first speed.
		if(time>=1.3f&&t.parent==transform){
			t.parent=null;
			speed/=5;
		} 
		if(time>=1.4f) {
			transform.position+=speed*Time.deltaTime*3;
		}
		
		if(Vector3.Distance(transform.position,target)<0.5||time>=1.7f) {
			if(!get){
				get=true;
				if(hits==null){
					game.aim.dankong(target,hit.gameObject);
				} else {
					game.task.Shoot(hits.Length);
					// Here hit is the loop's GameObject, which shadows the hit field.
					foreach(GameObject hit in hits) {
						game.aim.dankong(hit.transform.position,hit);
					}
				}
				t_time=0;
			}
		}
		if(get&&t_time>0.7f) {			
			enabled=false;
			t.gameObject.SetActiveRecursively(false);
			transform.position=new Vector3(1000,1000,1000);
			// Setting game.time back to 1 restarts timers that wait while it is 0, such as
			// PluralTarget's.
			game.time=1;
			if(game.end()) {
				game.GameOver();
			} else if(game.game_mode==GameMode.clay_pigeon_shooting && game.Zidan==0) {
				game.Reload();
			} else {
				if(Input.GetMouseButton(0)) {
					game.ChangeStatus(GameStatus.aim);
				} else {
					game.ChangeStatus(GameStatus.aim_up);
				}
			}			
		}		
	}
}
