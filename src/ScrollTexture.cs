using UnityEngine;

public class ScrollTexture : MonoBehaviour {
	public float speed = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls the V offset by speed units per second.
		renderer.material.mainTextureOffset -= new Vector2(0, speed * Time.deltaTime);
	
	}
}
