/*
 * Shows a prompt while the player is in the trigger; releasing E there shows tutorialText. With
 * timer set, the text hides after wordTimeLimit frames. Without it, the player's CharacterMotor is
 * disabled until Return is pressed.
 */
using UnityEngine;

public class TutorialConsole : MonoBehaviour
{
	
	public bool locked = true;
	public float wordTimeLimit = 100f;
	public bool timer;
	public string tutorialText;
	public GameObject playeroo;
	public GUISkin gameSkin;
	
	public float textWidth;
	public float textHeight;
	
	private int lockedTime;
	private bool wordDisplay;
	private bool wordPrompt;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (timer == true) {
			if (wordDisplay) {
				// lockedTime counts frames, not seconds, so at 60 frames per second a limit of 100
				// hides the text after about 1.7 s.
				lockedTime++;
				if (lockedTime >= wordTimeLimit) {
					lockedTime = 0;
					wordDisplay = false;
				}
			}
		} else if (wordDisplay == true) {
			// The motor is disabled again on every frame while the text is up, then re-enabled by
			// Return.
			playeroo.GetComponent<CharacterMotor>().enabled = false;
			if (Input.GetKeyDown(KeyCode.Return)){
				playeroo.GetComponent<CharacterMotor>().enabled = true;
				wordDisplay = false;
			}
		} 
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			wordPrompt = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		// Unlike entering, any collider leaving clears the prompt, whatever its tag.
		wordPrompt = false;
	}
	
	void OnTriggerStay (Collider other)
	{
		if (other.tag == "Player") {
			if (Input.GetKeyUp (KeyCode.E)) {
				wordDisplay = true;
			}
		}
	}
	
	void OnGUI ()
	{
		GUI.skin = gameSkin;
		
		// The tutorial text takes precedence, so the prompt is hidden while the text is shown.
		if (wordDisplay) {
			GUI.Box (new Rect (Screen.width * 0.05f, Screen.height * 0.2f, textWidth, textHeight), tutorialText, "Texts");
		} else if (wordPrompt) {
			GUI.Box (new Rect (Screen.width * 0.35f, Screen.height * 0.2f, 500, 50), "Press 'E' to query the console.", "Texts");
		}
	}
}
