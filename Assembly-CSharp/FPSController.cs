using UnityEngine;

/// <summary>
/// The player's motor: turns the view by a drag (yaw from x, pitch from y, pitch kept within
/// MinPitch..MaxPitch) and jumps from the ground, falling back to it.
/// </summary>
public class FPSController : MonoBehaviour
{
	public float AimSensitivity = 0.1f;
	public float MinPitch = -60f, MaxPitch = 60f;
	public float JumpSpeed = 5f, Gravity = 9.8f;

	private float yaw, pitch, groundHeight, verticalSpeed;
	private bool grounded = true;

	void Start()
	{
		yaw = transform.rotation.eulerAngles.y;
		groundHeight = transform.position.y;
	}

	public void Aim(Vector2 direction)
	{
		yaw += direction.x * AimSensitivity;
		pitch = Mathf.Clamp(pitch + direction.y * AimSensitivity, MinPitch, MaxPitch);
		transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	public void Jump(bool pressed)
	{
		if (pressed && grounded)
		{
			verticalSpeed = JumpSpeed;
			grounded = false;
		}
		if (grounded)
			return;
		verticalSpeed -= Gravity * Time.deltaTime;
		Vector3 position = transform.position;
		position.y += verticalSpeed * Time.deltaTime;
		if (position.y <= groundHeight)
		{
			position.y = groundHeight;
			verticalSpeed = 0;
			grounded = true;
		}
		transform.position = position;
	}
}
