// Stand-in for the engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, Event): it draws nothing,
// it lays rects out down the current area and records what each Repaint pass draws, for the host to read and click.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum EventType { MouseDown, MouseUp, Repaint, Layout, Used }

	public class Event
	{
		public static Event current = new Event { type = EventType.Layout };
		public EventType type;
		public Vector2 mousePosition;
		public int clickCount;
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public float fixedHeight;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; fixedHeight = other.fixedHeight; }

		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			if (Event.current.type == EventType.Repaint)
				GUIStandIn.Drawn.Add((position, content.text));
		}

		public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			Draw(position, new GUIContent(text), isHover, isActive, on, hasKeyboardFocus);
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle { alignment = TextAnchor.UpperLeft };
		public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
	}

	public static class GUI
	{
		static readonly GUISkin mDefaultSkin = new GUISkin();
		static GUISkin mSkin;
		public static GUISkin skin
		{
			get { return mSkin ?? mDefaultSkin; }
			set { mSkin = value; }
		}
	}

	public static class GUILayoutUtility
	{
		const float LineHeight = 20, CharWidth = 8, Padding = 16;
		static readonly Stack<(Rect area, float y)> mAreas = new Stack<(Rect area, float y)>();
		static Rect mArea;
		static float mX, mY, mRowHeight;
		static bool mHorizontal;

		// A rect the full width of the area, stacked under the previous one; inside a horizontal
		// group rects sit side by side, as wide as their text.
		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			float height = style.fixedHeight > 0 ? style.fixedHeight : LineHeight;
			if (!mHorizontal)
			{
				mY += height;
				return new Rect(mArea.x, mArea.y + mY - height, mArea.width, height);
			}
			float width = content.text.Length * CharWidth + Padding;
			mX += width;
			mRowHeight = Math.Max(mRowHeight, height);
			return new Rect(mArea.x + mX - width, mArea.y + mY, width, height);
		}

		internal static void Reset()
		{
			mAreas.Clear();
			mArea = new Rect(0, 0, Screen.width, Screen.height);
			mY = 0;
			mHorizontal = false;
		}

		internal static void BeginArea(Rect area)
		{
			mAreas.Push((mArea, mY));
			mArea = area;
			mY = 0;
		}

		internal static void EndArea() { (mArea, mY) = mAreas.Pop(); }

		internal static void BeginHorizontal()
		{
			mHorizontal = true;
			mX = mRowHeight = 0;
		}

		internal static void EndHorizontal()
		{
			mHorizontal = false;
			mY += mRowHeight;
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUILayoutUtility.BeginArea(screenRect); }
		public static void EndArea() { GUILayoutUtility.EndArea(); }
		public static void BeginHorizontal() { GUILayoutUtility.BeginHorizontal(); }
		public static void EndHorizontal() { GUILayoutUtility.EndHorizontal(); }

		public static void Label(string text)
		{
			GUIContent content = new GUIContent(text);
			GUI.skin.label.Draw(GUILayoutUtility.GetRect(content, GUI.skin.label), content, false, false, false, false);
		}

		public static bool Button(string text)
		{
			GUIContent content = new GUIContent(text);
			Rect position = GUILayoutUtility.GetRect(content, GUI.skin.button);
			if (Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition))
			{
				Event.current.Use();
				return true;
			}
			GUI.skin.button.Draw(position, content, false, false, false, false);
			return false;
		}
	}

	// Host side, stand-in only.
	public static class GUIStandIn
	{
		// What the last Repaint pass drew, in GUI coordinates (origin top-left).
		public static readonly List<(Rect rect, string text)> Drawn = new List<(Rect rect, string text)>();
		static Event mPending;

		// Queued for the next frame's event pass.
		public static void InjectMouseDown(Vector2 guiPosition, int clickCount)
		{
			mPending = new Event { type = EventType.MouseDown, mousePosition = guiPosition, clickCount = clickCount };
		}

		// Called by the core once a frame with the OnGUI of each active, enabled MonoBehaviour.
		public static void RunOnGUI(List<Action> onGuiCalls)
		{
			if (mPending != null)
			{
				Event.current = mPending;
				mPending = null;
				runAll(onGuiCalls);
			}
			Drawn.Clear();
			Event.current = new Event { type = EventType.Repaint };
			runAll(onGuiCalls);
			Event.current = new Event { type = EventType.Layout };
		}

		static void runAll(List<Action> onGuiCalls)
		{
			foreach (Action onGui in onGuiCalls)
			{
				GUILayoutUtility.Reset();
				onGui();
			}
		}
	}
}
