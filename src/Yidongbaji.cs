/*
 * Spawns the moving targets of a level on a timer taken from the level's move list, and counts
 * them down as they are removed. OnEnable resets the counters and caches the controller, level and
 * move list on first enable only. Update spawns targets while the game runs, Reduce removes them
 * and calls GameOver at zero, and end, last and MagicBullet report on what remains.
 */
using UnityEngine;
using System.Collections.Generic;
public class Yidongbaji : MonoBehaviour {
	public GameObject plural_target;
	float time;
	GameController game;
	int t;
	/// <summary>
	/// Targets not yet removed; it starts at the level count and only Reduce lowers it, so end() is
	/// true once every target is gone.
	/// </summary>
	int tt;
	List<PluralTarget> targets = new List<PluralTarget>();
	int num;
	Level_Info l;
	move_i[] bas;
	public void refresh(){
		for(int i=0;i<targets.Count;i++){
			Destroy(targets[i].gameObject);
		}
		targets.Clear();
	}
	public bool end(){
		if(tt==0){
			return true;
		}
		return false;
	}
	void OnEnable(){
		if(game==null){
			game = GameController.instance;
			l = game.l;
			bas = l.moves;
		}
		time=0;
		t=0;
		tt = l.num;
		num = l.num;
	}
	public void Reduce(PluralTarget p){
		targets.Remove(p);
		Destroy(p.gameObject);
		tt--;
		if(tt==0){
			game.GameOver();
		}
	}
	public bool last(int t){
		if(tt==t){
			return true;
		}
		return false;
	}
	public GameObject[] MagicBullet(){
		GameObject[] bas = new GameObject[targets.Count];
		for(int i=0;i<targets.Count;i++){
			bas[i] = targets[i].ba;
		}
		return bas;
	}
	void Update () {
		if(game.time==0||game.game_status==GameStatus.wait)return;
		if(game.game_status==GameStatus.guide){
			time+=Time.deltaTime;
			// Setting time to -1 after a spawn makes the next guide target appear about one second
			// later.
			if(time>0){
				time=-1;
				GameObject f = Instantiate(plural_target) as GameObject;
				f.GetComponent<PluralTarget>().show1(UnityEngine.Random.Range(-8f,8f),UnityEngine.Random.Range(3,10),2f);
				game.show_target = f.GetComponent<PluralTarget>().ba.transform;
			}
			return;
		}
		if(t>=num){
			enabled=false;
			return;
		}
		time+=Time.deltaTime;
		// The loop can spawn several entries in one frame; it stops at the first entry not yet
		// due, so later entries wait behind it.
		while(t<num&&time>=bas[t].time){
			GameObject f = Instantiate(plural_target) as GameObject;
			f.GetComponent<PluralTarget>().show(bas[t].x,bas[t].z,bas[t].hold_time);
			targets.Add(f.GetComponent<PluralTarget>());
			t++;
			// Named after the increment, so the first target is "1".
			f.name = string.Empty + t;
		}
	}
}
