/*
 * Shows an Override box until Return is pressed. The press plays audio and starts a pulsing
 * Loading box. Releasing Return or the clip ending then fades the screen over one second and loads
 * levelName.
 */
using UnityEngine;

public class TransferLevel1 : MonoBehaviour {
	
	public AudioSource audio;
    private float timer;
	
	private bool timerReachedEnd;
	
	public string levelName;
    public GUISkin gameSkin;
	
	private Color guiColor;
	
	private bool pressedEnter;
	private bool fadeStart;
	private float fadeTime;
	
	// Use this for initialization
	void Start () {
		// pressedEnter is not set here and starts at its default false.
		timer = 1.0f;
        timerReachedEnd = false;
		guiColor = Color.white;
		fadeTime = 0.0f;
		fadeStart = false;
	}
	
	// Update is called once per frame
	void Update () {
		guiColor.a = 0.8f;
	
		// Every Return press calls audio.Play, not only the first.
		if (Input.GetKeyDown(KeyCode.Return)){
			pressedEnter = true;
			audio.Play();
		}
		
		
		// Everything below, including the key-up check, runs only after a press. A key release
		// seen before any press is ignored.
		if (pressedEnter == true){
		if (timerReachedEnd == false){
			timer -= Time.deltaTime;
			guiColor.a = timer;
			if (timer <= 0){
				timerReachedEnd = true;
			}
			}
			
		if (timerReachedEnd == true){
			timer += Time.deltaTime;
			guiColor.a = timer;
		    if (timer > 1){
				timerReachedEnd = false;
			}
		}
		
		if (Input.GetKeyUp(KeyCode.Return)){
			fadeStart = true;
		}
		
		// Because Play is called in the same frame as the press, the clip is already playing when
		// this first runs.
		if (audio.isPlaying == false){
			fadeStart = true;
		}
		if (fadeStart){
			fadeTime += Time.deltaTime;
			guiColor.a = fadeTime;
			if (fadeTime > 1){
				Application.LoadLevel(levelName);
			}
		}
		}
	}

    void OnGUI() {
    	GUI.skin = gameSkin;
		GUI.color = guiColor;
		if (pressedEnter == false){
		GUI.Box(new Rect(Screen.width * 0.5f - 200, Screen.height * 0.4f, 400, 300), string.Empty, "Override");
		}
		if (pressedEnter == true){
		if (fadeStart == false){
        GUI.Box(new Rect(Screen.width * 0.5f - 200, Screen.height * 0.4f, 400, 120), string.Empty, "Loading");
		}
		
		if (fadeStart == true){
		    GUI.Box(new Rect(-1, -1, Screen.width + 10, Screen.height + 10), string.Empty, "Fade");
		}
		}
		GUI.color = Color.white;
    }
}
