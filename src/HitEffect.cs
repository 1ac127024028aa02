using UnityEngine;

public class HitEffect : Auto_DeleteScript {

	// Use this for initialization
	void Start () {
		// Seeds from whole seconds, so hits in the same second get the same start rotation.
		Random.seed = (int)Time.time;
		gameObject.particleSystem.startRotation = Random.Range(0.0f,360.0f);
	}
	
	// Update is called once per frame
	void Update () {
		ParticleDestroyCheck();
	}

}
