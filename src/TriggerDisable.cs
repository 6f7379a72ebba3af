/*
 * When a collider tagged Player enters this trigger, tells myRoom to stop rotating and switches
 * from audioOut to audioIn. On exit it reverses both.
 */
using UnityEngine;

public class TriggerDisable : MonoBehaviour 
{
	public GameObject myRoom;
	public AudioSource audioIn;
	public AudioSource audioOut;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// SendMessage calls DisableRotation on every component of myRoom that has that method,
			// such as Rotate.
			myRoom.SendMessage("DisableRotation");
			audioIn.Play();
			audioOut.Stop();
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			myRoom.SendMessage("EnableRotation");
			audioOut.Play();
			audioIn.Stop();
		}

	}
}
