/*
 * Enemy that faces the first player and, once within Conditions_Dis, turns away and walks off with
 * its walk animation on. Its own Update is what Unity calls, so the base class's hp check and
 * AI_Update are not used.
 */
using UnityEngine;

public class Octopus_AI : AI_Base {

	const float Octopus_Speed = 20.0f;
	public float Conditions_Dis = 5;
	private float player_dis;

	OctopusAnimation octopus_animation;

	// Use this for initialization
	void Start () {
		octopus_animation = gameObject.GetComponent<OctopusAnimation> ();
	}
	
	// Update is called once per frame
	void Update () {
		playerSet ();
		targets = player [0];
		if (targets != null) {
			player_dis = Vector3.Distance( gameObject.transform.position, targets.transform.position);
		}
		// If targets is null, player_dis keeps its last value, and the comparison uses that old
		// value.
		if (player_dis < Conditions_Dis) {
			octopus_animation.WalkTrriger(true);
			Escape();
		} else {
			PlayerGaze();
			octopus_animation.WalkTrriger(false);
		}
	}

	private void TargetRotation( Vector3 vector ){
		Quaternion rotationPoint = Quaternion.LookRotation(vector);
		// A Slerp factor of 0.5 closes half the remaining angle each frame, and zeroing x and z
		// keeps the turn about Y only.
		transform.rotation = Quaternion.Slerp( gameObject.transform.rotation, rotationPoint,0.5f );
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}

	void Escape(){
		Vector3 vector = ( gameObject.transform.position ) - ( targets.transform.position );
		TargetRotation (vector);
		// Moves forward along the new facing, away from the player, at 6 units per second;
		// Octopus_Speed is not used here.
		gameObject.transform.Translate( 0,0,6 * Time.deltaTime );
	}

	void PlayerGaze(){
		Vector3 vector = (targets.transform.position) - ( gameObject.transform.position );
		TargetRotation (vector);
	}
}
