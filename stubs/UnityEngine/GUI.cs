// Stand-in for the engine (not the engine itself): the immediate-mode GUI. Every element drawn is
// recorded with its absolute rect and its text or picture name; that record is the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum EventType { MouseDown, MouseUp, Repaint, Layout }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize; alignment = other.alignment; font = other.font;
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			normal = new GUIStyleState { textColor = other.normal.textColor };
			hover = new GUIStyleState { textColor = other.hover.textColor };
		}

		/// <summary>A size from the text's length and the font size, or the picture's size.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			if (string.IsNullOrEmpty(content.text) && content.image != null) return new Vector2(content.image.width, content.image.height);
			int size = fontSize > 0 ? fontSize : font != null ? font.fontSize : 13;
			string text = content.text ?? "";
			// Size is a rough estimate in this stub: 0.6 of the font size per character and 1.2
			// for the line, with 13 when neither style nor font sets a size. Unity measures the
			// font's glyphs instead.
			return new Vector2(text.Length * size * 0.6f + padding.left + padding.right, size * 1.2f + padding.top + padding.bottom);
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle(), toggle = new GUIStyle();
		/// <summary>
		/// Any name gives the label style in this stub, unlike Unity, which looks the name up among
		/// the skin's styles.
		/// </summary>
		public GUIStyle GetStyle(string name) { return label; }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect rect, Texture texture, Material material) { GUI.Record("DrawTexture", rect, null, texture); }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static int depth;
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		// The control (rect and text) that took the press, and the one taking it in this frame.
		static string pressed, taking;
		static bool takingInWindow;

		internal static void BeginFrame() { offsets.Clear(); offsets.Push(new Vector2(0, 0)); color = Color.white; depth = 0; }

		/// <summary>After OnGUI: a press goes to the control that took it; a release lets it go.</summary>
		internal static void EndFrame()
		{
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) pressed = taking;
			taking = null;
			takingInWindow = false;
		}

		static Rect Absolute(Rect r) { Vector2 o = offsets.Peek(); return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }

		internal static Rect Record(string kind, Rect rect, string text, Texture picture)
		{
			Rect abs = Absolute(rect);
			Host.drawing.Add(new GuiItem { kind = kind, rect = abs, text = text, picture = picture == null ? null : picture.name });
			return abs;
		}
		static Rect Record(string kind, Rect rect, GUIContent content)
		{
			return Record(kind, rect, string.IsNullOrEmpty(content.text) ? content.tooltip : content.text, content.image);
		}

		/// <summary>
		/// The first control under a press takes it, a window's before those beneath it; only that
		/// control fires, on a release inside it.
		/// </summary>
		static bool ReleasedIn(Rect abs)
		{
			string key = abs + Host.drawing[Host.drawing.Count - 1].text;
			bool inside = abs.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)), inWindow = offsets.Count > 1;
			if (Input.GetMouseButtonDown(0) && inside && (taking == null || inWindow && !takingInWindow)) { taking = key; takingInWindow = inWindow; }
			return Input.GetMouseButtonUp(0) && inside && key == pressed;
		}

		public static bool Button(Rect rect, string text) { return ReleasedIn(Record("Button", rect, text, null)); }
		/// <summary>
		/// The style is ignored and only the text is recorded, unlike Unity, which draws with the
		/// style.
		/// </summary>
		public static bool Button(Rect rect, string text, GUIStyle style) { return Button(rect, text); }
		public static bool Button(Rect rect, Texture image, GUIStyle style) { return ReleasedIn(Record("Button", rect, null, image)); }
		public static bool Button(Rect rect, GUIContent content, GUIStyle style) { return ReleasedIn(Record("Button", rect, content)); }

		public static void Label(Rect rect, string text) { Record("Label", rect, text, null); }
		public static void Label(Rect rect, string text, GUIStyle style) { Record("Label", rect, text, null); }
		public static void Label(Rect rect, Texture image) { Record("Label", rect, null, image); }
		public static void Label(Rect rect, Texture image, GUIStyle style) { Record("Label", rect, null, image); }
		public static void Label(Rect rect, GUIContent content, GUIStyle style) { Record("Label", rect, content); }

		public static void Box(Rect rect, string text) { Record("Box", rect, text, null); }
		public static void Box(Rect rect, string text, GUIStyle style) { Record("Box", rect, text, null); }

		public static bool Toggle(Rect rect, bool value, string text, GUIStyle style)
		{
			return ReleasedIn(Record(value ? "Toggle[on]" : "Toggle[off]", rect, text, null)) ? !value : value;
		}

		/// <summary>A click inside gives the value under the pointer.</summary>
		public static float HorizontalSlider(Rect rect, float value, float left, float right, GUIStyle slider, GUIStyle thumb)
		{
			// A release inside sets the value straight to the pointer's place, unlike Unity, where
			// the thumb is dragged.
			Rect abs = Record("Slider", rect, ((int)Math.Round(value * 100)).ToString(), null);
			if (!ReleasedIn(abs) || abs.width <= 0) return value;
			return left + (right - left) * Mathf.Clamp01((Input.mousePosition.x - abs.x) / abs.width);
		}

		public static Rect Window(int id, Rect rect, WindowFunction func, string title, GUIStyle style)
		{
			Rect abs = Record("Window", rect, title, null);
			offsets.Push(new Vector2(abs.x, abs.y));
			try { func(id); }
			finally { offsets.Pop(); }
			// The rect comes back unchanged, so windows never move, unlike Unity, where
			// GUI.DragWindow can move them.
			return rect;
		}

		public static void DrawTexture(Rect rect, Texture image) { Record("DrawTexture", rect, null, image); }
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode) { Record("DrawTexture", rect, null, image); }
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode, bool alphaBlend) { Record("DrawTexture", rect, null, image); }
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { Record("DrawTexture", rect, null, image); }
		public static void DrawTextureWithTexCoords(Rect rect, Texture image, Rect texCoords, bool alphaBlend) { Record("DrawTexture", rect, null, image); }
	}
}
