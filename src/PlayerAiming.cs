/*
 * Turns touch and mouse input into aiming and firing, driven each frame by game.game_status.
 * Update runs OnHandleEvent and then advances time, the seconds since the last shot. time gates
 * firing against shijian and feeds ddd's recoil call. Start derives shijian, area and pianyi from
 * item properties looked up in MyEnvironment. A shot in the aim state spends ammo and then
 * resolves hits by game mode: it either scores directly through dankong and the Task, or hands the
 * hits to game.ShootTimeGO, and ShootTime calls dankong back later. Bullet marks made by dankong
 * stay in danheng until reset destroys them.
 */
using UnityEngine;
using System.Collections.Generic;
using Privedex.Constant;
using Jalrinor.Cs;

public class PlayerAiming : MonoBehaviour {
	public GameController game;
	
	private Vector3 touchInitPos;
	
	public GameObject bullet;
	
	public DrawStar ddd;
	
	/// <summary>
	/// Seconds since the last shot. Firing sets it to 0 and kai sets it to shijian; Update advances
	/// it after input has been handled.
	/// </summary>
	private float time;
	
	public GameObject body, yanjing;
	
	/// <summary>
	/// Start overwrites area, shijian and pianyi, so inspector values are lost. area is the
	/// sphere-cast radius for bonus and clay-pigeon shots, shijian is the seconds required between
	/// shots, and pianyi is passed to ddd.set and to the camera shake.
	/// </summary>
	public float area;
	public float shijian;
	public float pianyi;
	private MyEnvironment environment;
	AudioManager audio;
	public Transform qiang;
	
	/// <summary>
	/// Bullet-mark objects created by dankong on high quality; reset destroys them and empties the
	/// list.
	/// </summary>
	private List<GameObject> danheng=new List<GameObject>();
	public void Body(bool t){
		if(body!=null){
			body.SetActiveRecursively(t);
		}
		if(yanjing!=null){
			yanjing.SetActiveRecursively(t);
		}
	}
	
	/// <summary>
	/// True only during the window of shijian seconds after a shot, when the recoil call runs;
	/// firing itself needs this to be false.
	/// </summary>
	public bool CanShoot(){
		return time<shijian;
	}
	
	/// <summary>
	/// Pushes time to shijian, which ends the cooldown at once: CanShoot turns false and the next
	/// shot is allowed.
	/// </summary>
	public void kai(){
		time=shijian;
	}
	
	/// <summary>
	/// The list is cleared straight after destroying its objects, so a later reset does not destroy
	/// them again.
	/// </summary>
	public void reset() {
		if(danheng.Count==0){
			return;
		}		
		foreach(GameObject a in danheng) {
			Destroy(a);
		}
		danheng.Clear();
	}
	
	/// <summary>
	/// The baseline comes from Input.mousePosition, while UpdateAimVelocity reads touch 0, so the
	/// first delta assumes both report the same screen point.
	/// </summary>
	void RecordTouchStartPosition() {
		touchInitPos = Input.mousePosition;
	}
	
	/// <summary>
	/// Sends ddd the movement since the previous call and then moves the baseline, so each call
	/// passes one frame's delta: baseline (100,200) with touch at (130,190) sends (30,-10). No
	/// movement sends nothing. Needs an active touch for GetTouch(0).
	/// </summary>
	void UpdateAimVelocity() {
		Vector3 currentTouchPosition =Input.GetTouch(0).position;
		if(touchInitPos == currentTouchPosition) {
			return;
		}
		ddd.changePosition(new Vector2(
			currentTouchPosition.x - touchInitPos.x,
			currentTouchPosition.y - touchInitPos.y
		));
		touchInitPos = currentTouchPosition;
	}	
	
	// Use this for initialization
	void Start () {
		game=GameController.instance;
		
		
		reset();
		
		environment=MyEnvironment.GetInstance();
		// Each of the first two terms scales (6 - property)/6, so with both looked-up properties
		// at 6 those terms vanish and shijian is 0.1 s.
		shijian=0.05f*((6-environment.getItem(2,environment.Item[1]+1).property)/6)+0.3f*((6-environment.getItem(1,environment.Item[0]+1).property)/6)+0.1f;
		// With both properties at 1, area is 0.3; with both at 6, it is 1.0 + 0.3 + 1.25 = 2.55.
		area=(environment.getItem(3,environment.Item[2]+1).property-1f)*0.2f+0.3f+(environment.getItem(1,environment.Item[0]+1).property-1f)*0.25f;
		// Same shape as shijian with weights 0.2 and 0.6; properties at 6 give 0.1.
		pianyi=0.2f*((6-environment.getItem(2,environment.Item[1]+1).property)/6)+0.6f*((6-environment.getItem(1,environment.Item[0]+1).property)/6)+0.1f;
		
		audio=SingletonScript<AudioManager>.Instance;
	}
	
	// Update is called once per frame
	void Update () {  		
		OnHandleEvent();
		
		time+=Time.deltaTime;		
	}
	
	/// <summary>
	/// Maps the distance from the hit point to the target's transform position onto rings, with
	/// inclusive upper bounds: 0.03 gives 10, 0.05 gives 9, 0.5 gives 3, and anything above 0.55
	/// gives 1.
	/// </summary>
	int getPoint(float p){
		if(p<=0.03){
			return 10;
		}else if(p<=0.07){
			return 9;
		}else if(p<=0.14){
			return 8;
		}else if(p<=0.21){
			return 7;
		}else if(p<=0.28){
			return 6;
		}else if(p<=0.35){
			return 5;
		}else if(p<=0.43){
			return 4;
		}else if(p<=0.5){
			return 3;
		}else if(p<=0.55){
			return 2;
		}
		return 1;
	}
	
	public void kaishi(){
		ddd.stratAiming();
		RecordTouchStartPosition();
		game.ChangeStatus(GameStatus.begin_aim);
	}

	public void OnHandleEvent()
	{
		// wait_reload, reload and fly ignore input entirely.
		switch(game.game_status)
		{
			case GameStatus.guide:
				// Adding the camera ray's direction to the player's own position gives LookAt a
				// point one unit ahead, so the player faces through ddd.draw_position.
				Ray ray1 = Camera.main.ScreenPointToRay(ddd.draw_position);
				Vector3 ppp1 = transform.position + ray1.direction;
  				transform.LookAt(ppp1);
				break;
			case GameStatus.wait_reload:
			
				break;
			case GameStatus.reload:
			
				break;
			case GameStatus.fly:
			
				break;
			
			case GameStatus.idle:
				if(Input.GetMouseButtonDown(0)){
					if(game.clickUI(Input.GetTouch(0).position))
						return;
					kaishi();
				}
				break;
			
			case GameStatus.wait:
				// In wait, aim_up and aim, new players see tips1 while not dragging and tips2
				// while dragging.
				if(game.freshman){
					game.ui.tips1.SetActiveRecursively(true);
					game.ui.tips2.SetActiveRecursively(false);
				}
				if (Input.GetMouseButtonDown(0)) {
					// A press on UI returns before the facing update below, so that frame skips
					// it.
					if(game.clickUI(Input.GetTouch(0).position))
						return;
					RecordTouchStartPosition();
					game.ChangeStatus(GameStatus.aim);
				}
				Ray ray = Camera.main.ScreenPointToRay(ddd.draw_position);
				Vector3 ppp = transform.position + ray.direction;
  				transform.LookAt(ppp);
				break;
			
			case GameStatus.aim_up:
				// During the cooldown ddd keeps getting the elapsed and total time, even after the
				// drag is released.
				if(CanShoot()){
					ddd.houzuoli(time,shijian);
				}
				if(game.freshman){
					game.ui.tips1.SetActiveRecursively(true);
					game.ui.tips2.SetActiveRecursively(false);
				}
				if (Input.GetMouseButtonDown(0)) {
					if(game.clickUI(Input.GetTouch(0).position))
						return;
					RecordTouchStartPosition();
					game.ChangeStatus(GameStatus.aim);
				}
				Ray ray2 = Camera.main.ScreenPointToRay(ddd.draw_position);
				Vector3 ppp2 = transform.position + ray2.direction;
  				transform.LookAt(ppp2);
				break;
			
			// Only takes the baseline and sends drag deltas; unlike aim, it does not turn the
			// player.
			case GameStatus.begin_aim:
				if(Input.GetMouseButtonDown(0)) {
					ddd.stratAiming();
					RecordTouchStartPosition();
				}
				if(Input.GetMouseButton(0)) {
					UpdateAimVelocity();
				}
				break;	
			
			
			case GameStatus.aim:
				if(game.freshman&&game.ui!=null){
					game.ui.tips2.SetActiveRecursively(true);
					game.ui.tips1.SetActiveRecursively(false);
				}
				if(CanShoot()){
					ddd.houzuoli(time,shijian);
				}
				
				// Releasing returns before this frame's facing and delta updates.
				if(Input.GetMouseButtonUp(0)) {
					game.ChangeStatus(GameStatus.aim_up);
					return;
				}
				Ray ray3 = Camera.main.ScreenPointToRay(ddd.draw_position);
				Vector3 ppp3 = transform.position + ray3.direction;
  				transform.LookAt(ppp3);
				
				UpdateAimVelocity();
				
				// A second button press fires while the first keeps aiming. The checks run in
				// order (cooldown, UI hit by touch 1, ammo), and any failure returns before ammo
				// or time changes.
				if (Input.GetMouseButtonDown(1)) {
					if(time<shijian)
						return;
					if(game.clickUI(Input.GetTouch(1).position))
						return;
					
					if(game.Zidan <= 0) {
						return;
					}
					
					if(environment.Vibrate)
						Handheld.Vibrate();
					
					game.Zidan--;
					game.Smoke();
					
					time = 0;
					ddd.set(pianyi);
					
					ddd.GetComponent<cameraShake>().Shake(pianyi);
					// Magic shots skip all per-mode hit handling.
					if(game.magic) {
						game.MagicBulletShoot();
						return;
					}
					if(game.game_mode==GameMode.bonus){
						// Sphere cast of radius area over 200 units on the target layer, so
						// several targets can be hit at once. The values each qiqiu returns are
						// summed into one Task shot; a miss records no Task shot in this mode.
						RaycastHit[] hits=Physics.SphereCastAll(ray3,this.area ,200,1 << LayerMask.NameToLayer("target"));
						if(hits==null||hits.Length==0){
							audio.Shoot();
							return;
						}
						audio.Shoot();
						int point=0;
						foreach(RaycastHit h in hits) {
							point+=h.collider.transform.parent.GetComponent<qiqiu>().shoot();							
						}
						game.task.Shoot(point);
					}
					
					if(game.game_mode==GameMode.plural_target) {
						// A thin ray rather than the sphere cast, collecting every target-layer
						// collider along 200 units; each hit counts as one in Task.
						RaycastHit[] hits=Physics.RaycastAll(ray3,200,1 << LayerMask.NameToLayer("target"));
						if(hits==null||hits.Length==0){
							game.task.Shoot(0);
							audio.Shoot();
							return;
						}
						
						// When both hold, the hits go to ShootTimeGO and are scored later by
						// ShootTime through dankong, so nothing is scored here.
						if(environment.getHigh()&&game.lastShoot(hits)){
							game.ShootTimeGO(hits);
							return;
						}
						game.task.Shoot(hits.Length);
						audio.Shoot();
						foreach(RaycastHit h in hits) {
							h.collider.transform.parent.GetComponent<PluralTarget>().shoot();
						}
						
					}
					if(game.game_mode==GameMode.clay_pigeon_shooting) {
						RaycastHit[] hits=Physics.SphereCastAll(ray3,this.area ,200,1 << LayerMask.NameToLayer("target"));
						if(hits==null||hits.Length==0){
							game.task.Shoot(0);
							audio.Shoot();
							return;
						}
						if(game.lastShoot(hits)&&environment.getHigh()){
							// Two passes: the first counts hits whose feidie is not luodi to size
							// the array, the second fills it, so ShootTimeGO only receives those.
							int a=0,j=0;
							foreach(RaycastHit h in hits) {
								if(!h.collider.gameObject.GetComponent<feidie>().luodi){
									a++;
								}
							}
							RaycastHit[] high=new RaycastHit[a];
							foreach(RaycastHit h in hits) {
								if(!h.collider.gameObject.GetComponent<feidie>().luodi){
									high[j++]=h;
								}
							}
							game.ShootTimeGO(high);
							return;
						}
						audio.Shoot();
						int i=0;
						// Only feidie that are not luodi explode and count. If every hit was
						// luodi, Task records a shot of 0, a miss.
						foreach(RaycastHit h in hits) {
							if(!h.collider.GetComponent<feidie>().luodi){
								h.collider.GetComponent<feidie>().baozha();
								game.hit_target(1);
								i++;
							}
						}
						game.task.Shoot(i);
					}
					if(game.game_mode==GameMode.single_target){
						RaycastHit h;
						// Unmasked ray. A hit counts only when the point lies under 0.6 from the
						// hit object's transform position; otherwise it scores as a miss.
						if(Physics.Raycast(ray3,out h,200)&&Vector3.Distance(h.point,h.transform.position)<0.6) {
							// lastShoot() is evaluated first; a shot within 0.02 of the position
							// also starts the sequence.
							if(environment.getHigh()&&(game.lastShoot()||Vector3.Distance(h.point,h.transform.position)<0.02)){
								game.ShootTimeGO(h);
								return;
							}
							audio.Shoot();
							dankong(h.point,h.collider.gameObject);
							// Running out of ammo ends the game after this shot; the ShootTimeGO
							// path returns before this check.
							if(game.Zidan==0){
								game.GameOver();
							}
						} else {
							game.task.Shoot(0);
							audio.Shoot();
							if(game.Zidan==0){
								game.GameOver();
							}
						}
					}
				}
				break;		
		}
	}
	
	/// <summary>
	/// Scores and marks a confirmed hit at pp on xx for the current mode; called from here and by
	/// ShootTime when its sequence lands. Only single_target records a Task shot here, while
	/// ShootTime records hits.Length itself before calling for several hits.
	/// </summary>
	public void dankong(Vector3 pp, GameObject xx) {
		if(game.game_mode==GameMode.single_target) {
			float length=Vector3.Distance(pp,xx.transform.position);
			// Both calls use the same distance, so game and Task get the same ring value.
			game.hit_target(getPoint(length));
			game.task.Shoot(getPoint(length));
			if(environment.getHigh()){
				// The mark is parented to the target so it moves with it, turned 180 degrees about
				// local y, and kept in danheng for reset.
				GameObject a = Instantiate(bullet) as GameObject;
				a.transform.parent =xx.transform;
				a.transform.position = pp;
				a.transform.localEulerAngles = new Vector3(0, 180, 0);
				danheng.Add(a);
			}
			audio.Metal();
		}
		if(game.game_mode==GameMode.plural_target) {
			if(environment.getHigh()){
				GameObject a = Instantiate(bullet) as GameObject;
				a.transform.parent =xx.transform;
				a.transform.position = pp;
				a.transform.localEulerAngles = new Vector3(0, 180, 0);
				danheng.Add(a);
			}
			xx.transform.parent.GetComponent<PluralTarget>().shoot();
		}
		
		if(game.game_mode==GameMode.clay_pigeon_shooting) {
			game.hit_target(1);
			xx.GetComponent<feidie>().baozha();
		}
	}
}
