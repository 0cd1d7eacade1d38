using UnityEngine;

/// <summary>
/// The steering wheel at the lower left. While a finger is on it, xAxis goes from -1 (full left)
/// to 1 (full right) by the finger's offset from the wheel's centre, and back to 0 when it lifts.
/// </summary>
public class tuchsteering : MonoBehaviour
{
	public Texture SteeringWheelTexture;

	private Rect wheelRect;
	private int fingerId = -1;

	void Start()
	{
		SteeringWheelTexture = (Texture)Resources.Load("steering-wheel");
		wheelRect = new Rect(Screen.width * 0.02f, Screen.height * 0.58f, Screen.height * 0.4f, Screen.height * 0.4f);
	}

	void Update()
	{
		bool fingerOnWheel = false;
		foreach (Touch touch in Input.touches)
		{
			Vector2 position = new Vector2(touch.position.x, Screen.height - touch.position.y);
			if (fingerId < 0 && touch.phase == TouchPhase.Began && wheelRect.Contains(position))
				fingerId = touch.fingerId;
			if (touch.fingerId == fingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				fingerOnWheel = true;
				float centreX = wheelRect.x + wheelRect.width / 2;
				PlayerCar_Script.xAxis = Mathf.Clamp((position.x - centreX) / (wheelRect.width / 2), -1, 1);
			}
		}
		if (!fingerOnWheel && fingerId >= 0)
		{
			fingerId = -1;
			PlayerCar_Script.xAxis = 0;
		}
	}

	void OnGUI()
	{
		GUI.DrawTexture(wheelRect, SteeringWheelTexture);
	}
}
