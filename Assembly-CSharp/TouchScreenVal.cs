using UnityEngine;

/// <summary>
/// One touch area of the screen, in GUI coordinates (y from the top). It follows the finger that
/// began inside it; every answer is worked out once a frame, so two calls in one frame agree.
/// </summary>
public class TouchScreenVal
{
	public Rect AreaTouch;

	private int fingerId = -1;
	private Vector2 beginPosition;
	private int checkedFrame = -1;
	private bool touchPress;
	private Vector2 dragDirection, touchDirection;

	public TouchScreenVal(Rect area)
	{
		AreaTouch = area;
	}

	/// <summary>True in the frame a finger begins inside the area.</summary>
	public bool OnTouchPress()
	{
		CheckTouches();
		return touchPress;
	}

	/// <summary>The finger's movement this frame while it is inside the area, else zero.</summary>
	public Vector2 OnDragDirection()
	{
		CheckTouches();
		return dragDirection;
	}

	/// <summary>From where the finger began to where it is now, else zero.</summary>
	public Vector2 OnTouchDirection()
	{
		CheckTouches();
		return touchDirection;
	}

	void CheckTouches()
	{
		if (checkedFrame == Time.frameCount)
			return;
		checkedFrame = Time.frameCount;
		touchPress = false;
		dragDirection = Vector2.zero;
		touchDirection = Vector2.zero;
		bool fingerFound = false;
		foreach (Touch touch in Input.touches)
		{
			Vector2 position = new Vector2(touch.position.x, Screen.height - touch.position.y);
			if (fingerId < 0 && touch.phase == TouchPhase.Began && AreaTouch.Contains(position))
			{
				fingerId = touch.fingerId;
				beginPosition = position;
				touchPress = true;
			}
			if (touch.fingerId != fingerId)
				continue;
			fingerFound = true;
			if (AreaTouch.Contains(position))
				dragDirection = new Vector2(touch.deltaPosition.x, -touch.deltaPosition.y);
			touchDirection = position - beginPosition;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				fingerId = -1;
		}
		if (!fingerFound)
			fingerId = -1;
	}
}
