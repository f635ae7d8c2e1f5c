/*
 * Holds the player's saved state as a single instance that GetInstance creates on first use. The
 * private constructor loads each value through FileUtils, and most property setters save the new
 * value at once and raise one of the public events so listeners can refresh. Level, scene, item,
 * coin and tip definitions come from the Hashtable built by Init and are looked up by keys such as
 * "level_2_5". Purchase, reward and unlock methods change money through the Cash setter and mark
 * Info objects as owned before calling their save(). Several options are flags where only the
 * presence of the stored key counts.
 */
using Privedex.Info;
using Privedex.Support;
using System;
using System.Collections;
using UnityEngine;
namespace Privedex.Constant
{
	public class MyEnvironment
	{
		//字段
		private  bool add_free;
		private int level_record;
		private int star;

		private int prop;
		private bool high=false;
		public bool first_ads=false;
		public int ads;
		private bool notifacation=false;
		private bool vibrate=false;
		public bool rate=true;
		private bool voice = true;
		private int scene = 1;
		private int[] scene_lv;
		private int lv = 1;
		private int lv_num = 30;

		/// <summary>
		/// Only indices 1 to 4 are loaded by the constructor; index 0 keeps its default of 0.
		/// </summary>
		private int[] clothes=new int[5];//-----衣服
		public bool other_week=false;

		public int game_days;
		public bool first_got=false;
		public delegate void OnHandleAction(int scene);
		public delegate void OnLevelChange(int scene);
		public delegate void OnBuy();
		public delegate void OnResourcesChange();
		public delegate void OnBuyCash(int num);
		public delegate void OnSceneUnlock(int scene);
		public delegate void OnViedoInit(bool t);
		public delegate void OnViedoBonus();
		public delegate void OnVoiceChange(bool voice);
		public event OnHandleAction onHandleAction;
		public event OnSceneUnlock onSceneUnlock;
		public event OnBuy onBuy;
		public event OnLevelChange onLevelChange;
		public event OnResourcesChange onResourcesChange;
		public event OnBuyCash onbuyCash;
		public event OnViedoInit onViedoInit;
		public event OnViedoBonus onViedoBonus;
		public event OnVoiceChange onVoiceChange;
		private static MyEnvironment sEnvironment;
		private int cash;
		private int day = 1;
		private FileUtils data; //---存取文件
		public Hashtable info; //info就存储了所有信息
		private Init init;
		private bool freshman = false;

		private string deviceId;
		private int[] item; //---使用的道具数组
		public int dd = 1;
		private string id = null;
		public bool yindao = true;
		public bool daily = false;
		public long ticks;

		private int booster_time = 0;
		/// <summary>
		/// DateTime(0) stands for a time that was never saved.
		/// </summary>
		private DateTime limited_offer_time = new DateTime(0);
		private DateTime caidan_time = new DateTime(0);
		public bool limited_show = true;
		public bool limited_buy = true;

		public bool moregame = false;
		public bool firstVideoBonus = true;
		/// <summary>
		/// Saves t1 through Caidan_time, then grants a random sum: Random.Range(10,101) excludes
		/// 101, so n lies from 110 to 200.
		/// </summary>
		public void getCaidan(DateTime t1)
		{

			Caidan_time = t1;
			int n = UnityEngine.Random.Range(10,101)+100;
			Cash += n;
			if (onbuyCash != null)
				onbuyCash(n);
		}
		/// <summary>
		/// Makes the next getVideoBonus call pay the full 200 again.
		/// </summary>
		public void refreshVideoBonus()
		{
			firstVideoBonus = true;
			data.WriteFile("firstVideoBonus",firstVideoBonus);
		}
		/// <summary>
		/// Pays 200 after a refresh and 100 on later calls, clearing and saving the flag on the
		/// full payout; onViedoBonus fires before cash changes, and onbuyCash fires after with the
		/// amount paid.
		/// </summary>
		public void getVideoBonus()
		{
			int c = 200;
			if(!firstVideoBonus)
			{
				c /= 2;
			}
			else
			{
				firstVideoBonus = false;
				data.WriteFile("firstVideoBonus",firstVideoBonus);
			}

			if (onViedoBonus != null)
				onViedoBonus();
			Cash += c;
			if (onbuyCash != null)
				onbuyCash(c);
		}
		public void VideoInit(bool t)
		{
			if (onViedoInit != null)
				onViedoInit(t);
		}
		
		/// <summary>
		/// Each value is read only if its key exists, so a first run keeps the field defaults.
		/// Scene and Lv go through their setters, which save the value again; no handler can be
		/// subscribed yet, so their events do nothing here.
		/// </summary>
		private MyEnvironment()
		{
			data = FileUtils.getInstance();


			//游戏启动天数统计
			game_days = 0;


			booster_time = 0;
			if (data.ReadFile ("firstVideoBonus") != null) {
				firstVideoBonus = data.ReadBool("firstVideoBonus"); 
			}
			//加时间
			if(data.ReadFile("booster_time")!=null)
			{
				booster_time = data.ReadInt("booster_time");
			}

			if(data.ReadFile("caidan_time")!=null)
			{
				caidan_time = new DateTime(data.ReadLong("caidan_time"));
			}




			vibrate = false;
			if(data.ReadFile("vibrate")!=null)
			{
				vibrate = data.ReadBool("vibrate");
			}
			// The first run stores today's midnight ticks and leaves game_days at 0; later runs
			// use MyUtil.DateDiffDay between now and that date, plus one.
			if(data.ReadFile("game_days")!=null)
			{
				long l = data.ReadLong("game_days");

				DateTime d = new DateTime(l);
				DateTime now = DateTime.Now;
				int days = (int) MyUtil.DateDiffDay(now,d);
				game_days = days + 1;
			}else
			{
				DateTime now = DateTime.Now;
				now = new DateTime(now.Year,now.Month,now.Day);
				data.WriteFile("game_days",now.Ticks);
			}
			// other_week, rate, yindao, limited_buy, add_free and freshman depend only on whether
			// the key exists, so writing false to limited_buy still turns the offer off on the
			// next launch.
			if(data.ReadFile("other_week")!=null)
			{
				other_week = true;
			}else
			{
				other_week = false;
			}
			if(data.ReadFile("rate")!=null)
			{
				rate = true;
			}
			if(data.ReadFile("level_record")!=null)
			{
				level_record = data.ReadInt("level_record");
			}
			//获取衣服
			for (int i = 1; i <=4; i++) {
				clothes[i] = 1;
				if(data.ReadFile("jilu:clothes_" + i)!=null)
				{
					clothes[i] =data.ReadInt("jilu:clothes_" + i);
				}
			}

			//获取场景等级
			if(data.ReadFile("Scene_jilu")!=null)
			{
				Scene =  data.ReadInt("Scene_jilu");
			}
			if(data.ReadFile("LV_jilu")!=null)
			{
				Lv =  data.ReadInt("LV_jilu");
			}

			// Three slots of last used items, 0 when nothing is saved; EquipItem and Item use the
			// same keys.
			item = new int[3];
			for (int i = 0; i < 3; i++)
			{
				item[i]  = 0;
				if(data.ReadFile("daojujilu"+i)!=null)
				{
					item[i]  = data.ReadInt("daojujilu"+i);
				}
			}

			yindao = true;
			if(data.ReadFile("yindao")!=null)
			{
				yindao = false;
			}
			if(data.ReadFile("limited_offer_time")!=null)
			{
				limited_offer_time = new DateTime(data.ReadLong("limited_offer_time"));
			}
			if(data.ReadFile("limited_buy")!=null)
			{
				limited_buy = false;
				limited_show = false;
			}

			init = new Init();
			info = init.hash;
			first_ads=true;
			id = data.ReadFile("obj_id");
			add_free = false;
			if(data.ReadFile("add_free")!=null)
			{
				add_free = true;
			}
			getDeviceId();
			// The default of 100 is replaced by any saved cash below.
			cash=100;

			//star初始化
			string str = data.ReadFile ("star_num");
			if(str!=null)
			{

				star = int.Parse(str);
			}

			str = data.ReadFile ("freshman");
			if (str != null) {
				freshman = false;
			} else {
				freshman = true;
			
			}
			str = data.ReadFile ("cash");
			if (str != null) {
				cash = int.Parse (str);
			}

			str = data.ReadFile ("voice");
			if (str != null) {
				voice = bool.Parse (str);
			}
			str = data.ReadFile ("notifacation");
			if (str != null) {
				notifacation = bool.Parse (str);
			}
			str = data.ReadFile ("daily_day");
			if (str != null) {
				dd = day = int.Parse (str);
			}
		}
		//返回info数据--时间节点
		public Privedex.Info.DateAward getDateAward (int t)
		{
			string key = "date_award_" + t;
			// The as cast yields null for a missing key or an entry of another type; the other
			// getters behave the same.
			return this.info[key] as Privedex.Info.DateAward;
		}

		public Privedex.Info.Tips getTips (int num)
		{
			string key = "Tip_" + num;
			return this.info[key] as Privedex.Info.Tips;
		}
		public DateTime Caidan_time
		{
			get
			{
				return caidan_time;
			}
			set
			{
				data.WriteFile("caidan_time", value.Ticks);
				caidan_time = value;
			}
		}

		
		public DateTime Limited_offer_time
		{
			get
			{
				return limited_offer_time;
			}
			set
			{
				data.WriteFile("limited_offer_time", value.Ticks);
				limited_offer_time = value;
			}
		}

		/// <summary>
		/// Needs at least 6000 cash and adds 6000 through Cash. limitedTime is 48 minus the hours
		/// between now and the offer time, so 10 hours gives 38. The saved limited_buy key hides
		/// the offer on later launches.
		/// </summary>
		public bool BuyLimitedOffer()
		{
			if (cash >= 6000) {
				
				int limitedTime = 48-(int)MyUtil.DateDiffTimeHour(DateTime.Now, this.Limited_offer_time);
				Jalrinor.Cs.Singleton<FlurryLogger>.Instance.LimitedOffer_Purchase(cash, limitedTime);
				Cash += 6000;
				if (onbuyCash != null)
					onbuyCash(12000);
				Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Out("limited_offer",12000);
				limited_buy = false;
				limited_show = false;
				data.WriteFile ("limited_buy", false);
				return true;
			}
			return false;
		}
		public int Booster_time
		{
			set{
				data.WriteFile ("booster_time", value);
				booster_time = value;
			}
			get{
				return booster_time;
			}
		}
		//flurry level数据
		public int Level_record
		{
			get
			{
				return level_record;
			}
			set
			{
				// Only raises the record; a lower or equal value is ignored and nothing is
				// written.
				if(level_record<value)
				{
					level_record = value;
					data.WriteFile ("level_record", level_record);
				}
			}
		}
		//返回现在天数
		public int Day
		{
			get{
				return day;
			}
		}
		//获得关卡
		public int nLevel
		{
			get
			{
				// Flattens scene and level with lv_num (30) levels per scene: scene 2, level 5
				// gives 35.
				return (this.scene-1) * lv_num + this.lv;
			}
		}
		//获得day
		public Privedex.Info.DateAward getAward (int num)
		{
			string key = "date_award_" + num;
			return this.info[key] as Privedex.Info.DateAward;
		}
		//id生成
		public string ID
		{
			set
			{
				id  = value;
				data.WriteFile ("obj_id", id);
			}
			get
			{
				return  id;
			}
		}

		public int Star
		{
			get
			{
				return this.star;
			}
			set
			{
				// onResourcesChange runs before the save, with the new star value already in
				// place.
				this.star = value;
				//resources changes
				if (this.onResourcesChange != null)
				{
					this.onResourcesChange();
				}
				data.WriteFile ("star_num", this.star);
			}
		}

		//新手指导结束
		public void yindaojiesu()
		{
			data.WriteFile("yindao",1);
			yindao=false;
		}
		public  void refreshRank(UnityEngine.WWW response)
		{
			if (response == null)
			{
				return;
			}
		}

		/// <summary>
		/// 记录上次领取礼包的时间戳 
		/// </summary>
		public void getAward( Privedex.Info.DateAward a)
		{
			// Saves the current public ticks and dd fields, so both must hold the claim time and
			// day before this call; day then takes dd.
			Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Out("daily_bonus",a.cash);
			Cash+=a.cash;
			if(onbuyCash!=null)
				onbuyCash(a.cash);
			data.WriteFile ("last_date_reward_time", ticks);
			data.WriteFile ("daily_day", dd);
			day = dd;
			daily = false;
		}
		//新手指导完成
		public void NoviceguidanceFinish()
		{
			data.WriteFile ("freshman", "yes");
			freshman = false;
		}
		//addfree
		public bool AddFree{
			get{
				// 判断是否已购买无广告
				return add_free;
			}
		}
		/// <summary>
		/// Turns ad removal on once; later calls return without writing.
		/// </summary>
		public void ChangeAddFree()
		{

			if (AddFree) {

				return;}
			add_free = true;
			data.WriteFile ("add_free", true);

		}

		public string DeviceID
		{
			get
			{
				return deviceId;
			}
		}

		public bool Freshman{
			get{
				return freshman;
			}
		}
		
		public bool BuyItem(ref Privedex.Info.Items s) {
			// Succeeds when item_coin does not exceed cash, so 300 against 300 passes; it then
			// deducts the cost, marks the item owned and saves it before logging.
			if (s.item_coin <= cash) {

				Cash-=s.item_coin;
				s.have=1;
				s.save();
				Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Consume(GetInstance().game_days,level_record,s.key,s.item_coin);
				Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Item_Purchase(s.key);
				return true;
			} else {
				return false;	
			}
		}
		//场景购买
		public void buyScene(ref Privedex.Info.Scene s){
			// Marks the scene and its first level owned and saves both, then deducts cost_coin
			// through Cash.
			s.have=1;
			s.save();
			string key="level_" + s.num + "_" + 1;

			Privedex.Info.Level lv=this.info[key] as Privedex.Info.Level;
			lv.have=1;
			lv.save();
			Cash-=s.cost_coin;
			
			Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Consume(GetInstance().game_days,level_record,s.key,s.cost_coin);
		}

		/*人民币钻石*/
		public bool buyCoin (Privedex.Info.Coin b) {

			Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Out ("buy", b.coin);
			Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Coins_Purchased (game_days, level_record, "buy_cash", b.dollar);
					// Always credits b.coin and returns true; the Cash cap still limits the
					// balance to 999999.
					Cash += b.coin;
			if ( onbuyCash!=null)
				{onbuyCash(b.coin);}
					return true;
		}
		//获取物品
		public Privedex.Info.Items getItem (int a, int b) {
			string key = "Item_" + a + "_" + b;
			return this.info[key] as Privedex.Info.Items;
		}
		//获取金币
		public Privedex.Info.Coin getCoin (int num) {
			string key = "coin" + num;
			return this.info[key] as Privedex.Info.Coin;
		}
		//获取当前关卡
		public Privedex.Info.Level getCurrentLevel () {
			string key = "level_" + this.scene + "_" + this.lv;
			return this.info[key] as Privedex.Info.Level;
		}
		//获取具体关卡
		public Privedex.Info.Level getLevel (string key) {
			return this.info[key] as Privedex.Info.Level;
		}
		//有关卡场景
		public Privedex.Info.Level getLevel (int l, int s) {
			// Takes the level first but builds the key scene first, so getLevel(5,2) looks up
			// level_2_5.
			string key = "level_" + s + "_" + l;
			return this.info[key] as Privedex.Info.Level;
		}
		//有关卡
		public Privedex.Info.Level getLevel (int l) {
			string key = "level_" + this.scene + "_" + l;
			return this.info[key] as Privedex.Info.Level;
		}
		//获取具体物品
		public Privedex.Info.Buck getBuck (int num) {
			string key = "diamond" + num;
			return this.info[key] as Privedex.Info.Buck;
		}
		//获取场景信息，场景数据
		public Privedex.Info.Scene getScene (int s) {
			string key = "scene_" + s;
			return this.info[key] as Privedex.Info.Scene;
		}
		//场景传进来key获取数据
		public Privedex.Info.Scene getScene (string key) {
			return this.info[key] as Privedex.Info.Scene;
		}
		//所有场景解锁
		public void unlockScene () {
			// Scene 1 is skipped. Scenes 2 to 4 open when star meets star_request and they are not
			// yet owned, which also opens their level 1 and raises onSceneUnlock once per newly
			// opened scene.
			for (int i = 2; i <= 4; i ++) {
				string key = "scene_" + i;
				Privedex.Info.Scene s = getScene (key);
				if (s.star_request <= star && s.have == 0) {
					s.have = 1;
					key = "level_" + i + "_" + 1;
					Debug.Log (key);
					Privedex.Info.Level l = getLevel (1, i);
					l.have = 1;
					s.save ();
					l.save (); 
					if (this.onSceneUnlock != null) {
						this.onSceneUnlock (i);
					}
				}
			}
		}

		public  void EquipItem(int a,int t)
		{
			// a is a slot from 0 to 2 in the three-slot array.
			item[a]=t;
			data.WriteFile("daojujilu"+a,t);
		}
		//取上次使用的道具
		public  int[] Item
		{
			get
			{
				return item;
			}
			set
			{
				item = value;
				// value needs at least three entries; only the first three are saved.
				for (int i = 0; i < 3; i++)
					data.WriteFile("daojujilu"+i,item[i]);
			}
		}

		//开启解锁下一关
		public void unlock () {
			// Opens only the next level in the current scene; the first level of the next scene
			// comes from unlockScene once enough stars are held.
			if (lv < lv_num) {
				string key = "level_" + this.scene + "_" + (this.lv + 1);
				Privedex.Info.Level l = getLevel (key);
				if (l.have == 0) {
					l.have = 1;
					l.save ();
				}
			}
			//循环所有场景：如果如果星星大于s.star_request 就解锁
			unlockScene ();
		}

		public void unlockAll () {
			// Opens all four scenes and every level in each, raising onSceneUnlock for every
			// scene, even one already owned.
			for (int i = 1; i <= 4; i ++) {
				string key = "scene_" + i;
				Privedex.Info.Scene s = getScene(key);
				s.have = 1;
				s.save ();
				if (this.onSceneUnlock != null) {
					this.onSceneUnlock (i);
				}
				//levels
				for(int j=1;j<=lv_num;j++){
					key = "level_" + i + "_" + j;
					Privedex.Info.Level l = getLevel(key);
					l.have=1;
					l.save();
				}
			}


		}

		//返回环境自身
		public static MyEnvironment GetInstance()
		{
			if (sEnvironment == null)
			{
				sEnvironment = new MyEnvironment();
			}
			return sEnvironment;
		}

		public bool getHigh()
		{
			// Copies SysInfoManager.SysLevelHigh into high, and High returns it until the next
			// call.
			return high=SysInfoManager.SysLevelHigh;
		}
		private void getDeviceId()
		{
			// Any exception from the Android call, for example when not running on Android, is
			// logged and leaves deviceId null.
			try{
				
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				
				deviceId = jo.Call<string>("getDeviceId");
			}catch(Exception e){
				Dev.Log.E(e);
				deviceId = null;
			}
		}

		public void Rate()
		{
			rate = true;
			data.WriteFile ("rate", true);
			
		}

		public int[] Scene_lv
		{
			get{
				// Built on first access as six entries of 9; nothing saves it.
				if(scene_lv==null)
				{
					scene_lv=new int[6];
					for(int i=0;i<6;i++)
					{
						scene_lv[i]=9;
					}
				}
				return scene_lv;
			}
		}
		public bool Voice
		{
			get
			{
				return voice;
			}
			set
			{
				voice = value;

				if(voice==false)
				{
					Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Close_Music();
				}

				//voice changed event
				if (this.onVoiceChange != null)
				{
					this.onVoiceChange(value);
				}
				data.WriteFile ("voice", value.ToString ());	

			}
		}
		public bool Notifacation
		{
			get
			{
				return notifacation;
			}
			set
			{
				notifacation = value;	
				data.WriteFile ("notifacation", value);
			}
		}
		public bool Vibrate
		{
			get
			{
				return vibrate;
			}
			set
			{
				vibrate = value;
				if(vibrate==false)
				{
					Jalrinor.Cs.Singleton<FlurryLogger>.Instance.Close_Shake();
				}
				data.WriteFile ("vibrate", value);
			}
		}
		public int Cash
		{
			set
			{
				// Caps the value at 999999, so 999500 plus 1000 stores 999999; there is no lower
				// bound. The value is saved before onResourcesChange runs.
				if(value > 999999){
					value = 999999;
				}
				cash = value;
				data.WriteFile("cash",cash);
				if (this.onResourcesChange != null)
				{
					this.onResourcesChange();
				}
			}

			get
			{
				return cash;
			}

		}
		public int Scene
		{
			get
			{
				return scene;
			}
			set
			{
				// Handlers run before the field changes, so reading Scene inside them still gives
				// the old scene.
				if (this.onHandleAction != null)
				{
					this.onHandleAction(value);
				}

				this.scene = value;
				data.WriteFile("Scene_jilu",value);
			}

		}
		public int Lv
		{
			get
			{
				return lv;
			}
			set
			{
				// As with Scene, handlers see the old lv and receive the new one as an argument.
				if (this.onLevelChange != null)
				{
					this.onLevelChange(value);
				}


				this.lv = value;

				data.WriteFile("LV_jilu",value);
			}
		}
		public int Prop
		{
			set
			{
				// Kept only in memory; unlike most setters it neither saves nor raises an event.
				prop = value;
			}
			get
			{
				return prop;
			}
		}
		public bool High{
			get {

				return high;
			}
		}

		/// <summary>
		/// Moves the lv and scene fields directly, so nothing is saved and no event fires. Past
		/// lv_num it goes to level 1 of the next scene, so scene 2 level 30 becomes scene 3 level
		/// 1, and it returns false after the move if that scene is not owned. Scene 4 level 30
		/// returns false unchanged.
		/// </summary>
		public bool nextLv () {
			if (lv==lv_num && scene==4) {
				return false;
			}
			this.lv ++;
			if (lv > lv_num) {
				this.lv = 1;
				this.scene ++;
				if(getScene(scene).have==0)
				{
					return false;
				}
			}


			return true;
		}



	}
}
