/*
 * Holds one level's settings from the prefab's serialized fields. load turns the first num info
 * strings into moves for type 2 or feidies for type 3, and leaves both arrays untouched for other
 * types.
 */
using UnityEngine;
using System;

public class Level_Info : MonoBehaviour
{
	public string id;
	public int top_score;
	public int distance;
	public string[] info;
	public int type;
	public int num;
	public int bullet_num;
	public int position;
	public float x;
	public float y;
	public float z;
	public float time;
	public int[] qiqiu;
	public bool move;
	public feidie_i[] feidies;
	public move_i[] moves;
	public bool guide;
	
	public void load(){
		if (type == 2) {
			moves=new move_i[num];
			for(int i=0;i<num;i++){
				string s=info[i];
				moves[i]=new move_i(s);
			}
		}
		if (type == 3) {
			feidies=new feidie_i[num];
			for(int i=0;i<num;i++){
				string s=info[i];
				feidies[i]=new feidie_i(s);
			}
		}
	}
}
/// <summary>
/// One wave: the bullet count and num parsed groups. For example, "2,3,(0.5,1,0,2,10)(1,2,1,2,10)"
/// gives num 2, bullet 3 and two feidie_d entries.
/// </summary>
public class feidie_i
{
	public int num;
	public int bullet;
	public feidie_d[] ds;

	/// <summary>
	/// Expected format is one-digit count, one-digit bullets, then count parenthesised groups, with
	/// or without one character between them. Counts above 9 cannot be written.
	/// </summary>
	public feidie_i(string s){
		num=int.Parse (s.Substring (0, 1));
		ds=new feidie_d[num];
		s=s.Substring (2);
		bullet=int.Parse (s.Substring (0, 1));
		s=s.Substring (2);
		for(int ii=0;ii<num;ii=ii+1){
			s=s.Substring(s.IndexOf("("));
			int index=s.IndexOf(")");
			ds[ii]=new feidie_d(s.Substring(1,index-1));
			s=s.Substring(index+1);
		}
	}

       

}

public class feidie_d
{
	public float x;
	public float y;
	public float z;
	public float time;
	public int position;

	/// <summary>
	/// Reads five comma-separated values as time, position, x, y, z, so "0.5,1,0,2,10" gives time
	/// 0.5, position 1, x 0, y 2, z 10. float.Parse follows the current culture.
	/// </summary>
	public feidie_d(string s){
		for(int i=0;i<5;i=i+1){
			int index =s.IndexOf(",");
			if(i==0){
				time=float.Parse(s.Substring(0,index));
			}
			if(i==1){
				position=int.Parse(s.Substring(0,index));
			}
			if(i==2){
				x=float.Parse(s.Substring(0,index));
			}
			if(i==3){
				y=float.Parse(s.Substring(0,index));
			}
			if(i==4){
				z=float.Parse(s);
			}
			s=s.Substring(index+1);
		}
	}
	
	
	
}

public class move_i
{
	public float x;
	public float z;
	public float time;
	public float hold_time;

	/// <summary>
	/// The order is time, hold_time, x, z, so "1,0.5,2,20" gives time 1, hold_time 0.5, x 2, z 20.
	/// </summary>
	public move_i(string s){
		for (int i=0; i<4; i=i+1) {
			int index =s.IndexOf(",");
					if(i==0){
						time=float.Parse(s.Substring(0,index));
					}
					if(i==2){
						x=float.Parse(s.Substring(0,index));
					}
					if(i==3){
						z=float.Parse(s);
					}
					if(i==1){
						hold_time=float.Parse(s.Substring(0,index));
					}
					s=s.Substring(index+1);
		}
	}
}
