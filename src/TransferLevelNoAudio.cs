/*
 * Pulses a Loading box and, after five seconds or when Return is released, fades the screen over
 * one second and loads levelName. No audio is involved.
 */
using UnityEngine;

public class TransferLevelNoAudio: MonoBehaviour {
	
	
    private float timer;
	private float endTimer;
	
	private bool timerReachedEnd;
	
	public string levelName;
    public GUISkin gameSkin;
	
	private Color guiColor;
	
	
	private bool fadeStart;
	/// <summary>
	/// fadeStart and fadeTime are not set in Start and start at their defaults, false and 0.
	/// </summary>
	private float fadeTime;
	
	// Use this for initialization
	void Start () {
		timer = 1.0f;
        timerReachedEnd = false;
		guiColor = Color.white;
		endTimer = 5.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// endTimer runs from the first frame, so the fade starts by 5 s and the load comes at
		// about 6 s.
		endTimer -= Time.deltaTime;
		
		guiColor.a = 0.8f;
		// The timer bounces between 0 and 1 to pulse the Loading alpha.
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
		
		if (endTimer < 0){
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

    void OnGUI() {
    	GUI.skin = gameSkin;
		GUI.color = guiColor;
		if (fadeStart == false){
        GUI.Box(new Rect(Screen.width * 0.5f - 200, Screen.height * 0.4f, 400, 120), string.Empty, "Loading");
		}
		
		if (fadeStart == true){
		    GUI.Box(new Rect(-1, -1, Screen.width + 10, Screen.height + 10), string.Empty, "Fade");
		}
		GUI.color = Color.white;
    }
}
