using UnityEngine;

/// <summary>
/// Randomly jitters child positions: ss1 moves every child slightly, and ss2 scatters children in
/// two rings.
/// </summary>
public class san : MonoBehaviour {

	public void ss1()
	{
		for(int i=0;i<transform.GetChildCount();i++)
		{
			transform.GetChild(i).localPosition=new Vector3(Random.Range(-0.01f,0.01f),Random.Range(-0.01f,0.01f),Random.Range(-0.01f,0.01f));
		}
	}
	public void ss2()
	{
		// Child 0 is skipped; children 1 to 14 spread 0.2 in x and y and need at least 15
		// children, and the rest spread 0.4.
		for(int i=1;i<15;i++)
		{
			transform.GetChild(i).localPosition=new Vector3(Random.Range(-0.2f,0.2f),Random.Range(-0.2f,0.2f),Random.Range(0.1f,0.3f));
		}
		for(int i=15;i<transform.GetChildCount();i++)
		{
		transform.GetChild(i).localPosition=new Vector3(Random.Range(-0.4f,0.4f),Random.Range(-0.4f,0.4f),Random.Range(0.1f,0.3f));
		}

	
	}
}
