/*
 * Drives the menus through the Play helpers and checks what a player sees and keeps: which panels
 * are up, label texts, coins and saved settings. Each test launches first, either fresh with Start
 * or as a returning player, then clicks named objects and steps or waits frames. Many call Restart
 * to check that a change survived in the saved data. The helpers below find panels and parts by
 * object name, so renaming an object in a scene breaks the matching assertion. Every test ends
 * with NoErrors, so any logged error fails it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// Showing lists the active panels in this fixed order, so expected strings such as "main_panel
	/// exit_panel" depend on it.
	/// </summary>
	static readonly string[] Panels = { "main_panel", "daily_panel", "scene_panel", "level_panel", "shop_panel",
		"recharge_panel", "buy_scene_panel", "limited_purchase_panel", "exit_panel" };

	/// <summary>
	/// The menu panels a player sees now, in the order above.
	/// </summary>
	static string Showing() { return string.Join(" ", Panels.Where(Shown)); }

	/// <summary>
	/// Searches item and its active descendants, since GetComponentsInChildren skips inactive
	/// objects by default; returns null when none has that name.
	/// </summary>
	static Component Part(string item, string name)
	{
		return Find(item).GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);
	}

	static bool ShownIn(string item, string name) { return Part(item, name) != null; }

	/// <summary>
	/// Fails with the item and part names, not a null reference, when the part is missing or
	/// inactive.
	/// </summary>
	static string Label(string item, string name)
	{
		Component label = Part(item, name);
		Assert.True(label != null, "no active " + name + " in " + item);
		return label.GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Scene1 is page 0, as the gallery tests below expect.
	/// </summary>
	static int Page() { return Find("gallery").GetComponent<AbsUIGallery>().currentIndex; }

	/// <summary>
	/// Sends press, drag and release in a single frame, then waits a second so the gallery can
	/// settle before Page is read.
	/// </summary>
	static void Drag(string item, float dx)
	{
		GameObject g = Find(item);
		g.SendMessage("OnPress", true);
		g.SendMessage("OnDrag", new Vector2(dx, 0));
		g.SendMessage("OnPress", false);
		Wait(1);
	}

	[Fact]
	public void Launch_loads_the_main_menu_after_a_second_with_a_tip()
	{
		// A fresh launch is still on Loading at 0.9 s and reaches Main by 1.1 s, so the switch is
		// expected at about one second.
		Start();
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.StartsWith("Advanced", Text("randomtips"));
		Wait(0.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Wait(0.2f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Shown("main_play"));
		NoErrors();
	}

	[Fact]
	public void Menu_goes_through_the_screens_and_back_then_asks_before_quitting()
	{
		// Goes four screens down, then each Back climbs one screen. The hardware back on the main
		// panel opens the exit question over it instead of leaving.
		Returning();
		Assert.Equal("main_panel", Showing());
		Click("main_play");
		Click("Scene1");
		Click("Store");
		Click("Recharge");
		Assert.Equal("recharge_panel", Showing());
		foreach (string panel in new[] { "shop_panel", "level_panel", "scene_panel", "main_panel" }) {
			Click("Back");
			Assert.Equal(panel, Showing());
		}
		Back();
		Assert.Equal("main_panel exit_panel", Showing());
		Click("exit_no");
		Assert.Equal("main_panel", Showing());
		Back();
		Click("exit_yes");
		// exit_yes is expected to quit, which Host records.
		Assert.True(Host.Quit);
		NoErrors();
	}

	[Fact]
	public void Daily_reward_opens_on_a_new_day_and_pays_the_day_once()
	{
		// A first launch opens the day-1 reward over the main panel. The label reads 100, and a
		// second later the cash is expected at 200.
		Start();
		Wait(1.1f);
		Assert.Equal("main_panel daily_panel", Showing());
		Assert.Equal("X  100", Label("Day1", "cash"));
		Wait(1);
		Assert.Equal(200, Env.Cash);
		Click("daily_ok");
		Assert.Equal("main_panel", Showing());
		// Opening the reward again from its button and then restarting must not pay twice: the
		// panel stays shut and cash stays 200.
		Click("main_button_daily");
		Wait(1);
		Click("daily_ok");
		Restart();
		Wait(2);
		Assert.Equal("main_panel", Showing());
		Assert.Equal(200, Env.Cash);
		NoErrors();
	}

	[Theory]
	[InlineData(1, 1, 2, 125)]
	[InlineData(7, 1, 1, 100)]
	[InlineData(3, 2, 1, 100)]
	[InlineData(3, 0, 3, 0)]
	public void Streak_day_follows_the_last_claim(int lastDay, int daysAgo, int day, int pay)
	{
		// Rows are (last claimed day, days since that claim, expected day, expected pay). Day 1
		// claimed yesterday gives day 2 and 125. After day 7 the streak wraps to day 1 and 100. A
		// two-day gap restarts at day 1. A claim made today shows no panel, keeps day 3 and leaves
		// cash at 100.
		Start();
		Saved("daily_day", lastDay);
		Saved("last_date_reward_time", DateTime.Today.AddDays(-daysAgo).Ticks);
		Restart();
		Wait(2);
		Assert.Equal(pay > 0, Shown("daily_panel"));
		Assert.Equal(100 + pay, Env.Cash);
		Assert.Equal(day, Env.Day);
		NoErrors();
	}

	[Fact]
	public void Settings_flip_voice_vibrate_and_notification_and_keep_them()
	{
		Returning();
		Assert.False(AudioListener.pause);
		Click("voice");
		Click("vibrate");
		Click("notification");
		Assert.True(AudioListener.pause);
		Assert.True(ShownIn("voice", "off"));
		// After a restart voice is still off and audio paused, vibrate and notification read true,
		// and only voice shows its off icon.
		Restart();
		Wait(1.1f);
		Assert.True(AudioListener.pause);
		Assert.Equal((false, true, true), (Env.Voice, Env.Vibrate, Env.Notifacation));
		Assert.Equal((true, false, false), (ShownIn("voice", "off"), ShownIn("vibrate", "off"), ShownIn("notification", "off")));
		// Turning voice back on unpauses audio at once.
		Click("voice");
		Assert.False(AudioListener.pause);
		NoErrors();
	}

	[Fact]
	public void Scene_gallery_shows_four_scenes_pages_through_and_opens_an_unlocked_one()
	{
		// With 12 stars saved for scene 1, its card reads 12/90 and the locked scenes show their
		// unlock counts. The arrows and drags wrap around: two lefts from page 1 land on page 3,
		// and dragging the last card left returns to page 0.
		Returning(100, 0, ("scene_1star", 12));
		Click("main_play");
		Assert.Equal("scene_panel", Showing());
		Assert.Equal("12/90", Label("Scene1", "star_num"));
		Assert.Equal("80 to Unlock", Label("Scene2", "unlock_num"));
		Assert.Equal("170 to Unlock", Label("Scene3", "unlock_num"));
		Assert.Equal("260 to Unlock", Label("Scene4", "unlock_num"));
		AbsUIGallery gallery = Find("gallery").GetComponent<AbsUIGallery>();
		gallery.ScrollTo(3);
		Wait(1);
		Assert.Equal(3, Page());
		gallery.ScrollTo(0);
		Wait(1);
		Click("Scene_go_right");
		Wait(1);
		Assert.Equal(1, Page());
		Click("Scene_go_left");
		Wait(1);
		Click("Scene_go_left");
		Wait(1);
		Assert.Equal(3, Page());
		Drag("Scene4", -200);
		Assert.Equal(0, Page());
		Drag("Scene1", 200);
		Assert.Equal(3, Page());
		Click("Scene1");
		Assert.Equal("level_panel", Showing());
		NoErrors();
	}

	[Fact]
	public void Buying_a_locked_scene_saves_and_selects_it_then_opens_its_levels()
	{
		// 40100 coins cover the 40000 price and leave 100. After a restart the gallery opens on
		// page 1, so the chosen scene was saved along with ownership.
		Returning(40100);
		Click("main_play");
		Click("Scene_go_right");
		Wait(1);
		Click("Scene2");
		Assert.Equal("buy_scene_panel", Showing());
		Assert.Contains("40000", Label("buy_scene_page", "cash"));
		Click("buy_scene");
		Assert.Equal("level_panel", Showing());
		Assert.Equal(100, Env.Cash);
		Restart();
		Wait(1.1f);
		Click("main_play");
		Assert.Equal(1, Page());
		Assert.Equal("0/90", Label("Scene2", "star_num"));
		Click("Scene2");
		Assert.Equal("level_panel", Showing());
		NoErrors();
	}

	[Fact]
	public void Level_list_shows_stars_locks_and_bonus_icons_on_two_pages_and_starts_a_level()
	{
		// Level 1 holds 3 stars and level 2 is open with 1. Level 3 stays locked, and level 4 is
		// expected to carry the jiangli01 icon.
		Returning(100, 0, ("level_1_1star", 3), ("level_1_2have", 1), ("level_1_2star", 1));
		Click("main_play");
		Click("Scene1");
		Assert.Equal(30, Enumerable.Range(1, 30).Count(i => Shown("Level" + i.ToString("00"))));
		Assert.Equal(3, Find("Level01").GetComponentsInChildren<UISprite>().Count(s => s.spriteName == "star"));
		Assert.Equal(1, Find("Level02").GetComponentsInChildren<UISprite>().Count(s => s.spriteName == "star"));
		Assert.Equal((false, true), (ShownIn("Level02", "lock"), ShownIn("Level03", "lock")));
		Assert.Equal("jiangli01", Part("Level04", "icon").GetComponent<UISprite>().spriteName);
		// point1 and point2 mark which of the two level pages is active.
		Click("level_right");
		Assert.Equal((false, true), (Shown("point1"), Shown("point2")));
		Click("level_left");
		Assert.Equal((true, false), (Shown("point1"), Shown("point2")));
		// A locked level does nothing. An open one passes through Loading and reaches Playing
		// within 0.1 s.
		Click("Level03");
		Assert.Equal("level_panel", Showing());
		Click("Level02");
		Assert.Equal("Loading", Application.loadedLevelName);
		Wait(0.1f);
		Assert.Equal("Playing", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Shop_pages_kinds_and_items_buys_with_coins_and_equips()
	{
		// The shop opens on the equipped Browning-XT. The kind arrows wrap: right gives Default,
		// and two lefts from there give 28ga.
		Returning(2100);
		Click("main_play");
		Click("Store");
		Assert.Equal(("Browning-XT", true), (Text("id"), Shown("equipped")));
		Click("Shopright");
		Assert.Equal("Default", Text("id"));
		Click("Shopleft");
		Click("Shopleft");
		Assert.Equal("28ga", Text("id"));
		Click("Shopright");
		// Remington-1100 costs 2000, so buying it from 2100 leaves 100, equips it and sets
		// Env.Item[0] to 1. Equipping the item to its left sets Item[0] back to 0.
		Click("item_right");
		Assert.Equal(("Remington-1100", "2000"), (Text("id"), Label("shop", "cash")));
		// information swaps the item picture for its text, and a second click swaps back.
		Click("information");
		Assert.Equal((true, false), (Shown("information_text"), Shown("item_view")));
		Click("information");
		Assert.Equal((false, true), (Shown("information_text"), Shown("item_view")));
		Click("buy");
		Assert.Equal((100, true), (Env.Cash, Shown("equipped")));
		Assert.Equal(1, Env.Item[0]);
		Click("item_left");
		Click("equip");
		Assert.Equal((0, true), (Env.Item[0], Shown("equipped")));
		NoErrors();
	}

	[Fact]
	public void Recharge_lists_six_packs_and_credits_only_a_paid_one()
	{
		// Each of the six packs is checked by its cash and dollar labels. With Activity.paid
		// false, billing logs an unpaid purchase for pack index 1 and credits nothing. Once paid
		// is true, the same click adds 13000 to 100 and sets AddFree.
		Returning();
		Click("main_play");
		Click("Recharge");
		Assert.Equal("recharge_panel", Showing());
		string[] coins = { "5000", "13000", "30000", "65000", "170000", "350000" };
		string[] prices = { "1.99", "4.99", "9.99", "19.99", "49.99", "99.99" };
		for (int i = 0; i < 6; i++)
			Assert.Equal((coins[i], prices[i]), (Label("Coin" + (i + 1), "cash"), Label("Coin" + (i + 1), "dollar")));
		Click("Coin2");
		Wait(0.1f);
		Assert.True(Logged("billing: purchase 1 unpaid"));
		Assert.Equal((100, false), (Env.Cash, Env.AddFree));
		Activity.paid = true;
		Click("Coin2");
		Host.Step();
		Assert.Equal((13100, true), (Env.Cash, Env.AddFree));
		Assert.Equal("13100", Text("Cash"));
		NoErrors();
	}

	[Fact]
	public void Limited_offer_counts_down_and_adds_6000_for_6000()
	{
		// The offer started 10.5 hours ago, so its 48-hour timer has 37.5 hours left and starts
		// "37:". Buying from 6000 coins leaves 12000 and hides the offer button, and the panel
		// does not return on the next launch.
		Returning(6000, 1, ("limited_offer_time", DateTime.Now.AddHours(-10.5).Ticks));
		Assert.Equal("limited_purchase_panel", Showing());
		Assert.StartsWith("37:", Text("Time"));
		Click("buy");
		Assert.Equal(12000, Env.Cash);
		Assert.Equal("main_panel", Showing());
		Assert.False(Shown("limited_purchase"));
		Restart();
		Wait(1.1f);
		Assert.Equal("main_panel", Showing());
		NoErrors();
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 49)]
	public void Limited_offer_never_shows_without_a_star_or_after_48_hours(int stars, int hoursAgo)
	{
		// Rows are no stars at all, or an offer started 49 hours ago, past the 48-hour window.
		// Either way the offer never opens, as the missing log line shows.
		Returning(100, stars, ("limited_offer_time", DateTime.Now.AddHours(-hoursAgo).Ticks));
		Assert.False(Logged("LimitedOffer_Open"));
		Assert.Equal("main_panel", Showing());
		Assert.False(Shown("limited_purchase"));
		NoErrors();
	}

	[Fact]
	public void Limited_offer_shows_once_a_run()
	{
		// Once closed, the offer stays as a button on main and does not pop up on returning to
		// main. A new launch opens it again.
		Returning(100, 1);
		Assert.Equal("limited_purchase_panel", Showing());
		Click("Back");
		Assert.Equal("main_panel", Showing());
		Assert.True(Shown("limited_purchase"));
		Click("main_play");
		Click("Back");
		Assert.Equal("main_panel", Showing());
		Restart();
		Wait(1.1f);
		Assert.Equal("limited_purchase_panel", Showing());
		NoErrors();
	}

	[Fact]
	public void Back_stack_holds_each_screen_once_and_leaves_a_bought_offer()
	{
		// Opening the shop again moves it to the top of the back stack instead of adding it twice,
		// so Back leads to recharge and then the offer. A bought offer leaves the stack, so the
		// next hardware back asks to quit.
		Returning(6000, 1);
		Click("Store");
		Click("Recharge");
		Click("Store");
		Click("Back");
		Assert.Equal("recharge_panel", Showing());
		Click("Back");
		Assert.Equal("limited_purchase_panel", Showing());
		Click("buy");
		Assert.Equal("main_panel", Showing());
		Back();
		Assert.Equal("main_panel exit_panel", Showing());
		NoErrors();
	}

	[Fact]
	public void A_buy_short_of_coins_charges_nothing_and_opens_recharge()
	{
		// 1999 coins are short for the offer, a shop item and scene 2. Each of these buys leaves
		// cash and ownership unchanged and opens recharge instead.
		Returning(1999, 1);
		Click("buy");
		Assert.Equal(("recharge_panel", 1999), (Showing(), Env.Cash));
		Click("Store");
		Click("item_right");
		Click("buy");
		Assert.Equal(("recharge_panel", 1999, 0), (Showing(), Env.Cash, Env.getItem(1, 2).have));
		Click("Back"); // through the shop and the offer back to main
		Click("Back");
		Click("Back");
		Click("main_play");
		Click("Scene2");
		Click("buy_scene");
		Assert.Equal(("recharge_panel", 1999, 0), (Showing(), Env.Cash, Env.getScene(2).have));
		NoErrors();
	}

	[Fact]
	public void Video_bonus_pays_200_the_first_time_and_100_after()
	{
		// The first video pays 200 (100 to 300) and the label drops to +100, which a restart
		// keeps. The recharge screen's video then pays 100, reaching 400.
		Returning();
		Assert.Equal("+200", Label("main_button_video", "qian"));
		Click("main_button_video");
		Wait(0.1f);
		Assert.True(Logged("video: played to the end"));
		Assert.Equal((300, "+100"), (Env.Cash, Label("main_button_video", "qian")));
		Restart();
		Wait(1.1f);
		Assert.Equal("+100", Label("main_button_video", "qian"));
		Click("main_play");
		Click("Recharge");
		Click("recharge_video");
		Wait(0.1f);
		Assert.Equal(400, Env.Cash);
		NoErrors();
	}

	[Fact]
	public void Egg_box_counts_down_8_hours_then_pays_110_to_200_once()
	{
		// Started 3.5 hours ago, the 8-hour box shows "04:" (4.5 hours left), and a tap pays
		// nothing. Once the start is moved 8 hours back it reads zero, and a tap pays 110 to 200
		// and restarts the count at 08:00:00, or 07:59:59 if a second ticks over.
		Returning(100, 0, ("caidan_time", DateTime.Now.AddHours(-3.5).Ticks));
		Assert.StartsWith("04:", Text("caidan_time"));
		Click("caidan");
		Assert.Equal(100, Env.Cash);
		Saved("caidan_time", DateTime.Now.AddHours(-8).Ticks);
		Restart();
		Wait(1.1f);
		Assert.Equal("00:00:00", Text("caidan_time"));
		Click("caidan");
		Assert.InRange(Env.Cash, 210, 300);
		int cash = Env.Cash;
		Wait(0.1f);
		Assert.Contains(Text("caidan_time"), new[] { "08:00:00", "07:59:59" });
		Click("caidan");
		Assert.Equal(cash, Env.Cash);
		// The receiver's shijian message with -1 hides the timer. Sending the saved time's ticks
		// shows it again, and it is expected to read 08:00:00 even after the 1.5 s sleep.
		GameObject receiver = Find("AndroidReceiver");
		receiver.SendMessage("shijian", "-1");
		Host.Step();
		Assert.False(Shown("caidan_time"));
		System.Threading.Thread.Sleep(1500);
		receiver.SendMessage("shijian", Env.Caidan_time.Ticks.ToString());
		Host.Step();
		Assert.Equal("08:00:00", Text("caidan_time"));
		NoErrors();
	}

	[Fact]
	public void More_games_asks_the_store_and_hides_its_button()
	{
		// moregame asks the store and hides its button, which stays hidden after leaving main and
		// coming back.
		Returning();
		Assert.True(Env.rate);
		Click("moregame");
		Assert.True(Logged("store: moreGames"));
		Assert.False(Shown("moregame"));
		Click("main_play");
		Click("Back");
		Assert.False(Shown("moregame"));
		NoErrors();
	}

	[Fact]
	public void Saved_state_brings_back_coins_stars_levels_equipment_and_settings()
	{
		// Turns voice off, spends all 2000 on the Remington and writes three stars with level 2
		// unlocked. After a restart all of it is checked both in Env and on screen.
		Returning(2000);
		Click("voice");
		Click("main_play");
		Click("Scene1");
		Click("Store");
		Click("item_right");
		Click("buy");
		Env.Star = 3; // what a won first level leaves, with the second level open
		Env.unlock();
		Restart();
		Wait(1.1f);
		Click("Back"); // the offer a first star brings
		Assert.Equal((0, 3, 1, false), (Env.Cash, Env.Star, Env.Item[0], Env.Voice));
		Assert.True(AudioListener.pause);
		Click("main_play");
		Click("Scene1");
		Assert.Equal(("0", "3"), (Text("Cash"), Text("star_num")));
		Assert.False(ShownIn("Level02", "lock"));
		Click("Store");
		Click("item_right");
		Assert.True(Shown("equipped"));
		NoErrors();
	}

	[Fact]
	public void Mode_chooser_buttons_each_load_Playing_through_Loading()
	{
		// Each mode button starts from a fresh ChooseMode launch and reaches Playing through
		// Loading within 0.1 s.
		foreach (string mode in new[] { "btn_clay_pigeon_shooting", "btn_plural _target", "btn_single_target" }) {
			Start("ChooseMode");
			Click(mode);
			Assert.Equal("Loading", Application.loadedLevelName);
			Wait(0.1f);
			Assert.Equal("Playing", Application.loadedLevelName);
			NoErrors();
		}
	}
}
