/*
 * Tallies shots, score, hits, misses and per-ring counts, and judges the current level's three
 * tasks against them. GetInstance returns one shared Task and resets the tallies on every call
 * after the first, so fetching it mid-level loses the totals. star counts how many of tasks 0 to 2
 * complete approves.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;

public class Task {
	int score=0;
	int missed=0;
	int hit=0;
	int shoot=0;
	string[] texta={"Require Score","Hit Target","Get ","Missed Less Than"};
	/// <summary>
	/// The text after each task's number, lined up with texta.
	/// </summary>
	string[] textb={"",""," Rings",""};
	int[] ring;
	
	public delegate void OnShoot(int num);

    public event OnShoot onshoot;

	public int ShootTimes{
		get{
			return shoot;
		}
	}
	
	public int Score{
		get{
			return score;
		}
	}
	
	/// <summary>
	/// a is the task type 0 to 3, as used in complete: Text(2, "8") gives "Get 8 Rings".
	/// </summary>
	public string Text(int a, string b){
		return texta[a]+b+textb[a];
	}
	
	private Task() {
		refresh();
		environment=MyEnvironment.GetInstance();
	}
	
	private static Task mtask;
	MyEnvironment environment;
	
	public static Task GetInstance() {
		if(mtask==null) {
			mtask=new Task();
		} else {
			mtask.refresh();
		}
		return mtask;
	}
	
	GameController game;
	
	/// <summary>
	/// A score of 0 is a miss. In single_target, score indexes ring, so it must be 0 to 10, and hit
	/// grows by one; other modes add score, the number of targets hit.
	/// </summary>
	public void Shoot(int score) {
		if(game==null){
			game=GameController.instance;
		}
		this.shoot++;
		if(game.game_mode==GameMode.single_target){
			ring[score]++;
		}
		this.score += score;
		if (score == 0) {
			this.missed++;
		} else {
			
			if(onshoot!=null){
				onshoot(score);
			}
			if(GameController.instance.game_mode==GameMode.single_target){
				hit++;
			} else {
				hit+=score;
			}
		}
		
	}
	
	public int star() {
		int star=0;
		for(int i=0;i<3;i++) {
			if(complete(i))
				star++;
		}
		return star;
	}
	
	public void refresh() {
		score=0;
		missed=0;
		hit=0;
		shoot=0;
		ring=new int[11];
		for(int i=0;i<=10;i++)
			ring[i]=0;
	}
	
	public bool complete(int x) {
		int requet_score,target,rings;
		Level level=environment.getCurrentLevel();
		requet_score=level.task_a[x];
		target=level.task_b[x];
		rings=level.task_c[x];
		
		if(requet_score==0) {
			 if(score>=target)
				return true;
		} else if(requet_score==1) {
			 if(hit>=target)
				return true;
		} else if(requet_score==2) {
			int sum=0;
			// Example: type 2 with rings 8 and target 3 needs three shots scoring 8, 9 or 10.
			for(int i=rings;i<=10;i++)
				sum+=ring[i];
			if(sum>=target)
				return true;
		} else if(requet_score==3) {
			if(missed<=target)
				return true;
		}
		return false;
	}
	
}
