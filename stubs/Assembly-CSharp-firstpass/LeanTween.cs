// Stand-in for the LeanTween tweening library: an LTRect's alpha is set at the tween's end value
// at once; no frames animate it.
using UnityEngine;

public class LTRect
{
	public Rect rect;
	public float alpha = 1f;

	public LTRect(float x, float y, float width, float height)
	{
		rect = new Rect(x, y, width, height);
	}
}

public enum LeanTweenType
{
	easeOutQuad
}

public class LTDescr
{
	public LTDescr setEase(LeanTweenType easeType)
	{
		return this;
	}
}

public static class LeanTween
{
	public static LTDescr alpha(LTRect ltRect, float to, float time)
	{
		ltRect.alpha = to;
		return new LTDescr();
	}
}
