using UnityEngine;

public class YellAtChildren : MonoBehaviour {
	
	public Component[] renderers;
	
	
	// Use this for initialization
	void Start () {
		// Collects SwitchMaterial on this object and its active children. Children added later are
		// not included.
		renderers = GetComponentsInChildren<SwitchMaterial>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Selected(){
		foreach(SwitchMaterial child in renderers){
			child.Selected();
		}
	}
	
	public void Deselected(){
		foreach(SwitchMaterial child in renderers){
			child.Deselect();
		}
	}
}
