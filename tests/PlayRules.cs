/*
 * Checks scoring and star rules in real levels and runs the level-string parsers directly. Shots
 * go through ShootAt with offsets from the ring's centre. Each level ends with Finish before its
 * saved stars and coins are read.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class PlayRules
{
	/// <summary>
	/// The first box collider under the current target, which the tests below aim at as the ring.
	/// </summary>
	static Transform Ring()
	{
		return GameController.instance.target.GetComponentInChildren<BoxCollider>().transform;
	}

	[Fact]
	public void Rings_score_by_distance_from_the_centre_and_a_shot_off_the_ring_is_a_miss()
	{
		// Level 2 on a low-end device: the centre scores 10, 0.105 up scores 8 (total 18), 0.465
		// right scores 3 (total 21, shown as +3), and 0.7 right misses.
		GameController game = PlayLevel(2, true);
		ShootAt(Ring());
		Assert.Equal(10, game.task.Score);
		ShootAt(Ring(), new Vector3(0, 0.105f, 0));
		Assert.Equal(18, game.task.Score);
		ShootAt(Ring(), new Vector3(0.465f, 0, 0));
		Assert.Equal(21, game.task.Score);
		Assert.Equal("+3", Text("hit"));
		ShootAt(Ring(), new Vector3(0.7f, 0, 0));
		Assert.Equal(21, game.task.Score);
		Finish();
		Assert.Equal(3, Env.getLevel(2).star);
		NoErrors();
	}

	[Fact]
	public void Stars_count_once_per_level_pay_with_the_score_and_a_failed_level_pays_a_fifth()
	{
		GameController game = PlayLevel(1, true);
		int cash = Env.Cash;
		ShootAt(Ring(), new Vector3(0, 0.31f, 0));
		ShootAt(Ring(), new Vector3(0, -0.31f, 0));
		ShootAt(Ring(), new Vector3(0, 0.9f, 0));
		Finish();
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		Assert.Equal(2, Env.Star);
		Assert.Equal(cash + 2 * 5 + 3 + 15 * 10 / 30, Env.Cash);
		// A replay with three centre shots only raises Star from 2 to 3, so each level's stars
		// count once. The failed third run leaves Star at 3 and pays a fifth of its amount, using
		// integer division.
		Click("refresh");
		Aiming();
		for (int i = 0; i < 3; i++) {
			ShootAt(Ring());
		}
		Finish();
		Assert.Equal(3, Env.Star);
		Assert.Equal(3, Env.getScene(1).star);
		cash = Env.Cash;
		Click("refresh");
		Aiming();
		ShootAt(Ring(), new Vector3(0, 0.31f, 0));
		ShootAt(Ring(), new Vector3(0, 0.9f, 0));
		ShootAt(Ring(), new Vector3(0, 0.9f, 0));
		Finish();
		Assert.Equal(GameUistatus.failed, game.ui.now);
		Assert.Equal(3, Env.Star);
		Assert.Equal(cash + (5 + 3 + 15 * 5 / 30) / 5, Env.Cash);
		NoErrors();
	}

	[Fact]
	public void Only_the_shot_that_clears_the_last_plate_is_replayed_by_the_bullet_camera()
	{
		GameController game = PlayLevel(10);
		int replays = 0;
		bool flying = false;
		// Counts each time the bullet camera st turns on. At that moment either yidongbaji reports
		// end or exactly one target remains.
		Clear(() => {
			if (game.st.enabled && !flying) {
				replays++;
				Assert.Equal(1, game.yidongbaji.end() ? 0 : Targets().Length);
			}
			flying = game.st.enabled;
		});
		Assert.Equal(GameUistatus.succeed, game.ui.now);
		Assert.Equal(1, replays);
		NoErrors();
	}

	[Fact]
	public void Clay_rounds_and_plate_moves_are_read_from_the_level_strings()
	{
		// The string holds num, then bullet, then one bracketed group per clay, with or without
		// commas between the groups.
		feidie_i round = new feidie_i("2,4,(0.8,2,5.9,7.2,0.8)(1.8,3,-5.6,7,0.4)");
		Assert.Equal(2, round.num);
		Assert.Equal(4, round.bullet);
		Assert.Equal(0.8f, round.ds[0].time);
		Assert.Equal(2, round.ds[0].position);
		Assert.Equal(3, round.ds[1].position);
		Assert.Equal(new Vector3(-5.6f, 7, 0.4f), new Vector3(round.ds[1].x, round.ds[1].y, round.ds[1].z));
		Assert.Equal(3, new feidie_i("2,4,(0.8,2,5.9,7.2,0.8),(1.8,3,-5.6,7,0.4)").ds[1].position);
		move_i plate = new move_i("1,3.4,-2.3,0.1");
		Assert.Equal(new[] { 1, 3.4f, -2.3f, 0.1f }, new[] { plate.time, plate.hold_time, plate.x, plate.z });
	}
}
