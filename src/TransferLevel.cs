/*
 * Pulses a Loading box while audio plays. When the clip stops or Return is released, it fades the
 * screen over one second and loads levelName.
 */
using UnityEngine;

public class TransferLevel: MonoBehaviour {
	
	public AudioSource audio;
    private float timer;
	
	private bool timerReachedEnd;
	
	public string levelName;
    public GUISkin gameSkin;
	
	private Color guiColor;
	
	
	private bool fadeStart;
	private float fadeTime;
	
	// Use this for initialization
	void Start () {
		timer = 1.0f;
        timerReachedEnd = false;
		guiColor = Color.white;
		fadeTime = 0.0f;
		fadeStart = false;
	}
	
	// Update is called once per frame
	void Update () {
		guiColor.a = 0.8f;
		// The timer bounces between 0 and 1, giving the Loading box about a two-second fade-out
		// and fade-in cycle.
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
		
		// If audio is not playing on the first frame, the fade starts at once.
		if (audio.isPlaying == false){
			fadeStart = true;
		}
		if (fadeStart){
			fadeTime += Time.deltaTime;
			guiColor.a = fadeTime;
			// The level load is requested once fadeTime passes 1, about a second after the fade
			// starts.
			if (fadeTime > 1){
				Application.LoadLevel(levelName);
			}
		}
	}

    void OnGUI() {
    	GUI.skin = gameSkin;
		GUI.color = guiColor;
		if (fadeStart == false){
        GUI.Box(new Rect(Screen.width * 0.5f - 250, Screen.height * 0.4f, 500, 120), string.Empty, "Loading");
		}
		
		if (fadeStart == true){
		    GUI.Box(new Rect(-1, -1, Screen.width + 10, Screen.height + 10), string.Empty, "Fade");
		}
		GUI.color = Color.white;
    }
}
