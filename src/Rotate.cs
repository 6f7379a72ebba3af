using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public float rotateRate = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// rotateRate is in degrees per second about the local up axis; deltaTime makes it
		// independent of frame rate.
		transform.Rotate(Vector3.up, rotateRate * Time.deltaTime);
	}
	
	// TriggerDisable sends these to the room while the player is inside it.
	void DisableRotation () {
		enabled = false;
	}
	
	void EnableRotation () {
		enabled = true;
	}
}
