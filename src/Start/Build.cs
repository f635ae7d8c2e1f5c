using System;
using UnityEngine;
using Jalrinor.UI;

/// <summary>
/// What the scene and resource builders share: named children that carry only the components the
/// scripts read. There is no art; every placeholder is blank.
/// </summary>
public static class Build
{
	public static GameObject Node(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localRotation = Quaternion.identity;
		g.transform.localScale = Vector3.one;
		return g;
	}

	public static GameObject Node(GameObject parent, string name, params Type[] components)
	{
		GameObject g = Node(parent, name);
		foreach (Type t in components) {
			g.AddComponent(t);
		}
		return g;
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel l = Node(parent, name).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static UISprite Sprite(GameObject parent, string name, string sprite = "")
	{
		UISprite s = Node(parent, name).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	/// <summary>
	/// A clickable object: NGUI sends it OnClick, and its UIEvent hands the click on.
	/// </summary>
	public static GameObject Button(GameObject parent, string name, params Type[] components)
	{
		GameObject g = Node(parent, name, components);
		g.AddComponent<UISprite>();
		g.AddComponent<UIEvent>();
		return g;
	}

	public static GameObject Panel(GameObject parent, string name)
	{
		return Node(parent, name, typeof(UIPanel));
	}

	/// <summary>
	/// Blank clips of the given lengths, as name, seconds, name, seconds...
	/// </summary>
	public static Animation Clips(GameObject g, params object[] clips)
	{
		Animation a = g.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2) {
			AnimationClip c = new AnimationClip();
			c.length = Convert.ToSingle(clips[i + 1]);
			a.AddClip(c, (string)clips[i]);
		}
		return a;
	}

	public static Camera View(GameObject parent, string name, string tag = "Untagged")
	{
		GameObject g = Node(parent, name);
		g.tag = tag;
		return g.AddComponent<Camera>();
	}

	/// <summary>
	/// The three task rows the level panels fill: task_01..03 and num_01..03.
	/// </summary>
	public static void Tasks(GameObject panel)
	{
		for (int i = 1; i <= 3; i++) {
			Label(panel, "task_0" + i);
			Label(panel, "num_0" + i);
		}
	}

	public static BoxCollider Box(GameObject g, float x, float y, float z, int layer = 0)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(x, y, z);
		g.layer = layer;
		return b;
	}
}
