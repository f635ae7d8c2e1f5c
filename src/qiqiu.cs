using UnityEngine;

/// <summary>
/// Rises upward, wobbling, while it floats; being shot credits the GameController and plays a
/// sound.
/// </summary>
public class qiqiu : MonoBehaviour {

	public int score;
	public Vector3 speed;
	public int ccc;
	private GameController game;
	private Vector3 offset;
	private float time;
	void  OnEnable() {
		game = GameController.instance;
		transform.eulerAngles = Camera.mainCamera.transform.eulerAngles; 
		time = 0;
		// Builds on the current speed.y, so each re-enable adds another 1 to 1.5 upward.
		speed = new Vector3(0,speed.y+Random.Range(1f,1.5f),0);
	}
	
	void OnDisable()
	{
	}
	void  Update() {
		// Picks a new sideways drift of up to 0.3 each way, kept for 0.3 to 0.7 seconds.
		if(time<=0)
		{
			offset = new Vector3(Random.Range(-0.3f,0.3f),0,Random.Range(-0.3f,0.3f));
			time = Random.Range(0.3f,0.7f);
		}
		time-=Time.deltaTime;
		transform.position = transform.position +(speed+offset)*Time.deltaTime;
		
	}

	public void OnBecameInvisible () {
		GameObject.Destroy(gameObject);
	}
	/// <summary>
	/// Counts the hit in slot ccc, reports the score, tells bbj to reduce, plays the sound and
	/// returns the score.
	/// </summary>
	public int shoot () {
		game.qiqiu[ccc]++;
		game.hit_target(score);
		game.bbj.Reduce(this);

		Jalrinor.Cs.SingletonScript<AudioManager>.Instance.Balloon();

		return score;
	}
	
}
