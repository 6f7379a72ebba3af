using UnityEngine;

public class ScrollTexture : MonoBehaviour {
	public float speed = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This subtracts speed from the V offset once per frame, with no deltaTime scaling.
		renderer.material.mainTextureOffset -= new Vector2(0, speed);
	
	}
}
