// Stand-in for Unity 4's immediate-mode GUI: each call records what it drew (for the start's
// `look`) instead of rendering it; a click fed by the start is taken by the first Button or
// Toggle whose rect on screen holds it. Also the GUI's asset types (styles, skins, textures).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public static class GUI
	{
		private static readonly Stack<Vector2> groups = new Stack<Vector2>();
		private static Vector2 offset;

		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = Color.white;

		internal static void BeginPass()
		{
			groups.Clear();
			offset = Vector2.zero;
		}

		private static Rect OnScreen(Rect rect)
		{
			return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
		}

		private static void Record(string kind, Rect rect, string what)
		{
			World.drawn.Add(new Drawn { kind = kind, rect = OnScreen(rect), what = what });
		}

		private static bool Clicked(Rect rect)
		{
			if (World.click == null || !OnScreen(rect).Contains(World.click.Value))
				return false;
			World.click = null;
			return true;
		}

		private static string Name(Object asset)
		{
			return asset == null ? null : asset.name;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("DrawTexture", position, Name(image));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", position, text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("Box", position, text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, Name(style.normal.background) ?? text);
			return Clicked(position);
		}

		public static bool Button(Rect position, Texture image)
		{
			Record("Button", position, Name(image));
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Record("Toggle", position, Name(style.normal.background) ?? text);
			return Clicked(position) ? !value : value;
		}

		/// <summary>Takes the text typed in this frame, else keeps the text it was given.</summary>
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (World.typed != null)
			{
				text = World.typed;
				World.typed = null;
			}
			Record("TextField", position, text);
			return text;
		}

		/// <summary>A click inside maps its height from the top value to the bottom value; the value stays within the two.</summary>
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			if (World.click != null && OnScreen(position).Contains(World.click.Value))
				value = topValue + (bottomValue - topValue) * (World.click.Value.y - OnScreen(position).y) / position.height;
			Clicked(position);
			float low = System.Math.Min(topValue, bottomValue), high = System.Math.Max(topValue, bottomValue);
			value = Mathf.Clamp(value, low, high);
			Record("VerticalSlider", position, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup()
		{
			offset = groups.Pop();
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;

		internal GUIStyleState Clone()
		{
			return (GUIStyleState)MemberwiseClone();
		}
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public TextAnchor alignment;

		internal GUIStyle Clone()
		{
			GUIStyle copy = (GUIStyle)MemberwiseClone();
			copy.normal = normal.Clone();
			copy.hover = hover.Clone();
			copy.active = active.Clone();
			return copy;
		}
	}

	public class GUISkin : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
