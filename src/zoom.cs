using UnityEngine;

public class zoom : MonoBehaviour {
	
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Moves along the local up axis at speed units per second.
	transform.Translate(Vector3.up * speed * Time.deltaTime);
	}
}
