using System;
using UnityEngine;

/// <summary>
/// The start: registers every scene the scripts load and every resource path they ask for. The
/// resources are blank placeholders carrying the components and children the scripts read.
/// </summary>
public static class Boot
{
	public static void Register()
	{
		Host.RegisterScene("Loading", MenuScenes.Loading);
		Host.RegisterScene("Main", MenuScenes.Main);
		Host.RegisterScene("Main_Low", MenuScenes.Main);
		Host.RegisterScene("ChooseMode", MenuScenes.ChooseMode);
		Host.RegisterScene("Playing", PlayScenes.Playing);
		Host.RegisterScene("Playing_Low", PlayScenes.PlayingLow);
		Host.RegisterScene("Guide", PlayScenes.Guide);
		Host.RegisterResources("Levels/", n => LevelData.Load(int.Parse(n)));
		Host.RegisterResources("Gun/", Gun);
		Host.RegisterResources("Bullet/", n => Build.Node(null, "bullet" + n));
		Host.RegisterResources("Glasses/", n => Build.Node(null, "glasses" + n));
		Host.RegisterResources("ShootTime/", ShootTime);
		Host.RegisterResources("Changjing/", n => Map("Changjing", n));
		Host.RegisterResources("diduanchangjing/", n => Map("diduanchangjing", n));
		Host.RegisterResources("Audio/prefeb/", Sound);
	}

	static GameObject Gun(string n)
	{
		GameObject gun = Build.Node(null, "gun" + n);
		Build.Clips(gun, "idle", 2, "huanzidan", 1.5f);
		GunInfo info = gun.AddComponent<GunInfo>();
		info.dian = Build.Node(gun, "dian", 0, 0, 1).transform;
		info.zidan = Build.Node(gun, "zidan", 0, 0, 0.3f).transform;
		return gun;
	}

	/// <summary>
	/// Two bullet-camera rigs: the shooter view t eases to pp, then the bullet flies with its
	/// scattered pellets (san).
	/// </summary>
	static GameObject ShootTime(string n)
	{
		GameObject root = Build.Node(null, "ShootTime" + n);
		ShootTimeInfo info = root.AddComponent<ShootTimeInfo>();
		info.st = Rig(root, "st");
		info.st2 = Rig(root, "st2");
		return root;
	}

	static ShootTime Rig(GameObject root, string name)
	{
		GameObject rig = Build.Node(root, name);
		ShootTime st = rig.AddComponent<ShootTime>();
		st.t = Build.Node(rig, "t", 0, 0.3f, -2).transform;
		st.pp = Build.Node(rig, "pp", 0, 0.2f, -1).transform;
		st.zidan = Build.Node(rig, "zidan").transform;
		GameObject san = Build.Node(rig, "san");
		for (int i = 0; i < 16; i++) {
			Build.Node(san, "" + i);
		}
		st.s = san.AddComponent<san>();
		return st;
	}

	/// <summary>
	/// A map: the menu camera and man poses, three shoot positions of each kind, the clay launch
	/// points "0".."3" and the ground, which the plates drop onto.
	/// </summary>
	static GameObject Map(string kind, string n)
	{
		GameObject map = Build.Node(null, kind + n);
		SceneProperty scene = map.AddComponent<SceneProperty>();
		scene.num = int.Parse(n);
		scene.cm = Build.Node(map, "cm", 0, 2, -5).transform;
		scene.man = Build.Node(map, "man").transform;
		scene.shoot_position = new Transform[3];
		scene.clay_pigeon_shoot_positions = new Transform[3];
		for (int i = 0; i < 3; i++) {
			float x = i == 0 ? 0 : i == 1 ? -4 : 4;
			scene.shoot_position[i] = Build.Node(map, "shoot_position" + i, x, 0, 0).transform;
			scene.clay_pigeon_shoot_positions[i] = Build.Node(map, "clay_position" + i, x, 0, 0).transform;
		}
		scene.paobajis = Build.Node(map, "paobajis").transform;
		float[,] points = { { -12, 12 }, { 12, 12 }, { -8, 25 }, { 8, 25 } };
		for (int i = 0; i < 4; i++) {
			Build.Node(scene.paobajis.gameObject, "" + i, points[i, 0], 0.5f, points[i, 1]);
		}
		Build.Box(Build.Node(map, "ground", 0, -0.5f, 0), 400, 1, 400);
		return map;
	}

	/// <summary>
	/// A silent sound of some length; the music loops.
	/// </summary>
	static GameObject Sound(string name)
	{
		AudioSource source = Build.Node(null, name).AddComponent<AudioSource>();
		bool music = name.StartsWith("Music_");
		source.loop = music && name != "Music_Win" && name != "Music_Fail";
		source.clip = AudioClip.Create(name, (music ? 20 : 1) * 22050, 1, 44100, false, false);
		return source.gameObject;
	}
}
