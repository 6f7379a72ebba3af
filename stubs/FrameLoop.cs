// The stand-in's own frame loop, not an engine name: it plays the scene's scripts frame by
// frame the way the engine calls them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class FrameLoop {
		// The GameObjects created since the scene was last cleared.
		public static readonly List<GameObject> scene = new List<GameObject>();

		// One frame of the given length: Start once, then Update, then OnGUI, on enabled scripts.
		public static void Play (float seconds) {
			Time.deltaTime = seconds;
			GUI.drawn.Clear();
			foreach (MonoBehaviour script in Scripts()) {
				if (script.enabled && !script.started) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in Scripts())
				Call(script, "Update");
			foreach (MonoBehaviour script in Scripts())
				Call(script, "OnGUI");
			Input.down.Clear();
			Input.up.Clear();
		}

		// The key goes down, or comes up, in the next frame.
		public static void Press (KeyCode key) {
			Input.down.Add(key);
		}

		public static void Release (KeyCode key) {
			Input.up.Add(key);
		}

		public static void Clear () {
			scene.Clear();
			Input.down.Clear();
			Input.up.Clear();
			GUI.drawn.Clear();
			GUI.skin = null;
			GUI.color = Color.white;
			Application.loadedLevelName = null;
		}

		static MonoBehaviour[] Scripts () {
			return scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
		}

		static void Call (MonoBehaviour script, string methodName) {
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
			if (script.enabled && method != null)
				method.Invoke(script, null);
		}
	}
}
