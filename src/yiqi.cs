using UnityEngine;

/// <summary>
/// Keeps object t's active state matching this object's enabled state.
/// </summary>
public class yiqi : MonoBehaviour {

	public GameObject t;
	void OnEnable()
	{
		t.SetActiveRecursively(true);
	}
	void OnDisable()
	{
		t.SetActiveRecursively(false);
	}
}
