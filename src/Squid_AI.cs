/*
 * Each frame, refreshes the player list and turns toward the first player about Y only, easing
 * half the remaining angle per frame. Its Update replaces the base one, so the hp check and
 * AI_Update are not used here.
 */
using UnityEngine;

public class Squid_AI : AI_Base {

	// Use this for initialization
	void Start () {
		init ();
	}

	// Update is called once per frame
	void Update () {
		playerSet ();
		targets = player [0];
		PlayerGaze ();
	}

	private void TargetRotation( Vector3 vector ){
		Quaternion rotationPoint = Quaternion.LookRotation(vector);
		transform.rotation = Quaternion.Slerp( gameObject.transform.rotation, rotationPoint,0.5f );
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}
	
	void PlayerGaze(){
		Vector3 vector = (targets.transform.position) - ( gameObject.transform.position );
		TargetRotation (vector);
	}
}
