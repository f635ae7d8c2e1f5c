/*
 * Caches the shared GameController on start and exposes a public hit counter.
 */
using UnityEngine;

public class DataStatistics : MonoBehaviour 
{
	private GameController game;
	public int hit = 0;

	void Start () 
	{
		game = GameController.instance;
	}
	
	void Update ()
	{
	
	}

}
