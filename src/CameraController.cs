/*
 * Places this camera at one of four preset transforms and gives it and the second camera cm a
 * matching field of view, chosen by GameController's game_status. Start applies it once, and every
 * call also switches off the cameraShake component.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public Transform prepare_position;

	public Transform aiming_position;

	public Transform check_position;

	public Transform reload_position;

	public float prepare_field = 45f;

	public float aiming_field = 50f;

	public float reload_field = 35f;

	private GameController game;

	public Camera cm;

	private void Start()
	{
		this.game = GameController.instance;
		// Without a GameController the camera keeps its scene placement.
		if (this.game != null)
		{
			this.ChangeCameraPosition();
		}
	}

	public void Update()
	{
	}

	public void ChangeCameraPosition()
	{
		// wait, aim_up, aim and guide share the aiming pose and field, and check uses its own pose
		// with the aiming field. reload uses reload_position and reload_field, and any other
		// status falls back to the prepare pose and field.
		switch (this.game.game_status)
		{
		case GameStatus.wait:
			base.transform.position = this.aiming_position.position;
			base.transform.rotation = this.aiming_position.rotation;
			base.camera.fieldOfView = this.aiming_field;
			this.cm.fieldOfView = this.aiming_field;
			break;
		case GameStatus.aim_up:
			base.transform.position = this.aiming_position.position;
			base.transform.rotation = this.aiming_position.rotation;
			base.camera.fieldOfView = this.aiming_field;
			this.cm.fieldOfView = this.aiming_field;
			break;
		case GameStatus.aim:
			base.transform.position = this.aiming_position.position;
			base.transform.rotation = this.aiming_position.rotation;
			base.camera.fieldOfView = this.aiming_field;
			this.cm.fieldOfView = this.aiming_field;
			break;
		case GameStatus.guide:
			base.transform.position = this.aiming_position.position;
			base.transform.rotation = this.aiming_position.rotation;
			base.camera.fieldOfView = this.aiming_field;
			this.cm.fieldOfView = this.aiming_field;
			break;
		case GameStatus.check:
			base.transform.position = this.check_position.position;
			base.transform.rotation = this.check_position.rotation;
			base.camera.fieldOfView = this.aiming_field;
			this.cm.fieldOfView = this.aiming_field;
			break;
		case GameStatus.reload:
			base.transform.position = this.reload_position.position;
			base.transform.rotation = this.reload_position.rotation;
			base.camera.fieldOfView = this.reload_field;
			this.cm.fieldOfView = this.reload_field;
			break;
		default:
			base.transform.position = this.prepare_position.position;
			base.transform.rotation = this.prepare_position.rotation;
			base.camera.fieldOfView = this.prepare_field;
			this.cm.fieldOfView = this.prepare_field;
			break;
		}
		// This object must carry a cameraShake component, or this line throws.
		base.GetComponent<cameraShake>().enabled = false;
	}
}
