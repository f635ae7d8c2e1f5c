/*
 * Plays whole levels of each mode and the screens around them. Most tests start with PlayLevel, or
 * with Returning plus saved keys that unlock the wanted level, then play with Clear or a few Fires
 * and wait with Finish. Results are read both from GameController (mode, status, score, bullets)
 * and from Env's saved stars, coins and unlocks. Each test therefore checks what a level does and
 * what it keeps.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class PlayTests
{
	[Fact]
	public void Single_target_level_scores_rings_and_pays_stars_coins_and_the_next_level()
	{
		// Clearing level 1 gives three stars, opens level 2 and raises cash. After a restart,
		// scene 1's saved level reads 1.
		GameController game = PlayLevel(1);
		Assert.Equal(GameMode.single_target, game.game_mode);
		Clear();
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		Assert.Equal(3, Env.getLevel(1).star);
		Assert.Equal(1, Env.getLevel(2).have);
		Assert.True(Env.Cash > 100);
		NoErrors();
		Restart();
		Assert.Equal(1, Env.getScene(1).level);
	}

	[Fact]
	public void The_rate_panel_follows_a_win_only_while_rate_is_off_and_asks_the_store()
	{
		Returning();
		EnterLevel(1);
		// rate is set to false before aiming, so the win shows the rate panel. rate_ok asks the
		// store, moves on to the succeed panel and sets rate back to true.
		Env.rate = false;
		Aiming();
		Clear();
		Assert.True(Shown("rate_panel"));
		Click("rate_ok");
		Assert.True(Logged("store: rate"));
		Assert.True(Shown("succeed_panel"));
		Assert.True(Env.rate);
		NoErrors();
	}
}

public class PlateTests
{
	[Fact]
	public void Plate_level_counts_hits_and_ends_when_the_plates_are_gone()
	{
		// Level 10 is a plate level, and clearing it is expected to score 5.
		GameController game = PlayLevel(10);
		Assert.Equal(GameMode.plural_target, game.game_mode);
		Clear();
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		Assert.Equal(5, game.task.Score);
		NoErrors();
	}
}

public class ClayTests
{
	[Fact]
	public void Clay_level_throws_rounds_reloads_between_them_and_replays_the_last_hit()
	{
		// Level 9 throws clay. After it is cleared, every round has been thrown and the second
		// bullet camera st2 is parked at (1000, 1000, 1000).
		GameController game = PlayLevel(9);
		Assert.Equal(GameMode.clay_pigeon_shooting, game.game_mode);
		Clear();
		Assert.Equal(game.l.num, game.paobaji.num);
		Assert.Equal(new Vector3(1000, 1000, 1000), game.st2.transform.position);
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		Assert.Equal(7, game.task.Score);
		NoErrors();
	}
}

public class BalloonTests
{
	[Fact]
	public void Balloon_bonus_runs_for_the_level_time_pays_its_score_and_three_stars_on_the_first_clear()
	{
		// Level 4 is the balloon bonus. The coins it adds equal game.money, and it gives three
		// stars and opens level 5.
		GameController game = PlayLevel(4);
		Assert.Equal(GameMode.bonus, game.game_mode);
		int cash = Env.Cash;
		Clear();
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		Assert.True(game.money > 0);
		Assert.Equal(cash + game.money, Env.Cash);
		Assert.Equal(3, Env.getLevel(4).star);
		Assert.Equal(1, Env.getLevel(5).have);
		NoErrors();
	}
}

public class ScreenTests
{
	[Fact]
	public void Tips_guide_demo_skip_pause_resume_retry_and_quit()
	{
		// Level 3 opens with tips and then a guide demo: a demo target appears within 90 frames
		// while the status stays guide. SKIP starts play in wait.
		Returning(100, 0, ("level_1_3have", 1));
		EnterLevel(3);
		GameController game = GameController.instance;
		Assert.True(Shown("tips_panel"));
		Click("ok");
		Assert.True(Shown("SKIP"));
		Assert.Equal("Aim to shoot the clay Tap SKIP to start!", Text("tip5").Replace("\n", " "));
		bool demo = false;
		for (int i = 0; i < 90; i++) {
			Host.Step();
			demo |= game.show_target != null;
		}
		Assert.True(demo);
		Assert.Equal(GameStatus.guide, game.game_status);
		Click("SKIP");
		Assert.Equal(GameUistatus.playing, game.ui.now);
		Assert.Equal(GameStatus.wait, game.game_status);
		Host.SetFinger(0, new Vector2(480, 270));
		Host.Step();
		int bullets = game.Zidan;
		// Pause sets timeScale to 0, and a shot fired then spends no bullet. After back, the next
		// shot spends one.
		Click("pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("pause_panel"));
		Fire();
		Assert.Equal(bullets, game.Zidan);
		Click("back");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("pause_panel"));
		Fire();
		Assert.Equal(bullets - 1, game.Zidan);
		Click("pause");
		// refresh from the pause menu restarts at the tips, and quit returns to the level list in
		// Main.
		Click("refresh");
		Assert.Equal(GameUistatus.tips, game.ui.now);
		Assert.True(Shown("tips_panel"));
		Click("ok");
		Click("SKIP");
		Click("pause");
		Click("quit");
		Wait(0.1f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Shown("level_panel"));
		NoErrors();
	}

	[Fact]
	public void Result_panels_lead_to_the_shop_and_the_recharge()
	{
		GameController game = PlayLevel(1);
		// Three shots fired without dragging onto the ring end level 1 as failed. The result
		// panels' Store and Recharge buttons open the shop and recharge, and Back from the shop
		// opens the level list.
		for (int i = 0; i < 3; i++) {
			Fire();
		}
		Finish();
		Assert.Equal(GameUistatus.failed, game.ui.now);
		Click("Store");
		Wait(0.1f);
		Assert.True(Shown("shop_panel"));
		Click("Back");
		Assert.True(Shown("level_panel"));
		Click("Level01");
		Wait(1);
		game = Aiming();
		Clear();
		Click("Recharge");
		Wait(0.1f);
		Assert.True(Shown("recharge_panel"));
		NoErrors();
	}
}

public class BoosterTests
{
	[Fact]
	public void Booster_costs_1000_and_its_magic_bullet_hits_every_plate_short_coins_open_the_purchase_panel()
	{
		// With 1500 coins, waits for at least two plates plus 0.6 s, then buys the booster for
		// 1000. One Fire is expected to score every plate counted.
		Returning(1500, 0, ("level_1_10have", 1));
		EnterLevel(10);
		GameController game = Aiming();
		while (Targets().Length < 2) {
			Host.Step();
		}
		Wait(0.6f);
		int plates = Targets().Length, cash = Env.Cash;
		Click("eagle_eye");
		Assert.Equal(0, Time.timeScale);
		Click("buy_booster");
		Assert.Equal(cash - 1000, Env.Cash);
		Assert.True(game.magic);
		Fire();
		Wait(4);
		Assert.Equal(plates, game.task.Score);
		// The second buy, with 500 left, charges nothing and opens purchase_panel.
		Click("eagle_eye");
		Click("buy_booster");
		Assert.Equal(cash - 1000, Env.Cash);
		Assert.True(Shown("purchase_panel"));
		NoErrors();
	}
}

public class ProgressTests
{
	[Fact]
	public void A_later_scene_with_the_first_gun_sends_the_player_to_the_shop()
	{
		// Entering scene 2 with the first gun shows buy_gun_panel, and buy_gun leads to the shop
		// in Main.
		Returning(100, 0, ("Scene_jilu", 2), ("scene_2have", 1), ("level_2_1have", 1));
		EnterLevel(1);
		Assert.True(Shown("buy_gun_panel"));
		Click("buy_gun");
		Wait(0.1f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Shown("shop_panel"));
		NoErrors();
	}

	[Fact]
	public void A_new_player_plays_the_tutorial_from_main_play_and_is_no_longer_new()
	{
		// A fresh player's main_play goes straight to the Guide scene, with no booster buttons.
		// Clearing it ends Freshman, so the next launch opens the scene panel.
		Start();
		Wait(2);
		Click("daily_ok");
		Click("main_play");
		Wait(1);
		Assert.Equal("Guide", Application.loadedLevelName);
		Assert.Equal("Welcome to Skeet Shooting!", Text("tip1"));
		Assert.False(Shown("eagle_eye") || Shown("eagle_eye_use"));
		Aiming();
		Host.Step();
		Assert.Equal("Tap another side to shoot", Text("tip3"));
		Clear();
		Assert.Equal(GameUistatus.succeed, GameController.instance.ui.now);
		Assert.Equal("Congratulation!\nTutorial Complete!", Text("tip4"));
		Assert.False(Env.Freshman);
		Restart();
		Wait(2);
		Click("main_play");
		Assert.True(Shown("scene_panel"));
		NoErrors();
	}

	[Fact]
	public void Stars_add_up_unlock_the_next_scene_and_after_level_30_next_goes_on_to_it()
	{
		// 79 stars plus level 30's clear reach the 80 that unlocks scene 2 and its level 1. Scene
		// 1's star count equals what the level added, and next starts scene 2 at level 1.
		Returning(100, 79, ("LV_jilu", 30), ("level_1_30have", 1));
		EnterLevel(30);
		Aiming();
		Clear();
		Assert.True(Env.Star >= 80);
		Assert.Equal(Env.Star - 79, Env.getScene(1).star);
		Assert.Equal(1, Env.getScene(2).have);
		Assert.Equal(1, Env.getLevel(1, 2).have);
		Click("next");
		Wait(1);
		Assert.Equal("Playing", Application.loadedLevelName);
		Assert.Equal(2, Env.Scene);
		Assert.Equal(1, Env.Lv);
		NoErrors();
	}

	[Fact]
	public void Music_follows_the_scene_and_the_result_and_nothing_plays_while_voice_is_off()
	{
		// Level music replaces menu music, fail music follows three shots, and quitting brings the
		// menu music back. With voice off, a shot shows no shoot effect.
		Returning();
		EnterLevel(1);
		Assert.True(Playing("Music_1"));
		Assert.False(Playing("Music_Menu"));
		GameController game = Aiming();
		Fire();
		Assert.True(Shown("Effect_shoot(Clone)"));
		Fire();
		Fire();
		Finish();
		Assert.True(Playing("Music_Fail"));
		Click("quit");
		Wait(0.1f);
		Assert.True(Playing("Music_Menu"));
		Assert.False(Playing("Music_1"));
		Back();
		Back();
		Click("voice");
		Assert.True(AudioListener.pause);
		Click("main_play");
		Click("Scene1");
		Click("Level01");
		Wait(1);
		Aiming();
		Fire();
		Assert.False(Shown("Effect_shoot(Clone)"));
		NoErrors();
	}

	[Fact]
	public void A_low_end_device_runs_the_low_scenes_maps_and_gun_without_the_bullet_camera()
	{
		// On a low-end device with the freshman key saved, the game loads Main_Low and Playing_Low
		// with the low background and first gun. It has no bullet camera and no booster objects,
		// and it still clears level 9.
		Start(low: true);
		Saved("freshman", "yes");
		Saved("level_1_9have", 1);
		Restart();
		Wait(2);
		Assert.Equal("Main_Low", Application.loadedLevelName);
		EnterLevel(9);
		Assert.Equal("Playing_Low", Application.loadedLevelName);
		GameController game = GameController.instance;
		Assert.StartsWith("diduanchangjing1", game.bg.name);
		Assert.StartsWith("gun1", game.gun.name);
		Assert.Null(game.st);
		Assert.DoesNotContain(Host.SceneObjects(), g => g.name == "eagle_eye" || g.name == "eagle_eye_use" || g.name == "buy_booster_panel");
		Aiming();
		Clear();
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		NoErrors();
	}
}
