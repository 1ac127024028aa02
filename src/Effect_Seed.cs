using UnityEngine;

public class Effect_Seed : MonoBehaviour {
	private bool Active_Flug;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Needs a ParticleSystem on the same object; the object removes itself once nothing is
		// alive.
		if (particleSystem.IsAlive () == false) {
			Destroy (gameObject);
		}
	}

	private bool isActive(){
		return Active_Flug;
	}
}
