/*
 * Shows a countdown until the box can be collected, based on the time from
 * testAndroid.getServerTime() rather than the device clock. On the first run Start stores that
 * time as Caidan_time. Update advances the clock by locally elapsed ticks and counts down 8 × 3600
 * seconds from Caidan_time. Change takes new times from AndroidReceiver, and a time of 0 or less
 * hides the countdown.
 */
using UnityEngine;
using System;
using System.Collections;
using Privedex.Constant;

public class Caidan : MonoBehaviour {

	long time;

	public GameObject caidan;

	public UILabel caidan_time;

	private MyEnvironment environment;

	DateTime tt1;
	DateTime tt2;

	long tt3;
	long tt4;

	private AndroidReceiver an;

	 public bool get;

	public static Caidan instance;

	private Vector3 speed = new Vector3(0,0,0.5f);

	private float xx;

	// Use this for initialization
	void Start () {

		if(instance == null){
			instance = this;
		}else{
			Destroy(this);
		}

		environment = MyEnvironment.GetInstance();

		time = testAndroid.getServerTime();

		an = AndroidReceiver.instance;

		if(time > 0){
			tt1 = new DateTime(time);
			tt2 = environment.Caidan_time;

			// Zero ticks means no start time has been stored yet.
			if(tt2.Ticks == 0){
				tt2 = tt1;
				environment.Caidan_time = tt1;
			}else if(MyUtil.DateDiffTimeHour(tt1,tt2) >= 8){
				get = true;
				caidan_time.text = "00:00:00";
				caidan.GetComponent<TweenRotation>().enabled = true;
			}
		}

		StartCoroutine(PollServerTime());

		//订阅时间变化事件
		if(an != null){
			an.onHandleAction += Change;
		}

		tt3 = DateTime.Now.Ticks;
	}

	private void OnDestroy(){
		if(an != null){
			an.onHandleAction -= Change;
		}
	}

	//时间变化回调函数
	private void Change(long time){
		this.time = time;
		// The new time is now: ticks are counted on from here, not from the last frame run.
		tt3 = DateTime.Now.Ticks;

		if(time <0){
			// Update does not run once disabled, so its hiding branch is done here.
			get = false;
			caidan_time.gameObject.SetActiveRecursively(false);
			this.enabled = false;
		}else{
			this.enabled =true;
		}
	}

	IEnumerator PollServerTime() {
		while (true) {
			yield return new WaitForSeconds(60);

			testAndroid.getServerTime();
		}
	}

	// Update is called once per frame
	void Update () {

		if(time > 0){

			if(!caidan_time.gameObject.active)
				caidan_time.gameObject.SetActiveRecursively(true);

			tt4 = DateTime.Now.Ticks;

			caidan.transform.eulerAngles = Vector3.zero;

			// Adds the ticks elapsed since the last frame, so the clock keeps running between time
			// updates.
			time += (tt4-tt3);

			tt3 = tt4;

			tt1 = new DateTime(time);

			long xx = MyUtil.DateDiff(tt1,environment.Caidan_time);

			// Seconds left of the 8 × 3600: with 3725 left the label reads 01:02:05.
			xx = 8*3600-xx;

			if(xx > 0){
				
				long ss,mm,hh;
				ss = xx%60;
				mm = (xx/60)%60;
				hh = xx/3600; 
				
				string hhh = string.Empty+hh;
				string mmm = string.Empty+mm;
				string sss = string.Empty+ss;
				
				if(ss < 10){
					sss = "0"+ss;
				}
				if(mm < 10){
					mmm = "0"+mm;
				}
				if(hh < 10){
					hhh = "0"+hh;
				}

				get = false;

				caidan_time.text = hhh+":"+mmm+":"+sss;

				caidan.GetComponent<TweenRotation>().enabled = false;
			}else{
				// get makes the expiry set the label and start the rotation only once.
				if(!get){
					get = true;
					caidan_time.text = "00:00:00";
					caidan.GetComponent<TweenRotation>().enabled = true;
				}
			}

		}else{

			get = false;

			if(caidan_time.gameObject.active)
				caidan_time.gameObject.SetActiveRecursively(false);
		}

	}
}
