// Does the engine's part for one script of src/: builds a scene around it, as a level would hold
// it, then plays one frame for each line of standard input and prints what changed.
//   dotnet run --project example -- SCRIPT [field=value ...] < frames.txt
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays one script of src/ from the command line: builds a holder object for it, fills its empty
/// fields with placeholder objects, then plays one frame per line of standard input and prints what
/// changed.
/// </summary>
class Program {
	
	/// <summary>
	/// The scene's player, tagged Player, with a Collider and a CharacterMotor; a bare trigger word
	/// in the input sends its Collider.
	/// </summary>
	static GameObject player;
	/// <summary>
	/// One collider per tag named in the input, kept so that "enter:Crate" and a later "exit:Crate"
	/// send the same object.
	/// </summary>
	static readonly Dictionary<string, Collider> tagged = new Dictionary<string, Collider>();
	/// <summary>
	/// Input words for the three trigger messages; a word not listed here is sent as a message name
	/// as it stands.
	/// </summary>
	static readonly Dictionary<string, string> triggers = new Dictionary<string, string> {
		{ "enter", "OnTriggerEnter" }, { "stay", "OnTriggerStay" }, { "exit", "OnTriggerExit" }
	};
	/// <summary>
	/// The last state printed for each object; an object is printed again only when its State
	/// string differs.
	/// </summary>
	static readonly Dictionary<GameObject, string> printed = new Dictionary<GameObject, string>();
	
	static void Main (string[] args) {
		// args[0] is looked up by full name in the assembly that holds Rotate, so it must name a
		// script compiled with the src/ scripts.
		Type type = typeof(Rotate).Assembly.GetType(args[0]);
		GameObject holder = new GameObject(args[0]);
		// The holder gets a Renderer with a material before the script is added, so a script that
		// reads renderer.material finds one.
		holder.AddComponent<Renderer>().material = new Material { name = "material" };
		MonoBehaviour script = (MonoBehaviour)holder.AddComponent(type);
		// Splitting at the first '=' only keeps any later '=' inside the value; "rotateRate=90"
		// gives rotateRate and 90.
		foreach (string[] pair in args.Skip(1).Select(a => a.Split('=', 2))) {
			FieldInfo field = type.GetField(pair[0]);
			// Convert.ChangeType turns "90" into 90f for a float field; only convertible types
			// such as numbers, bools and strings can be given this way.
			field.SetValue(script, Convert.ChangeType(pair[1], field.FieldType));
		}
		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		player.AddComponent<CharacterMotor>();
		if (script is TutorialConsole console)
			console.playeroo = player;
		// Fill skips fields already set, so values from the command line stay.
		Fill(script);
		
		// What the scripts need of the level's other objects.
		if (script is TransferEndLevel ending)
			Fill(ending.subtitle.AddComponent<OutroScript>());
		if (script is TriggerDisable trigger)
			trigger.myRoom.AddComponent<Rotate>();
		if (script is YellAtChildren) {
			// Two children under the holder's transform, each with a SwitchMaterial whose normal
			// material is also the one its Renderer shows.
			for (int i = 1; i <= 2; i++) {
				GameObject child = new GameObject("child" + i);
				child.transform.parent = holder.transform;
				SwitchMaterial switcher = child.AddComponent<SwitchMaterial>();
				child.AddComponent<Renderer>().material = switcher.normalMaterial = new Material { name = "normal" + i };
				switcher.selectMaterial = new Material { name = "select" + i };
			}
		}
		// Play on awake.
		foreach (AudioSource source in All<AudioSource>())
			source.Play();
		
		float time = 0;
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A line is one frame: its length in seconds, then words such as "+Return", "-E",
			// "enter", "stay:Crate", "stop-audio" or a message name, e.g. "0.5 +Return enter".
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Keys first, then the messages, then the frame.
			foreach (string word in words.Skip(1)) {
				// Keys go in before Play so this frame's Update sees them; Play clears them at its
				// end, so a press lasts one frame.
				if (word[0] == '+')
					FrameLoop.Press(Enum.Parse<KeyCode>(word.Substring(1)));
				if (word[0] == '-')
					FrameLoop.Release(Enum.Parse<KeyCode>(word.Substring(1)));
			}
			foreach (string word in words.Skip(1).Where(w => w[0] != '+' && w[0] != '-')) {
				string[] parts = word.Split(':');
				// "enter:TAG" sends the collider made for that tag; "enter" alone sends the
				// player's.
				if (triggers.ContainsKey(parts[0]))
					holder.SendMessage(triggers[parts[0]], parts.Length > 1 ? Tagged(parts[1]) : player.GetComponent<Collider>());
				else if (word == "stop-audio")
					foreach (AudioSource source in All<AudioSource>())
						source.Stop();
				else
					holder.SendMessage(word);
			}
			FrameLoop.Play(float.Parse(words[0]));
			time += float.Parse(words[0]);
			// The time, then each drawing's name, quoted text if any, and alpha, e.g. "1.00
			// Loading 0.50".
			Console.WriteLine(time.ToString("F2") + string.Concat(GUI.drawn.Select(d => "  " + d.name + (string.IsNullOrEmpty(d.text) ? "" : " \"" + d.text + "\"") + " " + d.alpha.ToString("F2"))));
			foreach (GameObject o in FrameLoop.scene) {
				string state = State(o);
				// An object not seen yet gives null, so every object is printed on the first frame
				// it exists.
				if (printed.GetValueOrDefault(o) != state)
					Console.WriteLine("    " + o.name + ": " + state);
				printed[o] = state;
			}
			if (Application.loadedLevelName != null) {
				Console.WriteLine("LoadLevel " + Application.loadedLevelName);
				return;
			}
		}
	}
	
	// Each public field still empty gets what a level would hold, named after the field.
	static void Fill (MonoBehaviour script) {
		// Value-type fields box to non-null and are skipped; strings and other non-Object types
		// stay null.
		foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null)) {
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, new GameObject(field.Name));
			else if (field.FieldType.IsSubclassOf(typeof(Component)))
				field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
			else if (field.FieldType.IsSubclassOf(typeof(UnityEngine.Object))) {
				// Other engine objects such as Material, Texture or GUISkin come from their
				// parameterless constructor.
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				asset.name = field.Name;
				field.SetValue(script, asset);
			}
		}
	}
	
	// A collider tagged TAG, made the first time it is asked for.
	static Collider Tagged (string tag) {
		if (!tagged.ContainsKey(tag))
			tagged[tag] = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
		return tagged[tag];
	}
	
	static IEnumerable<T> All<T> () where T : Component {
		return FrameLoop.scene.SelectMany(o => o.GetComponents<T>()).ToList();
	}
	
	static string State (GameObject o) {
		// Position and rotation, then per component its material and offset, script name with "
		// (disabled)", or playing state.
		List<string> parts = new List<string> { "position " + o.transform.position, "rotation " + o.transform.eulerAngles };
		foreach (Component c in o.GetComponents<Component>()) {
			if (c is Renderer r)
				parts.Add("material " + r.material.name + " offset " + r.material.mainTextureOffset);
			if (c is MonoBehaviour s)
				parts.Add(c.GetType().Name + (s.enabled ? "" : " (disabled)"));
			if (c is AudioSource a)
				parts.Add("AudioSource " + (a.isPlaying ? "playing" : "stopped"));
			if (c is ParticleSystem p)
				parts.Add("ParticleSystem " + (p.isPlaying ? "playing" : p.isPaused ? "paused" : "stopped"));
		}
		return string.Join(", ", parts);
	}
}
