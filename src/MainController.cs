/*
 * Shows a random backdrop on the high setting only: Load picks scene prefab 1 to 4 (Range's upper
 * bound is excluded) and moves the camera and player to its markers.
 */
using UnityEngine;
using Privedex.Constant;

public class MainController : MonoBehaviour
{
	private int num;
	public Transform player;
	public Transform camera;
	public SceneProperty sp;
	private GameObject g;
	private MyEnvironment en;

	public void Load ()
	{
		num=UnityEngine.Random.Range(1,5);
		en = MyEnvironment.GetInstance ();
		if (!en.getHigh ()) {
			return;
		}
		g = Instantiate ((Resources.Load ("Changjing/" + num))) as GameObject;
		sp = g.GetComponent<SceneProperty> ();
		camera.position = sp.cm.position;
		camera.eulerAngles = sp.cm.eulerAngles;
		player.position = sp.man.position;
		player.eulerAngles = sp.man.eulerAngles;
		camera.gameObject.active = true;
		player.gameObject.SetActiveRecursively(true);
		
	}

	/// <summary>
	/// Uses en, which Load sets, so Load must run first.
	/// </summary>
	public void UnLoad ()
	{
		if (!en.getHigh ()) {
			return;
		}
		if (g != null) {
			Destroy (g);
		}
		camera.gameObject.active = false;
		player.gameObject.SetActiveRecursively(false);
	}
}
