/*
 * Load reads the whole resource once and keeps each line's fields under its level number. On every
 * call it builds a new GameObject with a Level_Info filled from that level's fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Builds the Levels/N objects from the embedded Levels.txt: one line per level,
/// N|type|num|bullet_num|position|x|y|z|time|distance|top_score|move|guide|qiqiu|id|info, with
/// info entries separated by ';'. Lines starting with '#' are comments.
/// </summary>
public static class LevelData
{
	private static Dictionary<int, string[]> lines;

	public static GameObject Load(int n){
		if (lines == null) {
			Dictionary<int, string[]> read = new Dictionary<int, string[]> ();
			using (StreamReader r = new StreamReader (typeof(LevelData).Assembly.GetManifestResourceStream ("Levels.txt"))) {
				string s;
				while ((s = r.ReadLine ()) != null) {
					s = s.Trim ();
					if (s.Length == 0 || s [0] == '#') {
						continue;
					}
					string[] f = s.Split ('|');
					// A later line with the same level number replaces the earlier one.
					read [I (f [0])] = f;
				}
			}
			lines = read;
		}
		string[] v;
		if (!lines.TryGetValue (n, out v)) {
			// A level with no line gives null rather than an object.
			return null;
		}
		GameObject go = new GameObject ("Level" + n);
		Level_Info l = go.AddComponent<Level_Info> ();
		l.type = I (v [1]);
		l.num = I (v [2]);
		l.bullet_num = I (v [3]);
		l.position = I (v [4]);
		l.x = F (v [5]);
		l.y = F (v [6]);
		l.z = F (v [7]);
		l.time = F (v [8]);
		l.distance = I (v [9]);
		l.top_score = I (v [10]);
		// Only the exact text 1 counts as true.
		l.move = v [11] == "1";
		l.guide = v [12] == "1";
		// A field such as 1,0,2 gives the array [1, 0, 2].
		l.qiqiu = Array.ConvertAll (v [13].Split (','), I);
		l.id = v [14];
		// An empty field gives an empty array, where Split would give one empty entry.
		l.info = v [15].Length == 0 ? new string[0] : v [15].Split (';');
		return go;
	}

	private static int I(string s){
		return int.Parse (s, CultureInfo.InvariantCulture);
	}

	private static float F(string s){
		return float.Parse (s, CultureInfo.InvariantCulture);
	}
}
