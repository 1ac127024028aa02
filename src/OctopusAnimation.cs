using UnityEngine;

public class OctopusAnimation : MonoBehaviour {

	public Animator Octopus_Animator;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Flug is passed straight to the animator's Walk_Flug bool, which must exist on the
	/// controller.
	/// </summary>
	public void WalkTrriger( bool flug ){
		Octopus_Animator.SetBool ("Walk_Flug",flug);
	}
}
