using UnityEngine;

/// <summary>
/// One finger on the car's on-screen controls. It presses the forward and brake buttons while it
/// is on them, switches the gear when it begins on the gear button, and releases what it pressed
/// when it leaves a button or ends.
/// </summary>
public class TouchTracker
{
	public int fingerId;
	public bool isDirty;

	private const float BrakeTorque = 100f;
	private bool forwardPressed, brakePressed;

	public TouchTracker(Touch touch)
	{
		fingerId = touch.fingerId;
		Update(touch);
	}

	public void Update(Touch touch)
	{
		isDirty = true;
		Vector2 position = new Vector2(touch.position.x, Screen.height - touch.position.y);
		if (touch.phase == TouchPhase.Began && PlayerCar_Script.tglbtnParkingRect.Contains(position))
		{
			PlayerCar_Script.isParkingGear = !PlayerCar_Script.isParkingGear;
		}
		if (PlayerCar_Script.btnForwardRect.Contains(position))
		{
			forwardPressed = true;
			PlayerCar_Script.ForwardButtonPressed = true;
			// The wheels take the negated value: D drives forward, R backward.
			PlayerCar_Script.simplevaue = PlayerCar_Script.isParkingGear ? -1f : 1f;
		}
		else if (forwardPressed)
		{
			ReleaseForward();
		}
		if (PlayerCar_Script.btnBrakeRect.Contains(position))
		{
			brakePressed = true;
			PlayerCar_Script.BrakeButtonPressed = true;
			PlayerCar_Script.brakevaue = BrakeTorque;
		}
		else if (brakePressed)
		{
			ReleaseBrake();
		}
	}

	public void Clean()
	{
		isDirty = false;
	}

	public void End()
	{
		if (forwardPressed)
			ReleaseForward();
		if (brakePressed)
			ReleaseBrake();
	}

	void ReleaseForward()
	{
		forwardPressed = false;
		PlayerCar_Script.ForwardButtonPressed = false;
		PlayerCar_Script.simplevaue = 0f;
	}

	void ReleaseBrake()
	{
		brakePressed = false;
		PlayerCar_Script.BrakeButtonPressed = false;
		PlayerCar_Script.brakevaue = 0f;
	}
}
