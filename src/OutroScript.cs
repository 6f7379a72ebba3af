using UnityEngine;

/// <summary>
/// The closing subtitle of the ending. TransferEndLevel keeps it disabled until the outro, then
/// enables it, and it draws the Outro caption from the skin, low in the middle of the screen.
/// </summary>
public class OutroScript : MonoBehaviour {
	
	public GUISkin gameSkin;
	
	void OnGUI () {
		GUI.skin = gameSkin;
		GUI.Box(new Rect(Screen.width * 0.5f - 300, Screen.height * 0.75f, 600, 100), string.Empty, "Outro");
	}
}
