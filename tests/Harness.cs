using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Privedex.Constant;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the console player does: the start's scenes on the Unity stand-in, frames at
/// 30 a second, clicks sent to named objects and fingers on the screen.
/// </summary>
public static class Play
{
	static bool registered, lowDevice;
	static string prefs;

	/// <summary>
	/// A first launch with no saved data, on a high-end phone or a low-end one.
	/// </summary>
	public static void Start(string scene = "Loading", bool low = false)
	{
		prefs = Path.GetTempFileName();
		lowDevice = low;
		Restart(scene);
	}

	/// <summary>
	/// A player past the tutorial who took today's reward, launched to the main menu.
	/// </summary>
	public static void Returning(int cash = 100, int stars = 0, params (string key, object value)[] saved)
	{
		Launch(false, cash, stars, saved);
	}

	/// <summary>
	/// A returning player on either kind of phone, in scene 1's level lv with the gun raised.
	/// </summary>
	public static GameController PlayLevel(int lv, bool low = false)
	{
		Launch(low, 100, 0, ("level_1_" + lv + "have", 1));
		EnterLevel(lv);
		return Aiming();
	}

	static void Launch(bool low, int cash, int stars, params (string key, object value)[] saved)
	{
		Start(low: low);
		Saved("freshman", "yes");
		Saved("last_date_reward_time", DateTime.Today.Ticks);
		Saved("cash", cash);
		Saved("star_num", stars);
		foreach (var v in saved) {
			Saved(v.key, v.value);
		}
		Restart();
		Wait(1.1f);
	}

	/// <summary>
	/// Quits and launches again on the same saved data; the game's singletons start over.
	/// </summary>
	public static void Restart(string scene = "Loading")
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("LOW_END_DEVICE", lowDevice ? "1" : null);
		Activity.paid = false;
		Host.Reset();
		foreach (Type t in typeof(GameController).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && f.FieldType.Assembly == t.Assembly && !f.FieldType.IsValueType)
					f.SetValue(null, null);
		typeof(testAndroid).GetField("environment", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, MyEnvironment.GetInstance());
		if (!registered) {
			Boot.Register();
			registered = true;
		}
		Host.Start(scene);
		Host.Step();
	}

	public static MyEnvironment Env { get { return MyEnvironment.GetInstance(); } }

	/// <summary>
	/// Saves a value before launch, as an earlier session would have.
	/// </summary>
	public static void Saved(string key, object value)
	{
		PlayerPrefs.SetString(key, value.ToString());
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	public static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		Assert.True(g != null, "no active object " + name + " in " + Application.loadedLevelName);
		return g;
	}

	public static void Click(string name)
	{
		Find(name).SendMessage("OnClick");
		Host.Step();
	}

	public static void Back()
	{
		Host.PressBack();
		Host.Step();
	}

	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }

	public static bool Playing(string sound)
	{
		GameObject g = GameObject.Find(sound);
		return g != null && g.audio.isPlaying;
	}

	/// <summary>
	/// From Loading to the level list of the current scene, then into level lv.
	/// </summary>
	public static void EnterLevel(int lv)
	{
		Wait(2);
		if (Shown("limited_purchase_panel")) {
			Back();
			Wait(1);
		}
		if (Shown("daily_panel")) {
			Click("daily_ok");
		}
		Click("main_play");
		Click("Scene" + Env.Scene);
		Click("Level" + lv.ToString("00"));
		Wait(1);
		Assert.Equal(GameController.instance.freshman ? "Guide" : Env.getHigh() ? "Playing" : "Playing_Low", Application.loadedLevelName);
	}

	/// <summary>
	/// Closes the tips, raises the gun with the first finger down and waits until aiming.
	/// </summary>
	public static GameController Aiming()
	{
		Click("ok");
		finger = new Vector2(480, 270);
		Host.SetFinger(0, finger);
		for (int i = 0; i < 90 && GameController.instance.game_status != GameStatus.aim; i++) Host.Step();
		Assert.Equal(GameStatus.aim, GameController.instance.game_status);
		return GameController.instance;
	}

	static Vector2 finger = new Vector2(480, 270);

	/// <summary>
	/// Once the gun is ready, drags the first finger until the reticle covers the target (moved by
	/// offset), then taps with a second finger.
	/// </summary>
	public static void ShootAt(Transform target, Vector3 offset = default(Vector3))
	{
		GameController game = GameController.instance;
		for (int i = 0; i < 60 && game.aim.CanShoot(); i++) Host.Step();
		for (int i = 0; i < 15; i++) {
			Vector2 s = Camera.main.WorldToScreenPoint(target.position + offset);
			if (i > 2 && Vector2.Distance(s, game.aim.ddd.draw_position) < 0.3f) {
				break;
			}
			finger += (s - game.aim.ddd.draw_position) / 3;
			Host.SetFinger(0, finger);
			Host.Step();
		}
		Fire();
	}

	public static void Fire()
	{
		GameController game = GameController.instance;
		for (int i = 0; i < 60 && game.aim.CanShoot(); i++) Host.Step();
		Host.SetFinger(1, new Vector2(860, 100));
		Host.Step();
		Host.SetFinger(1, null);
		Host.Step();
	}

	/// <summary>
	/// The targets in play: the active colliders on the target layer, in front of the camera.
	/// </summary>
	public static BoxCollider[] Targets()
	{
		return Host.SceneObjects().Where(g => g.activeInHierarchy && g.layer == LayerMask.NameToLayer("target") && g.GetComponent<BoxCollider>() != null
			&& Camera.main.WorldToScreenPoint(g.transform.position).z > 0).Select(g => g.GetComponent<BoxCollider>()).ToArray();
	}

	/// <summary>
	/// Plays the level out as a good player: shoots each target as it comes (the ring, an upright
	/// plate, a clay well above the ground, a balloon) and keeps the finger down, until the result panel is up.
	/// </summary>
	public static void Clear(Action each = null)
	{
		GameController game = GameController.instance;
		for (int i = 0; i < 3000 && game.game_status != GameStatus.pulldown && game.game_status != GameStatus.idle; i++) {
			if (each != null) {
				each();
			}
			Host.SetFinger(0, finger);
			foreach (BoxCollider target in Targets()) {
				feidie clay = target.GetComponent<feidie>();
				bool up = game.game_mode != GameMode.plural_target || target.transform.parent.eulerAngles.x < 1;
				if (game.game_status == GameStatus.aim && up && (clay == null || !clay.luodi && target.transform.position.y > 1.5f)) {
					ShootAt(target.transform);
					break;
				}
			}
			Host.Step();
		}
		Finish();
	}

	/// <summary>
	/// Waits until the level's result panel is up.
	/// </summary>
	public static void Finish()
	{
		GameController game = GameController.instance;
		for (int i = 0; i < 3000 && game.ui.now != GameUistatus.succeed && game.ui.now != GameUistatus.failed && game.ui.now != GameUistatus.rate; i++) Host.Step();
	}

	public static void NoErrors()
	{
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
	}
}
