using UnityEngine;

/// <summary>
/// Swaps this renderer's material between highlight and normal. YellAtChildren calls these methods
/// on every child that has this component.
/// </summary>
public class SwitchMaterial : MonoBehaviour {
    
	public Material selectMaterial;
    public Material normalMaterial;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    public void Selected(){
        renderer.material = selectMaterial;
    }
	
	public void Deselect(){
		renderer.material = normalMaterial;
	}
}
