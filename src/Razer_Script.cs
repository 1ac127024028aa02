/*
 * Toggles the renderers of the scene objects named "pPlane1" and "pPlane2", hiding both on Start.
 * Both are looked up by name on every call, and GameObject.Find returns only active objects, so
 * both must exist and be active.
 */
using UnityEngine;

public class Razer_Script : MonoBehaviour {
	// Use this for initialization
	void Start () {
		RazerRemove ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void RazerAppear(){
		GameObject redraze = GameObject.Find("pPlane1");
		GameObject bluraze = GameObject.Find("pPlane2");

		redraze.transform.renderer.enabled = true;
		bluraze.transform.renderer.enabled = true;
	}
	
	public void RazerRemove(){
		GameObject redraze = GameObject.Find("pPlane1");
		GameObject bluraze = GameObject.Find("pPlane2");

		redraze.transform.renderer.enabled = false;
		bluraze.transform.renderer.enabled = false;
	}
}
