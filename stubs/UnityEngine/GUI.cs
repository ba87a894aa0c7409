// Stands in for Unity (not on these machines): the immediate-mode GUI, which records what each frame draws.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() {
		}

		public GUIStyle(GUIStyle other) {
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
		}
	}

	public class GUISkin {
		public GUIStyle box = new GUIStyle(), button = new GUIStyle();
	}

	public class Drawn {
		public string kind, text;
		public Rect rect;
		public GUIStyle style;
		public override string ToString() => $"{kind} \"{text}\" {rect}";
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static Color backgroundColor;
		// What the last frame drew, in order.
		public static readonly List<Drawn> drawn = new List<Drawn>();
		internal static Vector3? click;

		// Clicks, in the next frame, the button that the last frame drew with this label.
		public static bool Click(string label) {
			Drawn button = drawn.FirstOrDefault(d => d.kind == "button" && d.text == label);
			click = button == null ? null : new Vector3(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2, 0);
			return button != null;
		}

		public static void Box(Rect position, string text, GUIStyle style) {
			drawn.Add(new Drawn { kind = "box", rect = position, text = text, style = style });
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			drawn.Add(new Drawn { kind = "button", rect = position, text = text, style = style });
			// A button here is pressed only through GUI.Click, never by Input.mousePosition or a
			// mouse button, unlike Unity, where a real click on its rect presses it.
			return click.HasValue && position.Contains(click.Value);
		}

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add(new Drawn { kind = "texture", rect = position, text = image.name });
		}
	}
}
