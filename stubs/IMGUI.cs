// Stand-in for the Unity engine's immediate-mode GUI (OnGUI): GUI, GUILayout, styles, skins and
// events. Nothing is drawn: each frame runs a Layout then a Repaint pass over the scripts' OnGUI,
// lays the controls out plainly (areas, rows, columns, fixed and flexible space), records the
// labels and buttons that the Repaint pass drew (and where), a click that the host queues on a
// button's text makes that button return true in one pass (a MouseUp event) of the next frame, and
// the host can put the mouse pointer over a drawn control.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum EventType { MouseUp = 1, Repaint = 7, Layout = 8 }

	public enum TextAnchor { MiddleLeft = 3 }

	public sealed class Event
	{
		public static Event current { get; internal set; } = new Event();

		public EventType type { get; internal set; } = EventType.Layout;

		// In GUI coordinates: from the top left of the screen.
		public Vector2 mousePosition { get; internal set; }
	}

	public static class GUIUtility
	{
		public static int hotControl { get; set; }
	}

	public class RectOffset
	{
		internal int left, right, top, bottom;

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		internal RectOffset Copy() { return new RectOffset(left, right, top, bottom); }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }

		internal GUIStyleState Copy() { return new GUIStyleState { background = background, textColor = textColor }; }
	}

	public class GUIContent
	{
		public GUIContent() { }

		public GUIContent(Texture image, string tooltip)
		{
			this.image = image;
			this.tooltip = tooltip;
		}

		public string text { get; set; } = "";
		public Texture image { get; set; }
		internal string tooltip = "";

		// The text, else the tooltip, else the image's name: how the record names the control.
		internal string Name
		{
			get { return !string.IsNullOrEmpty(text) ? text : !string.IsNullOrEmpty(tooltip) ? tooltip : image != null ? image.name : ""; }
		}
	}

	public class GUIStyle
	{
		internal GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			alignment = other.alignment;
			font = other.font;
			fontSize = other.fontSize;
			richText = other.richText;
			margin = other.margin.Copy();
			padding = other.padding.Copy();
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			onNormal = other.onNormal.Copy();
		}

		public TextAnchor alignment { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public bool richText { get; set; }
		public RectOffset margin { get; set; } = new RectOffset(0, 0, 0, 0);
		public RectOffset padding { get; set; } = new RectOffset(0, 0, 0, 0);
		public GUIStyleState normal { get; } = new GUIStyleState();
		public GUIStyleState hover { get; } = new GUIStyleState();
		public GUIStyleState onNormal { get; } = new GUIStyleState();

		// Characters half the font size wide, lines 1.25 font sizes high (13 when none is set).
		float Size { get { return fontSize > 0 ? fontSize : 13; } }

		// The text as shown: without its tags when rich text is on.
		internal string Shown(string text) { return richText ? Regex.Replace(text ?? "", "<[^>]*>", "") : text ?? ""; }

		// The height of the content wrapped at that width.
		public float CalcHeight(GUIContent content, float width)
		{
			float perLine = Math.Max(1, (width - padding.left - padding.right) / (Size * 0.5f));
			int lines = Shown(content.text).Split('\n').Sum(l => Math.Max(1, (int)Math.Ceiling(l.Length / perLine)));
			return lines * Size * 1.25f + padding.top + padding.bottom;
		}

		// Unwrapped size; an image counts as 32 pixels square.
		internal Vector2 CalcSize(GUIContent content)
		{
			string[] lines = Shown(content.text).Split('\n');
			float w = lines.Max(l => l.Length) * Size * 0.5f, h = lines.Length * Size * 1.25f;
			if (content.image != null) { w += 32; h = Math.Max(h, 32); }
			return new Vector2(w + padding.left + padding.right, h + padding.top + padding.bottom);
		}
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		// Made on first asking: "Button" and "Box" have some padding, the rest none.
		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
			{
				style = new GUIStyle();
				if (styleName == "Button" || styleName == "Box") style.padding = new RectOffset(6, 6, 3, 3);
				styles[styleName] = style;
			}
			return style;
		}
	}

	public sealed class GUILayoutOption
	{
		internal enum Kind { Width, Height, MinWidth, ExpandHeight }

		internal readonly Kind kind;
		internal readonly float value;

		internal GUILayoutOption(Kind kind, float value)
		{
			this.kind = kind;
			this.value = value;
		}
	}

	public static class GUI
	{
		internal static readonly List<string> clicks = new List<string>();
		static List<string> drawing = new List<string>();
		static List<Rect> placing = new List<Rect>(), places = new List<Rect>();
		static string click;

		public static GUISkin skin { get; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;

		/// <summary>What the last frame's OnGUI pass drew, in order: lines "label: TEXT", "button: TEXT" and
		/// "textarea: TEXT", without rich-text tags. A button with no text is named by its tooltip, else its image's name.</summary>
		public static IList<string> Drawn { get; private set; } = new List<string>().AsReadOnly();

		/// <summary>Queues a click on the button with that text (as Drawn names it): in the next frame's GUI pass that
		/// button returns true, once.</summary>
		public static void Click(string buttonText) { clicks.Add(buttonText); }

		/// <summary>Host: puts the mouse pointer on the middle of the control that the last frame's OnGUI pass drew with
		/// that text (as Drawn names it); false when it drew none.</summary>
		public static bool Hover(string text)
		{
			int i = Drawn.ToList().FindIndex(line => line.Substring(line.IndexOf(": ") + 2) == text);
			if (i < 0) return false;
			Input.mousePosition = new Vector3(places[i].center.x, Screen.height - places[i].center.y, 0);
			return true;
		}

		internal static List<string> TakeClicks()
		{
			List<string> taken = clicks.ToList();
			clicks.Clear();
			return taken;
		}

		// The click that this pass delivers, until a button takes it.
		internal static void BeginPass(EventType type, string pendingClick)
		{
			Vector3 mouse = Input.mousePosition;
			Event.current = new Event { type = type, mousePosition = new Vector2(mouse.x, Screen.height - mouse.y) };
			click = pendingClick;
			drawing = new List<string>();
			placing = new List<Rect>();
			GUILayout.BeginPass();
		}

		// Whether the pass's click was taken.
		internal static bool EndPass()
		{
			if (Event.current.type == EventType.Repaint)
			{
				Drawn = drawing.AsReadOnly();
				places = placing;
			}
			GUILayout.EndPass();
			return click == null;
		}

		// Before each OnGUI call, as Unity resets the colours.
		internal static void BeginCall()
		{
			color = backgroundColor = contentColor = Color.white;
			GUILayout.BeginCall();
		}

		internal static void Record(string kind, string text)
		{
			if (Event.current.type != EventType.Repaint) return;
			drawing.Add(kind + ": " + text);
			placing.Add(GUILayout.lastRect);
		}

		internal static bool Pressed(string text)
		{
			Record("button", text);
			if (Event.current.type != EventType.MouseUp || click == null || click != text) return false;
			click = null;
			return true;
		}
	}

	public static class GUILayout
	{
		// A row or column: its rect, where the next control goes, what it holds so far.
		class Group
		{
			public Rect rect;
			public bool horizontal;
			public RectOffset padding;
			public int index, flexCount;
			public float cursor, flexUnit, along, across;
			// A group laid out in another: the size it took there, and its options.
			public Vector2 placed;
			public GUILayoutOption[] options;
		}

		// What a group held at the last Layout pass: fixed size along its axis, size across, flexible spaces.
		struct Measure
		{
			public float along, across;
			public int flexCount;
		}

		static readonly Stack<Group> groups = new Stack<Group>();
		static List<Measure> known = new List<Measure>(), measuring = new List<Measure>();
		static int counter;
		internal static Rect lastRect;

		internal static void BeginPass()
		{
			counter = 0;
			measuring = new List<Measure>();
			lastRect = new Rect(0, 0, 1, 1);
		}

		internal static void EndPass()
		{
			if (Event.current.type == EventType.Layout) known = measuring;
		}

		// Each OnGUI call lays out in the whole screen until it begins an area.
		internal static void BeginCall()
		{
			groups.Clear();
			groups.Push(new Group { rect = new Rect(0, 0, Screen.width, Screen.height), padding = new RectOffset(0, 0, 0, 0), index = -1 });
		}

		static Vector2 Sized(Vector2 size, GUILayoutOption[] options)
		{
			Group parent = groups.Peek();
			foreach (GUILayoutOption o in options ?? new GUILayoutOption[0])
				switch (o.kind)
				{
					case GUILayoutOption.Kind.Width: size.x = o.value; break;
					case GUILayoutOption.Kind.Height: size.y = o.value; break;
					case GUILayoutOption.Kind.MinWidth: size.x = Math.Max(size.x, o.value); break;
					case GUILayoutOption.Kind.ExpandHeight:
						if (o.value != 0) size.y = Math.Max(size.y, parent.rect.height - parent.padding.top - parent.padding.bottom);
						break;
				}
			return size;
		}

		// Takes room for a size in the current group, at its cursor; stretched across when asked.
		static Rect Place(Vector2 size, bool stretch)
		{
			Group g = groups.Peek();
			float x = g.rect.x + g.padding.left, y = g.rect.y + g.padding.top;
			float width = g.rect.width - g.padding.left - g.padding.right, height = g.rect.height - g.padding.top - g.padding.bottom;
			Rect r = g.horizontal
				? new Rect(x + g.cursor, y, size.x, stretch ? height : size.y)
				: new Rect(x, y + g.cursor, stretch ? width : size.x, size.y);
			float along = g.horizontal ? size.x : size.y;
			g.cursor += along;
			g.along += along;
			g.across = Math.Max(g.across, g.horizontal ? size.y : size.x);
			return r;
		}

		static void Push(Rect rect, bool horizontal, GUIStyle style)
		{
			var g = new Group { rect = rect, horizontal = horizontal, index = counter++ };
			g.padding = style != null ? style.padding : new RectOffset(0, 0, 0, 0);
			if (g.index < known.Count && known[g.index].flexCount > 0)
			{
				float room = horizontal ? rect.width - g.padding.left - g.padding.right : rect.height - g.padding.top - g.padding.bottom;
				g.flexUnit = Math.Max(0, room - known[g.index].along) / known[g.index].flexCount;
			}
			groups.Push(g);
		}

		// Its content and padding, as its options size it.
		static Vector2 Outer(Measure m, bool horizontal, RectOffset p, GUILayoutOption[] options)
		{
			Vector2 size = horizontal ? new Vector2(m.along, m.across) : new Vector2(m.across, m.along);
			return Sized(size + new Vector2(p.left + p.right, p.top + p.bottom), options);
		}

		static void BeginGroup(bool horizontal, GUIStyle style, GUILayoutOption[] options)
		{
			// Sized as it was at the last Layout pass.
			RectOffset p = style != null ? style.padding : new RectOffset(0, 0, 0, 0);
			Vector2 size = Outer(counter < known.Count ? known[counter] : new Measure(), horizontal, p, options);
			Push(Place(size, true), horizontal, style);
			groups.Peek().placed = size;
			groups.Peek().options = options;
		}

		static void EndGroup()
		{
			if (groups.Count <= 1) return;
			Group g = groups.Pop();
			while (measuring.Count <= g.index) measuring.Add(new Measure());
			measuring[g.index] = new Measure { along = g.along, across = g.across, flexCount = g.flexCount };
			if (g.options == null) return;
			// Where its content has grown or shrunk since, what follows it in its parent moves with it,
			// so that a pass lays out its groups at the sizes they take.
			Vector2 size = Outer(measuring[g.index], g.horizontal, g.padding, g.options);
			Group parent = groups.Peek();
			float grow = parent.horizontal ? size.x - g.placed.x : size.y - g.placed.y;
			parent.cursor += grow;
			parent.along += grow;
			parent.across = Math.Max(parent.across, parent.horizontal ? size.y : size.x);
		}

		static void Control(GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			lastRect = Place(Sized(style.CalcSize(content), options), false);
		}

		public static void BeginArea(Rect screenRect) { Push(screenRect, false, null); }
		public static void EndArea() { EndGroup(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { BeginGroup(true, null, options); }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { BeginGroup(true, style, options); }
		public static void EndHorizontal() { EndGroup(); }

		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { BeginGroup(false, style, options); }
		public static void EndVertical() { EndGroup(); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(new GUIContent { text = text }, GUI.skin.GetStyle("Button"), options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(new GUIContent { text = text }, style, options); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return Button(new GUIContent { image = image }, style, options); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return Button(content, GUI.skin.GetStyle("Button"), options); }

		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			Control(content, style, options);
			return GUI.Pressed(!string.IsNullOrEmpty(content.text) ? style.Shown(content.text) : content.Name);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Control(new GUIContent { text = text }, style, options);
			GUI.Record("label", style.Shown(text));
		}

		// Not editable: gives back the text.
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Control(new GUIContent { text = text }, style, options);
			GUI.Record("textarea", style.Shown(text));
			return text;
		}

		// Shares out the room that the group's fixed content left at the last Layout pass.
		public static void FlexibleSpace()
		{
			Group g = groups.Peek();
			g.flexCount++;
			g.cursor += g.flexUnit;
		}

		public static void Space(float pixels) { Place(groups.Peek().horizontal ? new Vector2(pixels, 0) : new Vector2(0, pixels), false); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(GUILayoutOption.Kind.Width, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(GUILayoutOption.Kind.Height, height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(GUILayoutOption.Kind.MinWidth, minWidth); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(GUILayoutOption.Kind.ExpandHeight, expand ? 1 : 0); }
	}

	public static class GUILayoutUtility
	{
		// The rect of the last control laid out.
		public static Rect GetLastRect() { return GUILayout.lastRect; }
	}

	public static partial class Engine
	{
		// Once a frame after LateUpdate: for each queued click a Layout and a MouseUp pass, then a
		// Layout and a Repaint pass, over the active, enabled scripts that have an OnGUI.
		static partial void GuiPass()
		{
			List<MonoBehaviour> targets = Behaviours().Where(b => b.started && b.isActiveAndEnabled && Find(b.GetType(), "OnGUI") != null).ToList();
			foreach (string click in GUI.TakeClicks())
			{
				OnGUIPass(targets, EventType.Layout, null);
				if (!OnGUIPass(targets, EventType.MouseUp, click)) Debug.LogWarning("No GUI button \"" + click + "\" to click");
			}
			OnGUIPass(targets, EventType.Layout, null);
			OnGUIPass(targets, EventType.Repaint, null);
		}

		static bool OnGUIPass(List<MonoBehaviour> targets, EventType type, string click)
		{
			GUI.BeginPass(type, click);
			foreach (MonoBehaviour b in targets)
				if (!b.destroyed && b.isActiveAndEnabled)
				{
					GUI.BeginCall();
					Invoke(b, "OnGUI", null);
				}
			return GUI.EndPass();
		}
	}
}
