/*
 * Calls methods on the current Android activity from Unity: each call looks up
 * UnityPlayer.currentActivity again and invokes a named Java method. The shared MyEnvironment is
 * captured in a static field when the class is first used. The banner, feature and exit ad calls
 * return early once AddFree is set, while video, rating, purchase, more-games and readiness
 * queries always reach the activity.
 */
using UnityEngine;
using Privedex.Constant;

public class testAndroid : MonoBehaviour {
	private float t=0;

	//设置静态从这获得游戏曾经的环境
	static MyEnvironment environment=MyEnvironment.GetInstance();
	private AndroidJavaObject m_activity;

	//取得GameCtrol类数据
	GameController game;
	
	/// <summary>
	/// Finds the scene object named GameController; this fails if it is missing.
	/// </summary>
	void  Start () {
		game = GameObject.Find ("GameController").GetComponent<GameController>();
	}
	public static  void Exit()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("Exit");
	}
	/// <summary>
	/// Uses local device time; no server is contacted.
	/// </summary>
	public static long getServerTime()
	{
		return System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Does nothing once ads are removed.
	/// </summary>
	public static void showFeatureview()
	{
		if( environment.AddFree)
		{
			
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("showFeatureview");
	}

	public static void hideFeatureview()
	{
		if( environment.AddFree) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("hideFeatureview");
	}
	
	/// <summary>
	/// Unlike the ad display calls, this is not gated on AddFree.
	/// </summary>
	public static void ShowVideo()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("ShowVideo");
	}
	
	public static void hideExitview()
	{
		if( environment.AddFree) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("hideExitAds");
	}

	public static void showExitview()
	{
		if( environment.AddFree) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("showExitAds");
	}
	public static void Rate()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("rate");
		
	}

	/// <summary>
	/// Queries the activity and returns the Java boolean; like the other calls, it throws when no
	/// Android activity exists.
	/// </summary>
	public static bool isReady()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		return jo.Call<bool>("isFullScreenSmallIsReady");
	}

	public static bool isVideoReady()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		return jo.Call<bool>("CanShowVideo");
	}
	public static bool isAdsShowing()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		return jo.Call<bool>("isFullScreenSmallIsShowing");
	}
	public static void purchase(int t)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Passes t to the activity's purchase method unchanged.
		jo.Call("purchase",t);
		
	}

	public static void showAds()
	{
		if( environment.AddFree) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("showAds");
	}

	public static void hideAds()
	{
		if( environment.AddFree) {
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("hideAds");
	}

	public static void MoreGame () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("moreGames");
	}
}
