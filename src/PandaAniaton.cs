/*
 * Drives a character's Animator through bool parameters, choosing one of two controllers at Start
 * from GameData.connected_type: 0 gets base_controller and any other value gets
 * connected_controller. The plain methods each switch a few related bools and leave the rest
 * alone. Each Connected_ method first clears fifteen action bools through Connected_init and then
 * raises one, so only one of those flags stays set. Every public method except Connected_init and
 * dead does nothing while layer 0 is in the Dead state.
 */
using UnityEngine;

public class PandaAniaton : MonoBehaviour {

	public Animator animator;
	public RuntimeAnimatorController base_controller;
	public RuntimeAnimatorController connected_controller;
	public GameData game_data;

	// Use this for initialization
	void Start () {
		// GameData is looked up by tag once, so an object tagged GameData must exist when Start
		// runs.
		game_data = GameObject.FindWithTag ("GameData").GetComponent<GameData> ();

		if (game_data.connected_type == 0) {
			animator.runtimeAnimatorController = base_controller;
		} else {
			animator.runtimeAnimatorController = connected_controller;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void stand(){
		// Raises standard and clears ten action flags; walk_start, walk, walk_end, rush_start and
		// rush keep their current values.
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("standard", true);
			animator.SetBool ("tear", false);
			animator.SetBool ("rotation", false);
			animator.SetBool ("finch_s", false);
			animator.SetBool ("finch_b", false);
			animator.SetBool ("rush_end", false);
			animator.SetBool ("knife", false);
			animator.SetBool ("tail", false);
			animator.SetBool ("stomach", false);
			animator.SetBool ("menace", false);
			animator.SetBool ("tearRight",false);
		}
	}

	public void tear(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool("tear", true);
			animator.SetBool("standard", false);
		}
	}

	public void tearOne(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			// Sets tearRight without clearing standard or tear. stand is the only method here that
			// clears tearRight again.
			animator.SetBool("tearRight", true);
		}
	}

	/// <summary>
	/// The angle is passed to the float parameter unchanged, with no clamping or conversion.
	/// </summary>
	public void rotation(float argfloat){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("tear", false);
			animator.SetBool ("standard", false);
			animator.SetBool ("rotation", true);
			animator.SetFloat ("angle", argfloat);
		}
	}

	/// <summary>
	/// walkStart, walk and walkEnd hand off in order, each clearing the previous stage's flag and
	/// raising the next. walk_end is cleared only by Connected_init.
	/// </summary>
	public void walkStart(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("standard", false);
			animator.SetBool ("rotation", false);
			animator.SetBool ("walk_start", true);
		}
	}

	public void walk(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("walk_start", false);
			animator.SetBool ("walk", true);
		}
	}

	public void walkEnd(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("walk_end", true);
			animator.SetBool ("walk", false);
		}
	}

	/// <summary>
	/// rushStart, rush and rushEnd hand off the same way, and rush_end is cleared again by stand or
	/// Connected_init.
	/// </summary>
	public void rushStart(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("standard", false);
			animator.SetBool ("rush_start", true);
		}
	}

	public void rush(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("rush_start", false);
			animator.SetBool ("rush", true);
		}
	}

	public void rushEnd(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool ("rush", false);
			animator.SetBool ("rush_end", true);
		}
	}

	public void Flinch(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			// Unlike the attack methods, both flinches raise standard together with their flinch
			// flag, and stand clears that flinch flag afterwards.
			animator.SetBool("finch_s", true);
			animator.SetBool("standard", true);
		}
	}

	public void Flinch_Big(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool("finch_b", true);
			animator.SetBool("standard",true);
		}
	}

	public void menace(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			// Sets only menace; the standard flag keeps its current value.
			animator.SetBool("menace", true);
		}
	}

	public void knife(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool("knife", true);
			animator.SetBool("standard", false);
		}
	}
	
	public void stomach(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool("stomach", true);
			animator.SetBool("standard", false);
		}
	}
	
	public void tail(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			animator.SetBool("tail", true);
			animator.SetBool("standard", false);
		}
	}

	public void dead(){
					

		// Outside Dead it clears every action flag and raises Dead. Once the animator is in the
		// Dead state, a further call lowers Dead instead.
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {

			Connected_init();

			animator.SetBool("Dead", true);
		} else {
			animator.SetBool("Dead", false);
		}
	}

	//接続先
	public void Connected_stand(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			// Each Connected_ method mirrors a plain one for the connected controller, but resets
			// all action flags first, so at most one of them is raised afterwards.
			Connected_init();
				animator.SetBool ("standard", true);
		}
	}
	
	public void Connected_tear(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("tear", true);
		}
	}
	
	public void Connected_walkStart(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("walk_start", true);
		}
	}
	
	public void Connected_walk(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("walk", true);
		}
	}
	
	public void Connected_walkEnd(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("walk_end", true);
		}
	}
	
	public void Connected_rushStart(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("rush_start", true);
		}
	}
	
	public void Connected_rush(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("rush", true);
		}
	}
	
	public void Connected_rushEnd(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("rush_end", true);
		}
	}
	
	public void Connected_Flinch_s(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("finch_s", true);
		}
	}
	
	public void Connected_Flinch_Big(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("finch_b", true);
		}
	}
	
	public void Connected_menace(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("menace", true);
		}
	}
	
	public void Connected_knife(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("knife", true);
		}
	}
	
	public void Connected_stomach(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("stomach", true);
		}
	}
	
	public void Connected_tail(){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			Connected_init();
			animator.SetBool("tail", true);
		}
	}
	
	public void Connected_rotation(float argfloat){
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Dead")) {
			// The reset comes first so rotation is the only action flag raised, and angle is set
			// on the same call.
			Connected_init();
			animator.SetBool("rotation", true);
			animator.SetFloat ("angle", argfloat);
		}
	}


	public void Connected_init(){

		// Clears the fifteen action bools used by both method families. tearRight, Dead and angle
		// are left as they are, and it has no Dead check of its own.
		animator.SetBool("standard", false);
		animator.SetBool("tear", false);
		animator.SetBool("walk_start", false);
		animator.SetBool("walk", false);
		animator.SetBool("walk_end", false);
		animator.SetBool("rush_start", false);
		animator.SetBool("rush", false);
		animator.SetBool("rush_end", false);
		animator.SetBool("finch_s", false);
		animator.SetBool("finch_b", false);
		animator.SetBool("menace", false);
		animator.SetBool("knife", false);
		animator.SetBool("stomach", false);
		animator.SetBool("tail", false);
		animator.SetBool("rotation", false);

	}


}
