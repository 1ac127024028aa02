using UnityEngine;

public class Effect_Charge_Destroy : MonoBehaviour {
	private float particle_time;
	public float particle_add_time = 22;
	// Use this for initialization
	void Start () {
		// Lifetime is fixed at spawn; changing particle_add_time later has no effect on this
		// instance.
		particle_time = Time.time + particle_add_time;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > particle_time) {
			Destroy( gameObject );
		}
	}

	/// <summary>
	/// Hides rather than destroys, so the Update timer stops and the object is never destroyed
	/// while inactive.
	/// </summary>
	public void DestroyCharge(){
		//黒エフェクトを非表示に
		this.gameObject.SetActive (false);
	}
}
