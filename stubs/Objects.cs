// A stand-in for the Unity engine's objects and components, not the engine: only the members
// that the scripts in src/ use, written from how they use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		readonly List<Component> components = new List<Component>();

		// Every new GameObject joins the scene that the frame loop plays.
		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			FrameLoop.scene.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent (Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T> () where T : Component {
			return components.OfType<T>().ToArray();
		}

		// Calls the named method, public or not, on every script of this object, enabled or not.
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) {
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
					continue;
				method.Invoke(script, method.GetParameters().Length == 1 ? new object[] { value } : null);
				received = true;
			}
			if (!received)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		// This object's components of type T, then its children's, through Transform.parent.
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = gameObject.GetComponents<T>().ToList();
			foreach (Transform child in transform.children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Unlike Unity, null throws here instead of detaching, and the old parent keeps the
			// child in its list.
			set {
				parentTransform = value;
				value.children.Add(this);
			}
		}

		/// <summary>
		/// Unity rotates in local space and keeps eulerAngles within 0 to 360; this stub adds axis
		/// * angle, so five turns of 90 give 450.
		/// </summary>
		public void Rotate (Vector3 axis, float angle) {
			eulerAngles = eulerAngles + axis * angle;
		}

		// The stand-in ignores the object's own rotation.
		public void Translate (Vector3 translation) {
			position = position + translation;
		}
	}

	public class Renderer : Component {
		/// <summary>
		/// Returns the assigned Material itself; Unity's renderer.material may clone a shared one.
		/// </summary>
		public Material material;
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class Collider : Component {
	}

	public class GUISkin : Object {
	}

	public class Texture : Object {
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play () {
			isPlaying = true;
			isPaused = false;
		}

		public void Stop () {
			isPlaying = false;
			isPaused = false;
		}

		public void Pause () {
			isPlaying = false;
			isPaused = true;
		}
	}
}
