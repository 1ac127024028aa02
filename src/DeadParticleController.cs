using UnityEngine;

public class DeadParticleController : MonoBehaviour {
	public GameObject dead_particle;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		ParticleDestroyCheck();
	}

	void ParticleDestroyCheck()
	{
		// Destroys the object once its particle system has no live particles left.
		if(!particleSystem.IsAlive()){
			Destroy(gameObject);
		}
	}

}
