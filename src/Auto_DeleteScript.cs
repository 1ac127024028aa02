using UnityEngine;

public class Auto_DeleteScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the object is removed on the first frame after its particle
		// system stops emitting and has no live particles.
		ParticleDestroyCheck ();
	}

	public void ParticleDestroyCheck(){
		if (particleSystem.IsAlive () == false) {
			Destroy (gameObject);
		}
	}
}
