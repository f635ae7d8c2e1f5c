/*
 * Makes an object drift around a centre in local space, bouncing separately on x and y within 0.2
 * units at per-frame steps drawn between 0.0005 and 0.001; SetInitPosition moves the centre.
 */
using System;
using UnityEngine;

public class BalloonEffect : MonoBehaviour
{
	private float offsetX;

	private float offsetY;

	private float speedX;

	private float speedY;

	private Vector3 initPosition;

	private void Awake()
	{
		this.initPosition = base.transform.localPosition;
		this.offsetX = 0f;
		this.offsetY = 0f;
		this.speedX = 0.0005f + UnityEngine.Random.value * 0.0005f;
		this.speedY = 0.0005f + UnityEngine.Random.value * 0.0005f;
	}

	public void SetInitPosition(float x, float y, float z)
	{
		this.initPosition = new Vector3(x, y, z);
	}

	private void Update()
	{
		this.offsetX += this.speedX;
		// Past 0.2 the step is undone and reversed, so the offset's magnitude never exceeds 0.2;
		// for example 0.1995 + 0.001 overshoots and returns to 0.1995.
		if (Mathf.Abs(this.offsetX) > 0.2f)
		{
			this.offsetX -= this.speedX;
			this.speedX *= -1f;
		}
		this.offsetY += this.speedY;
		if (Mathf.Abs(this.offsetY) > 0.2f)
		{
			this.offsetY -= this.speedY;
			this.speedY *= -1f;
		}
		base.transform.localPosition = new Vector3(this.initPosition.x + this.offsetX, this.initPosition.y + this.offsetY, this.initPosition.z);
	}
}
