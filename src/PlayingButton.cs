/*
 * Runs the in-level UI as a state machine over GameUistatus: Change(u) moves now into last, stores
 * the new state and calls Change(), which switches panels and drives GameController through GoOn,
 * pause and ChangeStatus. Clicks reach ButtonClick through the base class, and the Escape key
 * reaches back() from LateUpdate; both read now and the button name to pick either a state change
 * or a scene load. Start picks tips or buy_gun as the first state.
 */
using UnityEngine;
using System.Collections;
using Privedex.Constant;
using Jalrinor.UI;
using Jalrinor.Cs;
using Privedex.Scenes;
public class PlayingButton : UIButtonListenner
{
    /// <summary>
    /// Current UI state; Change(GameUistatus) copies it into last before overwriting it, so
    /// Change() can close whatever the previous state opened.
    /// </summary>
    public GameUistatus now;
	public GameUistatus last;
	/// <summary>
	/// Fetched lazily from GameController.instance by Start, changeScore and zidan.
	/// </summary>
	private GameController game;
	public UILabel score_board;
	public UILabel bullet_board;
    public GameObject left;
	public GameObject right;
	public GameObject daoju;
    public GameObject playing_title;
    public GameObject failed_panel;
	public GameObject succeed_panel;
	public GameObject pause_panel;
	public GameObject tips_panel;
    public GameObject time_panel;
	public GameObject feidie_panel;
	public GameObject rate_panel;
	public GameObject buy_gun_panel;
	public GameObject purchase_panel;
	public GameObject resource_title;
   	public GameObject buy_booster_panel;
	public GameObject bonus_finish_panel;
    public GameObject bonus_tips_panel;
	public GameObject bonus_pause_panel;
	public GameObject tips1;
	public GameObject tips2;
	public GameObject guide;
	SceneManager sceneManager;
	MyEnvironment environment;
    /// <summary>
    /// Activates t and, unless t carries a NotShow component, recurses into every child; children
    /// below a NotShow object keep whatever active flag they already had.
    /// </summary>
    void show(Transform t){
		t.gameObject.active=true;
		if(t.GetComponent<NotShow>()!=null){
			return;
		}
		for(int i=0;i<t.GetChildCount();i++){
			show(t.GetChild(i));
		}
	}
	/// <summary>
	/// Null-tolerant show; off() by contrast deactivates the whole subtree, NotShow children
	/// included.
	/// </summary>
	void on(GameObject g){
		if(g!=null){
			show(g.transform);
		}
	}
	void off(GameObject g){
		if(g!=null)g.SetActiveRecursively(false);
	}
	NGUITime n_time;
    public void setTime(float t,float z)
    {
		if(n_time==null){
			n_time=time_panel.GetComponent<NGUITime>();
		}
		n_time.setTime(t,z);
    }

    public override void Awake()
    {
	sceneManager=SceneManager.GetInstance();
		environment=MyEnvironment.GetInstance();
        base.Awake();
    }

	/// <summary>
	/// Shows only the gun purchase panel and hides the rest; the booster group (daoju, daoju_use,
	/// buy_booster_panel, purchase_panel) is touched only when getHigh() is true.
	/// SetActiveRecursively is called directly, so each of these fields must be assigned.
	/// </summary>
	void buyGun(){
		buy_gun_panel.SetActiveRecursively(true);
		playing_title.SetActiveRecursively(false);
		failed_panel.SetActiveRecursively(false);
		succeed_panel.SetActiveRecursively(false);
		pause_panel.SetActiveRecursively(false);
		time_panel.SetActiveRecursively(false);
		feidie_panel.SetActiveRecursively(false);
		rate_panel.SetActiveRecursively(false);
		resource_title.SetActiveRecursively(false);
		bonus_tips_panel.SetActiveRecursively(false);
		tips_panel.SetActiveRecursively(false);
		guide.SetActiveRecursively(false);
		if(environment.getHigh())
		{
			daoju.SetActiveRecursively(false);
			daoju_use.SetActiveRecursively(false);
			buy_booster_panel.SetActiveRecursively(false);
			purchase_panel.SetActiveRecursively(false);
		}
		bonus_finish_panel.SetActiveRecursively(false);
		bonus_pause_panel.SetActiveRecursively(false);
	}
	/// <summary>
	/// In freshman mode it hides five objects and returns, leaving everything else as it is;
	/// otherwise it hides all panels and opens bonus_tips_panel in bonus mode or tips_panel in any
	/// other mode.
	/// </summary>
	void closeOther(){
		if(game.freshman){
			playing_title.SetActiveRecursively(false);
			succeed_panel.SetActiveRecursively(false);
			resource_title.SetActiveRecursively(false);
			tips1.SetActiveRecursively(false);
			tips2.SetActiveRecursively(false);
			return;
		}
		buy_gun_panel.SetActiveRecursively(false);
        playing_title.SetActiveRecursively(false);
        failed_panel.SetActiveRecursively(false);
		succeed_panel.SetActiveRecursively(false);
		pause_panel.SetActiveRecursively(false);
        time_panel.SetActiveRecursively(false);
		feidie_panel.SetActiveRecursively(false);
		rate_panel.SetActiveRecursively(false);
		resource_title.SetActiveRecursively(false);
		if(game.game_mode!=GameMode.bonus){
			bonus_tips_panel.SetActiveRecursively(false);
			// SetActiveRecursively(true) activates every child, NotShow ones included, unlike
			// on().
			tips_panel.SetActiveRecursively(true);
		}
		else{
			tips_panel.SetActiveRecursively(false);
			bonus_tips_panel.SetActiveRecursively(true);
		}
		guide.SetActiveRecursively(false);
		if(environment.getHigh())
		{
			daoju.SetActiveRecursively(false);
			buy_booster_panel.SetActiveRecursively(false);
			purchase_panel.SetActiveRecursively(false);
			daoju_use.SetActiveRecursively(false);
		}
		bonus_finish_panel.SetActiveRecursively(false);
		bonus_pause_panel.SetActiveRecursively(false);
	}
    /// <summary>
    /// Applies the state already stored in now; last tells the playing and buy_booster cases which
    /// panel to close.
    /// </summary>
    void Change()
    {
		switch(now)
		{
		case GameUistatus.buy_gun:
			buyGun();
			break;
		// The guide replaces the start tips, so both tips panels close here and the game status
		// switches to guide.
		case GameUistatus.guide:
			on(guide);
			game.ChangeStatus(GameStatus.guide);
			off(tips_panel);
			off(bonus_tips_panel);
			break;
		case GameUistatus.tips:
			closeOther();
			game.GoOn();
			break;
		case GameUistatus.rate:
		    off(playing_title);
            off(time_panel);
			on(rate_panel);
			break;
		// Shows the HUD and resumes; the checks on last below close only the panel the previous
		// state left open.
		case GameUistatus.playing:
            on(playing_title);
			game.GoOn();
			if(game.game_mode==GameMode.bonus){
				on(time_panel);
			}
			// Coming from the initial tips state, the start tips are still open and must be closed
			// here.
			if(last==GameUistatus.tips)
			{
				off(tips_panel);
				off(bonus_tips_panel);
			}
			if(last==GameUistatus.buy_booster)
			{
				off(buy_booster_panel);
			}
			if(last==GameUistatus.pause)
			{
				off(pause_panel);
				off(bonus_pause_panel);
			}
			// Leaving the guide also turns off the paobaji and yidongbaji components and destroys
			// show_target if one exists.
			if(last==GameUistatus.guide){
				off(guide);
				game.paobaji.enabled=false;
				game.yidongbaji.enabled=false;
				if(game.show_target!=null)Object.Destroy(game.show_target.gameObject);
			}
			break;
        case GameUistatus.failed:
			SingletonScript<AudioManager>.Instance.Fail();
            on(resource_title);
			off(daoju);
			off(daoju_use);
            on(failed_panel);
            off(playing_title);
            off(time_panel);
			break;
		case GameUistatus.pause:
			game.pause();
			if(game.game_mode==GameMode.bonus){
				on(bonus_pause_panel);
			}
			else{
				on(pause_panel);
			}
			break;
		case GameUistatus.purchase:
			on(purchase_panel);
			off(buy_booster_panel);
			off(playing_title);
			Singleton<FlurryLogger>.Instance.Coins_Open("game_shop");
			break;
		case GameUistatus.succeed:
			SingletonScript<AudioManager>.Instance.Win();
			on(resource_title);
			off(daoju);
			off(daoju_use);
			if(game.game_mode==GameMode.bonus){
				on(bonus_finish_panel);
			}
			else{
				on(succeed_panel);
			}
            off(playing_title);
            off(time_panel);
			off(rate_panel);
			break;
		// Pauses behind the booster offer; when coming back from purchase, the title returns and
		// the purchase panel closes.
		case GameUistatus.buy_booster:
			game.pause();
			on(buy_booster_panel);
			if(last==GameUistatus.purchase)
			{
				on(playing_title);
				off(purchase_panel);
			}
			break;
		}
    }
	/// <summary>
	/// The Android feature view is hidden when leaving pause, succeed or failed and shown when
	/// entering one, so going from pause to succeed hides it and then shows it again. last must be
	/// set before now so that Change() can see the previous state.
	/// </summary>
	public void Change(GameUistatus u)
	{
		if (now == GameUistatus.pause || now == GameUistatus.succeed||now==GameUistatus.failed)
		{
			testAndroid.hideFeatureview();
		}
		if (u == GameUistatus.pause || u==GameUistatus.succeed||u==GameUistatus.failed)
		{
			testAndroid.showFeatureview();
		}
		last = now;
		now = u;
		Change();
	}
	public void changeScore(int a,int b){
		score_board.text=a+"/"+b;
	}
	/// <summary>
	/// With task_b[0] = 10 and a = 3 the board reads 3/10; in bonus mode or for a freshman it reads
	/// just 3.
	/// </summary>
	public void changeScore(int a){
		if(game==null)
		{
			game=GameController.instance;
		}
		if(game.game_mode!=GameMode.bonus&&!game.freshman){
		score_board.text=a+"/"+game.level.task_b[0];
		}else{
			score_board.text=a+string.Empty;
		}
	}
	/// <summary>
	/// A null game.l sends the player straight back to Main. Otherwise, with Item[0] = 4, Scene 5
	/// starts at tips and Scene 6 starts at buy_gun.
	/// </summary>
	void Start () {
		if(game==null){
			game=GameController.instance;
		}
		if(game.l==null){
			quit();
			return;
		}
		if(environment.Scene <= environment.Item[0] + 1){
			Change(GameUistatus.tips);
		}else{
			Change(GameUistatus.buy_gun);
		}
	}
	public void zidan(int a)
	{
		if(game==null)
		{
			game=GameController.instance;
		}
		if(game.game_mode==GameMode.bonus){
			bullet_board.text="INF";
		}else{
		bullet_board.text="X "+a;
		}
	}
	/// <summary>
	/// Escape is ignored while the game is in fly status; otherwise it acts as back() and plays the
	/// click sound.
	/// </summary>
	void LateUpdate () {
		if(game.game_status == GameStatus.fly)
		{
			return;
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			back();
			SingletonScript<AudioManager>.Instance.click();
			return;
		}
	}
	/// <summary>
	/// Hides the feature view and sets Main's parameter to level. High mode loads Main directly;
	/// the other mode loads Loading with Main_Low as its Scene parameter. Recharge and shop follow
	/// the same path with their own Main parameter.
	/// </summary>
	void quit()
	{
		testAndroid.hideFeatureview();
		sceneManager.SetSceneParams("Main","level");
		if(environment.getHigh()){
			Application.LoadLevel("Main");
		}else{
			Hashtable ht=new Hashtable();
			ht.Add("Scene","Main_Low");
			sceneManager.SetSceneParams("Loading",ht);
			Application.LoadLevel("Loading");	
		}
	}
	void Recharge()
	{
		testAndroid.hideFeatureview();
		sceneManager.SetSceneParams("Main","recharge");
		if(environment.getHigh()){
			Application.LoadLevel("Main");;
		}else{
			Hashtable ht=new Hashtable();
			ht.Add("Scene","Main_Low");
			sceneManager.SetSceneParams("Loading",ht);
			Application.LoadLevel("Loading");	
		}
	}
	void shop()
	{
		testAndroid.hideFeatureview();
		sceneManager.SetSceneParams("Main","shop");
		if(environment.getHigh()){
			Application.LoadLevel("Main");
		}else{
			Hashtable ht=new Hashtable();
			ht.Add("Scene","Main_Low");
			sceneManager.SetSceneParams("Loading",ht);
			Application.LoadLevel("Loading");	
		}
	}
	/// <summary>
	/// Refreshes the level and returns to the tips state, so play starts again through the ok
	/// button or back.
	/// </summary>
	void refresh(){
		game.GoOn();
		game.refresh();
		Change(GameUistatus.tips);
	}
	/// <summary>
	/// An open ad takes priority, and back only closes it. Otherwise each state maps to one step
	/// back: pause and buy_booster return to playing, purchase to buy_booster, and failed and
	/// succeed leave the level.
	/// </summary>
	public void back()
	{
		if (testAndroid.isAdsShowing())
		{
			testAndroid.hideAds();
			return;
		}
		if(now == GameUistatus.buy_gun){
			shop();
			return;
		}
		// Freshman play never pauses; it leaves the level only when the environment's Freshman
		// flag is off, and otherwise back does nothing.
		if (now == GameUistatus.playing)
		{
			if(!game.freshman){
				Change(GameUistatus.pause);
			}else if(!environment.Freshman){
				quit();
			}
			return;
		}
		if(now==GameUistatus.guide){
			Change(GameUistatus.playing);
			game.ChangeStatus(GameStatus.wait);
			return;
		}
		if(now==GameUistatus.rate){
			Change(GameUistatus.succeed);
			return;
		}
		if (now == GameUistatus.pause)
		{
			Change(GameUistatus.playing);
			return;
		}
		if (now == GameUistatus.buy_booster)
		{
			Change(GameUistatus.playing);
			return;
		}
		if (now == GameUistatus.failed)
		{
			quit();
			return;
		}
		if (now == GameUistatus.succeed)
		{
			quit();
			return;
		}
		if(now==GameUistatus.purchase)
		{
			Change(GameUistatus.buy_booster);
			return;
		}
		// Starts the level from the tips: the guide comes first if the level defines one, and
		// aim.kaishi() runs in either case.
		if(now==GameUistatus.tips)
		{
			if(game.l.guide){
				Change(GameUistatus.guide);
				game.game_status=GameStatus.guide;
			}
			else{
				Change(GameUistatus.playing);
			}
			game.aim.kaishi();
			return;
		}
	}
	/// <summary>
	/// When nextLv() returns true, the playing scene (Playing or Playing_Low) reloads through
	/// Loading; when it returns false, Main opens with the scene parameter.
	/// </summary>
	void next()
	{
		testAndroid.hideFeatureview();
		if(environment.nextLv())
		{
			Hashtable ht=new Hashtable();
			if(environment.getHigh()){
				ht.Add("Scene","Playing");
			}else{
				ht.Add("Scene","Playing_Low");
			}
			sceneManager.SetSceneParams("Loading",ht);
			Application.LoadLevel("Loading");
		}else
		{
			testAndroid.hideFeatureview();
			sceneManager.SetSceneParams("Main","scene");
			if(environment.getHigh()){
				Application.LoadLevel("Main");
			}else{
				Hashtable ht=new Hashtable();
				ht.Add("Scene","Main_Low");
				sceneManager.SetSceneParams("Loading",ht);
				Application.LoadLevel("Loading");	
			}

		}
	}
    /// <summary>
    /// Order matters: in buy_gun any click opens the shop, even before the fly check, and during
    /// fly every other click is swallowed with true. Global buttons matched by name come next, then
    /// buttons that only mean something in the current state; false is returned when nothing
    /// matches.
    /// </summary>
    public override bool ButtonClick(UIEvent button)
    {

        if (now == GameUistatus.buy_gun)
        {
            shop();
            return true;
        }
		if(game.game_status==GameStatus.fly)
		{
			return true;
		}
        if (button.name.Equals("quit"))
        {
            quit();
            return true;
        }
        if (button.name.Equals("Store"))
        {
            shop();
            return true;
        }
        if (button.name.Equals("Recharge"))
        {
            Recharge();
            return true;
        }
        if (button.name.Equals("refresh"))
        {
            refresh();
            return true;
        }
        if (button.name.Equals("Back")||button.name.Equals("back"))
        {
            back();
            return true;
        }
		if (button.name.Equals("next"))
        {
			next();
            return true;
        }
		// Any click closes the rate panel; a name that contains ok, such as ok_btn, also opens the
		// rating.
		if (now == GameUistatus.rate)
		{
			Change(GameUistatus.succeed);
			if(button.name.Contains("ok")){
				testAndroid.Rate();
				return true;
			}
			return true;
		}
		if(now==GameUistatus.guide){
			Change(GameUistatus.playing);
			game.ChangeStatus(GameStatus.wait);
			return true;
		}
		if(now==GameUistatus.tips)
		{
			if(button.name.Equals("ok")){
				
				if(game.l.guide){
					Change(GameUistatus.guide);
					game.game_status=GameStatus.guide;
				}
				else{
					Change(GameUistatus.playing);
				}
				game.aim.kaishi();
				return true;
			}
			return false;
		}
		if(now == GameUistatus.playing)
		{
			if (button.name.Equals("eagle_eye"))
			{
				// While the booster is already active, the click is consumed and ignored.
				if (game.magic)
				{
					return true;
				}
				Change(GameUistatus.buy_booster);
				return true;
			}

			if (button.name.Equals("pause"))
			{
				game.pause();
				Change(GameUistatus.pause);
				return true;
			}
			return false;
		}
		if(now==GameUistatus.buy_booster)
		{
				if (button.name.Equals("buy_booster"))
				{
				// The booster costs 1000 cash: 1500 leaves 500 and returns to playing, while 999
				// opens the purchase panel instead.
				if (environment.Cash >= 1000)
					{
						environment.Cash -= 1000;
						Singleton<FlurryLogger>.Instance.Coins_Consume(MyEnvironment.GetInstance().game_days,environment.Level_record,"buy_booster",1000);
						// Booster_time++ logs the count before incrementing it.
						Singleton<FlurryLogger>.Instance.Booster_Use(environment.game_days, environment.nLevel, environment.Booster_time++);
						game.MagicBullet();
						Change(GameUistatus.playing);
					}else{
						Change(GameUistatus.purchase);
					}
				return true;
				}
			return false;
		}
		if(now==GameUistatus.succeed){
			if(button.name.Equals("ok")){
				back();
				return true;
			}
			if(button.name.Equals("shop")){
				shop();
				return true;
			}
			if(button.name.Equals("purchase")){
				Change(GameUistatus.purchase);
				return true;
			}
		}
		if(now==GameUistatus.failed){
			if(button.name.Equals("shop")){
				shop();
				return true;
			}
			if(button.name.Equals("purchase")){
				Change(GameUistatus.purchase);
				return true;
			}
		}
		if(now==GameUistatus.purchase){
			// Only objects with an NGUICashItem component react, and the click is forwarded to
			// that component.
			if(button.GetComponent<NGUICashItem>())
			{
				button.GetComponent<NGUICashItem>().Click();
				return true;
			}
			return false;
		}
        return false;
    }
	public GameObject daoju_use;
}
