/*
 * Runs one shooting level. Awake loads the gun, the scene and the level prefab chosen by the
 * environment's settings, sets the game mode from the level's type, and places the player and the
 * targets. From then on, play moves through GameStatus values, mostly through ChangeStatus.
 * ChangeStatus starts player and gun animations, and their WaitAndPlaying coroutines call finish
 * to pick the next status. Shots are handed to a ShootTime component through the ShootTimeGO
 * overloads. GameOver switches to pulldown, whose finish step pays stars and cash, and refresh
 * puts the same state back for a replay.
 */
using UnityEngine;
using System.Collections;
using Privedex.Scenes;
using Privedex.Constant;
using Jalrinor.Cs;
using Privedex.Info;
public class GameController : MonoBehaviour
{
	public bool freshman;
	public ParticleSystem smoke;
	public float time;
	private SceneManager sceneManager;
	public GameStatus game_status;
	public GameStatus next_status;
	public Transform player_position;
	public SceneProperty bg;
	/// <summary>
	/// Awake sets this to the first controller; any later one removes itself as a component.
	/// </summary>
	public static GameController instance;
	public GameObject gun;
	public GameObject player;
	public GameObject target;
	public PlayerAiming aim;
	private bool changeS;
	public CameraController cm;
	public Camera uiCamera,checkCamera;
	public Feidieji paobaji;
	public Yidongbaji yidongbaji;
	public PlayingButton ui;
	public ShootTime st, st2;
	/// <summary>
	/// Change this through Zidan, so the UI count and the clay pigeon reload check run.
	/// </summary>
	private int zidan;
	public Transform range;
	private int score;
	public bool magic;
	public int num;
	/// <summary>
	/// Lets GameOver enter pulldown only once per round; refresh clears it.
	/// </summary>
	private bool over;
	private MyEnvironment environment;
	public Level_Info l;
	public GameMode game_mode;
	public Level level;
	public Task task;
	private AudioManager audio;
	public int[] qiqiu = new int[3];
	public BonusBaji bbj;
	public Vector3 origin;
	public Transform show_target;
	public int money;

	/// <summary>
	/// Plays only on the high setting, where Awake hid the smoke and parented it to the gun's dian
	/// transform.
	/// </summary>
	public void Smoke ()
	{
		if (!environment.getHigh()) {
			return;
		}
		smoke.gameObject.active = true;
		smoke.Play(true);
	}

	/// <summary>
	/// Decides whether the round is over, per mode. Clay pigeon asks paobaji. Plural target ends
	/// when yidongbaji reports an end or the bullets run out. Other modes end only when zidan
	/// reaches 0, and bonus starts with 999.
	/// </summary>
	public  bool end ()
	{
		if (game_mode == GameMode.clay_pigeon_shooting) {
			return paobaji.end();
		}
		if (game_mode == GameMode.plural_target) {
			return yidongbaji.end() || zidan == 0;
		}
		return zidan == 0;
	}

	/// <summary>
	/// A time scale of 0 also stalls the WaitForSeconds coroutines below until GoOn sets it back to
	/// 1.
	/// </summary>
	public void pause ()
	{
		Time.timeScale = 0;
	}

	public void GoOn ()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Zidan's setter starts this after the last clay pigeon bullet; Reload is skipped if a shot is
	/// still in flight when the wait ends.
	/// </summary>
	private IEnumerator WaitAndReload (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		if (game_status != GameStatus.fly) {
			Reload ();
		}
	}

	/// <summary>
	/// At the end of the current frame, restores the aim rotation that Awake stored in origin.
	/// </summary>
	private IEnumerator WaitAndResetAim ()
	{
		yield return new WaitForEndOfFrame ();
		aim.transform.eulerAngles = origin;
	}

	/// <summary>
	/// Plays the clip once and holds its last pose, then calls finish t seconds before the clip
	/// ends at its speed; length 3, speed 1.5 and t 0.6 give a wait of 3/1.5-0.6 = 1.4 s.
	/// </summary>
	private IEnumerator WaitAndPlaying (AnimationState a, float t)
	{
		a.wrapMode = WrapMode.ClampForever;
		player.animation.Stop ();
		player.animation.Play (a.name);
		yield return new WaitForSeconds (a.length / a.speed - t);
		finish ();
	}

	/// <summary>
	/// Runs when the animation for the current status is done. After reload, and in the default
	/// branch (for example after begin_aim), the next status is aim or wait, depending on whether
	/// the left button is held. After pulldown, the round is settled.
	/// </summary>
	private void finish ()
	{
		aim.kai ();
		switch (game_status) {
		case GameStatus.reload:
			if (environment.getHigh() && game_mode != GameMode.bonus) {
				ui.daoju.SetActiveRecursively (!magic);
				ui.daoju_use.SetActiveRecursively (magic);
			}
			aim.ddd.stratAiming ();
			if (Input.GetMouseButton (0)) {
				ChangeStatus (GameStatus.aim);
			} else {
				ChangeStatus (GameStatus.wait);
			}
			break;
		case GameStatus.pulldown:
			ChangeStatus (GameStatus.idle);
			// A tutorial run always ends in succeed and marks the guidance as finished, with no
			// rewards.
			if (freshman == true) {
				FlurryLogger.Instance.Tutorial_Complete (1);
				ui.Change (GameUistatus.succeed);
				ui.tips1.SetActiveRecursively (false);
				ui.tips2.SetActiveRecursively (false);
				environment.NoviceguidanceFinish();
			} else {
				// environment.ads counts finished rounds; ads are shown when the count before the
				// increment is odd, so every other round.
				int shown=environment.ads;
				environment.ads=shown+1;
				if(shown%2==1){
						testAndroid.showAds();
				}
				if (game_mode == GameMode.bonus) {
					// The first clear of a bonus level gives 3 stars and full Money, and advances
					// the scene's level counter. A replay pays a fifth, so a score of 250 pays 50.
					if (level.complete == 0) {
						level.star += 3;
						environment.Star += 3;
						environment.getScene (environment.Scene).star += 3;
						level.complete = 1;
						level.save ();
						environment.unlock ();
						money = Money ();
						FlurryLogger.Instance.Level_Complete_First (environment.nLevel);
						environment.getScene (environment.Scene).level++;
						environment.getScene (environment.Scene).save ();
					} else {
						money = Money () / 5;
					}
					environment.Cash += money;
					FlurryLogger.Instance.Coins_Out ("game", money);
					ui.Change (GameUistatus.succeed);
				} else {
					int s = 0;
					// Task 0 decides pass or fail. Stars are the number of tasks 0 to 2 completed,
					// and only the rise above level.star is added, so 3 tasks on a 2-star level
					// add 1.
					if (task.complete (0)) {
						money = Money ();
						for (int i = 0; i < 3; i++) {
							if (task.complete (i) == true) {
								s++;
							}
						}
						if (s > level.star) {
							s = s - level.star;
							level.star = level.star + s;
							environment.Star += s;
							environment.getScene (environment.Scene).star += s;
							environment.unlockScene();
							level.save ();
						
							environment.getScene (environment.Scene).save ();
						}
					
						// While environment.rate is false, environment.Rate is called and the rate
						// screen replaces succeed.
						if(environment.rate){
						    ui.Change (GameUistatus.succeed);
						}else{
						    environment.Rate();
							ui.Change (GameUistatus.rate);
						}
						// First-completion bookkeeping runs once per level, guarded by
						// level.complete.
						if (level.complete == 0) {
							level.complete = 1;
							environment.getScene (environment.Scene).level++;
							environment.getScene (environment.Scene).save ();
							FlurryLogger.Instance.Level_Complete_First (environment.nLevel);
							level.save ();
							environment.Level_record = environment.nLevel;
							environment.unlock ();
						}
					} else {
						// A failed round still pays a fifth of Money, rounded down by integer
						// division, so 37 pays 7.
						money = Money () / 5;
						ui.Change (GameUistatus.failed);	
						FlurryLogger.Instance.Level_Play_Failed (environment.nLevel);
					}
					environment.Cash += money;
					FlurryLogger.Instance.Coins_Out ("game", money);
				}
			}
			break;
		default:
			// While the UI is in its guide state, the status is set directly, without ChangeStatus
			// side effects. Either way, the current mode's spawner is enabled.
			if (environment.getHigh() && game_mode != GameMode.bonus&&!freshman) {
				ui.daoju.SetActiveRecursively (!magic);
				ui.daoju_use.SetActiveRecursively (magic);
			}
			if (ui == null || ui.now == GameUistatus.guide) {
				game_status = GameStatus.guide;
				cm.ChangeCameraPosition ();
			} else {
				if (Input.GetMouseButton (0)) {
					ChangeStatus (GameStatus.aim);
				} else {
					ChangeStatus (GameStatus.wait);
				}
			}
			// Turns DrawStar back on after pulldown turned it off.
			cm.GetComponent<DrawStar> (). enabled = true;
			aim.Body (false);
			if (game_mode == GameMode.clay_pigeon_shooting) {
				paobaji.enabled = true;
			}
			if (game_mode == GameMode.plural_target) {
				yidongbaji.enabled = true;
			}
			if (game_mode == GameMode.bonus) {
				bbj.enabled = true;
			}
			break;
		}

	}

	/// <summary>
	/// Setting the count updates the UI. In clay pigeon mode, reaching 0 while aiming moves to
	/// wait_reload and schedules Reload for 0.4 s later.
	/// </summary>
	public int Zidan {
		get {
			return zidan;
		}
		set {
			if (ui != null) {

				ui.zidan (value);
			}
			zidan = value;
			if (zidan == 0 && game_mode == GameMode.clay_pigeon_shooting&&game_status==GameStatus.aim) {
				ChangeStatus (GameStatus.wait_reload);
				StartCoroutine (WaitAndReload (0.4f));
			}

		}
	}

	/// <summary>
	/// Enters reload only while paobaji.num is below the level's num; paobaji.next runs in both
	/// cases.
	/// </summary>
	public void Reload ()
	{
		if(paobaji.num<l.num){
		    ChangeStatus (GameStatus.reload);
		}
		paobaji.next ();     
	}

	/// <summary>
	/// Each overload sets status fly, points st or st2 at what was hit, enables it and sets time to
	/// 0. This form marks a target hit and passes no point.
	/// </summary>
	public void ShootTimeGO (GameObject target)
	{
		game_status = GameStatus.fly;
		st.target_hit = true;
		st.hit = target.transform;
		st.hits = null;
		st.enabled = true;
		time = 0;	

	}

	/// <summary>
	/// A ray hit: target_hit is false and the impact point is passed on.
	/// </summary>
	public void ShootTimeGO (RaycastHit target)
	{
		game_status = GameStatus.fly;
		st.target_hit = false;
		st.hit = target.transform;
		st.hits = null;
		st.target = target.point;
		st.enabled = true;
		time = 0;	

	}

	/// <summary>
	/// An empty array changes nothing. Clay pigeon mode uses st2 and other modes use st, with the
	/// middle element as hit: 5 hits use index 2, and 4 hits also use index 2.
	/// </summary>
	public void ShootTimeGO (GameObject[] hits)
	{
		if (hits.Length == 0) {
			return;
		}
		game_status = GameStatus.fly;
		st.target_hit = true;
		st2.target_hit = true;
		if (game_mode == GameMode.clay_pigeon_shooting) {
			st2.hit = hits [hits.Length / 2].transform;
			st2.hits = hits;
			st2.enabled = true;
			time = 0;
		} else {
			st.hit = hits [hits.Length / 2].transform;
			st.hits = hits;
			st.enabled = true;
			time = 0;	
		}
	}

	/// <summary>
	/// Turns each hit into its collider's object and uses the first hit's point as the target.
	/// </summary>
	public void ShootTimeGO (RaycastHit[] target)
	{
		if (target.Length == 0) {
			return;
		}
		game_status = GameStatus.fly;
		st.target_hit = false;
		st2.target_hit = false;
		GameObject[] hits = new GameObject[target.Length];
		for (int i=0; i<target.Length; i++) {
			hits [i] = target [i].collider.gameObject;
		}
		if (game_mode == GameMode.clay_pigeon_shooting) {
			st2.hit = target [target.Length / 2].transform;
			st2.hits = hits;
			st2.target = target [0].point;
			st2.enabled = true;
			time = 0;
		} else {
			st.hit = target [target.Length / 2].transform;
			st.hits = hits;
			st.target = target [0].point;

			st.enabled = true;
			time = 0;	
		}
	}

	/// <summary>
	/// Adds to score, which Money pays out directly in bonus mode.
	/// </summary>
	public void hit_target(int a)
	{
		score+=a;
		ui.changeScore(score);
	}

	/// <summary>
	/// Arms a magic bullet; MagicBulletShoot disarms it and swaps the daoju display back.
	/// </summary>
	public void MagicBullet ()
	{
		magic = true;                                
		ui.daoju.SetActiveRecursively (false);
		ui.daoju_use.SetActiveRecursively (true);
	}

	/// <summary>
	/// In clay pigeon and plural modes, a shot starts only if the spawner's MagicBullet returned
	/// objects. Single target mode shoots the target's BoxCollider object.
	/// </summary>
	public void MagicBulletShoot ()
	{
		magic = false;
		ui.daoju.SetActiveRecursively (true);
		ui.daoju_use.SetActiveRecursively (false);
		if (game_mode == GameMode.clay_pigeon_shooting) {
			GameObject[] a = paobaji.MagicBullet ();
			if (a.Length > 0) {
				ShootTimeGO (a);
			}
		}
		if (game_mode == GameMode.plural_target) {
			GameObject[] a = yidongbaji.MagicBullet ();
			if (a.Length > 0) {
				ShootTimeGO (a);
			}
		}
		if (game_mode == GameMode.single_target) {
			ShootTimeGO (target.GetComponentInChildren<BoxCollider> ().gameObject);
		}



	}

	/// <summary>
	/// Moves the target 10 units farther while z is below 50 and sets x to 0 and y to 1.5, so z 40
	/// becomes 50 and stays there.
	/// </summary>
	public void add ()
	{
		if (target.transform.position.z<50) {
			target.transform.position = new Vector3 (0, 1.5F, target.transform.position.z + 10);
		}
	}



	/// <summary>
	/// The mirror of add: z 20 becomes 10, and z 10 stays.
	/// </summary>
	public void minus ()
	{
		if (target.transform.position.z > 10) {
			target.transform.position = new Vector3 (0, 1.5F, target.transform.position.z - 10);
		}
	}

	/// <summary>
	/// Replays the level: idle again, round flags and tasks cleared, pending finish and reload
	/// coroutines stopped, then the aim reset is started. After that, the spawner and ammo are
	/// reset for l.type.
	/// </summary>
	public void refresh ()
	{
		ChangeStatus (GameStatus.idle);
		over = false;
		qiqiu = new int[3];
		task.refresh ();
		magic = false;
		StopAllCoroutines ();
		StartCoroutine (WaitAndResetAim ());
		FlurryLogger.Instance.Level_Play_Replay (environment.nLevel);
		if (game_mode == GameMode.clay_pigeon_shooting) {
			paobaji.refresh ();
			paobaji.enabled = false;
		}
		if (game_mode == GameMode.plural_target) {
			yidongbaji.enabled = false;
			yidongbaji.refresh ();
		}
		if (game_mode == GameMode.bonus) {
			bbj.enabled = false;
			bbj.refresh ();
			ui.setTime (l.time, l.time);
		}
		// Same type mapping as Awake: 1 single, 2 plural, 3 clay pigeon with bullets from the
		// first feidie entry, 4 bonus with 999.
		if (l != null) {
			switch (l.type) {
			case 1:
				Zidan = l.bullet_num;
				score = 0;
				ui.changeScore (0);
				aim.reset ();
				break;
			case 2:
				Zidan = l.bullet_num;
				score = 0;
				ui.changeScore (0);
				aim.reset ();
				break;
			case 3:
				num = 0;
				ui.changeScore (0);
				Zidan = l.feidies [0].bullet;
				score = 0;
				aim.reset ();
				break;
			case 4:
				game_mode = GameMode.bonus;
				num = 0;
				ui.changeScore (0);
				Zidan = 999;
				score = 0;
				aim.reset ();
				break;
			}
		}
	}

	/// <summary>
	/// True when a ray from uiCamera through the screen position hits a collider on the named layer
	/// within 10000 units; false without uiCamera.
	/// </summary>
	public  bool clickUI (Vector3 position)
	{
		if (uiCamera != null) {
			RaycastHit hit;
			Ray ray = uiCamera.ScreenPointToRay (position);
			if (Physics.Raycast (ray, out hit, 10000.0f, 1 << LayerMask.NameToLayer ("NGUI"))) {


				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// In the tutorial, both tips are hidden before pulldown starts.
	/// </summary>
	public void GameOver ()
	{
		if (over) {
			return;
		}
		if (freshman) {
			ui.tips1.SetActiveRecursively (false);
			ui.tips2.SetActiveRecursively (false);
		}
		ChangeStatus (GameStatus.pulldown);
		over = true;
	}

	/// <summary>
	/// A request for the current status is ignored. next_status records every other request, but a
	/// status with no case here (such as fly or guide) changes only next_status.
	/// </summary>
	public void ChangeStatus (GameStatus a)
	{
		if (a == game_status) {
			return;
		}
		next_status = a;
		switch (a) {
		case GameStatus.wait_reload:
			game_status = a;
			break;
		case GameStatus.wait:
			// Leaving guide for wait enables the spawner, and in clay pigeon mode hides the left
			// and right UI.
			if (game_status == GameStatus.guide) {
				if (game_mode == GameMode.clay_pigeon_shooting) {
					paobaji.enabled = true;
					ui.left.active = false;
					ui.right.active = false;
				}
				if (game_mode == GameMode.plural_target) {
					yidongbaji.enabled = true;
				}
			}
			game_status = a;
			aim.Body (false);
			cm.ChangeCameraPosition ();
			break;
		case GameStatus.aim_up:
			game_status = a;
			aim.Body (false);

			cm.ChangeCameraPosition ();

			break;
		// Plays huandan at 1.5x speed with the gun's huanzidan; finish runs 0.6 s before the clip
		// ends.
		case GameStatus.reload:
			if (environment.getHigh()) {
				ui.daoju.SetActiveRecursively (false);
			}
			aim.transform.localEulerAngles = Vector3.zero;
			player.animation ["huandan"].speed = 1.5F;
			StartCoroutine (WaitAndPlaying (player.animation ["huandan"], 0.6F));
			gun.animation.Stop ();
			gun.animation ["huanzidan"].speed = 1.5F;
			gun.animation ["huanzidan"].wrapMode = WrapMode.ClampForever;
			gun.animation.CrossFade ("huanzidan");
			game_status = a;
			changeS = true;
			aim.Body (true);
			cm.ChangeCameraPosition ();
			break;
		// Stops the spawners and DrawStar, then plays fangqiang in full (t = 0), so the payout in
		// finish comes after the clip.
		case GameStatus.pulldown:
			if (game_mode == GameMode.clay_pigeon_shooting) {
				paobaji.enabled = false;
			}
			if (game_mode == GameMode.plural_target) {
				yidongbaji.enabled = false;
			}
			cm.GetComponent<DrawStar> (). enabled = false;
			changeS = true;
			game_status = a;
			cm.ChangeCameraPosition ();
			aim.transform.localEulerAngles = Vector3.zero;
			aim.Body (true);
			StartCoroutine (WaitAndPlaying (player.animation ["fangqiang"], 0.0F));
			break;
		case GameStatus.begin_aim:
			changeS = true;
			game_status = a;
			StartCoroutine (WaitAndPlaying (player.animation ["juqiang"], 0.6f));
			break;
		// Shows the cursor and starts the idle animations; no finish coroutine is started from
		// here.
		case GameStatus.idle:
			game_status = a;
			Screen.showCursor = true;
			player.animation.Stop ();
			gun.animation.Stop ();
			gun.animation.Play ("idle");
			aim.Body (true);
			player.animation.Play ("daiji");
			cm.ChangeCameraPosition ();
			break;
		case GameStatus.aim:
			game_status = a;
			cm.ChangeCameraPosition ();
			aim.Body (false);
			break;
		}
	
	}

	/// <summary>
	/// Bonus pays the score. Otherwise the pay is stars times STAR_CASH, plus ShootTimes times
	/// BULLET_CASH, plus (SCORE_CASH + 5 per scene) times Score / top_score, multiplied before the
	/// integer division. So Score 300 of 600 in scene 2 pays half of SCORE_CASH+10, rounded down.
	/// top_score must be nonzero.
	/// </summary>
	public int Money ()
	{
		int a = 0;
		if (game_mode == GameMode.bonus) {
			return score;
		}
		a += task.star () * Constant.STAR_CASH;
		a += task.ShootTimes * Constant.BULLET_CASH;
		a += (Constant.SCORE_CASH + environment.Scene * 5) * task.Score / l.top_score;
		
		return a;
	}

	/// <summary>
	/// Order matters: the gun comes before its bullet, smoke and ShootTime parts, and the scene
	/// comes before the level, whose position indexes that scene's shoot points.
	/// </summary>
	void Awake ()
	{
		
		if (instance == null) {
			instance = this;
		} else {
			Component.Destroy (this);
		}

		environment = MyEnvironment.GetInstance ();
		sceneManager = SceneManager.GetInstance ();
		// A marker file per level number tells first plays from replays for logging.
		if (FileUtils.getInstance ().ReadFile ("level_play_first" + environment.nLevel) == null) {
			FileUtils.getInstance ().WriteFile ("level_play_first" + environment.nLevel, 11);
			FlurryLogger.Instance.Level_Play_First (environment.nLevel);
		} else {
			FlurryLogger.Instance.Level_Play_Replay (environment.nLevel);
		}
		if(environment.getHigh()){
		    // Item entries 0, 1 and 2 pick the gun, glasses and ShootTime/bullet prefabs, with 1
		    // added to each; the low setting always uses gun 1 and low bullet 1.
		    gun = Instantiate (Resources.Load ("Gun/" + (environment.Item[0] + 1))) as GameObject;
		}else{
			gun = Instantiate (Resources.Load ("Gun/" + 1)) as GameObject;
			GameObject ff =  Instantiate (Resources.Load("Bullet/low/"+1)) as GameObject;
			ff.transform.parent=gun.GetComponent<GunInfo>().zidan;
				ff.transform.localPosition=Vector3.zero;
				ff.transform.localEulerAngles=Vector3.zero;
		}
		gun.transform.parent = aim.qiang;
		gun.transform.localPosition = Vector3.zero;
		gun.transform.localEulerAngles = Vector3.zero;
		if(environment.getHigh()){
				GameObject p =  Instantiate (Resources.Load ("ShootTime/" + (environment.Item[2] + 1))) as GameObject;
		    st = p.GetComponent<ShootTimeInfo>().st;
		    st2 = p.GetComponent<ShootTimeInfo>().st2;
		
				GameObject a1=  Instantiate (Resources.Load ("Bullet/" + (environment.Item[2] + 1))) as GameObject;
				a1.transform.parent=gun.GetComponent<GunInfo>().zidan;
				a1.transform.localPosition=Vector3.zero;
				a1.transform.localEulerAngles=Vector3.zero;
				GameObject a2= Instantiate (Resources.Load ("Glasses/" + (environment.Item[1] + 1))) as GameObject;
				a2.transform.parent=aim.yanjing.transform;
				a2.transform.localPosition=Vector3.zero;
				a2.transform.localEulerAngles=Vector3.zero;
				// Both ShootTime components get the gun's dian transform.
				st.f=st2.f=gun.GetComponent<GunInfo>().dian;
		}

		if (freshman == true) {
			FlurryLogger.Instance.Tutorial_start (0);
		}
		audio = SingletonScript<AudioManager>.Instance;
		time = 1;
		task=Task.GetInstance();
		if (environment.getHigh ()) {
			smoke.gameObject.active = false;
			smoke.transform.parent = gun.GetComponent<GunInfo>().dian;
			smoke.transform.localPosition = Vector3.zero;
			smoke.transform.localEulerAngles = Vector3.zero;
			if (freshman == true) {
				// The tutorial uses scene prefab 1 and other runs use environment.Scene; the low
				// setting loads from the diduanchangjing folder.
				GameObject map = Instantiate (Resources.Load ("Changjing/"+1)) as GameObject;
				bg = map.GetComponent<SceneProperty>();
			} else {
				GameObject map = Instantiate (Resources.Load ("Changjing/" + environment.Scene)) as GameObject;
				bg = map.GetComponent<SceneProperty> ();
			}
		} else {
			if(freshman == true) {
				GameObject map = Instantiate (Resources.Load ("diduanchangjing/"+1)) as GameObject;
				bg = map.GetComponent<SceneProperty>();
			} else {
				GameObject map = Instantiate (Resources.Load ("diduanchangjing/" + environment.Scene)) as GameObject;
				bg = map.GetComponent<SceneProperty> ();
			}
		}
		level = environment.getCurrentLevel ();
		ui.changeScore (0);
		GameObject level_info;
		if (freshman == true) {
			level_info =  Instantiate (Resources.Load ("Levels/0")) as GameObject;
		} else {
			// Levels are numbered 30 per scene, so Lv 5 in scene 2 loads Levels/35; the tutorial
			// loads Levels/0.
			level_info =  Instantiate (Resources.Load ("Levels/" + (environment.Lv + 30 * (environment.Scene - 1)))) as GameObject;
		}

		l = level_info.GetComponent<Level_Info> ();
	
		l.load ();
		if (l != null) {
			int type = l.type;
			if (type == 3) {
				// position counts from 1: 1 selects element 0. Clay pigeon levels use their own
				// list of points.
				player_position.position = bg.clay_pigeon_shoot_positions [l.position - 1].position;
				player_position.eulerAngles = bg.clay_pigeon_shoot_positions [l.position - 1].eulerAngles;
			} else {
				player_position.position = bg.shoot_position [l.position - 1].position;
				player_position.eulerAngles = bg.shoot_position [l.position - 1].eulerAngles;
			}
			switch (type) {
			case 1:	
				Zidan = l.bullet_num;
				score = 0;
				ui.changeScore (0);	
				aim.reset ();
				game_mode = GameMode.single_target;
				target.transform.parent = player_position;
				target.transform.localEulerAngles = Vector3.zero;
				target.transform.localPosition = new Vector3 (l.x, 0, l.z);
				// A target that does not move loses its Move component.
				if (!l.move) {
					Destroy (target.GetComponentInChildren<Move> ());
				}
				break;
			case 2:
				game_mode = GameMode.plural_target;
				range.parent = player_position;
				range.localPosition = new Vector3 (0, 0, l.distance);
				range.localEulerAngles = Vector3.zero;
				Zidan = l.bullet_num;
				score = 0;
				ui.changeScore (0);	
				aim.reset ();
				break;
			case 3:
				game_mode = GameMode.clay_pigeon_shooting;
				num = 0;
				ui.changeScore (0);	
				Zidan = l.feidies [0].bullet;
				score = 0;
				aim.reset ();
				break;
			case 4:
				game_mode = GameMode.bonus;
				range.parent = player_position;
				range.localPosition = new Vector3 (0, 0, l.distance);
				range.localEulerAngles = Vector3.zero;
				num = 0;
				ui.changeScore (0);	
				Zidan = 999;
				score = 0;
				aim.reset ();
				ui.setTime(l.time,l.time);
				break;
			}
		}
		// Hides the scene's feidie object outside clay pigeon mode.
		if (game_mode != GameMode.clay_pigeon_shooting) {
			if (bg.feidie != null) {
				bg.feidie.SetActiveRecursively(false);
			}
		}
		cm = player_position.GetComponentInChildren<CameraController> ();
		if (game_mode == GameMode.single_target) {
			target.SetActiveRecursively (true);
		} else {
			target.SetActiveRecursively (false);
		}

		ChangeStatus (GameStatus.idle);
		// Stored so that WaitAndResetAim can restore this rotation on replay.
		origin = aim.transform.eulerAngles;
	}

	/// <summary>
	/// Says whether this shot ends the round. Plural mode: out of bullets, or yidongbaji.last for
	/// this hit count. Clay pigeon: out of bullets with num equal to paobaji.num, or paobaji.last.
	/// </summary>
	public bool lastShoot (RaycastHit[] a)
	{
		if (game_mode == GameMode.plural_target) {
			if (Zidan == 0 || yidongbaji.last (a.Length)) {
				return true;
			}
		}
		if (game_mode == GameMode.clay_pigeon_shooting) {
			if (Zidan == 0 && paobaji.num == num) {
				return true;
			}
			if (paobaji.last (a.Length)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only single target mode counts here, and only once zidan is 0.
	/// </summary>
	public bool lastShoot ()
	{
		if (game_mode == GameMode.single_target  && Zidan == 0) {
			return true;
		} else {
			return false;
		}
	}

	
	void Update ()
	{
	}
}
