/*
 * Shows an Override box until Return is pressed, then pulses a Loading box for five seconds. After
 * that it fades over one second and loads levelName, so the load comes just over 6 s after the
 * press.
 */
using UnityEngine;

public class TransferLevelManual: MonoBehaviour {
	
    private float timer;
	private float endTimer;
	
	private bool timerReachedEnd;
	
	public string levelName;
    public GUISkin gameSkin;
	
	private Color guiColor;
	
	private bool pressedEnter;
	private bool fadeStart;
	private float fadeTime;
	
	// Use this for initialization
	void Start () {
		timer = 1.0f;
        timerReachedEnd = false;
		guiColor = Color.white;
		endTimer = 5.0f;
		pressedEnter = false;
		fadeTime = 0.0f;
		fadeStart = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Only GetKeyDown is read here, so a key release never starts the fade in this class.
		if (Input.GetKeyDown(KeyCode.Return)){
			pressedEnter = true;
		}
		
		if (pressedEnter == true){
		// endTimer counts down only after the press, so the five seconds are measured from the
		// press.
		endTimer -= Time.deltaTime;
		// Before the press guiColor keeps the full alpha from Start, so the Override box draws
		// opaque.
		guiColor.a = 0.8f;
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
		
		// Once endTimer drops below 0 the fade starts. fadeStart is never cleared, so the fade
		// runs to the load.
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
		
		
	}

    void OnGUI() {
    	GUI.skin = gameSkin;
		GUI.color = guiColor;
		if (pressedEnter == false){
		GUI.Box(new Rect(Screen.width * 0.5f - 200, Screen.height * 0.5f - 200, 400, 300), string.Empty, "Override");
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
