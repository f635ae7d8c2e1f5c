/*
 * Drives the main menu as a state machine over UIStatus values. Change(u) pushes the current
 * status onto a back stack and records it as last. The parameterless Change then shows the panel
 * for now and hides the panel that last had open, or calls CloseOther when coming from start. back
 * pops the stack, or opens the exit panel when the stack is empty, and both Escape and the Back
 * button route there. Awake must run first: it works out the daily reward streak from the server
 * time, wires the video events on the shared MyEnvironment, and picks the opening status from the
 * "Main" scene parameter.
 */
using System;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Privedex.Constant;
using Privedex.Scenes;
using Jalrinor.Cs;
using Jalrinor.UI;

public class MainButton : UIButtonListenner
{
	/// <summary>
	/// Back history used by back. start is never pushed, and Change(u) removes the first occurrence
	/// of the status it enters.
	/// </summary>
	private List<UIStatus> stack;

	public UIStatus now;
	/// <summary>
	/// The status being left. The parameterless Change reads it to choose which single panel to
	/// hide.
	/// </summary>
	private UIStatus last;

	public GameObject daily_panel;
	public GameObject main_panel;
	public GameObject scene_panel;
	public GameObject shop_panel;
	public GameObject limited_purchase_panel;
	public GameObject recharge_panel;
	public GameObject buy_scene_panel;
	public GameObject resource_title;
	public GameObject level_panel;
	public GameObject exit_panel;

	public BuyScenePage buy_scene;
	private SceneManager sceneManager;

	public AbsUIGallery ggg;
	private MainController main_c;

	public NGUIShopPage shop;

	/// <summary>
	/// Scratch dates, reused by Awake for today and the last reward day, and by the caidan button.
	/// </summary>
	private DateTime tt1, tt2;

	private FileUtils file;
	private MyEnvironment environment;

	public UIDraggableCamera ca;

	/// <summary>
	/// Server time in DateTime ticks. Awake runs the streak logic only when it is positive.
	/// </summary>
	private long time;

	public UISprite video1;
	public UISprite video2;
	public UILabel qian1;
	public UILabel qian2;
	
	/// <summary>
	/// Scale tweens found under the video sprites in Awake. VideoRefresh needs them, so Awake must
	/// run before any video event fires.
	/// </summary>
	private TweenScale sc1,sc2;

	private float xx;

	/// <summary>
	/// Runs from Awake, from the environment's onViedoInit event and before each video button
	/// click. Ready video turns on the pulsing tweens and the white tint; otherwise both tweens
	/// stop.
	/// </summary>
	public void VideoRefresh(bool t)
	{
		sc1.enabled = sc2.enabled = t;
	

		if (t) {
			video1.color = video2.color = Color.white;
		}
		else
		{	
			video1.color = video2.color = new Color(0,0,255);
		}
	}

	public void VideoBonus()
	{
		qian1.text = qian2.text = "+100";
	}

	/// <summary>
	/// Unsubscribes the video handlers when the menu is destroyed.
	/// </summary>
	public override void OnDestroy()
	{
		// Pairs with the subscriptions made in Awake, so a destroyed menu no longer receives the
		// environment's events.
		environment.onViedoInit -= VideoRefresh;
		environment.onViedoBonus -= VideoBonus;
	}

	
	public override void Awake ()
	{
		base.Awake ();

		sc1 = video1.GetComponentInChildren<TweenScale> ();
		sc2 = video2.GetComponentInChildren<TweenScale> ();

		// Starts hidden, so back's first test only fires after the exit prompt has been opened.
		exit_panel.SetActiveRecursively (false);

		file = FileUtils.getInstance ();
		environment = MyEnvironment.GetInstance ();
		environment.onViedoInit+=VideoRefresh;
		environment.onViedoBonus +=VideoBonus;
		// Applies the current video state now, since the event may already have fired before this
		// subscription.
		VideoRefresh (testAndroid.isVideoReady());

		time = testAndroid.getServerTime ();

		if (time > 0) {
			
			tt1 = new DateTime (time);
			// Truncates to midnight so the day difference counts calendar days; for example 23:59
			// and 00:01 on the next day give a difference of 1.
			tt1 = new DateTime (tt1.Year, tt1.Month, tt1.Day);
			environment.ticks = tt1.Ticks;

			// No stored reward date means the player has never claimed one, so daily is flagged
			// and the streak starts at day 1.
			if (file.ReadFile ("last_date_reward_time") != null) {

				tt2 = new DateTime (file.ReadLong ("last_date_reward_time"));

				// A difference of 1 continues the streak with dd = Day + 1, wrapping past 7 (Day 7
				// gives 8, then 1). Above 1 resets to 1. Any nonzero difference flags daily, while
				// the same day leaves daily and dd unchanged.
				int days = (int)MyUtil.DateDiffDay (tt1, tt2);

				if (days == 1) {

					environment.dd = environment.Day + 1;
					if (environment.dd > 7) {	
						environment.dd = 1;
					}
				}

				if (days > 1) {
					environment.dd = 1;
				}

				if (days != 0) {
					environment.daily = true;
				}
			} else {
				environment.daily = true;
				environment.dd = 1;
			}
		}

		// A pending daily reward or a first video bonus refreshes the video bonus and shows "+200"
		// instead of VideoBonus's "+100".
		if(environment.daily||environment.firstVideoBonus)
		{
		  environment.refreshVideoBonus();
		  qian1.text = qian2.text = "+200";
		}

		// Resets the time scale so WaitForSeconds and scaled tweens in this menu run at normal
		// speed.
		Time.timeScale = 1;

		if (buy_scene_panel != null) {
			buy_scene = buy_scene_panel.GetComponentInChildren<BuyScenePage> ();
		}

		main_c = GetComponent<MainController> ();

		// With now at start, the first Change pushes nothing. The target case also sees last ==
		// start and calls CloseOther.
		now = UIStatus.start;
		sceneManager = SceneManager.GetInstance ();
		stack = new List<UIStatus> ();

		if (sceneManager.GetSceneParams ("Main") != null) {
			// "recharge" and "shop" seed the stack with main, scene and level, so back walks
			// level, then scene, then main.
			if (sceneManager.GetSceneParams ("Main") == "recharge") {
				stack.Add (UIStatus.main);
				stack.Add (UIStatus.scene);
				stack.Add(UIStatus.level);
				Change (UIStatus.recharge);
			} else
				if (sceneManager.GetSceneParams ("Main") == "shop") {
					stack.Add (UIStatus.main);
					stack.Add (UIStatus.scene);
					stack.Add(UIStatus.level);
					Change (UIStatus.shop);
				} else
					if(sceneManager.GetSceneParams ("Main") == "scene")
					{
						stack.Add (UIStatus.main);
						off(scene_panel);
						Change (UIStatus.scene);
					}
			else{
				// Any other non-null parameter opens level, with main and scene behind it.
				stack.Add(UIStatus.main);
				stack.Add (UIStatus.scene);
				Change (UIStatus.level);
			}
		} else {
			// Without a parameter the menu opens on main and shows ads.
			testAndroid.showAds ();
			Change (UIStatus.main);
		}
	}

	/// <summary>
	/// Activates t and recurses into its children. It stops at objects carrying any of the listed
	/// components, so their children keep their current state; NGUISceneItem and NGUILevelItem set
	/// their own parts in OnEnable.
	/// </summary>
	void show (Transform t)
	{
		t.gameObject.active = true;

		if (t.GetComponent<NotShow> () != null) {
			return;
		}
		if(t.GetComponent<NGUIRadioToggle>()!=null)
		{
			return;
		}
		if (t.GetComponent<NGUISceneItem> () != null) {
			return;
		}

		if(t.GetComponent<NGUIDragPointPage>()!=null)
		{
			return;
		}
		if(t.GetComponent<NGUILevelItem>()!=null)
		{
			return;
		}
		for (int i = 0; i < t.GetChildCount (); i++) {
			show (t.GetChild (i));
		}
	}

	void on (GameObject g)
	{
		if (g != null) {
			show (g.transform);
		}
	}

	/// <summary>
	/// Hides the whole subtree. A null panel is ignored, as in on.
	/// </summary>
	void off (GameObject g)
	{
		if (g != null) {
			g.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Hides every panel except the one for now. main_panel also stays while daily is open because
	/// the daily panel sits over it. resource_title and exit_panel are not touched.
	/// </summary>
	public void CloseOther ()
	{
		if (now != UIStatus.daily) {
			off (daily_panel);
		}

		if (now != UIStatus.main && now != UIStatus.daily) {
			off (main_panel);
		}
		
		if (now != UIStatus.scene) {
			off (scene_panel);
		}
		
		if (now != UIStatus.shop) {
			off (shop_panel);
		}
		if (now != UIStatus.limited_purchase) {
			off (limited_purchase_panel);
		}
		
		if (now != UIStatus.recharge) {
			off (recharge_panel);
		}

		if (now != UIStatus.buy_scene) {
			off (buy_scene_panel);
		}

		if (now != UIStatus.level) {
			off (level_panel);
		}
	}

	/// <summary>
	/// Decides whether to pop the limited offer. It needs Star ≥ 1 and limited_show still true. A
	/// zero offer time is first set to now, which starts the window. Elapsed DateDiff / 3600 must
	/// be below 48. A true result clears limited_show, so the offer pops once until something sets
	/// the flag again.
	/// </summary>
	private bool Limited ()
	{
		if (environment.Star < 1) {
			return false;
		}

		if(environment.Limited_offer_time.Ticks==0)
		{
			environment.Limited_offer_time=DateTime.Now;
		}

		long t=MyUtil.DateDiff(DateTime.Now,environment.Limited_offer_time)/3600;

		if (t >= 48||environment.limited_show==false) {
			return false;
		}
		else
		{
			environment.limited_show=false;
		}
		
		return true;
	}

	/// <summary>
	/// Applies the transition from last to now. Each case opens the target panel, then hides the
	/// panel last left open.
	/// </summary>
	public void Change ()
	{
		switch (now) {
		
		case UIStatus.playing:

			// Leaves the menu through the Loading scene, passing "Playing" or "Playing_Low"
			// depending on getHigh.
			Hashtable par = new Hashtable ();

			if (environment.getHigh()) {

				par.Add("Scene","Playing");
			} 
			else
			{
				par.Add("Scene","Playing_Low");
			}

			sceneManager.SetSceneParams("Loading",par);
			Application.LoadLevel("Loading");

			break;
		case UIStatus.shop:

			on (shop_panel);
			
			if (last == UIStatus.start) {
				CloseOther ();
			}

			if (last == UIStatus.level) {
				off (level_panel);
			}

			if (last == UIStatus.scene) {
				off (scene_panel);
			}
			
			if (last == UIStatus.recharge) {
				off (recharge_panel);
			}

			if (last == UIStatus.buy_scene) {
				off (buy_scene_panel);
			}

			if (last == UIStatus.limited_purchase) {
				off (limited_purchase_panel);
			}
			break;
		case UIStatus.buy_scene:

			if (last == UIStatus.shop) {
				off (shop_panel);
			}
			
			if (last == UIStatus.scene) {
				off (scene_panel);
			}
			
			if (last == UIStatus.recharge) {
				off (recharge_panel);
			}

			if (last == UIStatus.level) {
				off (level_panel);
			}
			
			on (buy_scene_panel);
			break;

		case UIStatus.level:

			on (level_panel);

			// Coming from start, the offer may take over. The nested Change pushes level onto the
			// stack, so back from the offer returns to level. The return skips the hiding steps
			// below.
			if (last ==UIStatus.start) {
				CloseOther();
				if(environment.getHigh()&&Limited())
				{
					Change(UIStatus.limited_purchase);
					return;
				}
			}

			if (last == UIStatus.limited_purchase) {
				off (limited_purchase_panel);
			}

			if (last == UIStatus.shop) {
				off (shop_panel);
			}
			
			if (last == UIStatus.recharge) {
				off (recharge_panel);
			}
			
			if (last == UIStatus.scene) {
				off (scene_panel);
			}
			
			break;
		case UIStatus.scene:

			on (scene_panel);

			if(last==UIStatus.limited_purchase) {
				off(limited_purchase_panel);
			}

			if (last == UIStatus.start) {
				CloseOther ();
			}
			
			// Leaving main unloads main_c's content and brings back the resource title.
			if (last == UIStatus.main) {
				off (main_panel);
				main_c.UnLoad();
				on(resource_title);
			}

			if (last == UIStatus.shop) {
				off (shop_panel);
			}

			if (last == UIStatus.recharge) {
				off (recharge_panel);
			}

			if (last == UIStatus.buy_scene) {
				off (buy_scene_panel);
			}

			if (last == UIStatus.level) {
				off (level_panel);
			}
			break;
		case UIStatus.main:

			on (main_panel);

			// Arriving from start, daily, shop, recharge or scene: main_c.Load runs (not for
			// daily) and the resource title is hidden.
			if (last == UIStatus.start) {
				CloseOther ();
				off(resource_title);
				main_c.Load();
			}

			if(last==UIStatus.daily)
			{
				off(daily_panel);
			}

			if(last==UIStatus.limited_purchase) {
				off(limited_purchase_panel);
				off(resource_title);
			}
			
			if (last == UIStatus.shop) {
				off (shop_panel);
				off(resource_title);
				main_c.Load();
			}
			
			if (last == UIStatus.recharge) {
				off (recharge_panel);
				off(resource_title);
				main_c.Load();
			}

			if (last == UIStatus.scene) {
				off (scene_panel);
				off(resource_title);
				main_c.Load();
			}
			// After main is shown, a limited offer takes priority over the daily reward. Either
			// nested Change pushes main, so back returns here.
			if(environment.getHigh()) {
				if(Limited()) {
					Change(UIStatus.limited_purchase);
					return;
				}
			}
			if(environment.daily)
			{
				Change(UIStatus.daily);
			}

			break;
		case UIStatus.recharge:

			on (recharge_panel);
			
			if (last == UIStatus.start) {
				CloseOther ();
			}
			
			if (last == UIStatus.scene) {
				off (scene_panel);
			}

			if (last == UIStatus.level) {
				off (level_panel);
			}
			
			if (last == UIStatus.shop) {
				off (shop_panel);

				// Each entry into recharge logs the screen it came from.
				FlurryLogger.Instance.Coins_Open("Shop");
			}
			if (last == UIStatus.buy_scene) {
				off (buy_scene_panel);

				FlurryLogger.Instance.Coins_Open("buy_scene");
			}
			if (last == UIStatus.limited_purchase) {
				off (limited_purchase_panel);

				FlurryLogger.Instance.Coins_Open("limited_purchase");
			}
			break;
		case UIStatus.daily:
			on(daily_panel);
			FlurryLogger.Instance.DailyBonus_Open(environment.dd);

			if(last==UIStatus.start) {
				CloseOther();
				off(resource_title);
				main_c.Load();
			}
			break;
		case UIStatus.limited_purchase:

			// Remaining offer hours for the log, e.g. a DateDiffTimeHour of 10 gives 38.
			int hour=48-(int)MyUtil.DateDiffTimeHour(DateTime.Now,environment.Limited_offer_time);

			FlurryLogger.Instance.LimitedOffer_Open(hour);

			on(limited_purchase_panel);
			on(resource_title);
			// Runs after both on calls, so every other panel is hidden, including main_panel.
			CloseOther();
			break;
		}
	}

	public void Change (UIStatus u)
	{
		// Re-entering the current status is ignored, so nothing is pushed twice.
		if(now==u)
			return;
		if (now != UIStatus.start)
			stack.Add (now);

		// The feature view is shown on entering scene and hidden on leaving it. back keeps the
		// same rule.
		if (u == UIStatus.scene) {
			testAndroid.showFeatureview ();
		}

		if (now == UIStatus.scene) {
			testAndroid.hideFeatureview ();
		}

		last = now;
		now = u;
		if(stack.Contains(now))
		{
			stack.Remove(now);
		}
		Change ();
	}

	/// <summary>
	/// Handles one step of "back" in priority order: close the exit prompt, else hide a showing ad,
	/// else pop the stack, else open the exit prompt.
	/// </summary>
	public void back ()
	{	
		if (exit_panel.active == true) {
			exit_panel.SetActiveRecursively (false);
			testAndroid.hideAds ();
		}
		else
		if(testAndroid.isAdsShowing())
		{
			testAndroid.hideAds();
		}
		else
		if (stack.Count != 0) {

			if (now == UIStatus.scene) {
				testAndroid.hideFeatureview ();
			}
			last = now;
			// The popped status becomes now without being pushed again, and the one being left is
			// dropped.
			now = stack [stack.Count - 1];
			
			if (now == UIStatus.scene) {
				testAndroid.showFeatureview ();
			}
			stack.RemoveAt (stack.Count - 1);
			
			Change ();
		} else {	
			exit_panel.SetActiveRecursively (true);
			testAndroid.showExitview ();
		}
	}

	void LateUpdate ()
	{
		// Escape routes to back, so the hardware back key and the Back button behave the same.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			back();
			AudioManager.Instance.click();
			return;
		}
	}

	/// <summary>
	/// Returns true when the click was handled. The video, Back and caidan buttons work in every
	/// status. Other names are dispatched by now, and anything unmatched returns false.
	/// </summary>
	public override bool ButtonClick (UIEvent button)
	{
		if (button.name.Contains ("video")) {
			VideoRefresh(testAndroid.isVideoReady());
			testAndroid.ShowVideo();
			return true;
		}

		if (button.name.Equals ("Back")) {

			back ();
			
			return true;
		}

		if (button.name.Equals ("caidan")) {
			time = testAndroid.getServerTime ();
			tt1 = new DateTime (time);
			tt2 = environment.Caidan_time;
			// Grants the caidan only when the DateDiff from the stored caidan time reaches 28740
			// and Caidan.instance.get is set.
			if (MyUtil.DateDiff (tt1, tt2) >= 28740 && Caidan.instance.get) {
				environment.getCaidan (tt1);
			}
			return true;
		}

		// While the daily panel is open, any other button closes it.
		if(now==UIStatus.daily)
		{
			back();
			return true;
		}

		if (now == UIStatus.limited_purchase) {
			
			if (button.name.Equals ("Store")) {	
				Change (UIStatus.shop);
				return true;
			}
			if (button.name.Equals ("Recharge")) {	
				Change (UIStatus.recharge);
				return true;
			}
			
			if (button.name.Equals ("buy")) {	

				if(environment.BuyLimitedOffer())
				{
					// A successful purchase drops any stacked offer entry and goes back. A failed
					// one sends the player to recharge.
					stack.Remove(UIStatus.limited_purchase);
					back();
				}
				else
				{
					Change(UIStatus.recharge);
				}

				return true;
			}
			
			return false;
		}
		
		if (now == UIStatus.recharge) {
			
			if (button.name.Equals ("Store")) {	
				Change (UIStatus.shop);
				return true;
			}
			
			if (button.GetComponent<NGUICashItem>()) {	
				button.GetComponent<NGUICashItem>().Click();
				return true;
			}
			return false;
		}
		
		if (now == UIStatus.shop) {
			
			if (button.name.Equals ("Recharge")) {	
				Change (UIStatus.recharge);
				return true;
			}
			
			if (button.name.Equals ("buy")) {	
				// A failed shop purchase opens recharge.
				if (shop.Buy () == false) {	
					Change (UIStatus.recharge);
				}
				return true;
			}
			
			if (button.name.Equals ("equip")) {	
				shop.Equip ();
				return true;
			}
			
			if (button.name.Equals ("information")) {		
				shop.Information ();
				return true;
			}

			if (button.name.Equals ("Shopleft")) {
				shop_panel.GetComponentInChildren<NGUIShopScroll>().left();
				return true;
			}

			if (button.name.Equals ("Shopright")) {
				shop_panel.GetComponentInChildren<NGUIShopScroll>().right();
				return true;
			}

			if (button.name.Equals ("item_left")) {		
				shop.itemLeft();
			}

			if (button.name.Equals ("item_right")) {		
				shop.itemRight();
			}
			return false;
		}
		
		if (now == UIStatus.buy_scene) {
			
			if (button.name.Equals ("Store")) {	
				Change (UIStatus.shop);
				return true;
			}

			if (button.name.Equals ("close_BuyScene")) {	
				back();
				return true;
			}

			if (button.name.Equals ("Store")) {	
				Change (UIStatus.shop);
				return true;
			}
			if (button.name.Equals ("buy_scene")) {
				if(buy_scene.Buy()==false)
				{
					Change (UIStatus.recharge);
					return true;
				}
				// On success, back returns to the previous status, normally scene. Then level
				// opens with that status stacked behind it.
				back();
				Change(UIStatus.level);
				return true;
			}
			if (button.name.Equals ("Recharge")) {
				Change (UIStatus.recharge);
				return true;
			}
			return false;
		}

		if (now == UIStatus.level) {
			
			if (button.name.Equals ("Recharge")) {
				Change (UIStatus.recharge);
				return true;
			}
			if (button.name.Equals ("Store")) {
				Change (UIStatus.shop);
				return true;
			}
				
			// Substring matches, tested after Recharge and Store. ScrollTo is skipped when the
			// camera already shows that page.
			if (button.name.Contains ("left")) {
				if(ca.choosed != 0)
				ca.ScrollTo(0);
				return true;
			}
			
			if (button.name.Contains ("right")) {
				if(ca.choosed != 1)
				ca.ScrollTo(1);
				return true;
			}

			if(button.GetComponent<NGUILevelItem>())
			{
				button.GetComponent<NGUILevelItem>().Click();
				return true;
			}
			return false;
		}
		
		if (now == UIStatus.scene) {
			
			if (button.name.Equals ("Recharge")) {
				Change (UIStatus.recharge);
				return true;
			}
			if (button.name.Equals ("Store")) {
				Change (UIStatus.shop);
				return true;
			}

			if (button.GetComponent<NGUISceneItem>()!=null) {
				button.GetComponent<NGUISceneItem>().Click();
				return true;
			}
			
			if (button.name.Equals ("Scene_go_left")) {
				ggg.Last ();
				return true;
			}
			if (button.name.Equals ("Scene_go_right")) {
				ggg.Next ();
				return true;
			}
			
			return false;
		}
	
		if (now == UIStatus.main) {
			
			if (button.GetComponent<NGUIRadioToggle>()!=null) {
				button.GetComponent<NGUIRadioToggle>().Click();
				return true;
			}
			
			if (button.name.Equals ("main_button_daily")) {
				Change(UIStatus.daily);
				return true;
			}

			if (button.name.Equals ("limited_purchase")) {
				Change(UIStatus.limited_purchase);
				return true;
			}
			
			if (button.name.Equals ("main_button_guidance")) {
				Hashtable par = new Hashtable ();
				par.Add ("Scene", "Guide");
				sceneManager.SetSceneParams ("Loading", par);
				Application.LoadLevel ("Loading");
				return true;
			}

			if (button.name.Contains ("exit_yes")) {
				testAndroid.Exit();
				return true;
			}
			if (button.name.Contains ("exit_no")) {
				exit_panel.SetActiveRecursively(false);
				testAndroid.hideAds();
				return true;
			}
			
			if (button.name.Contains ("moregame")) {
				testAndroid.MoreGame();
				environment.moregame=true;
				// Hides the object holding the moregame component after the other games are
				// opened.
				GetComponentInChildren<moregame>().gameObject.active=false;
				return true;
			}


			if (button.name.Equals ("main_play")) {
				// Runs the Guide scene instead of scene selection when getHigh and Freshman are
				// both true.
				if(environment.getHigh()&&environment.Freshman)
				{
					Hashtable par = new Hashtable ();
					par.Add ("Scene", "Guide");
					sceneManager.SetSceneParams ("Loading", par);
					Application.LoadLevel ("Loading");
				}
				else
				{

					Change(UIStatus.scene);
				}

				return true;
			}
		}
		return false;

	}
}
