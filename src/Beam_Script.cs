/*
 * Shows or hides seven beam objects together by toggling their renderers. Start hides all of them,
 * so they stay invisible until BeamAppear is called. Only drawing changes; the objects stay
 * active.
 */
using UnityEngine;

public class Beam_Script : MonoBehaviour {
	public GameObject beam;
	public GameObject beam1;
	public GameObject beam2;
	public GameObject beam3;
	public GameObject beam4;
	public GameObject beam5;
	public GameObject beam6;

	// Use this for initialization
	void Start () {
		BeamRemove ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// All seven fields must be assigned in the inspector, since each one is dereferenced with no
	/// check.
	/// </summary>
	public void BeamAppear(){
		beam.transform.renderer.enabled = true;
		beam1.transform.renderer.enabled = true;
		beam2.transform.renderer.enabled = true;
		beam3.transform.renderer.enabled = true;
		beam4.transform.renderer.enabled = true;
		beam5.transform.renderer.enabled = true;
		beam6.transform.renderer.enabled = true;
		Debug.Log ("beam_Appear");
	}

	public void BeamRemove(){
		// Start calls this, which is why its log text reads "beam_start".
		beam.transform.renderer.enabled = false;
		beam1.transform.renderer.enabled = false;
		beam2.transform.renderer.enabled = false;
		beam3.transform.renderer.enabled = false;
		beam4.transform.renderer.enabled = false;
		beam5.transform.renderer.enabled = false;
		beam6.transform.renderer.enabled = false;
		Debug.Log ("beam_start");
	}
}
