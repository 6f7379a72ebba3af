/*
 * Draws a full-screen texture that fades from opaque to clear over three seconds, then back to
 * opaque over three more, and then loads levelName. Update moves the timer and alpha, and OnGUI
 * draws with them.
 */
using UnityEngine;

public class ToBeContinued : MonoBehaviour {
	
	private Color guiColor;
    public float timer;
	
	public bool timerReachedEnd;
	
	public string levelName;
	public Texture theTexture;
	
	public AudioSource audio;

	// Use this for initialization
	void Start () {
		guiColor = Color.white;
		timer = 3.0f;
        timerReachedEnd = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (timerReachedEnd == false){
			timer -= Time.deltaTime;
			if (timer <= 0){
				timerReachedEnd = true;
			}
			}
			
		else{
			timer += Time.deltaTime;
		    if (timer > 3){
				Application.LoadLevel(levelName);
			}
		}
	
		guiColor.a = 0.5f;
		// Alpha is timer divided by 3, so with 1.5 s left the overlay is half transparent and at 0
		// it is fully clear.
		guiColor.a = timer/3;
	}

    void OnGUI() {
		GUI.color = guiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),theTexture);
		GUI.color = Color.white;
    }
}
