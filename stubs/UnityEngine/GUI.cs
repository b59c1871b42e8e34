// Stand-in for the Unity engine (not the engine): the immediate-mode GUI that the scripts call. It
// draws nothing; its windows, scroll views and controls answer the frame's pointer and keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown,
		MouseUp,
		MouseMove,
		MouseDrag,
		KeyDown,
		ScrollWheel
	}

	public class Event
	{
		public static Event current;

		public EventType type;
		public int button;

		// The pointer relative to the open window or scroll view.
		public Vector2 mousePosition { get { return new Vector2(Player.pointer.x - GUI.origin.x, Player.pointer.y - GUI.origin.y); } }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();

		internal GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			normal.textColor = other.normal.textColor;
		}

		// A style named by a string is taken from the current skin.
		public static implicit operator GUIStyle(string styleName)
		{
			return GUI.skin.GetStyle(styleName);
		}
	}

	// A blank skin: each style is made plain the first time it is asked for.
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
			{
				style = new GUIStyle();
				styles[styleName] = style;
			}
			return style;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();
		public static Color backgroundColor = Color.white;

		// Where the open window or scroll view has its (0,0) on the screen, the screen area where
		// controls answer, and the next GUILayout row.
		internal static Vector2 origin;
		static Rect clip;
		static float rowY, rowWidth;
		static readonly Stack<(Vector2, Rect, float, float)> groups = new Stack<(Vector2, Rect, float, float)>();
		// used: a control has taken this frame's event; modal: a ModalWindow is shown.
		static bool used, modal, inModal;

		internal static void BeginFrame(EventType type)
		{
			Event.current = new Event { type = type, button = 0 };
			origin = Vector2.zero;
			clip = new Rect(0, 0, Screen.width, Screen.height);
			rowY = 0;
			rowWidth = Screen.width;
			groups.Clear();
			used = modal = inModal = false;
		}

		internal static bool Answers(Rect position)
		{
			return !used && (!modal || inModal) && clip.Contains(Player.pointer) && position.Contains(Event.current.mousePosition);
		}

		static bool Pressed(Rect position)
		{
			if (Event.current.type != EventType.MouseDown || !Answers(position))
			{
				return false;
			}
			used = true;
			return true;
		}

		// GUILayout's controls stand one under another in rows 36 pixels high.
		internal static Rect NextRow()
		{
			Rect row = new Rect(0, rowY, rowWidth, 36);
			rowY += 36;
			return row;
		}

		static void BeginGroup(Rect position, Vector2 scroll)
		{
			groups.Push((origin, clip, rowY, rowWidth));
			Rect area = new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height);
			clip = Rect.Intersect(clip, area);
			origin = new Vector2(area.x - scroll.x, area.y - scroll.y);
			rowY = 0;
			rowWidth = position.width;
		}

		static void EndGroup()
		{
			(origin, clip, rowY, rowWidth) = groups.Pop();
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			BeginGroup(clientRect, Vector2.zero);
			func(id);
			EndGroup();
			return clientRect;
		}

		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text)
		{
			modal = true;
			inModal = true;
			Window(id, clientRect, func, text, null);
			inModal = false;
			return clientRect;
		}

		// The wheel over the view moves the scroll within the content.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			float most = viewRect.y + viewRect.height - position.height;
			if (Event.current.type == EventType.ScrollWheel && most > 0 && Answers(position))
			{
				scrollPosition.y = Math.Clamp(scrollPosition.y + Player.wheel, 0, most);
				used = true;
			}
			BeginGroup(position, scrollPosition);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			EndGroup();
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Pressed(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style = null)
		{
			return Pressed(position) ? !value : value;
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			if (Pressed(position))
			{
				int rows = (texts.Length + xCount - 1) / xCount;
				Vector2 point = Event.current.mousePosition;
				int cell = (int)((point.y - position.y) * rows / position.height) * xCount + (int)((point.x - position.x) * xCount / position.width);
				if (cell < texts.Length)
				{
					selected = cell;
				}
			}
			return selected;
		}

		// A key typed over the field goes into it up to maxLength; Backspace takes the last character off.
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Event.current.type == EventType.KeyDown && Answers(position))
			{
				used = true;
				if (Player.key == '\b')
				{
					text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
				}
				else if (text.Length < maxLength)
				{
					text += Player.key;
				}
			}
			return text;
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style = null)
		{
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			GUI.NextRow();
		}

		// True in each frame that the left button is held over it.
		public static bool RepeatButton(string text, GUIStyle style)
		{
			return Player.down && GUI.Answers(GUI.NextRow());
		}
	}
}
