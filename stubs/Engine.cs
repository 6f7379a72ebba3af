// A stand-in for the Unity engine's static classes, not the engine: only the members that the
// scripts in src/ use. GUI records what it would draw instead of drawing it.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return up.Contains(key);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// The stand-in loads nothing: it records the name for whoever plays the frames.
		public static void LoadLevel (string name) {
			loadedLevelName = name;
		}
	}

	// What GUI drew: style or texture name, text, where, and GUI.color's alpha at that moment.
	public record Drawing (string name, string text, Rect position, float alpha);

	public static class GUI {
		public static GUISkin skin;
		public static Color color = Color.white;
		// The stand-in's own, in place of a renderer: the last frame's drawing.
		public static readonly List<Drawing> drawn = new List<Drawing>();

		public static void Box (Rect position, string text, string style) {
			drawn.Add(new Drawing(style, text, position, color.a));
		}

		public static void DrawTexture (Rect position, Texture image) {
			drawn.Add(new Drawing(image.name, null, position, color.a));
		}
	}
}
