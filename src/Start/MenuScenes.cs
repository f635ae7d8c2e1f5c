/*
 * Each method builds a fresh hierarchy of named nodes through Build, fills the public fields the
 * scripts read, and adds the controlling scripts after their parts. Main puts every menu panel
 * under UI Root, hands the man and the menu camera to MainController and each panel to MainButton,
 * and ends with Services. CoinPacks, ResourceTitle and Services are also called by the play
 * scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Jalrinor.UI;

/// <summary>
/// Builds the Loading, Main (Main_Low) and ChooseMode scenes: the real scripts on named objects,
/// with the fields a scene file would hold. Scripts that hide or show parts of the menu are added
/// after the parts they touch, so everything wakes while still active, as in the saved scenes.
/// </summary>
public static class MenuScenes
{
	public static void Loading()
	{
		GameObject root = Build.Panel(null, "Loading");
		randomtips tips = Build.Label(root, "randomtips").gameObject.AddComponent<randomtips>();
		tips.l = 7;
		tips.r = 10;
		root.AddComponent<Loading>();
	}

	public static void ChooseMode()
	{
		GameObject root = Build.Panel(null, "ChooseMode");
		Build.Button(root, "btn_clay_pigeon_shooting");
		// The name holds a space; typed input reaches it as "click btn_plural _target", since the
		// command rejoins the words.
		Build.Button(root, "btn_plural _target");
		Build.Button(root, "btn_single_target");
		root.AddComponent<ChooseModeButton>();
	}

	public static void Main()
	{
		GameObject root = Build.Panel(null, "UI Root");
		Camera uiCamera = Build.View(root, "Camera");

		GameObject man = Build.Node(root, "Man");
		// Four blank clips: daiji lasts 2 seconds, huandan 1.5, and juqiang and fangqiang 1 each.
		Build.Clips(man, "daiji", 2, "juqiang", 1, "huandan", 1.5f, "fangqiang", 1);
		ManShow show = man.AddComponent<ManShow>();
		show.qiang = Build.Node(man, "qiang").transform;
		show.yanjing = Build.Node(man, "yanjing").transform;
		GameObject menuCamera = Build.View(root, "MenuCamera").gameObject;

		GameObject main = Build.Panel(root, "main_panel");
		// main_play carries a diyici child with a TweenScale beside its diyici script.
		Build.Node(Build.Button(main, "main_play"), "diyici", typeof(TweenScale), typeof(diyici));
		Build.Button(main, "main_button_daily");
		Build.Label(Build.Button(main, "limited_purchase", typeof(NGUILimitedOfferButton)), "Time");
		Build.Button(main, "main_button_guidance");
		Build.Button(main, "moregame", typeof(moregame));
		string[] toggles = { "voice", "vibrate", "notification" };
		for (int i = 0; i < 3; i++) {
			GameObject toggle = Build.Button(main, toggles[i]);
			Build.Sprite(toggle, "off", "off");
			// Each toggle's type is its index (voice 0, vibrate 1, notification 2), and each
			// toggle has an "off" sprite child.
			toggle.AddComponent<NGUIRadioToggle>().type = i;
		}
		GameObject egg = Build.Button(main, "caidan", typeof(TweenRotation));
		Caidan caidan = egg.AddComponent<Caidan>();
		// Caidan points at its own object as caidan, with its timer label.
		caidan.caidan = egg;
		caidan.caidan_time = Build.Label(egg, "caidan_time");
		GameObject video1 = Build.Button(main, "main_button_video", typeof(TweenScale));
		UILabel qian1 = Build.Label(video1, "qian", "+100");

		GameObject daily = Build.Panel(root, "daily_panel");
		// Seven day items, Day1 to Day7, each with cash and day labels under all, a recieve mark
		// with TweenAlpha, and an unrecieve node.
		for (int i = 1; i <= 7; i++) {
			GameObject day = Build.Node(daily, "Day" + i, typeof(NotShow));
			GameObject all = Build.Node(day, "all");
			Build.Label(all, "cash");
			Build.Label(all, "day");
			Build.Sprite(day, "recieve", "gou").gameObject.AddComponent<TweenAlpha>();
			Build.Node(day, "unrecieve");
			day.AddComponent<NGUIDailyRewardItem>();
		}
		Build.Button(daily, "daily_ok");

		GameObject scene = Build.Node(root, "scene_panel", typeof(UIPanel), typeof(UIAnchor), typeof(UIStretch));
		GameObject galleryObject = Build.Node(scene, "gallery");
		List<AbsUIGalleryItem> items = new List<AbsUIGalleryItem>();
		for (int i = 1; i <= 4; i++) {
			GameObject item = Build.Button(galleryObject, "Scene" + i, typeof(UIAnchor), typeof(UIStretch));
			Build.Node(item, "all_page");
			Build.Label(Build.Node(item, "lock_page"), "unlock_num");
			Build.Label(Build.Node(item, "unlock_page"), "star_num");
			Build.Node(item, "icon", typeof(UITexture));
			TestUIGalleryItem galleryItem = item.AddComponent<TestUIGalleryItem>();
			// Each gallery item's icon anchor is the item's own UIAnchor.
			galleryItem.iconAnchor = item.GetComponent<UIAnchor>();
			items.Add(galleryItem);
			item.AddComponent<NGUISceneItem>();
		}
		AbsUIGallery gallery = galleryObject.AddComponent<AbsUIGallery>();
		// The gallery lists the four items in order, so index 0 is Scene1.
		gallery.galleryItems = items;
		gallery.displayOffset = new List<Vector3> { Vector3.zero };
		gallery.scrollScale = new Vector3(1, 0, 0);
		gallery.scrollSpeed = new Vector3(10, 10, 10);
		Build.Button(scene, "Scene_go_left");
		Build.Button(scene, "Scene_go_right");

		GameObject level = Build.Panel(root, "level_panel");
		UIDraggableCamera pages = Build.Node(level, "level_camera", typeof(UIDraggableCamera)).GetComponent<UIDraggableCamera>();
		GameObject points = Build.Node(level, "points");
		for (int i = 0; i < 2; i++) {
			// Two drag points, point1 and point2, numbered 0 and 1.
			Build.Node(points, "point" + (i + 1), typeof(NGUIDragPoint)).GetComponent<NGUIDragPoint>().num = i;
		}
		points.AddComponent<NGUIDragPointPage>();
		GameObject grid = Build.Node(level, "levels");
		for (int p = 0; p < 2; p++) {
			// Page p sits p screen widths to the right: on an 800-pixel screen, page2 starts at x
			// = 800.
			GameObject page = Build.Node(grid, "page" + (p + 1), p * Screen.width, 0, 0);
			// Fifteen buttons per page: page1 holds Level01 to Level15 and page2 holds Level16 to
			// Level30, with the "00" format padding to two digits.
			for (int i = p * 15 + 1; i <= p * 15 + 15; i++) {
				GameObject item = Build.Button(page, "Level" + i.ToString("00"), typeof(UIButton));
				GameObject dark = Build.Node(item, "dark_star_group");
				GameObject stars = Build.Node(item, "star_group");
				// Three dark_N nodes and three star_0N sprites, numbered 1 to 3.
				for (int s = 1; s <= 3; s++) {
					Build.Node(dark, "dark_" + s);
					Build.Sprite(stars, "star_0" + s, "star");
				}
				Build.Sprite(item, "lock", "lock");
				Build.Label(item, "num");
				Build.Sprite(item, "icon");
				item.AddComponent<NGUILevelItem>();
			}
		}
		Build.Button(level, "level_left");
		Build.Button(level, "level_right");

		GameObject shopPanel = Build.Panel(root, "shop_panel");
		GameObject shopObject = Build.Node(shopPanel, "shop");
		Build.Label(shopObject, "id");
		Build.Label(shopObject, "cash");
		GameObject state = Build.Node(shopObject, "state", typeof(NotShow));
		// The buy and equip buttons and the equipped mark share the state node.
		Build.Button(state, "buy");
		Build.Button(state, "equip");
		Build.Sprite(state, "equipped", "equipped");
		Build.Sprite(Build.Node(state, "zhifu"), "coin", "qian01");
		Build.Sprite(shopObject, "shuxing").gameObject.AddComponent<UIStretch>();
		UILabel information = Build.Label(Build.Node(shopObject, "info_page", typeof(NotShow)), "information_text");
		// The information text starts inactive.
		information.gameObject.active = false;
		foreach (string b in new string[] { "information", "item_left", "item_right", "Shopleft", "Shopright" }) {
			Build.Button(shopObject, b);
		}
		GameObject itemView = Build.Node(shopObject, "item_view");
		GameObject shopItems = Build.Node(itemView, "items", typeof(NotShow));
		GameObject properties = Build.Node(shopObject, "properties", typeof(NotShow));
		string[] kinds = { "gun", "glasses", "bullet" };
		// Item counts per kind are 5 guns, 6 glasses and 5 bullets, named gun1..gun5 and so on
		// under one node per kind.
		int[] counts = { 5, 6, 5 };
		Transform[] types = new Transform[3];
		GameObject[] shuxing = new GameObject[3];
		for (int k = 0; k < 3; k++) {
			types[k] = Build.Node(shopItems, kinds[k] + "s").transform;
			for (int i = 1; i <= counts[k]; i++) {
				Build.Node(types[k].gameObject, kinds[k] + i);
			}
			// Each kind has a shuxing sprite whose sprite name is the kind.
			shuxing[k] = Build.Sprite(properties, "shuxing_" + kinds[k], kinds[k]).gameObject;
		}
		GameObject itemScroll = Build.Node(shopObject, "item_scroll");
		itemScroll.AddComponent<NGUIItemSroll>().Items = shopItems;
		GameObject typeScroll = Build.Node(shopObject, "type_scroll", typeof(MeshRenderer));
		NGUIShopScroll scroll = typeScroll.AddComponent<NGUIShopScroll>();
		scroll.t = typeScroll.GetComponent<MeshRenderer>();
		NGUIShopPage shop = shopObject.AddComponent<NGUIShopPage>();
		shop.types = types;
		shop.shuxing = shuxing;
		shop.cm = itemView;
		shop.sc = itemScroll.GetComponent<NGUIItemSroll>();
		// The shop page and the type scroll point at each other: shop.sc is the item scroller and
		// scroll.shop is the page.
		scroll.shop = shop;

		GameObject recharge = Build.Panel(root, "recharge_panel");
		CoinPacks(recharge);
		GameObject video2 = Build.Button(recharge, "recharge_video", typeof(TweenScale));
		// The second video button shows the same +100 label.
		UILabel qian2 = Build.Label(video2, "qian", "+100");

		GameObject buyScene = Build.Panel(root, "buy_scene_panel");
		Build.Label(Build.Node(buyScene, "buy_scene_page", typeof(BuyScenePage)), "cash");
		Build.Button(buyScene, "buy_scene");
		Build.Button(buyScene, "close_BuyScene");

		GameObject limited = Build.Panel(root, "limited_purchase_panel");
		Build.Label(limited, "Time");
		Build.Button(limited, "buy");

		GameObject title = ResourceTitle(root);

		GameObject exit = Build.Panel(root, "exit_panel");
		Build.Label(exit, "exit_text", "Exit the game?");
		Exit prompt = exit.AddComponent<Exit>();
		prompt.a = Build.Node(exit, "exit_ads", typeof(UIAnchor)).GetComponent<UIAnchor>();
		prompt.b = Build.Button(exit, "exit_yes", typeof(UIAnchor)).GetComponent<UIAnchor>();
		prompt.c = Build.Button(exit, "exit_no", typeof(UIAnchor)).GetComponent<UIAnchor>();
		// The exit prompt's four anchors are ads, yes, no and frame, as a to d.
		prompt.d = Build.Node(exit, "exit_frame", typeof(UIAnchor)).GetComponent<UIAnchor>();

		MainController controller = root.AddComponent<MainController>();
		controller.player = man.transform;
		controller.camera = menuCamera.transform;
		man.active = false;
		// The man and the menu camera are switched off after being handed to MainController, so
		// the scene starts with both hidden.
		menuCamera.active = false;
		NGUILimitedOfferPanel offer = limited.AddComponent<NGUILimitedOfferPanel>();
		MainButton menu = root.AddComponent<MainButton>();
		// The offer panel is added before MainButton and gets it as ui once it exists.
		offer.ui = menu;
		menu.daily_panel = daily;
		menu.main_panel = main;
		menu.scene_panel = scene;
		menu.shop_panel = shopPanel;
		menu.limited_purchase_panel = limited;
		menu.recharge_panel = recharge;
		menu.buy_scene_panel = buyScene;
		menu.resource_title = title;
		menu.level_panel = level;
		menu.exit_panel = exit;
		menu.ggg = gallery;
		menu.shop = shop;
		menu.ca = pages;
		menu.video1 = video1.GetComponent<UISprite>();
		menu.video2 = video2.GetComponent<UISprite>();
		menu.qian1 = qian1;
		menu.qian2 = qian2;
		// Services comes last, after every script of the menu has been added.
		Services();
	}

	/// <summary>
	/// Coin1..Coin6, each showing its pack's coins and price.
	/// </summary>
	public static void CoinPacks(GameObject panel)
	{
		// Six packs, Coin1 to Coin6, each with cash and dollar labels.
		for (int i = 1; i <= 6; i++) {
			GameObject pack = Build.Button(panel, "Coin" + i);
			Build.Label(pack, "cash");
			Build.Label(pack, "dollar");
			pack.AddComponent<NGUICashItem>();
		}
	}

	/// <summary>
	/// Coins and stars with Back, Store and Recharge, and the "+coins" label that floats up on a gain.
	/// </summary>
	public static GameObject ResourceTitle(GameObject root)
	{
		GameObject title = Build.Panel(root, "resource_title");
		Build.Label(title, "Cash");
		Build.Label(title, "star_num");
		Build.Button(title, "Back");
		Build.Button(title, "Store");
		Build.Button(title, "Recharge");
		ShopBuy gain = Build.Node(title, "shop_buy").AddComponent<ShopBuy>();
		gain.text = Build.Label(gain.gameObject, "gain");
		gain.text.gameObject.AddComponent<UIAnchor>();
		// The gain label's dispear component starts disabled, as does the hit label's in the play
		// scenes.
		gain.text.gameObject.AddComponent<dispear>().enabled = false;
		gain.icon = Build.Sprite(gain.gameObject, "gain_icon");
		title.AddComponent<NGUIResourcesTitle>();
		return title;
	}

	/// <summary>
	/// The receiver of the Android activity's callbacks, and the scene's sound manager, which wakes
	/// after the scene's scripts.
	/// </summary>
	public static void Services()
	{
		Build.Node(null, "AndroidReceiver", typeof(AndroidReceiver));
		// Both services are root objects with no parent, each named after its script.
		Build.Node(null, "AudioManager", typeof(AudioManager));
	}
}
