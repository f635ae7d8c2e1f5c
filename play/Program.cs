/*
 * Sets a fixed culture, registers scenes and resources through Boot, seeds Random and starts the
 * host at the scene named by the first argument, or Loading. Each input line then splits into
 * words: the first picks the action and the rest name the object. Inputs reach objects through
 * SendMessage or become finger positions, and each is followed by Host.Step. Show and Print drain
 * Host.Log, which is printed once more when input ends or Host.Quit is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads the first scene, runs frames at 30 a second, and takes typed commands one
/// a line. Clicks, presses and drags go to the named active object, as NGUI sends them.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Both new threads and the current one use the invariant culture, so numbers such as 0.5
		// parse and print the same on any locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Registration comes before Host.Start, so the scene named there is already known.
		Boot.Register();
		// Unity seeds Random differently on each launch.
		UnityEngine.Random.seed = Environment.TickCount;
		Host.Start(args.Length > 0 ? args[0] : "Loading");
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) {
				continue;
			}
			// Names may hold spaces: "click btn_plural _target" gives the name "btn_plural
			// _target".
			string name = string.Join(" ", w.Skip(1));
			switch (w[0]) {
			case "click": Send(name, "OnClick", null); break;
			case "press": Send(name, "OnPress", true); break;
			case "release": Send(name, "OnPress", false); break;
			// The last two words are DX and DY, and the words between the command and them form
			// the name: "drag level_camera -100 0" has four words, Take(1) keeps "level_camera",
			// and the delta is (-100, 0).
			case "drag": Send(string.Join(" ", w.Skip(1).Take(w.Length - 3)), "OnDrag", new Vector2(F(w[w.Length - 2]), F(w[w.Length - 1]))); break;
			case "touch": case "move": Finger(0, new Vector2(F(w[1]), F(w[2]))); break;
			case "lift": Finger(0, null); break;
			case "fire":
				// A second finger taps near the lower right of the screen, pressed and lifted in
				// two steps.
				Finger(1, new Vector2(Screen.width * 0.9f, Screen.height * 0.2f));
				Finger(1, null);
				break;
			case "back": Host.PressBack(); Host.Step(); break;
			case "wait": Host.Run(F(w[1])); break;
			case "show": Show(); break;
			default: Console.WriteLine("? click|press|release NAME, drag NAME DX DY, touch|move X Y, lift, fire, back, wait SECONDS, show"); break;
			}
		}
		Print();
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Finger(int finger, Vector2? position)
	{
		Host.SetFinger(finger, position);
		Host.Step();
	}

	static void Send(string name, string message, object value)
	{
		// GameObject.Find only returns active objects, so a button on a hidden panel is reported
		// as missing.
		GameObject g = GameObject.Find(name);
		if (g == null) {
			Console.WriteLine("no active object named " + name);
			return;
		}
		g.SendMessage(message, value);
		Host.Step();
	}

	/// <summary>
	/// What a player would see: the scene, each panel's labels, sprites and buttons, the gallery
	/// and level pages, the reticle, the targets on screen, the sounds and the new log lines.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		Dictionary<string, List<string>> panels = new Dictionary<string, List<string>>();
		foreach (GameObject g in Host.SceneObjects()) {
			if (!g.activeInHierarchy) {
				continue;
			}
			string item = null;
			UILabel label = g.GetComponent<UILabel>();
			UISprite sprite = g.GetComponent<UISprite>();
			// A label wins over a button, and a button over a named sprite; a gallery or page
			// camera then replaces the item with its 1-based page.
			if (label != null) {
				item = g.name + "=\"" + label.text.Replace("\n", " ") + "\"";
			} else if (g.GetComponent<Jalrinor.UI.UIEvent>() != null) {
				item = "[" + g.name + "]";
			} else if (sprite != null && sprite.spriteName != "") {
				item = g.name + "<" + sprite.spriteName + ">";
			}
			if (g.GetComponent<AbsUIGallery>() != null) {
				item = g.name + " page " + (g.GetComponent<AbsUIGallery>().currentIndex + 1);
			}
			if (g.GetComponent<UIDraggableCamera>() != null) {
				item = g.name + " page " + (g.GetComponent<UIDraggableCamera>().choosed + 1);
			}
			if (item == null) {
				continue;
			}
			UIPanel panel = NGUITools.FindInParents<UIPanel>(g);
			string key = panel == null ? "-" : panel.name;
			if (!panels.ContainsKey(key)) {
				panels[key] = new List<string>();
			}
			panels[key].Add(item);
		}
		foreach (KeyValuePair<string, List<string>> p in panels) {
			Console.WriteLine("  " + p.Key + ": " + string.Join(" ", p.Value));
		}
		foreach (KeyValuePair<Rect, Texture> d in Host.Drawings) {
			// Drawings use GUI coordinates with y running down, and the centre is turned into
			// screen coordinates: a 64-pixel rect at (100, 50) on a 480-high screen prints (132,
			// 398).
			Console.WriteLine("  reticle at " + new Vector2(d.Key.x + d.Key.width / 2, Screen.height - d.Key.y - d.Key.height / 2));
		}
		Camera eye = Camera.main;
		foreach (GameObject g in Host.SceneObjects()) {
			if (eye != null && g.activeInHierarchy && g.layer == LayerMask.NameToLayer("target") && g.GetComponent<BoxCollider>() != null) {
				Vector3 p = eye.WorldToScreenPoint(g.transform.position);
				// Only points in front of the camera have positive z.
				if (p.z > 0) {
					Console.WriteLine("  target " + g.transform.parent.name + "/" + g.name + " at " + (Vector2)p);
				}
			}
		}
		List<string> sounds = Host.SceneObjects().Where(g => g.audio != null && g.audio.isPlaying).Select(g => g.name).ToList();
		Console.WriteLine("  sounds: " + (sounds.Count == 0 ? "none" : string.Join(" ", sounds)) + (AudioListener.pause ? " (paused)" : ""));
		Print();
	}

	static void Print()
	{
		foreach (string l in Host.Log) {
			Console.WriteLine("  log: " + l);
		}
		// Clearing after printing shows each log line only once.
		Host.Log.Clear();
	}
}
