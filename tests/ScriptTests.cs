// One test for each thing the scripts do, driven the way the engine drives them: a scene of
// GameObjects, keys and messages, and frames played by the stand-in's loop.
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the stand-in's statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor clears the shared scene and statics
/// and builds a fresh player before every test.
/// </summary>
public class ScriptTests {
	
	GameObject player;
	
	public ScriptTests () {
		// Clear comes first so the player below belongs to the new scene.
		FrameLoop.Clear();
		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		player.AddComponent<CharacterMotor>();
	}
	
	/// <summary>
	/// A new object named after the script, holding only a Transform and that script.
	/// </summary>
	static T Script<T> () where T : MonoBehaviour {
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
	
	static T Part<T> (string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}
	
	/// <summary>
	/// Scripts see Time.deltaTime equal to seconds in each of the count frames.
	/// </summary>
	static void Frames (int count, float seconds) {
		for (int i = 0; i < count; i++)
			FrameLoop.Play(seconds);
	}
	
	/// <summary>
	/// A key given here counts only for this 0.5 s frame, since Play clears the key sets when it
	/// ends.
	/// </summary>
	static void Frame (KeyCode? pressed = null, KeyCode? released = null) {
		if (pressed != null)
			FrameLoop.Press(pressed.Value);
		if (released != null)
			FrameLoop.Release(released.Value);
		FrameLoop.Play(0.5f);
	}
	
	/// <summary>
	/// Names of this frame's drawings in draw order, joined by "+", e.g. "IncTrans+Loading".
	/// </summary>
	static string Drawn () {
		return string.Join("+", GUI.drawn.Select(d => d.name));
	}
	
	/// <summary>
	/// Single throws unless the frame drew exactly one thing.
	/// </summary>
	static float Alpha () {
		return GUI.drawn.Single().alpha;
	}
	
	// Plays frames and tells what they drew, runs of the same drawing counted: "Loading*2|Fade*1".
	static string Timeline (int count, float seconds) {
		string timeline = "";
		string last = null;
		int run = 0;
		for (int i = 0; i < count; i++) {
			FrameLoop.Play(seconds);
			// A run closes when the drawing changes: drawings A, A, B give "A*2|" here and "B*1"
			// at the end; a frame that draws nothing has the empty name, as in "*2".
			if (last != null && Drawn() != last) {
				timeline += last + "*" + run + "|";
				run = 0;
			}
			last = Drawn();
			run++;
		}
		return timeline + last + "*" + run;
	}
	
	// Nothing is loaded yet, and the next frame loads the level.
	static void LoadsNext (string levelName) {
		Assert.Null(Application.loadedLevelName);
		Frame();
		Assert.Equal(levelName, Application.loadedLevelName);
	}
	
	[Fact]
	public void RotateSpinsAboutUpUntilDisabled () {
		Rotate rotate = Script<Rotate>();
		rotate.rotateRate = 90;
		Frames(2, 0.5f);
		// Two frames of 0.5 s at 90 degrees per second give 90; the one frame after re-enabling
		// adds 45, for 135.
		Assert.Equal(90, rotate.transform.eulerAngles.y);
		rotate.SendMessage("DisableRotation");
		Frames(2, 0.5f);
		Assert.Equal(90, rotate.transform.eulerAngles.y);
		rotate.SendMessage("EnableRotation");
		Frames(1, 0.5f);
		Assert.Equal(135, rotate.transform.eulerAngles.y);
	}
	
	[Fact]
	public void ZoomMovesUpAtSpeed () {
		zoom mover = Script<zoom>();
		mover.speed = 4;
		Frames(3, 0.5f);
		// Three frames of 0.5 s at speed 4 rise 6.
		Assert.Equal(6, mover.transform.position.y);
	}
	
	[Fact]
	public void ScrollTextureMovesOffsetBySpeedEachSecond () {
		ScrollTexture scroll = Script<ScrollTexture>();
		scroll.gameObject.AddComponent<Renderer>().material = new Material();
		scroll.speed = 0.25f;
		FrameLoop.Play(0.5f);
		FrameLoop.Play(0.1f);
		// The two frames last 0.6 s, and 0.6 * 0.25 = 0.15, downwards; float sums are compared to
		// five decimals.
		Assert.Equal(-0.15f, scroll.renderer.material.mainTextureOffset.y, 5);
	}
	
	[Fact]
	public void YellAtChildrenSwitchesEveryChildsMaterial () {
		YellAtChildren parent = Script<YellAtChildren>();
		Material normal = new Material();
		Material select = new Material();
		Renderer[] children = new Renderer[2];
		for (int i = 0; i < 2; i++) {
			GameObject child = new GameObject("child");
			child.transform.parent = parent.transform;
			SwitchMaterial switcher = child.AddComponent<SwitchMaterial>();
			switcher.normalMaterial = normal;
			switcher.selectMaterial = select;
			children[i] = child.AddComponent<Renderer>();
			children[i].material = normal;
		}
		// One frame first, so every script's Start has run before the messages.
		FrameLoop.Play(0.5f);
		parent.SendMessage("Selected");
		Assert.All(children, r => Assert.Same(select, r.material));
		parent.SendMessage("Deselected");
		Assert.All(children, r => Assert.Same(normal, r.material));
	}
	
	[Fact]
	public void TriggerDisableStopsTheRoomWhileThePlayerIsInside () {
		TriggerDisable trigger = Script<TriggerDisable>();
		trigger.myRoom = new GameObject("room");
		Rotate room = trigger.myRoom.AddComponent<Rotate>();
		trigger.audioIn = Part<AudioSource>("in");
		trigger.audioOut = Part<AudioSource>("out");
		trigger.audioOut.Play();
		// An untagged collider, which must leave the room and both sounds as they are.
		Collider other = Part<Collider>("crate");
		trigger.SendMessage("OnTriggerEnter", other);
		Assert.True(room.enabled);
		Assert.False(trigger.audioIn.isPlaying);
		trigger.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Assert.False(room.enabled);
		Assert.True(trigger.audioIn.isPlaying);
		Assert.False(trigger.audioOut.isPlaying);
		// The crate leaving changes nothing; only the player's exit enables the room again.
		trigger.SendMessage("OnTriggerExit", other);
		Assert.False(room.enabled);
		trigger.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
		Assert.True(room.enabled);
		Assert.False(trigger.audioIn.isPlaying);
		Assert.True(trigger.audioOut.isPlaying);
	}
	
	[Fact]
	public void TutorialConsoleShowsTextAndHoldsThePlayerUntilReturn () {
		TutorialConsole console = Script<TutorialConsole>();
		console.playeroo = player;
		console.tutorialText = "Hello";
		Collider collider = player.GetComponent<Collider>();
		console.SendMessage("OnTriggerEnter", collider);
		Frame();
		Assert.Equal("Press 'E' to query the console.", GUI.drawn.Single().text);
		// E is released before the stay message, so Input.GetKeyUp(E) is true while it runs, and
		// the following Frame clears it.
		FrameLoop.Release(KeyCode.E);
		console.SendMessage("OnTriggerStay", collider);
		Frame();
		Assert.Equal("Hello", GUI.drawn.Single().text);
		Assert.False(player.GetComponent<CharacterMotor>().enabled);
		Frame();
		Assert.Equal("Hello", GUI.drawn.Single().text);
		// Return going down frees the player and brings back the prompt.
		Frame(KeyCode.Return);
		Assert.True(player.GetComponent<CharacterMotor>().enabled);
		Assert.Equal("Press 'E' to query the console.", GUI.drawn.Single().text);
		console.SendMessage("OnTriggerExit", collider);
		Frame();
		Assert.Empty(GUI.drawn);
	}
	
	[Fact]
	public void TutorialConsoleTimerHidesTextAfterWordTimeLimitFrames () {
		TutorialConsole console = Script<TutorialConsole>();
		console.playeroo = player;
		console.timer = true;
		console.wordTimeLimit = 3;
		FrameLoop.Release(KeyCode.E);
		console.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
		// With wordTimeLimit 3 the text is still drawn after two frames, and the third hides it.
		Frames(2, 0.5f);
		Assert.Equal("Texts", Drawn());
		Assert.True(player.GetComponent<CharacterMotor>().enabled);
		Frame();
		Assert.Empty(GUI.drawn);
	}
	
	[Fact]
	public void TutorialConsoleIgnoresAColliderThatIsNotThePlayer () {
		TutorialConsole console = Script<TutorialConsole>();
		Collider other = Part<Collider>("crate");
		console.SendMessage("OnTriggerEnter", other);
		FrameLoop.Release(KeyCode.E);
		console.SendMessage("OnTriggerStay", other);
		Frame();
		Assert.Empty(GUI.drawn);
	}
	
	[Fact]
	public void ToBeContinuedFadesOutAndBackThenLoads () {
		ToBeContinued card = Script<ToBeContinued>();
		card.theTexture = new Texture { name = "card" };
		card.levelName = "Credits";
		// The card's alpha is 0.5 after 1.5 s, 0 after 3 s and 1 after 6 s, and the next frame
		// loads.
		Frames(3, 0.5f);
		Assert.Equal("card", Drawn());
		Assert.Equal(0.5f, Alpha());
		Frames(3, 0.5f);
		Assert.Equal(0, Alpha());
		Frames(6, 0.5f);
		Assert.Equal(1, Alpha());
		LoadsNext("Credits");
	}
	
	[Fact]
	public void TransferLevelPulsesThenFadesOnReturn () {
		TransferLevel transfer = Script<TransferLevel>();
		transfer.audio = Part<AudioSource>("audio");
		transfer.audio.Play();
		transfer.levelName = "Level2";
		// With frames of 0.25 s, alpha is 0.75 after one and 0.25 after four.
		Frames(1, 0.25f);
		Assert.Equal(0.75f, Alpha());
		Frames(3, 0.25f);
		Assert.Equal("Loading", Drawn());
		Assert.Equal(0.25f, Alpha());
		// released: makes GetKeyUp(Return) true for this frame, which starts the fade.
		Frame(released: KeyCode.Return);
		Assert.Equal("Fade", Drawn());
		Assert.Equal(0.5f, Alpha());
		Frame();
		LoadsNext("Level2");
	}
	
	[Fact]
	public void TransferLevelFadesWhenItsAudioStops () {
		TransferLevel transfer = Script<TransferLevel>();
		transfer.audio = Part<AudioSource>("audio");
		transfer.audio.Play();
		Frame();
		Assert.Equal("Loading", Drawn());
		// Stopping the audio alone starts the fade, with no key.
		transfer.audio.Stop();
		Frame();
		Assert.Equal("Fade", Drawn());
	}
	
	[Fact]
	public void TransferLevel1WaitsForReturnThenPlaysAudioAndFades () {
		TransferLevel1 transfer = Script<TransferLevel1>();
		transfer.audio = Part<AudioSource>("audio");
		transfer.levelName = "Level2";
		// Until Return goes down only the Override box is drawn and the audio stays stopped.
		Frame();
		Assert.Equal("Override", Drawn());
		Frame(KeyCode.Return);
		Assert.True(transfer.audio.isPlaying);
		Assert.Equal("Loading", Drawn());
		Assert.Equal(0.5f, Alpha());
		Frame(released: KeyCode.Return);
		Assert.Equal("Fade", Drawn());
		Frames(2, 0.5f);
		Assert.Equal("Level2", Application.loadedLevelName);
	}
	
	[Fact]
	public void TransferLevel1FadesWhenItsAudioEnds () {
		TransferLevel1 transfer = Script<TransferLevel1>();
		transfer.audio = Part<AudioSource>("audio");
		Frame(KeyCode.Return);
		Frame();
		Assert.Equal("Loading", Drawn());
		transfer.audio.Stop();
		Frame();
		Assert.Equal("Fade", Drawn());
	}
	
	[Fact]
	public void TransferLevelManualPulsesFiveSecondsAfterReturnThenLoads () {
		TransferLevelManual transfer = Script<TransferLevelManual>();
		transfer.levelName = "Level2";
		Assert.Equal("Override*4", Timeline(4, 0.5f));
		Frame(KeyCode.Return);
		// The Return frame is played outside Timeline, so its own drawing is not in these counts.
		Assert.Equal("Loading*9|Fade*2", Timeline(11, 0.5f));
		LoadsNext("Level2");
	}
	
	[Fact]
	public void TransferLevelNoAudioFadesAfterFiveSecondsThenLoads () {
		TransferLevelNoAudio transfer = Script<TransferLevelNoAudio>();
		transfer.levelName = "Level2";
		// Ten frames of 0.5 s, five seconds, draw Loading, then two draw Fade, and the next frame
		// loads.
		Assert.Equal("Loading*10|Fade*2", Timeline(12, 0.5f));
		LoadsNext("Level2");
	}
	
	[Fact]
	public void TransferEndLevelPlaysTheEndingThroughToTheLoad () {
		TransferEndLevel ending = Script<TransferEndLevel>();
		ending.levelName = "Credits";
		ending.audio = Part<AudioSource>("audio");
		// Each particle system sits on its own object, so its position can be checked on its own.
		ending.part1 = Part<ParticleSystem>("part1");
		ending.part2 = Part<ParticleSystem>("part2");
		ending.part3 = Part<ParticleSystem>("part3");
		ending.part4 = Part<ParticleSystem>("part4");
		OutroScript outro = Part<OutroScript>("subtitle");
		ending.subtitle = outro.gameObject;
		// Timeline restarts its counts on each call, so each call here describes only its own
		// frames.
		Assert.Equal("Loading*6", Timeline(6, 0.5f));
		Assert.True(ending.part1.isPlaying && ending.part2.isPlaying);
		Assert.False(outro.enabled);
		// "*2" is two frames that drew nothing.
		Assert.Equal("*2|StopTransmission*6|IncTrans*4|Trans1*1", Timeline(13, 0.5f));
		Assert.False(ending.part2.isPlaying);
		Assert.True(ending.part3.isPlaying);
		Assert.True(ending.part1.isPaused);
		// Return counts only after a caption's first second.
		Frame(KeyCode.Return);
		Assert.Equal("Trans1", Drawn());
		Frame(KeyCode.Return);
		Assert.Equal("Trans2", Drawn());
		Frame();
		Frame(KeyCode.Return);
		Assert.Equal("Trans3", Drawn());
		Frame();
		Frame(KeyCode.Return);
		Assert.Equal("Outro", Drawn());
		Assert.True(outro.enabled);
		Assert.True(ending.part4.isPlaying && ending.audio.isPlaying);
		Assert.Equal("Outro*13|Fade+Outro*2", Timeline(15, 0.5f));
		// part1 and part3 have moved 400 to the left by the end.
		Assert.Equal(-400, ending.part1.transform.position.x);
		Assert.Equal(-400, ending.part3.transform.position.x);
		LoadsNext("Credits");
	}
	
	[Fact]
	public void TransferEndLevel2TimesItsCaptionsThenLoads () {
		TransferEndLevel2 ending = Script<TransferEndLevel2>();
		ending.levelName = "Credits";
		// Frames of one second here, so each count is also a number of seconds.
		Assert.Equal("IncTrans+Loading*3|Trans1+Loading*8|Trans2+Loading*6|Trans3+Loading*3|Fade*1", Timeline(21, 1));
		LoadsNext("Credits");
	}
	
	[Fact]
	public void TransferEndLevel2SkipsToTheFadeOnReturn () {
		TransferEndLevel2 ending = Script<TransferEndLevel2>();
		ending.levelName = "Credits";
		Frame();
		// Return released in the second frame shows Fade with the caption, and two more frames
		// load the level.
		Frame(released: KeyCode.Return);
		Assert.Equal("IncTrans+Fade", Drawn());
		Frames(2, 0.5f);
		Assert.Equal("Credits", Application.loadedLevelName);
	}
}
