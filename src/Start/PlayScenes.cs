/*
 * Playing, PlayingLow and Guide each call Level with two flags: guide marks the tutorial and high
 * keeps the booster parts. Level fills GameController's fields one by one as it builds each part,
 * stores the PlayingButton that Panels returns as game.ui, and then adds the services. Panels
 * builds every play panel under UI, hands each one to PlayingButton, and closes some of them
 * before returning.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the Playing, Playing_Low and Guide scenes: the GameController first, so the level is set
/// up before the rest wakes; the player, camera and aim rig under player_position; the target
/// machines; the PlayingButton panels; the receiver and sound manager last. Prefabs the machines
/// copy lie under an inactive "templates" object, so only their copies run.
/// </summary>
public static class PlayScenes
{
	/// <summary>
	/// Every shootable box built here goes on the target layer, and the modal covers go on the ngui
	/// layer.
	/// </summary>
	static readonly int target = 8, ngui = 9;
	// The UI camera looks at the NGUI layer far beside the range, where no shot of the main camera
	// and no plate's ground check can reach.
	static readonly Vector3 ui = new Vector3(10000, 0, 0);

	public static void Playing()
	{
		// The full game on the high setting.
		Level(false, true);
	}

	public static void PlayingLow()
	{
		// The low setting, without the booster.
		Level(false, false);
	}

	public static void Guide()
	{
		// The tutorial, on the high setting.
		Level(true, true);
	}

	/// <summary>
	/// The low scene does not hold the booster: its button, in-use mark and buy panel.
	/// </summary>
	static void Level(bool guide, bool high)
	{
		GameController game = Build.Node(null, "GameController").AddComponent<GameController>();
		game.freshman = guide;
		GameObject position = Build.Node(null, "player_position");
		game.player_position = position.transform;
		// It is tagged MainCamera, so Camera.main, which Show reads, finds this camera.
		CameraController cameras = Build.View(position, "camera", "MainCamera").gameObject.AddComponent<CameraController>();
		cameras.cm = cameras.GetComponent<Camera>();
		// Camera poses relative to player_position: prepare is 1.9 up and 2.5 back, aiming and
		// check are 1.6 up, and reload is 0.5 right, 1.6 up and 1 back.
		cameras.prepare_position = Build.Node(position, "prepare_position", 0, 1.9f, -2.5f).transform;
		cameras.aiming_position = Build.Node(position, "aiming_position", 0, 1.6f, 0).transform;
		cameras.check_position = Build.Node(position, "check_position", 0, 1.6f, 0).transform;
		cameras.reload_position = Build.Node(position, "reload_position", 0.5f, 1.6f, -1).transform;
		DrawStar star = cameras.gameObject.AddComponent<DrawStar>();
		// Blank 64- and 32-pixel textures for DrawStar.
		star.t1 = new Texture2D(64, 64);
		star.t2 = new Texture2D(32, 32);
		cameras.gameObject.AddComponent<cameraShake>();

		GameObject aimObject = Build.Node(position, "aim", 0, 1.5f, 0.3f);
		PlayerAiming aim = aimObject.AddComponent<PlayerAiming>();
		aim.ddd = star;
		aim.qiang = Build.Node(aimObject, "qiang").transform;
		aim.yanjing = Build.Node(aimObject, "yanjing");
		aim.body = Build.Node(aimObject, "body");
		game.aim = aim;
		game.player = Build.Node(position, "player", typeof(Man));
		// huandan and daiji last 2 seconds, and fangqiang and juqiang last 1 second each.
		Build.Clips(game.player, "huandan", 2, "fangqiang", 1, "juqiang", 1, "daiji", 2);

		GameObject single = Build.Node(null, "target");
		GameObject ring = Build.Node(single, "ring", 0, 1.5f, 0);
		// A thin 1.2 by 1.2 box on the target layer.
		Build.Box(ring, 1.2f, 1.2f, 0.01f, target);
		ring.AddComponent<MeshRenderer>();
		Move move = ring.AddComponent<Move>();
		move.time = 3;
		move.l = Build.Node(single, "l", -2, 1.5f, 0).transform;
		// Move gets end points 4 units apart, at x -2 and 2, and a time of 3.
		move.r = Build.Node(single, "r", 2, 1.5f, 0).transform;
		game.target = single;
		game.range = Build.Node(null, "range").transform;
		game.smoke = Build.Node(null, "smoke", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		game.uiCamera = Build.View(null, "UICamera");
		game.uiCamera.transform.position = ui;

		GameObject templates = Build.Node(null, "templates");
		aim.bullet = Build.Node(templates, "danheng");

		game.paobaji = Build.Node(null, "paobaji").AddComponent<Feidieji>();
		GameObject clayObject = Build.Node(templates, "feidie", typeof(Rigidbody), typeof(MeshRenderer), typeof(TrailRenderer));
		Build.Box(clayObject, 0.3f, 0.1f, 0.3f, target);
		feidie clay = clayObject.AddComponent<feidie>();
		clay.f = game.paobaji;
		clay.z = Build.Node(clayObject, "zhangai").AddComponent<zhangai>();
		clay.z.speed = new Vector3(0, 2, 0);
		// The loop runs for i = -1 and i = 1, making two pieces at x -0.05 and 0.05, each with an
		// away point at x -1 or 1 and half a unit up; both start disabled.
		for (int i = -1; i <= 1; i += 2) {
			suipian piece = Build.Node(clayObject, "suipian", i * 0.05f, 0, 0).AddComponent<suipian>();
			piece.target = Build.Node(clayObject, "away", i, 0.5f, 0).transform;
			piece.enabled = false;
		}
		// The launcher and its clay template point at each other.
		game.paobaji.ffff = clay;

		game.yidongbaji = Build.Node(null, "yidongbaji").AddComponent<Yidongbaji>();
		GameObject plate = Build.Node(templates, "plural_target");
		PluralTarget plural = plate.AddComponent<PluralTarget>();
		plural.range = game.range;
		plural.jiqi = game.yidongbaji;
		plural.ba = Build.Node(plate, "ba", 0, 0.5f, 0);
		Build.Box(plural.ba, 1, 1, 0.1f, target);
		plural.ba.AddComponent<MeshRenderer>();
		// The plural target plate and its machine also point at each other, and the plate holds
		// the range.
		game.yidongbaji.plural_target = plate;

		game.bbj = Build.Node(null, "bonusbaji").AddComponent<BonusBaji>();
		game.bbj.qiqiu = new GameObject[3];
		// Three balloon templates, qiqiu0 to qiqiu2, scored 10, 20 and 50, with ccc holding the
		// index and speed (0, 0.5, 0).
		int[] scores = { 10, 20, 50 };
		for (int i = 0; i < 3; i++) {
			GameObject balloon = Build.Node(templates, "qiqiu" + i);
			qiqiu q = balloon.AddComponent<qiqiu>();
			q.score = scores[i];
			q.ccc = i;
			q.speed = new Vector3(0, 0.5f, 0);
			GameObject ball = Build.Node(balloon, "ball", 0, 1, 0);
			Build.Box(ball, 0.8f, 1, 0.8f, target);
			ball.AddComponent<BalloonEffect>();
			game.bbj.qiqiu[i] = balloon;
		}
		// All three machines start disabled.
		game.paobaji.enabled = false;
		game.yidongbaji.enabled = false;
		game.bbj.enabled = false;
		templates.active = false;

		game.ui = Panels(game, guide, high);
		// The services come after the UI, as in Main.
		MenuScenes.Services();
	}

	static PlayingButton Panels(GameController game, bool guide, bool high)
	{
		GameObject root = Build.Panel(null, "UI");
		GameObject title = Build.Panel(root, "playing_title");
		UILabel score = Build.Label(title, "score");
		UILabel bullets = Build.Label(title, "bullet");
		Build.Button(title, "pause");
		// On the low setting the eagle_eye button and its in-use mark are never built, so
		// PlayingButton gets null for both.
		GameObject daoju = high ? Build.Button(root, "eagle_eye") : null;
		GameObject daojuUse = high ? Build.Sprite(root, "eagle_eye_use", "eagle_eye").gameObject : null;
		GameObject arrows = Build.Node(title, "arrows", typeof(NotShow));
		GameObject left = Build.Sprite(arrows, "left_arrow", "left").gameObject;
		GameObject right = Build.Sprite(arrows, "right_arrow", "right").gameObject;
		GameObject hits = Build.Node(title, "hits");
		UILabel hit = Build.Label(hits, "hit");
		hit.gameObject.AddComponent<UIAnchor>();
		hit.gameObject.AddComponent<dispear>().enabled = false;
		// Shoot writes to the hit label, whose dispear starts disabled.
		hits.AddComponent<Shoot>().text = hit;

		GameObject tips = Build.Panel(root, "tips_panel");
		Build.Tasks(tips);
		Build.Label(tips, "lv");
		Build.Sprite(tips, "icon");
		Build.Button(tips, "ok");
		tips.AddComponent<NGUITipsPanel>();
		GameObject bonusTips = Build.Panel(root, "bonus_tips_panel");
		Build.Label(bonusTips, "bonus_tip", "Shoot balloons before the time runs out!");
		Build.Button(bonusTips, "ok");

		GameObject time = Build.Panel(root, "time_panel");
		NGUITime clock = time.AddComponent<NGUITime>();
		clock.jindutiao = Build.Sprite(time, "jindutiao");
		clock.text = Build.Label(time, "time");

		GameObject pause = Build.Panel(root, "pause_panel");
		Build.Tasks(pause);
		GameObject ticks = Build.Node(pause, "duihao", typeof(NotShow));
		for (int i = 1; i <= 3; i++) {
			// Three tick sprites, playing_duihao_01 to _03, all showing gou.
			Build.Sprite(ticks, "playing_duihao_0" + i, "gou");
		}
		Buttons(pause, "back", "refresh", "quit");
		pause.AddComponent<NGUIPausePanel>();
		// The pause panel, the bonus pause panel, the purchase panel and the booster panel each
		// get a modal cover.
		Modal(pause);
		GameObject bonusPause = Build.Panel(root, "bonus_pause_panel");
		Balloons(bonusPause);
		Buttons(bonusPause, "back", "refresh", "quit");
		bonusPause.AddComponent<NGUIBonusPause>();
		Modal(bonusPause);

		GameObject succeed = Build.Panel(root, "succeed_panel");
		Build.Tasks(succeed);
		GameObject achieve = Build.Node(succeed, "achieve", typeof(NotShow));
		GameObject stars = Build.Node(succeed, "stars", typeof(NotShow));
		GameObject hei = Build.Node(succeed, "hei", typeof(NotShow));
		// Each of the three rows gets an achieve tick, a star with TweenScale, and a hei sprite.
		for (int i = 1; i <= 3; i++) {
			Build.Sprite(achieve, "achieve_0" + i, "gou");
			Build.Sprite(stars, "star_0" + i, "star").gameObject.AddComponent<TweenScale>();
			Build.Sprite(hei, "hei_0" + i, "hei");
		}
		Build.Label(succeed, "cash");
		Buttons(succeed, "ok", "next", "refresh", "quit", "shop", "purchase");
		if (guide) {
			// The tutorial adds tip4 to the succeed panel.
			Tip(succeed, 4);
		}
		succeed.AddComponent<NGUISucceedPanel>();

		GameObject failed = Build.Panel(root, "failed_panel");
		Build.Label(failed, "cash");
		Build.Label(failed, "score");
		Buttons(failed, "refresh", "quit", "shop", "purchase");
		failed.AddComponent<NGUIFailedPanel>();
		failed.AddComponent<TweenScale>();
		// failed gets the PlayingButton once that is added below.
		failed f = failed.AddComponent<failed>();

		GameObject bonusFinish = Build.Panel(root, "bonus_finish_panel");
		Build.Label(bonusFinish, "cash");
		Balloons(bonusFinish);
		Buttons(bonusFinish, "ok", "next", "refresh", "quit");
		bonusFinish.AddComponent<NGUIBonusFinsh>();

		GameObject rate = Build.Panel(root, "rate_panel");
		Build.Label(rate, "rate_text", "Do you like the game? Rate it!");
		Buttons(rate, "rate_ok", "rate_no");
		GameObject buyGun = Build.Panel(root, "buy_gun_panel");
		Build.Label(buyGun, "buy_gun_text", "This scene needs a better gun");
		Buttons(buyGun, "buy_gun");
		GameObject purchase = Build.Panel(root, "purchase_panel");
		MenuScenes.CoinPacks(purchase);
		Buttons(purchase, "back");
		Modal(purchase);
		GameObject booster = null;
		if (high) {
			booster = Build.Panel(root, "buy_booster_panel");
			Build.Label(booster, "booster_text", "Magic bullet: hits every target. 1000");
			Buttons(booster, "buy_booster", "back");
			Modal(booster);
			// The booster panel is built only on the high setting and starts inactive.
			booster.active = false;
		}
		GameObject guidePanel = Build.Panel(root, "guide");
		// The guide panel holds tip5 and SKIP.
		Tip(guidePanel, 5);
		Buttons(guidePanel, "SKIP");
		GameObject resources = MenuScenes.ResourceTitle(root);
		GameObject feidiePanel = Build.Panel(root, "feidie_panel");
		if (guide) {
			// The tutorial adds tip1 to the tips panel.
			Tip(tips, 1);
		}

		// tip2 and tip3 hang straight under UI and are handed over as tips1 and tips2.
		GameObject tips1 = Tip(root, 2).gameObject;
		GameObject tips2 = Tip(root, 3).gameObject;
		PlayingButton ui = root.AddComponent<PlayingButton>();
		f.ui = ui;
		ui.score_board = score;
		ui.bullet_board = bullets;
		ui.left = left;
		ui.right = right;
		ui.daoju = daoju;
		ui.daoju_use = daojuUse;
		ui.playing_title = title;
		ui.failed_panel = failed;
		ui.succeed_panel = succeed;
		ui.pause_panel = pause;
		ui.tips_panel = tips;
		ui.time_panel = time;
		ui.feidie_panel = feidiePanel;
		ui.rate_panel = rate;
		ui.buy_gun_panel = buyGun;
		ui.purchase_panel = purchase;
		ui.resource_title = resources;
		ui.buy_booster_panel = booster;
		ui.bonus_finish_panel = bonusFinish;
		ui.bonus_tips_panel = bonusTips;
		ui.bonus_pause_panel = bonusPause;
		ui.tips1 = tips1;
		ui.tips2 = tips2;
		ui.guide = guidePanel;
		// Panels wake at load, and PlayingButton.Start closes them, so the level's task counts are
		// not reset mid-level by a panel waking. The tutorial's close leaves most panels open, and
		// the device-dependent panels are closed on the high setting only: those start closed.
		purchase.active = false;
		// Guide always builds with high set, so daoju and daojuUse are not null in the tutorial
		// list; outside the tutorial only the two tips start closed here.
		GameObject[] closed = guide ? new GameObject[] { failed, pause, time, feidiePanel, rate, buyGun, bonusFinish, bonusPause, guidePanel, bonusTips, daoju, daojuUse } : new GameObject[] { ui.tips1, ui.tips2 };
		foreach (GameObject panel in closed) {
			panel.active = false;
		}
		return ui;
	}

	/// <summary>
	/// What NGUI gives a modal panel: while it is open, a collider on the NGUI layer covers the UI
	/// camera's view, so GameController.clickUI keeps a tap on it from aiming or shooting.
	/// </summary>
	static void Modal(GameObject panel)
	{
		// With ui at (10000, 0, 0) the cover sits at (10000, 0, 1): a 4 by 3 box one unit in front
		// of the UI camera.
		Build.Box(Build.Node(panel, "modal", ui.x, ui.y, ui.z + 1), 4, 3, 0.01f, ngui);
	}

	static void Buttons(GameObject panel, params string[] names)
	{
		foreach (string name in names) {
			// Each name becomes a clickable.
			Build.Button(panel, name);
		}
	}

	static void Balloons(GameObject panel)
	{
		for (int i = 1; i <= 3; i++) {
			// Labels num_01 to num_03.
			Build.Label(panel, "num_0" + i);
		}
	}

	static tip Tip(GameObject parent, int num)
	{
		// Tip(root, 2) makes a label named tip2 whose tip has num 2.
		tip t = Build.Label(parent, "tip" + num).gameObject.AddComponent<tip>();
		t.num = num;
		return t;
	}
}
